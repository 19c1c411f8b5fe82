/*
 * Seeds ERP tables with raw SQL through the fixture and reads them back through the lookup
 * endpoints. Each lookup is posted with a fresh token by the Rows helper, which insists on code
 * 200 and returns the "object" array. The three tests of LookupsTests share one database, so they
 * insert into separate tables or, for groupings, use separate ids and set checks that tolerate
 * each other's rows. LookupsEmptyTests has a fixture of its own and checks the failure code each
 * controller gives for an empty table.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// The treasury and sales/master lookups, and a grouping's code changed.
    /// </summary>
    public class LookupsTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public LookupsTests(AppFactory app)
        {
            _app = app;
        }

        /// <summary>
        /// With no body given, the request carries only a fresh token. The code check comes before
        /// the cast, so a failing lookup shows up as a wrong code rather than an invalid cast.
        /// </summary>
        private async Task<JArray> Rows(string url, object body = null)
        {
            var reply = await _app.Post(url, body ?? new { Token = await _app.Token() });
            Assert.Equal("200", (string)reply["code"]);
            return (JArray)reply["object"];
        }

        [Fact]
        public async Task TreasuryLookupsReturnTheBanksAccountsCashBoxesAndTerminals()
        {
            // Keys are given explicitly so the replies can be matched against known ids. The
            // reference columns, such as BankBranchRef 3, point at no inserted row and are only
            // read back.
            _app.Execute("INSERT INTO RPA.Bank (BankId, Title, Version) VALUES (7, 'Bank Seven', 1)");
            _app.Execute("INSERT INTO RPA.BankAccount (BankAccountId, BankBranchRef, AccountNo, DlRef, CurrencyRef, Balance) VALUES (11, 3, '0101-22', 40, 1, 1500)");
            _app.Execute("INSERT INTO RPA.Cash (CashId, Title, DlRef, CurrencyRef, FirstDate) VALUES (5, 'Front desk', 41, 1, @d)", new { d = new DateTime(2025, 3, 21) });
            _app.Execute("INSERT INTO RPA.Pos (PosId, BankAccountRef, TerminalNo, DlRef, CurrencyRef) VALUES (9, 11, 'T-900', 42, 1)");

            // Assert.Single requires each of these tables to hold only the row inserted here,
            // which holds because no other test of this class writes to them.
            var bank = Assert.Single(await Rows("/api/GetBank"));
            // Reply properties come back camel-cased: BankId is read as "bankId".
            Assert.Equal(7, (int)bank["bankId"]);
            Assert.Equal("Bank Seven", (string)bank["title"]);
            var account = Assert.Single(await Rows("/api/GetBankAccount"));
            Assert.Equal("0101-22", (string)account["accountNo"]);
            Assert.Equal(1500m, (decimal)account["balance"]);
            var cash = Assert.Single(await Rows("/api/GetCash"));
            Assert.Equal("Front desk", (string)cash["title"]);
            Assert.Equal(new DateTime(2025, 3, 21), (DateTime)cash["firstDate"]);
            var pos = Assert.Single(await Rows("/api/GetPos"));
            Assert.Equal("T-900", (string)pos["terminalNo"]);
            Assert.Equal(11, (int)pos["bankAccountRef"]);
        }

        [Fact]
        public async Task SalesAndMasterLookupsReturnTheirRowsAndGroupingsByEntity()
        {
            _app.Execute("INSERT INTO GNR.Currency (CurrencyID, Title, Title_En, ExchangeUnit) VALUES (1, 'Rial', 'IRR', 1)");
            _app.Execute("INSERT INTO FMK.FiscalYear (FiscalYearId, Title, StartDate, EndDate) VALUES (3, '1404', @s, @e)", new { s = new DateTime(2025, 3, 21), e = new DateTime(2026, 3, 20) });
            _app.Execute("INSERT INTO INV.Stock (StockID, Code, Title, IsActive) VALUES (2, 100, 'Main stock', 1)");
            _app.Execute("INSERT INTO SLS.SaleType (SaleTypeId, Number, Title) VALUES (4, 1, 'Retail')");
            _app.Execute("INSERT INTO INV.Unit (UnitID, Title) VALUES (6, 'Piece')");
            _app.Execute("INSERT INTO SLS.PriceNote (PriceNoteID, Title) VALUES (8, 'Spring prices')");
            _app.Execute("INSERT INTO FMK.[User] (UserID, Name) VALUES (1, 'Admin')");
            _app.Execute("INSERT INTO ACC.Account (AccountId, Title) VALUES (12, 'Sales')");
            // Passing an array runs the insert once per element, giving three groupings. FullCode
            // is set equal to Code.
            _app.Execute("INSERT INTO GNR.Grouping (GroupingID, EntityType, Code, Title, FullCode) VALUES (@id, @entity, @code, @title, @code)", new[]
            {
                new { id = 21, entity = "Party", code = "01", title = "Wholesale" },
                new { id = 22, entity = "Item", code = "02", title = "Drinks" },
                new { id = 23, entity = "Party", code = "03", title = "Retail" },
            });

            var currency = Assert.Single(await Rows("/api/GetCurrency"));
            Assert.Equal("IRR", (string)currency["title_En"]);
            var year = Assert.Single(await Rows("/api/GetFiscalYears"));
            Assert.Equal("1404", (string)year["title"]);
            Assert.Equal(new DateTime(2025, 3, 21), (DateTime)year["startDate"]);
            var stock = Assert.Single(await Rows("/api/GetStock"));
            Assert.Equal(100, (int)stock["code"]);
            Assert.Equal("Retail", (string)Assert.Single(await Rows("/api/GetSaleType"))["title"]);
            // Superset rather than equality, because
            // UpdateGroupingCodeChangesTheCodeOfThatGroupingOnly adds groupings 31 and 32 to the
            // same database and may run first.
            Assert.Superset(new HashSet<int> { 21, 22, 23 }, (await Rows("/api/GetGrouping")).Select(g => (int)g["groupingID"]).ToHashSet());

            var parties = await Rows("/api/GetGroupingByEntity", new { Token = await _app.Token(), Entity = "Party" });
            // Only the two Party groupings come back, in the order of their ids and codes (21/01
            // before 23/03); Drinks, an Item grouping, is left out.
            Assert.Equal(new[] { "Wholesale", "Retail" }, parties.Select(g => (string)g["title"]));
            Assert.All(parties, g => Assert.Equal("Party", (string)g["entityType"]));

            // VariableConfiguration is a GET with no token and gathers several lookups in one
            // object. Its lists name fields differently from the tables: the sale type's key comes
            // out as id (4, not its Number 1), and a user's Name as title.
            var variables = await _app.GetJson("/api/VariableConfiguration");
            Assert.Equal("200", (string)variables["code"]);
            var config = variables["object"];
            Assert.Equal("Piece", (string)config["unit"].Single()["title"]);
            Assert.Equal(4, (int)config["saleType"].Single()["id"]);
            Assert.Equal(100, (int)config["stock"].Single()["code"]);
            Assert.Equal("Main stock", (string)config["stock"].Single()["title"]);
            Assert.Equal("1404", (string)config["fiscalYears"].Single()["title"]);
            Assert.Equal(8, (int)config["priceNoteItem"].Single()["id"]);
            Assert.Equal("Rial", (string)config["currency"].Single()["title"]);
            Assert.Equal("Admin", (string)config["users"].Single()["title"]);
            Assert.Equal(12, (int)config["acc"].Single()["id"]);
        }

        [Fact]
        public async Task UpdateGroupingCodeChangesTheCodeOfThatGroupingOnly()
        {
            // Two groupings are inserted so the test can show that the one not named keeps its
            // code.
            _app.Execute("INSERT INTO GNR.Grouping (GroupingID, EntityType, Code, Title, FullCode) VALUES (31, 'Item', '10', 'Tools', '10'), (32, 'Item', '11', 'Paint', '11')");

            var reply = await _app.Post("/api/UpdateGroupingCodeByGroupId", new { Token = await _app.Token(), GroupingRef = 31, Code = "77" });

            Assert.Equal("200", (string)reply["code"]);
            // Ordered by GroupingID, so 31's new code "77" comes first and 32's untouched "11"
            // second.
            Assert.Equal(new[] { "77", "11" }, _app.Query<string>("SELECT Code FROM GNR.Grouping WHERE GroupingID IN (31, 32) ORDER BY GroupingID"));

            // An id with no row gives 804 and isOk false rather than an error.
            var unknown = await _app.Post("/api/UpdateGroupingCodeByGroupId", new { Token = await _app.Token(), GroupingRef = 999, Code = "78" });
            Assert.Equal("804", (string)unknown["code"]);
            Assert.False((bool)unknown["isOk"]);
        }
    }

    /// <summary>
    /// The answer each lookup gives when its table has no rows (its own, empty database).
    /// </summary>
    public class LookupsEmptyTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public LookupsEmptyTests(AppFactory app)
        {
            _app = app;
        }

        [Fact]
        public async Task EmptyTablesGiveEachControllersEmptyAnswer()
        {
            var token = await _app.Token();
            // The empty answer differs between controllers, so each route is paired with its own
            // code; isOk must be false for every one.
            foreach (var (url, code) in new[]
            {
                ("/api/GetBank", "801"), ("/api/GetBankAccount", "801"), ("/api/GetCash", "801"), ("/api/GetPos", "801"), ("/api/GetStock", "801"),
                ("/api/GetCurrency", "202"), ("/api/GetFiscalYears", "202"), ("/api/GetGrouping", "202"), ("/api/GetSaleType", "804"),
            })
            {
                var reply = await _app.Post(url, new { Token = token });
                Assert.Equal(code, (string)reply["code"]);
                Assert.False((bool)reply["isOk"]);
            }

            // This insert has to follow the loop, or GetGrouping above would no longer be empty.
            // With only an Item grouping present, filtering by Party still answers 202 with an
            // empty array.
            _app.Execute("INSERT INTO GNR.Grouping (GroupingID, EntityType, Code, Title, FullCode) VALUES (1, 'Item', '01', 'Tools', '01')");
            var otherEntity = await _app.Post("/api/GetGroupingByEntity", new { Token = token, Entity = "Party" });
            Assert.Equal("202", (string)otherEntity["code"]);
            Assert.Empty((JArray)otherEntity["object"]);

            // Unlike the single lookups, VariableConfiguration answers 200 on empty tables, with
            // empty lists.
            var variables = await _app.GetJson("/api/VariableConfiguration");
            Assert.Equal("200", (string)variables["code"]);
            Assert.Empty((JArray)variables["object"]["unit"]);
        }
    }
}
