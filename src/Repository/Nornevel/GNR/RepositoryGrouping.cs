/*
 * Reads GNR.Grouping rows ordered by GroupingID, either all of them or those of one entity type,
 * and sets the code of a single grouping.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;

namespace LorviVan.Repository.Nornevel.GNR
{
    public class RepositoryGrouping
    {
        public async Task<List<Grouping>> GetGrouping()
        {
            var result = await DapperEntities.ReturnListQuery<Grouping>("SELECT * FROM GNR.Grouping ORDER BY GroupingID", Connection.SepiNornevel());
            return result.ToList();
        }

        /// <summary>
        /// The groupings of one kind of record: Entity is matched against GNR.Grouping.EntityType.
        /// </summary>
        public async Task<List<Grouping>> GetGroupingByEntity(string entity)
        {
            // The entity is bound as a parameter; an entity type with no groupings gives an empty
            // list.
            var result = await DapperEntities.ReturnListQuery<Grouping>("SELECT * FROM GNR.Grouping WHERE EntityType = @entity ORDER BY GroupingID", Connection.SepiNornevel(), new { entity });
            return result.ToList();
        }

        /// <summary>
        /// Sets Code of the grouping whose GroupingID is GroupingRef.
        /// </summary>
        public async Task<string> UpdateGroupingCodeByGroupId(ViewModelGrouping values)
        {
            // The await using declaration disposes the connection asynchronously when the method
            // ends.
            await using SqlConnection con = new SqlConnection(Connection.SepiNornevel());
            var rows = await con.ExecuteAsync("UPDATE GNR.Grouping SET Code = @Code WHERE GroupingID = @GroupingRef", new { values.Code, values.GroupingRef });
            // The outcome comes from the affected row count. A null GroupingRef matches no row and
            // reads as "not found". ApplicationResponseHandler treats text containing "Error" as a
            // failure with code 804.
            return rows > 0 ? "Success" : "Application Error : Grouping Not Found";
        }
    }
}
