using System.Text;
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// ERP rows the quotation and invoice tests share, inserted through the stand-in: two
    /// customers with their ledgers (DL codes 1001 and 1002), two users, a unit, a stock, three
    /// items (A-1 a good, B-2 a service, C-3 sold in boxes of 12), a sale type, two fiscal years
    /// and a currency. Quotations and their lines and notes are added per test.
    /// </summary>
    public static class SalesRows
    {
        public const string QuotationNote = "SG.Sales.InvoiceManagement.Common.DsQuotation";

        /// <summary>
        /// Posts the body with a token added, as a request of the program's clients, and returns
        /// the reply.
        /// </summary>
        public static async Task<JObject> Post(AppFactory app, string route, object body)
        {
            var json = JObject.FromObject(body);
            json["Token"] = await app.Token();
            var reply = await app.CreateClient().PostAsync("/api/" + route, new StringContent(json.ToString(), Encoding.UTF8, "application/json"));
            return JObject.Parse(await reply.Content.ReadAsStringAsync());
        }

        public static void InsertBase(AppFactory app)
        {
            if (app.Query<int>("SELECT COUNT(*) FROM GNR.Party").Single() > 0)
                return;
            app.Execute("INSERT INTO FMK.FiscalYear (FiscalYearId, Title, StartDate, EndDate) VALUES (1, '1404', '2025-03-21', '2026-03-20'), (2, '1405', '2026-03-21', '2027-03-20')");
            app.Execute("INSERT INTO SLS.SaleType (SaleTypeId, Number, Title) VALUES (1, 1, 'Retail')");
            app.Execute("INSERT INTO GNR.Currency (CurrencyID, Title, PrecisionCount) VALUES (1, 'Rial', 0)");
            app.Execute("INSERT INTO ACC.DL (DLId, Code, Title, Type) VALUES (10, '1001', 'Ali Rezaei', 1), (11, '1002', 'Sara Karimi', 1)");
            app.Execute("INSERT INTO GNR.Party (PartyId, Type, Name, LastName, DLRef, IsCustomer) VALUES (1, 1, 'Ali', 'Rezaei', 10, 1), (2, 1, 'Sara', 'Karimi', 11, 1)");
            app.Execute("INSERT INTO GNR.PartyAddress (PartyAddressId, PartyRef, IsMain, Address) VALUES (21, 1, 1, 'Tehran'), (22, 2, 1, 'Shiraz')");
            app.Execute("INSERT INTO FMK.[User] (UserID, Name, UserName) VALUES (1, 'Admin', 'admin@example.com'), (2, 'Seller', 'seller@example.com')");
            app.Execute("INSERT INTO INV.Unit (UnitID, Title) VALUES (1, 'Piece')");
            app.Execute("INSERT INTO INV.Stock (StockID, Code, Title) VALUES (1, 1, 'Main')");
            app.Execute("INSERT INTO INV.Item (ItemID, Type, Code, Title, UnitRef, UnitsRatio, IranCode, Sellable) VALUES (101, 1, 'A-1', 'Chair', 1, NULL, '2700101', 1), (102, 2, 'B-2', 'Delivery', 1, NULL, NULL, 1), (103, 1, 'C-3', 'Cup', 1, 12, '101', 1)");
        }

        /// <summary>
        /// A quotation of customer 1 with lines of A-1 (2 x 100) and B-2 (1 x 50), and a note.
        /// </summary>
        public static void InsertQuotation(AppFactory app, int id, int number, int customer = 1, int fiscalYear = 1, bool closed = false, string note = "Deliver on Monday")
        {
            app.Execute("INSERT INTO SLS.Quotation (QuotationId, CustomerPartyRef, SaleTypeRef, PartyAddressRef, Number, Date, ExpirationDate, CurrencyRef, DeliveryLocationRef, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, Addition, AdditionInBaseCurrency, Tax, TaxInBaseCurrency, Duty, DutyInBaseCurrency, NetPrice, NetPriceInBaseCurrency, Rate, Version, Creator, CreationDate, Closed, FiscalYearRef, CustomerRealName) " +
                        "VALUES (@id, @customer, 1, 21, @number, '2025-06-01', '2025-06-01', 1, 1, 250, 250, 10, 10, 0, 0, 24, 24, 0, 0, 264, 264, 1, 1, 1, '2025-06-01', @closed, @fiscalYear, 'Ali Rezaei')",
                new { id, customer, number, closed, fiscalYear });
            app.Execute("INSERT INTO SLS.QuotationItem (QuotationItemID, QuotationRef, RowID, ItemRef, StockRef, Quantity, Fee, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, Tax, TaxInBaseCurrency, NetPrice, NetPriceInBaseCurrency, Rate) VALUES " +
                        "(@first, @id, 1, 101, 1, 2, 100, 200, 200, 10, 10, 19, 19, 209, 209, 1), (@second, @id, 2, 102, NULL, 1, 50, 50, 50, 0, 0, 5, 5, 55, 55, 1)",
                new { id, first = id * 10 + 1, second = id * 10 + 2 });
            if (note != null)
                app.Execute("INSERT INTO FMK.ExtraData (ExtraDataID, EntityTypeName, EntityRef, Note, Version) VALUES (@ExtraDataID, @EntityTypeName, @EntityRef, @Note, 1)",
                    new { ExtraDataID = id, EntityTypeName = QuotationNote, EntityRef = id, Note = note });
        }

        /// <summary>
        /// Moves the table's key counter in FMK.IDGeneration past the keys the tests insert.
        /// </summary>
        public static void SetCounter(AppFactory app, string table, int lastId)
        {
            app.Execute("UPDATE FMK.IDGeneration SET LastId = @LastId WHERE TableName = @TableName", new { LastId = lastId, TableName = table });
        }
    }
}
