/*
 * Updates an existing sales quotation, found by its Number, along with its note and all of its
 * item rows, inside one SQL transaction on a connection it opens itself. It checks the request
 * first. Lookups then resolve the party address, the creator and the customer party. A Quotation
 * object carries the header values into an UPDATE, after which the old rows are deleted and the
 * sent rows inserted. The request object is changed along the way: its address, party id, creator,
 * quotation id and row quantities are overwritten, so the caller sees the resolved values
 * afterwards. Validation failures and most errors inside the transaction come back as a string
 * beginning "Application Error", while errors before the transaction starts and errors while
 * writing an item row end in an exception.
 */
using Dapper;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System.Data.SqlClient;
using System.Diagnostics;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        /// <summary>
        /// Returns "QuotationId&amp;Number" once the header and every row are committed, or an
        /// "Application Error : ..." message for the first check that fails. The header checks run
        /// in a fixed order: party code or id, then Number, Addition, Discount, Duty, NetPrice,
        /// Price and Tax. Only the first missing field is reported.
        /// </summary>
        public string UpdateQuotationByNumber(UpdateQuotationByNumber item)
        {
            // StackTrace(true) asks for file and line information, and frame 0 is this method
            // itself; without debug symbols GetFileLineNumber gives 0.
            StackTrace st = new StackTrace(true);
            StackFrame sf = st.GetFrame(0);
            int currentLineNumber = sf.GetFileLineNumber();
            // Get the method name
            var methodName = sf.GetMethod().Name;
            // Get the class name
            var className = sf.GetMethod().ReflectedType;

            // Each return path below assigns its own message before returning, so this starting
            // text is replaced on every path that reaches a return.
            string? exreturn = "Application Error NULL";
            try
            {
                // The connection is not in a using block; the exit paths below roll back and close
                // it themselves, so any new early return needs the same two calls in the same
                // order.
                SqlConnection _connection = new SqlConnection(__connectionstring);
                _connection.Open();

                SqlTransaction _transaction;
                // Every later command passes _transaction, which SqlClient requires once a local
                // transaction is pending on the connection; a command sent without it would fail
                // instead of joining the transaction.
                _transaction = _connection.BeginTransaction();
                // The configuration supplies the defaults for fiscal year, sale type, currency,
                // user and stock used below.
                var config = NornevelConfiguration.GetNornevelConfiguration();
                // Exceptions from any lookup or write in this block are caught at its end, rolled
                // back and turned into a returned message.
                try
                {
                    // The strings "null" and "NULL" count as a missing code, the same as null or
                    // empty.
                    if (item.CustomerPartyRef == null &&
                        (item.CustomerPartyCode == null || item.CustomerPartyCode == "" || item.CustomerPartyCode == "NULL" || item.CustomerPartyCode == "null"))
                    {
                        // Nothing has been written yet, so this rollback only ends the empty
                        // transaction before the connection is closed. For example, a null
                        // CustomerPartyRef with the code "NULL" stops here.
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : CustomerPartyRef And CustomerPartyCode Is Null";
                        return exreturn;
                    }
                    // The header amounts below are required, even though the update writes them as
                    // sent without recalculating them.
                    if (item.Number == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Number Required";
                        return exreturn;
                    }
                    if (item.Addition == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Addition Required";
                        return exreturn;
                    }
                    if (item.Discount == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Discount Required";
                        return exreturn;
                    }
                    if (item.Duty == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Duty Required";
                        return exreturn;
                    }
                    if (item.NetPrice == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : NetPrice Required";
                        return exreturn;
                    }
                    if (item.Price == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Price Required";
                        return exreturn;
                    }
                    if (item.Tax == null)
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        exreturn = "Application Error : Tax Required";
                        return exreturn;
                    }
                    // A supplied address is kept only if it exists. Otherwise the first address of
                    // CustomerPartyRef is used, or none if the party has no address.
                    if (item.PartyAddressRef != null)
                    {
                        // The supplied id is placed into the SQL text, and the first matching row
                        // is mapped to ViewModelMainQuotation through the PartyAddressRef alias.
                        // The call is buffered, with no timeout or command type given.
                        var resultQuery = _connection.Query<ViewModelMainQuotation>(
                            $"Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyAddressId = '{item.PartyAddressRef}')", null, _transaction, true, null, null).FirstOrDefault();
                        //-- Checking PartyAddress
                        if (resultQuery != null)
                        {
                            // The row was found by this same id, so the value read back equals the
                            // one supplied; an existing address 42 stays 42.
                            item.PartyAddressRef = resultQuery.PartyAddressRef;
                        }
                        else
                        {
                            //////Check with partyRef
                            var resultQueryOnlyPartyAddress = _connection.Query<ViewModelMainQuotation>(
                                $"Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = '{item.CustomerPartyRef}')", null, _transaction, true, null, null).FirstOrDefault();
                            // In this branch CustomerPartyRef is used as sent and is not first
                            // resolved from CustomerPartyCode, unlike the else branch below.
                            if (resultQueryOnlyPartyAddress != null)
                            {
                                item.PartyAddressRef = resultQueryOnlyPartyAddress.PartyAddressRef;
                            }
                            else
                            {
                                // With no address row for the party, the header is updated with a
                                // NULL PartyAddressRef.
                                item.PartyAddressRef = null;
                            }
                        }
                    }
                    else
                    {
                        // The party id is resolved from the DL code only when no address was
                        // supplied. If the code matches nothing, it stays null and the party
                        // lookup below relies on the code alone.
                        if (item.CustomerPartyRef == null)
                             item.CustomerPartyRef = _connection.QueryFirstOrDefault<int?>(@"SELECT GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE (ACC.DL.Code = @Code)", new { Code = item.CustomerPartyCode }, _transaction);

                        // This query has no ORDER BY, so when the party has several addresses, the
                        // server decides which one comes back first.
                        var resultQuery = _connection.Query<ViewModelMainQuotation>(
                            $"Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = '{item.CustomerPartyRef}')", null, _transaction, true, null, null).FirstOrDefault();
                        //-- Checking PartyAddress
                        if (resultQuery != null)
                        {
                            item.PartyAddressRef = resultQuery.PartyAddressRef;
                        }
                        else
                        {
                            item.PartyAddressRef = null;
                        }
                    }
                    ///Creator
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        // Email is matched against UserName. If no user matches, Creator is left
                        // as the caller sent it.
                        var getuser = _connection.QueryFirstOrDefault<GenerateQuotationByCode>(@"SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @UserName)", new { UserName = item.Email }, _transaction);
                        // GenerateQuotationByCode is only a carrier here: the UserID column is
                        // aliased to Creator so that Dapper fills that property.
                        if (getuser != null)
                        {
                            item.Creator = getuser.Creator;
                        }
                    }
                    // A creator found by email is checked again by UserId. If no user matches,
                    // Creator keeps the value it already had.
                    if ((item.Creator != null) && (item.Creator>0))
                    {
                        // A Creator of zero or less skips this check and is not swapped for the
                        // default user later, because the ?? below replaces only null. For
                        // example, a Creator of 0 is written as LastModifier 0.
                        var getuser = _connection.QueryFirstOrDefault<GenerateQuotationByCode>(@$"SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserId = '{item.Creator}')", null, _transaction);
                        if (getuser != null)
                        {
                            item.Creator = getuser.Creator;
                        }
                    }
                    ///Creator
                    var _nextNumber = SettId.GetNumberTrans("[SLS].[Quotation]",
                        (item.FiscalYearRef == null ? config.DefaultFiscalYearsRef : item.FiscalYearRef),
                        null,
                        (item.SaleTypeRef == null ? config.DefaultSaleTypeRef : item.SaleTypeRef),
                        "SG.Sales.InvoiceManagement.Common.QuotationRow", _connection, _transaction);

                    // A new Random is created on every call, and it is drawn from only when the
                    // numbering call returns zero.
                    Random random = new Random();
                    // Random.Next excludes its upper bound, so a zero from the numbering call
                    // becomes a value from 10000 to 999989.
                    if (_nextNumber == 0)
                        _nextNumber = random.Next(10000, 999990);
                    // A party matches by DL code or by PartyId. If both are given and point to
                    // different parties, the first row returned is used.
                    var _party = _connection.QueryFirstOrDefault<VMParty>(
                        @"SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where ACC.DL.Code = @Code OR GNR.Party.PartyId = @PartyId"
                        , new { Code = item.CustomerPartyCode, PartyId = item.CustomerPartyRef }, _transaction);
                    // A null result means neither the code nor the id matched a party, and the
                    // method stops with the "Party Not Found" message built below.
                    if (_party != null)
                    {
                        // The Quotation object serves only as a parameter source for the UPDATE.
                        // Its header amounts are copied from the request as sent.
                        var quo = new Quotation();

                        // Because ?? binds tighter than ?:, this reads as the configured default
                        // when SaleTypeRef is null and as SaleTypeRef itself otherwise; the ??
                        // default only unwraps the nullable.
                        quo.SaleTypeRef = (item.SaleTypeRef == null ? config.DefaultSaleTypeRef : item.SaleTypeRef ?? default);
                        quo.Addition = item.Addition;
                        quo.AdditionInBaseCurrency = item.Addition;
                        // Closed is in the SET list, so every update through this method writes
                        // false to the stored row, even if it was true before.
                        quo.Closed = false;
                        // CreationDate is not in the SET list, so this local-time value never
                        // reaches the table and the stored creation date is kept.
                        quo.CreationDate = DateTime.Now;
                        // With no creator resolved, the default user from the configuration is
                        // recorded as creator and last modifier.
                        quo.Creator = item.Creator ?? config.DefaultUserRef;
                        // CurrencyRef is always the configured default and it is written, so any
                        // other currency stored on the row is replaced.
                        quo.CurrencyRef = config.DefaultCurrencyRef;
                        // The party id comes from the row found above, not from the request, so a
                        // request with only a DL code still stores the numeric party id.
                        quo.CustomerPartyRef = _party.PartyId;
                        // Only the date part is kept. ExpirationDate below gets the same day.
                        quo.Date = item.Date.Date;
                        // DeliveryLocationRef is written as the constant 1 on every update.
                        quo.DeliveryLocationRef = 1;
                        quo.Discount = item.Discount;
                        quo.DiscountInBaseCurrency = item.Discount;
                        quo.Duty = item.Duty;
                        quo.DutyInBaseCurrency = item.Duty;
                        quo.ExpirationDate = item.Date.Date;
                        // FiscalYearRef is in the SET list, so a request without one moves the row
                        // to the configured default fiscal year.
                        quo.FiscalYearRef = item.FiscalYearRef??(config.DefaultFiscalYearsRef);
                        // LastModificationDate is written with the server's local time, since
                        // DateTime.Now is used rather than UTC.
                        quo.LastModificationDate = DateTime.Now;
                        // LastModifier takes the same value as Creator. Only LastModifier is in
                        // the SET list, so the stored Creator column stays unchanged.
                        quo.LastModifier = item.Creator ?? config.DefaultUserRef;
                        quo.NetPrice = item.NetPrice;
                        // The SET list binds the NetPriceInBaseCurrency column to @NetPrice, so
                        // the column takes quo.NetPrice. Both properties hold item.NetPrice here.
                        quo.NetPriceInBaseCurrency = (item.NetPrice ?? default);
                        // Number was checked non-null above, so this is always item.Number.
                        quo.Number = item.Number ?? _nextNumber;
                        quo.PartyAddressRef = item.PartyAddressRef;
                        quo.PaymentRef = null;
                        // The ?? default would turn a null Price into 0, but the checks above have
                        // already rejected a null Price.
                        quo.Price = (item.Price ?? default);
                        quo.PriceInBaseCurrency = (item.Price ?? default);
                        // Both the local and the English name get "Name LastName" joined by one
                        // space.
                        quo.CustomerRealName = _party.Name + " " + _party.LastName;
                        // String concatenation treats null as empty, so Name "A" with a null
                        // LastName gives "A " with a trailing space.
                        quo.CustomerRealName_En = _party.Name + " " + _party.LastName;
                        // Rate, ReceiptRef, Version, PaymentRef and the four AdditionFactor values
                        // are not in the SET list, so setting them has no effect on the stored
                        // row. The same holds for the InBaseCurrency copies of Addition, Discount,
                        // Duty, Price and Tax.
                        quo.Rate = 1;
                        quo.ReceiptRef = null;
                        quo.Tax = item.Tax;
                        quo.TaxInBaseCurrency = item.Tax;
                        quo.Version = 1;
                        quo.AdditionFactorInBaseCurrency_VatEffective = 0;
                        quo.AdditionFactorInBaseCurrency_VatIneffective = 0;
                        quo.AdditionFactor_VatEffective = 0;
                        quo.AdditionFactor_VatIneffective = 0;

                        // DynamicParameters built from a template exposes the Quotation's public
                        // properties as parameters by name, so each @Name in the SQL must match a
                        // property name.
                        var parameterInvoice = new DynamicParameters(quo);
                        // The row is found by Number and Number is set to that same value, so this
                        // statement never renumbers a quotation. Only the columns in this SET list
                        // are written.
                        var _querystring = "UPDATE [SLS].[Quotation] SET " +
                            "[CustomerPartyRef] = @CustomerPartyRef, [CustomerRealName] = @CustomerRealName, [CustomerRealName_En] = @CustomerRealName_En, [SaleTypeRef] = @SaleTypeRef, [PartyAddressRef] = @PartyAddressRef, [Number] = @Number, [Date] = @Date, [ExpirationDate] = @ExpirationDate, [CurrencyRef] = @CurrencyRef, [DeliveryLocationRef] = @DeliveryLocationRef, [Price] = @Price, [Discount] = @Discount, [Addition] = @Addition, [Tax] = @Tax, [Duty] = @Duty, [NetPriceInBaseCurrency] = @NetPrice, [LastModifier] = @LastModifier, [LastModificationDate] = @LastModificationDate, [Closed] = @Closed, [FiscalYearRef] = @FiscalYearRef WHERE [Number] = @Number";


                        // Execute returns the number of rows updated; only a count above zero,
                        // meaning a row had this Number, goes on to the note and items.
                        var exinsert = _connection.Execute(_querystring, parameterInvoice, _transaction);
                        // The WHERE clause filters on Number only, so if several rows share this
                        // Number they are all updated and the count is above one.
                        if (exinsert > 0)
                        {
                            // The lines and the reply go to the quotation found by Number.
                            item.QuotationId = _connection.QueryFirstOrDefault<int?>("SELECT QuotationId FROM [SLS].[Quotation] WHERE Number = @Number", new { item.Number }, _transaction);
                            #region ExtradataForDescriptionOfQuotation
                            // A description of "null" or "NULL" is treated as absent, and the
                            // existing note is left unchanged.
                            if (item.Description != null && item.Description != "" && item.Description != "null" && item.Description != "NULL")
                            {
                                // The quotation id for the note is looked up by Number, not taken
                                // from item.QuotationId.
                                var extradatainsert = _connection.QueryFirstOrDefault<int?>(@$"SELECT QuotationId FROM [SLS].[Quotation] WHERE Number = '{item.Number}'", null, _transaction);

                                // Dapper maps the first column of the first row to int?, so this
                                // yields ExtraDataID and ignores the other columns.
                                var getextradatavalue = _connection.QueryFirstOrDefault<int?>(@$"SELECT ExtraDataID, EntityRef, EntityTypeName, Note FROM FMK.ExtraData WHERE (EntityRef = '{extradatainsert}') AND (EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation')", null, _transaction);


                                // Only Note is set on the ViewModelExtraData template, and the
                                // UPDATE below refers only to @Note.
                                var parameterExtradata = new DynamicParameters(new ViewModelExtraData() { Note = item.Description });
                                // Only an existing ExtraData note for this quotation is changed;
                                // no note row is created here.
                                _querystring = "UPDATE [FMK].[ExtraData] SET [Note] = @Note WHERE ExtraDataID = '" + getextradatavalue + "'";
                                // The ExtraData id is placed into the SQL text, while Note goes as
                                // a parameter. ExecuteScalar is used only to run the statement.
                                _connection.ExecuteScalar(_querystring, parameterExtradata, _transaction);
                            }
                            #endregion
                            // A null or empty item list rolls back the header update as well, so a
                            // quotation is never left with a new header and no new rows.
                            if (item.QuotationItem?.Count > 0)
                            {
                                // The old rows are deleted inside the transaction, so any rollback
                                // further on restores them. The sent rows fully replace the old
                                // set: 5 stored rows and 2 sent leave 2.
                                _connection.Execute(@"DELETE FROM [SLS].[QuotationItem] WHERE QuotationRef = @QuotationRef", new { QuotationRef = item.QuotationId }, _transaction);
                                // RowID numbers rows from 1 in the order they were sent.
                                var rowid = 1;
                                // The checks run per row in the order ItemRef or Code, Quantity,
                                // Fee, Price, Discount, Addition, Tax, Duty, NetPrice, then
                                // Description length, and only the first failure is reported.
                                foreach (var attach in item.QuotationItem)
                                {
                                    // Any invalid row rolls back the header, the note and every
                                    // row already inserted in this call.
                                    if (attach.ItemRef == null && (attach.Code == null || attach.Code == "" || attach.Code == "null" || attach.Code == "NULL"))
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : ItemRef Or ItemCode Required";
                                        return exreturn;
                                    }
                                    if (attach.Quantity == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Quantity Required";
                                        return exreturn;
                                    }
                                    if (attach.Fee == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Fee Required";
                                        return exreturn;
                                    }
                                    if (attach.Price == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Price Required";
                                        return exreturn;
                                    }
                                    if (attach.Discount == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Discount Required";
                                        return exreturn;
                                    }
                                    if (attach.Addition == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Addition Required";
                                        return exreturn;
                                    }
                                    if (attach.Tax == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Tax Required";
                                        return exreturn;
                                    }
                                    if (attach.Duty == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Duty Required";
                                        return exreturn;
                                    }
                                    if (attach.NetPrice == null)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : NetPrice Required";
                                        return exreturn;
                                    }
                                    // Only length is checked. A null description passes, and
                                    // anything over 255 characters is rejected.
                                    if (attach.Description?.Length > 255)
                                    {
                                        _transaction.Rollback();
                                        _connection.Close();
                                        exreturn = "Application Error : Description Required";
                                        return exreturn;
                                    }
                                    // A TracingRef of 0 is stored as NULL rather than as 0.
                                    if (attach.TracingRef == 0)
                                        attach.TracingRef = null;
                                    // The id is taken before the item lookup. If the lookup or
                                    // insert fails, the whole transaction is rolled back.
                                    var invitemid = SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", _connection, _transaction, 1);
                                    // This inner catch turns any failure in the item lookup, the
                                    // unit conversion or the insert into a rollback, a close and a
                                    // new exception, instead of a returned message.
                                    try
                                    {


                                        // If ItemRef and Code both match rows but different ones,
                                        // the OR returns both and the first row is used. A null
                                        // parameter matches nothing under the default ANSI_NULLS
                                        // setting, so with only one of them sent, only that one
                                        // decides.
                                        var queryItem = "SELECT ItemID,Type,UnitsRatio FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code";
                                        var _item = _connection.QueryFirstOrDefault<ViewItem>(queryItem, new { Code = attach.Code, ItemID = attach.ItemRef }, _transaction);
                                        if (_item != null)
                                        {

                                            #region PriceItemBasedOnUnit
                                            // For an item with a positive UnitsRatio, the sent
                                            // quantity is kept as SecondaryQuantity and Quantity
                                            // becomes that quantity times the ratio. For example,
                                            // 3 with ratio 12 gives SecondaryQuantity 3 and
                                            // Quantity 36. The ratio goes through its string form
                                            // into decimal.Parse, which reads it with the current
                                            // culture.
                                            if (_item != null && _item.UnitsRatio != null && _item.UnitsRatio>0) {
                                                attach.SecondaryQuantity = attach.Quantity;
                                                attach.Quantity = attach.Quantity * decimal.Parse((_item.UnitsRatio ?? 1).ToString());
                                            }
                                            else
                                                attach.SecondaryQuantity = null;
                                                #endregion

                                            // Money amounts are rounded to whole units with
                                            // Math.Round(x, 0), which rounds halves to even: 2.5
                                            // becomes 2 and 3.5 becomes 4. Fee, Quantity,
                                            // CustomerDiscount and CustomerDiscountRate are passed
                                            // without rounding. QuotationRef falls back to 1 only
                                            // if the id lookup returned null, and StockRef falls
                                            // back first to the configured stock, then to 1.
                                            var ParameterInvoiceDetail = new DynamicParameters(new DataModelQuotationItem()
                                            {
                                                QuotationItemID = invitemid,
                                                QuotationRef = item.QuotationId??1,
                                                RowID = rowid,
                                                ItemRef = _item.ItemID,
                                                TracingRef = attach.TracingRef ?? null,
                                                StockRef = attach.StockRef ?? config?.DefaultStockRef ?? 1,
                                                Quantity = attach.Quantity ?? 1,
                                                SecondaryQuantity = attach.SecondaryQuantity,
                                                Fee = attach.Fee ?? 1,
                                                Addition = Math.Round(attach.Addition ?? 0, 0),
                                                AdditionFactorInBaseCurrency_VatEffective = 0,
                                                AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                AdditionFactor_VatEffective = 0,
                                                AdditionFactor_VatIneffective = 0,
                                                AdditionInBaseCurrency = Math.Round(attach.Addition ?? 0, 0),
                                                AggregateAmountDiscountRate = 0,
                                                AggregateAmountPercentDiscount = 0,
                                                AggregateAmountPriceDiscount = 0,
                                                CustomerDiscount = attach.CustomerDiscount??0,
                                                CustomerDiscountRate = attach.CustomerDiscountRate??0,
                                                Description = attach.Description,
                                                Description_En = attach.Description,
                                                Discount = Math.Round(attach.Discount ?? 0, 0),
                                                DiscountInBaseCurrency = Math.Round(attach.Discount ?? 0, 0),
                                                Duty = Math.Round(attach.Duty ?? 0, 0),
                                                DutyInBaseCurrency = Math.Round(attach.Duty ?? 0, 0),
                                                IsAggregateDiscountInvoiceItem = false,
                                                IsReadyForProductOrder = false,
                                                NetPriceInBaseCurrency = Math.Round(attach.NetPrice ?? 0, 0),
                                                Price = Math.Round(attach.Price ?? 0, 0),
                                                PriceInBaseCurrency = Math.Round(attach.Price ?? 0, 0),
                                                PriceInfoDiscountRate = 0,
                                                PriceInfoPercentDiscount = 0,
                                                PriceInfoPriceDiscount = 0,
                                                Rate = 1,
                                                Tax = Math.Round(attach.Tax ?? 0, 0),
                                                TaxInBaseCurrency = Math.Round(attach.Tax ?? 0, 0),
                                                UsedQuantity = 0,
                                                ProductPackRef = null,
                                                DiscountQuotationItemRef = null,
                                                ProductPackQuantity = null
                                            });
                                            if (_item.Type == 2)
                                            {
                                                // Values added by name after the template take the
                                                // place of the template's values, so items of Type 2
                                                // are written with NULL StockRef and NULL
                                                // SecondaryQuantity.
                                                ParameterInvoiceDetail.Add("StockRef", null, null, null, null);
                                                ParameterInvoiceDetail.Add("SecondaryQuantity", null, null, null, null);
                                            }
                                            // The column list and the VALUES list pair up by
                                            // position, so a column added to one must go at the
                                            // same place in the other, with a parameter of the
                                            // same name on the template. The row's NetPrice goes
                                            // only into NetPriceInBaseCurrency; this insert has no
                                            // NetPrice column.
                                            var queryInsert = @"INSERT INTO [SLS].[QuotationItem]
           ([QuotationItemID]
           ,[QuotationRef]
           ,[RowID]
           ,[ItemRef]
           ,[TracingRef]
           ,[StockRef]
           ,[Quantity]
           ,[SecondaryQuantity]
           ,[Fee]
           ,[Price]
           ,[PriceInBaseCurrency]
           ,[Discount]
           ,[DiscountInBaseCurrency]
           ,[PriceInfoDiscountRate]
           ,[CustomerDiscountRate]
           ,[Addition]
           ,[AdditionInBaseCurrency]
           ,[Tax]
           ,[TaxInBaseCurrency]
           ,[Duty]
           ,[DutyInBaseCurrency]
           ,[NetPriceInBaseCurrency]
           ,[Rate]
           ,[UsedQuantity]
           ,[Description]
           ,[Description_En] 
           ,[PriceInfoPriceDiscount]
           ,[PriceInfoPercentDiscount]
           ,[CustomerDiscount]
           ,[ProductPackRef]
           ,[ProductPackQuantity]
           ,[AggregateAmountDiscountRate]
           ,[AggregateAmountPriceDiscount]
           ,[AggregateAmountPercentDiscount]
           ,[AdditionFactor_VatEffective]
           ,[AdditionFactorInBaseCurrency_VatEffective]
           ,[AdditionFactor_VatIneffective]
           ,[AdditionFactorInBaseCurrency_VatIneffective]
           ,[IsAggregateDiscountInvoiceItem]
           ,[IsReadyForProductOrder])
     VALUES (
           @QuotationItemID
           ,@QuotationRef
           ,@RowID
           ,@ItemRef
           ,@TracingRef
           ,@StockRef
           ,@Quantity
           ,@SecondaryQuantity
           ,@Fee
           ,@Price
           ,@PriceInBaseCurrency
           ,@Discount
           ,@DiscountInBaseCurrency
           ,@PriceInfoDiscountRate
           ,@CustomerDiscountRate
           ,@Addition
           ,@AdditionInBaseCurrency
           ,@Tax
           ,@TaxInBaseCurrency
           ,@Duty
           ,@DutyInBaseCurrency
           ,@NetPriceInBaseCurrency
           ,@Rate
           ,@UsedQuantity
           ,@Description
           ,@Description_En 
           ,@PriceInfoPriceDiscount
           ,@PriceInfoPercentDiscount
           ,@CustomerDiscount
           ,@ProductPackRef
           ,@ProductPackQuantity
           ,@AggregateAmountDiscountRate
           ,@AggregateAmountPriceDiscount
           ,@AggregateAmountPercentDiscount
           ,@AdditionFactor_VatEffective
           ,@AdditionFactorInBaseCurrency_VatEffective
           ,@AdditionFactor_VatIneffective
           ,@AdditionFactorInBaseCurrency_VatIneffective
           ,@IsAggregateDiscountInvoiceItem
           ,@IsReadyForProductOrder)";

                                            // The insert uses the template's values plus any
                                            // overrides added for Type 2 above.
                                            var exinvitem = _connection.Execute(queryInsert, ParameterInvoiceDetail, _transaction);
                                        }
                                        else
                                        {
                                            // A row whose item is not found undoes the header
                                            // update, the note, the delete and the earlier
                                            // inserts, the same as any other invalid row.
                                            _transaction.Rollback();
                                            _connection.Close();
                                            exreturn = "Application Error : Item Not Found";
                                            return exreturn;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The transaction is rolled back and the connection closed
                                        // before the error is rethrown out of the loop.
                                        _transaction.Rollback();
                                        _connection.Close();
                                        // Only one level is read: the inner exception's message if
                                        // there is one, otherwise the exception's own message.
                                        if (ex.InnerException != null)
                                        {
                                            throw new Exception("Application Error : " + ex.InnerException.Message);
                                        }
                                        else
                                        {
                                            throw new Exception("Application Error : " + ex.Message);
                                        }
                                    }
                                    // rowid grows only after a row is inserted, and every failure
                                    // leaves the loop, so committed rows are numbered 1 to n with
                                    // no gaps; three rows get 1, 2 and 3.
                                    rowid++;
                                }
                                // Commit happens once, after the last row, so the header update,
                                // the note, the delete and every insert are stored together or not
                                // at all.
                                _transaction.Commit();
                                _connection.Close();
                                // Reply on success is "QuotationId&Number", for example 1523 and
                                // 4071 give "1523&4071". Number is never null here, so _nextNumber
                                // does not appear in it.
                                exreturn = item.QuotationId + "&" + (item.Number ?? _nextNumber);
                                return exreturn;
                            }
                            else
                            {
                                _transaction.Rollback();
                                _connection.Close();
                                exreturn = "Application Error : QuotationItem Not Count";
                                return exreturn;
                            }
                        }
                        else
                        {
                            _transaction.Rollback();
                            _connection.Close();
                            // For example, a Number of 4071 that matches no row returns
                            // "Application Error : Quotation Cant Update : 0-4071".
                            exreturn = "Application Error : Quotation Cant Update : " + exinsert + "-" + item.Number;
                            return exreturn;
                        }
                    }
                    else
                    {
                        _transaction.Rollback();
                        _connection.Close();
                        // A null code or id becomes an empty string in the concatenation, so the
                        // code "C100" with no id gives "Application Error : Party Not Found :
                        // C100-".
                        exreturn = "Application Error : Party Not Found : " + item.CustomerPartyCode + "-" + item.CustomerPartyRef;
                        return exreturn;
                    }
                }
                catch (Exception ex)
                {
                    // Failures inside the transaction are returned as an error string rather than
                    // thrown.
                    _transaction.Rollback();
                    _connection.Close();
                    // Only ex.Message is returned here. Unlike the catches that throw, this one
                    // does not use the inner exception's message.
                    exreturn = "Application Error : " + ex.Message;
                    return exreturn;
                }
            }
            catch (Exception exl)
            {
                // Failures before the transaction starts, such as opening the connection, are
                // thrown with the inner message when there is one.
                if (exl.InnerException != null)
                {
                    // The new exception does not carry the original as its InnerException, so the
                    // caller gets the message but not the original stack trace.
                    throw new Exception("Application Error : " + exl.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + exl.Message);   
                }
            }
        }
    }
}
