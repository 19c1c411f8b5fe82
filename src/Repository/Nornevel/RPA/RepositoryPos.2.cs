/*
 * Reads point-of-sale records with the SqlQueries.Pos statement through Dapper and copies each
 * result row, column by column, into a ViewModelPos. The connection comes from a new DapperContext
 * on every call, so nothing is shared between calls. GetPosController's Post calls this method and
 * turns any exception raised here into its 804 response.
 */
using Dapper;
using LorviVan.Context;
using LorviVan.ViewModels.Nornevel;
using System.Data;

namespace LorviVan.Repository.Nornevel.RPA;

public class RepositoryPos
{
	/// <summary>
	/// A query with no rows gives an empty list, which the controller reports as 801.
	/// </summary>
	public async Task<List<ViewModelPos>> GetPos()
	{
		DapperContext context = new DapperContext();
		using IDbConnection connection = context.CreateConnection();
		// Rows come back as dynamic, so each assignment is bound at run time by column name; a
		// column whose value cannot convert to the property's type throws only when that row is
		// mapped.
		List<ViewModelPos> values = (await connection.QueryAsync(SqlQueries.Pos)).Select(delegate(dynamic item)
		{
			ViewModelPos viewModelPos = new ViewModelPos();
			viewModelPos.SeeRelatedAccounts = item.SeeRelatedAccounts;
			viewModelPos.PosId = item.PosId;
			viewModelPos.PosName = item.PosName;
			viewModelPos.IsReceive = item.IsReceive;
			viewModelPos.IsPayment = item.IsPayment;
			viewModelPos.AccountSlId = item.AccountSlId;
			viewModelPos.AccountSlCode = item.AccountSlCode;
			viewModelPos.AccountSlName = item.AccountSlName;
			viewModelPos.AccountGlId = item.AccountGlId;
			viewModelPos.AccountGlCode = item.AccountGlCode;
			viewModelPos.AccountGlName = item.AccountGlName;
			viewModelPos.CheckReceiveRelatedBankId = item.CheckReceiveRelatedBankId;
			viewModelPos.CheckReceiveRelatedBankName = item.CheckReceiveRelatedBankName;
			viewModelPos.CheckPayRelatedBankId = item.CheckPayRelatedBankId;
			viewModelPos.CheckPayRelatedBankName = item.CheckPayRelatedBankName;
			viewModelPos.ReceiveCostPercent = item.ReceiveCostPercent;
			viewModelPos.ReceiveCostAccountSlId = item.ReceiveCostAccountSlId;
			viewModelPos.ReceiveCostAccountSlCode = item.ReceiveCostAccountSlCode;
			viewModelPos.ReceiveCostAccountSlName = item.ReceiveCostAccountSlName;
			viewModelPos.ReceiveCostAccountGlId = item.ReceiveCostAccountGlId;
			viewModelPos.ReceiveCostAccountGlCode = item.ReceiveCostAccountGlCode;
			viewModelPos.ReceiveCostAccountGlName = item.ReceiveCostAccountGlName;
			viewModelPos.PayCostPercent = item.PayCostPercent;
			viewModelPos.PayCostAccountSlId = item.PayCostAccountSlId;
			viewModelPos.PayCostAccountSlCode = item.PayCostAccountSlCode;
			viewModelPos.PayCostAccountSlName = item.PayCostAccountSlName;
			viewModelPos.PayCostAccountGlId = item.PayCostAccountGlId;
			viewModelPos.PayCostAccountGlCode = item.PayCostAccountGlCode;
			viewModelPos.PayCostAccountGlName = item.PayCostAccountGlName;
			viewModelPos.DefaultCashBoxId = item.DefaultCashBoxId;
			viewModelPos.DefaultCashBoxCode = item.DefaultCashBoxCode;
			viewModelPos.DefaultCashBoxName = item.DefaultCashBoxName;
			viewModelPos.TafsiliFields = item.TafsiliFields;
			return viewModelPos;
		}).ToList();
		// ToList has already run the projection over every row, so the connection can be closed
		// before the list is returned.
		connection.Close();
		connection.Dispose();
		return values;
	}
}
