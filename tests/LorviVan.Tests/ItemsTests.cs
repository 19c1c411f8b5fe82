/*
 * Tests the item endpoints: reads with stock, prices and property values, paging windows,
 * searches, and updates and deletes. Every test first calls Seed, which inserts the shared ERP
 * rows once per fixture and returns the cached API token, so the tests do not depend on their
 * order. Tests that write use items of their own from InsertItem or extra rows, so the seeded rows
 * keep the figures the read tests expect. Rows turns a reply into its object array after checking
 * code 200; 202 marks an empty result, 804 an application error and 800 a missing token.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// Items read with their stock and prices, their property values, item
    /// updates and deletes. The ERP rows shared by the reads are inserted once (items 1 to 3);
    /// the tests that change items work on items of their own (100 and up).
    /// </summary>
    public class ItemsTests : IClassFixture<AppFactory>
    {
        /// <summary>
        /// Shared by every test in the class, together with its database and cached token.
        /// </summary>
        private readonly AppFactory _app;

        public ItemsTests(AppFactory app)
        {
            _app = app;
        }

        /// <summary>
        /// Item 1 "Blue pen" (code A-100): stock 1 holds 10 and stock 2 holds 4 in fiscal year 1,
        /// stock 1 holds 50 in year 2; sale type 1 costs 1000, sale type 2 costs 900. Item 2 "Red
        /// pencil" (A-200, unit 2, with tracing): two lots of 3 and 5 in stock 1, nothing in stock
        /// 2; sale type 1 costs 500. Item 3 "Installation service" (S-1) is a service.
        /// </summary>
        private async Task<string> Seed()
        {
            // The token is fetched before any ERP rows exist; Token() returns the cached value on
            // later calls.
            var token = await _app.Token();
            // xUnit builds a new test class per test but keeps one fixture, so Seed runs before
            // every test; finding item 1 means the rows are already there.
            if (_app.Query<int>("SELECT ItemID FROM INV.Item WHERE ItemID = 1").Any())
                return token;
            // Given an array, Dapper runs the statement once for each element.
            _app.Execute("INSERT INTO INV.Unit (UnitID, Title) VALUES (@UnitID, @Title)",
                new[] { new { UnitID = 1, Title = "Piece" }, new { UnitID = 2, Title = "Box" } });
            _app.Execute("INSERT INTO INV.Stock (StockID, Code, Title) VALUES (@StockID, @Code, @Title)",
                new[] { new { StockID = 1, Code = 101, Title = "Main store" }, new { StockID = 2, Code = 102, Title = "Second store" } });
            // The ids 1 and 2 are what requests and defaults refer to; the titles are only stored.
            _app.Execute("INSERT INTO FMK.FiscalYear (FiscalYearId, Title) VALUES (@Id, @Title)",
                new[] { new { Id = 1, Title = "1403" }, new { Id = 2, Title = "1404" } });
            _app.Execute("INSERT INTO SLS.SaleType (SaleTypeId, Title) VALUES (@Id, @Title)",
                new[] { new { Id = 1, Title = "Retail" }, new { Id = 2, Title = "Wholesale" } });
            _app.Execute("INSERT INTO SLS.PriceNote (PriceNoteID, Title) VALUES (1, 'Prices')");
            _app.Execute("INSERT INTO INV.Tracing (TracingID, Title) VALUES (@Id, @Title)",
                new[] { new { Id = 1, Title = "Lot A" }, new { Id = 2, Title = "Lot B" } });
            // Title_En takes the Title value. Only item 1 has coding group 9 and only item 2 has
            // sale group 8, which the grouping reads rely on. Item 2's modification date is the
            // only one later than the cutoff PagingWindows passes.
            _app.Execute("INSERT INTO INV.Item (ItemID, Type, Code, Title, Title_En, UnitRef, CanHaveTracing, Sellable, IsActive, SaleGroupRef, CodingGroupRef, LastModificationDate) VALUES (@ItemID, @Type, @Code, @Title, @Title, @UnitRef, @CanHaveTracing, 1, 1, @SaleGroupRef, @CodingGroupRef, @Date)",
                new[]
                {
                    new { ItemID = 1, Type = 1, Code = "A-100", Title = "Blue pen", UnitRef = 1, CanHaveTracing = false, SaleGroupRef = (int?)7, CodingGroupRef = (int?)9, Date = new DateTime(2024, 1, 1) },
                    new { ItemID = 2, Type = 1, Code = "A-200", Title = "Red pencil", UnitRef = 2, CanHaveTracing = true, SaleGroupRef = (int?)8, CodingGroupRef = (int?)null, Date = new DateTime(2025, 6, 1) },
                    new { ItemID = 3, Type = 2, Code = "S-1", Title = "Installation service", UnitRef = 1, CanHaveTracing = false, SaleGroupRef = (int?)null, CodingGroupRef = (int?)null, Date = new DateTime(2023, 1, 1) },
                });
            // Items 1 and 2 are linked to both stocks; item 3, the service, is linked to none.
            // Item 2 has no summary row in stock 2, which search shows as quantity 0.
            _app.Execute("INSERT INTO INV.ItemStock (ItemStockID, ItemRef, StockRef) VALUES (@Id, @ItemRef, @StockRef)",
                new[] { new { Id = 1, ItemRef = 1, StockRef = 1 }, new { Id = 2, ItemRef = 1, StockRef = 2 }, new { Id = 3, ItemRef = 2, StockRef = 1 }, new { Id = 4, ItemRef = 2, StockRef = 2 } });
            // In each row Quantity = Input − Output, e.g. 12 − 2 = 10. Item 2's lots in stock 1
            // total 3 + 5 = 8, with inputs 3 + 6 = 9. Item 1 has rows in both years: 10 and 4 in
            // year 1, 50 in year 2.
            _app.Execute("INSERT INTO INV.ItemStockSummary (ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, Quantity, SaleQuantity, SaleWithReserveQuantity, FiscalYearRef) VALUES (@Id, @StockRef, @ItemRef, @TracingRef, 1, 1, @Input, @Output, @Quantity, 0, 0, @FiscalYearRef)",
                new[]
                {
                    new { Id = 1, StockRef = 1, ItemRef = 1, TracingRef = (int?)null, Input = 12m, Output = 2m, Quantity = 10m, FiscalYearRef = 1 },
                    new { Id = 2, StockRef = 2, ItemRef = 1, TracingRef = (int?)null, Input = 4m, Output = 0m, Quantity = 4m, FiscalYearRef = 1 },
                    new { Id = 3, StockRef = 1, ItemRef = 1, TracingRef = (int?)null, Input = 50m, Output = 0m, Quantity = 50m, FiscalYearRef = 2 },
                    new { Id = 4, StockRef = 1, ItemRef = 2, TracingRef = (int?)1, Input = 3m, Output = 0m, Quantity = 3m, FiscalYearRef = 1 },
                    new { Id = 5, StockRef = 1, ItemRef = 2, TracingRef = (int?)2, Input = 6m, Output = 1m, Quantity = 5m, FiscalYearRef = 1 },
                });
            // Item 2 has no wholesale (sale type 2) price, so a wholesale read for it is empty.
            // Item 3's single price of 2000 is the one a service search shows.
            _app.Execute("INSERT INTO SLS.PriceNoteItem (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount) VALUES (@Id, 1, @SaleTypeRef, @ItemRef, 1, @Fee, 1, 0)",
                new[]
                {
                    new { Id = 1, SaleTypeRef = 1, ItemRef = 1, Fee = 1000m },
                    new { Id = 2, SaleTypeRef = 2, ItemRef = 1, Fee = 900m },
                    new { Id = 3, SaleTypeRef = 1, ItemRef = 2, Fee = 500m },
                    new { Id = 4, SaleTypeRef = 1, ItemRef = 3, Fee = 2000m },
                });
            // Only item 1 has property amounts; a read for item 2 answers 804.
            _app.Execute("INSERT INTO INV.ItemPropertyAmount (ItemPropertyAmountID, ItemRef, PropertyAmount1, PropertyAmount2) VALUES (1, 1, 'Blue', 'Large')");
            // Number sets the order Colour, Size. Details 1 and 2 belong to Colour and detail 3 to
            // Size, and are read back under their property.
            _app.Execute("INSERT INTO INV.Property (PropertyID, Title, Title_En, IsSelectable, IsActive, Number) VALUES (@Id, @Title, @Title, 1, 1, @Number)",
                new[] { new { Id = 1, Title = "Colour", Number = 1 }, new { Id = 2, Title = "Size", Number = 2 } });
            _app.Execute("INSERT INTO INV.PropertyDetail (PropertyDetailID, Title, PropertyRef) VALUES (@Id, @Title, @PropertyRef)",
                new[] { new { Id = 1, Title = "Blue", PropertyRef = 1 }, new { Id = 2, Title = "Red", PropertyRef = 1 }, new { Id = 3, Title = "Large", PropertyRef = 2 } });
            return token;
        }

        /// <summary>An item of a test's own, with no stock and no price rows.</summary>
        private void InsertItem(int id)
        {
            // The code is unique per id. The item has no stock, summary or price rows, and its
            // modification date predates the PagingWindows cutoff, so it stays out of that window.
            _app.Execute("INSERT INTO INV.Item (ItemID, Type, Code, Title, Title_En, UnitRef, CanHaveTracing, Sellable, IsActive, LastModificationDate) VALUES (@Id, 1, @Code, 'Old title', 'Old title', 1, 0, 1, 1, '2020-01-01')",
                new { Id = id, Code = "T-" + id });
        }

        /// <summary>
        /// Any code other than 200 fails the test here.
        /// </summary>
        private static JArray Rows(JObject reply)
        {
            Assert.Equal("200", (string)reply["code"]);
            return (JArray)reply["object"];
        }

        /// <summary>
        /// Sorted, so the expectation does not depend on the order the endpoint returns rows in.
        /// </summary>
        private static decimal[] Quantities(JToken rows) => rows.Select(r => (decimal)r["quantity"]).OrderBy(q => q).ToArray();

        [Fact]
        public async Task ReadItemsAllByRefByCodeByUnitAndPaged()
        {
            var token = await Seed();

            // Items added by other tests (100 and up) may be listed too, so only ids up to 3 are
            // checked in order, while the whole list must be in descending id order.
            var all = Rows(await _app.Post("/api/GetItem", new { Token = token })).Select(i => (int)i["itemID"]).ToList();
            Assert.Equal(new[] { 3, 2, 1 }, all.Where(id => id <= 3));
            Assert.Equal(all.OrderByDescending(id => id), all);

            Assert.Equal("Blue pen", (string)Rows(await _app.Post("/api/GetItemByItemRef", new { Token = token, ItemRef = 1 })).Single()["title"]);
            Assert.Equal(2, (int)Rows(await _app.Post("/api/GetItemByItemCode", new { Token = token, ItemCode = "A-200" })).Single()["itemID"]);
            Assert.Equal(2, (int)Rows(await _app.Post("/api/GetItemByUnitRef", new { Token = token, UnitRef = 2 })).Single()["itemID"]);
            // An unknown item answers 202 rather than an error code.
            Assert.Equal("202", (string)(await _app.Post("/api/GetItemByItemRef", new { Token = token, ItemRef = 999 }))["code"]);

            // One item with its stock per warehouse in the default fiscal year and its prices.
            var limited = Rows(await _app.Post("/api/GetItemLimited", new { Token = token, Limited = 1, Skip = 1, ItemRef = 1 })).Single();
            // Only fiscal year 1 counts here, so item 1's 50 in year 2 is absent; stock 2 (4)
            // comes before stock 1 (10), and the wholesale price 900 before the retail price 1000.
            var stock = limited["itemStockSummary"];
            Assert.Equal(new[] { 2, 1 }, stock.Select(s => (int)s["stockRef"]));
            Assert.Equal(new[] { 4m, 10m }, stock.Select(s => (decimal)s["quantity"]));
            Assert.Equal(new[] { 900m, 1000m }, limited["priceNoteItem"].Select(p => (decimal)p["fee"]));

            // Limited 2 and Skip 3 select ids 2 to 3.
            var byId = Rows(await _app.Post("/api/GetItemLimitedByItemId", new { Token = token, Limited = 2, Skip = 3 }));
            Assert.Equal(new[] { 2, 3 }, byId.Select(i => (int)i["itemID"]).OrderBy(id => id));
            // Item 2's two lots in stock 1 come back as one row of 3 + 5 = 8, and stock 2, which
            // has no summary row, adds none.
            Assert.Equal(8m, (decimal)byId.Single(i => (int)i["itemID"] == 2)["itemStockSummary"].Single()["quantity"]);
        }

        [Fact]
        public async Task ReadSalePrices()
        {
            var token = await Seed();

            // Each price row of item 1 also carries its title and code.
            var prices = Rows(await _app.Post("/api/GetItemPriceByItemId", new { Token = token, ItemRef = 1 }));
            Assert.Equal(new[] { 900m, 1000m }, prices.Select(p => (decimal)p["fee"]).OrderBy(f => f));
            Assert.All(prices, p => Assert.Equal("Blue pen", (string)p["title"]));
            Assert.All(prices, p => Assert.Equal("A-100", (string)p["code"]));

            var all = Rows(await _app.Post("/api/GetItemPricePriceItem", new { Token = token }));
            Assert.Equal(2000m, (decimal)all.Single(p => (int)p["priceNoteItemID"] == 4)["fee"]);
            // The seeded prices 1 to 4 must all be present; other tests may add rows of their own.
            Assert.Subset(all.Select(p => (int)p["priceNoteItemID"]).ToHashSet(), new HashSet<int> { 1, 2, 3, 4 });
        }

        [Fact]
        public async Task ReadItemsWithStockQuantityAndPrice()
        {
            var token = await Seed();

            // Every summary row of the item (all years and stocks) with its price for the sale type.
            var quantityPrice = Rows(await _app.Post("/api/GetItemQuantityPrice", new { Token = token, ItemRef = 1, SaleTypeRef = 1 }));
            // All three summary rows of item 1 (10, 4 and 50) come with the sale type 1 fee 1000
            // and the title of unit 1.
            Assert.Equal(new[] { 4m, 10m, 50m }, Quantities(quantityPrice));
            Assert.All(quantityPrice, r => Assert.Equal(1000m, (decimal)r["fee"]));
            Assert.All(quantityPrice, r => Assert.Equal("Piece", (string)r["unitTitle"]));

            // By reference, all years are nested: 3 summary rows and both prices.
            var byRef = Rows(await _app.Post("/api/GetItemQuantityPriceByItemRef", new { Token = token, ItemRef = 1 })).Single();
            Assert.Equal(2, byRef["priceNoteItem"].Count());
            Assert.Equal(new[] { 4m, 10m, 50m }, Quantities(byRef["itemStockSummary"]));

            // By code, only fiscal year 1 is nested, so 50 from year 2 is missing.
            var byCode = Rows(await _app.Post("/api/GetItemQuantityPriceByItemCode", new { Token = token, ItemCode = "A-100" })).Single();
            Assert.Equal(new[] { "Main store", "Second store" }, byCode["itemStockSummary"].Select(s => (string)s["stockTitle"]).OrderBy(t => t));
            Assert.Equal(new[] { 4m, 10m }, Quantities(byCode["itemStockSummary"]));
            Assert.Equal(2, byCode["priceNoteItem"].Count());

            // "Blue" matches only "Blue pen", and the result is limited to year 1 as by code.
            var search = Rows(await _app.Post("/api/GetItemQuantityPriceByItemSearch", new { Token = token, Search = "Blue" })).Single();
            Assert.Equal(new[] { 4m, 10m }, Quantities(search["itemStockSummary"]));

            // Year 2, stock 1 holds only the 50 row, priced at the wholesale fee 900.
            var bySaleType = Rows(await _app.Post("/api/GetItemQuantityPriceBySaleTypeFiscalYearsStockRef", new { Token = token, ItemRef = 1, SaleTypeRef = 2, FiscalYearsRef = 2, StockRef = 1 })).Single();
            Assert.Equal(50m, (decimal)bySaleType["quantity"]);
            Assert.Equal(900m, (decimal)bySaleType["fee"]);
            Assert.Equal("Main store", (string)bySaleType["stockTitle"]);

            var full = Rows(await _app.Post("/api/GetItemQuantityPriceFull", new { Token = token, ItemRef = 1 }));
            // Item 1 has 3 summary rows and 2 price rows, and 6 is their product.
            Assert.Equal(6, full.Count);

            var properties = Rows(await _app.Post("/api/GetItemQuantityPriceProperties", new { Token = token, ItemRef = 1, SaleTypeRef = 1 }));
            Assert.Equal(new[] { 4m, 10m, 50m }, Quantities(properties));
            // Every row carries item 1's property amounts.
            Assert.All(properties, r => Assert.Equal("Blue", (string)r["propertyAmount1"]));

            // Year 1, stock 2 leaves the single 4 row; the second property amount is also joined.
            var propertiesByStock = Rows(await _app.Post("/api/GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef", new { Token = token, ItemRef = 1, SaleTypeRef = 1, FiscalYearsRef = 1, StockRef = 2 })).Single();
            Assert.Equal(4m, (decimal)propertiesByStock["quantity"]);
            Assert.Equal("Large", (string)propertiesByStock["propertyAmount2"]);

            // Without Token both grouping reads answer 800 before any lookup.
            Assert.Equal("800", (string)(await _app.Post("/api/GetItemQuantityPriceByGroupingCode", new { GroupingCode = "9" }))["code"]);
            Assert.Equal("800", (string)(await _app.Post("/api/GetItemQuantityPriceByGroupingRef", new { GroupingRef = 8 }))["code"]);
            // GroupingCode "9" matches item 1's coding group, giving the same 6 rows as the full
            // read.
            var byCodingGroup = Rows(await _app.Post("/api/GetItemQuantityPriceByGroupingCode", new { Token = token, GroupingCode = "9" }));
            Assert.Equal(6, byCodingGroup.Count);
            Assert.All(byCodingGroup, r => Assert.Equal(1, (int)r["itemID"]));

            // GroupingRef 8 matches item 2's sale group: its two lots, at fee 500.
            var bySaleGroup = Rows(await _app.Post("/api/GetItemQuantityPriceByGroupingRef", new { Token = token, GroupingRef = 8 }));
            Assert.Equal(new[] { 3m, 5m }, Quantities(bySaleGroup));
            Assert.All(bySaleGroup, r => Assert.Equal(500m, (decimal)r["fee"]));

            // ItemRef carries 9 here, item 1's coding group and no item id; year 1, stock 1 gives
            // item 1's 10 at 1000.
            var byCodingGroupAndStock = Rows(await _app.Post("/api/GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef", new { Token = token, ItemRef = 9, FiscalYearsRef = 1, StockRef = 1, SaleTypeRef = 1 })).Single();
            Assert.Equal(10m, (decimal)byCodingGroupAndStock["quantity"]);
            Assert.Equal(1000m, (decimal)byCodingGroupAndStock["fee"]);
        }

        [Fact]
        public async Task ReadItemPropertyValues()
        {
            var token = await Seed();

            // This endpoint reads ItemId, not ItemRef.
            var amounts = Rows(await _app.Post("/api/GetItemPropertyByItemRef", new { Token = token, ItemId = 1 })).Single();
            Assert.Equal("Blue", (string)amounts["propertyAmount1"]);
            Assert.Equal("Large", (string)amounts["propertyAmount2"]);
            var none = await _app.Post("/api/GetItemPropertyByItemRef", new { Token = token, ItemId = 2 });
            // Item 2 has no property amount row, so the reply is 804 with a message instead of an
            // empty list.
            Assert.Equal("804", (string)none["code"]);
            Assert.Equal("Application Error : Item Not Found", (string)none["object"]);

            var properties = Rows(await _app.Post("/api/GetItemPropertyValueClient", new { Token = token }));
            // Properties come in Number order, each with its own details nested.
            Assert.Equal(new[] { "Colour", "Size" }, properties.Select(p => (string)p["title"]));
            Assert.Equal(new[] { "Blue", "Red" }, properties[0]["propertyDetail"].Select(d => (string)d["title"]));
            Assert.Equal(new[] { "Large" }, properties[1]["propertyDetail"].Select(d => (string)d["title"]));
        }

        [Fact]
        public async Task UpdateItemFieldsAndOneSalePrice()
        {
            var token = await Seed();
            // Item 103 gets two retail prices of 100, one for unit 1 and one for unit 2.
            InsertItem(103);
            _app.Execute("INSERT INTO SLS.PriceNoteItem (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee) VALUES (@Id, 1, 1, 103, @UnitRef, 100)",
                new[] { new { Id = 103, UnitRef = 1 }, new { Id = 104, UnitRef = 2 } });

            var updated = await _app.Post("/api/UpdateItemByCode", new { Token = token, ItemID = 103, Type = 2, Code = "T-103b", Title = "New title", BarCode = "123", UnitRef = 3, Sellable = true, IsActive = true, TaxRate = 9m, SaleGroupRef = 7 });
            Assert.Equal("200", (string)updated["code"]);
            var item = _app.Query<(int Type, string Code, string Title, string Title_En, string BarCode, int UnitRef, decimal TaxRate, int SaleGroupRef)>(
                "SELECT Type, Code, Title, Title_En, BarCode, UnitRef, TaxRate, SaleGroupRef FROM INV.Item WHERE ItemID = 103").Single();
            // Type stays 1 though 2 was sent, while code, title, barcode, unit, tax rate and sale
            // group take the new values; Title_En follows Title.
            Assert.Equal((1, "T-103b", "New title", "New title", "123", 3, 9m, 7), item);

            var price = await _app.Post("/api/UpdatePriceNoteItemByItemRef", new { Token = token, ItemRef = 103, SaleTypeRef = 1, UnitRef = 1, Fee = 150m });
            Assert.Equal("200", (string)price["code"]);
            // The reply object is 1, and the query ordered by unit shows only the unit 1 row
            // changed to 150 while unit 2 keeps 100.
            Assert.Equal(1, (int)price["object"]);
            Assert.Equal(new[] { 150m, 100m }, _app.Query<decimal>("SELECT Fee FROM SLS.PriceNoteItem WHERE ItemRef = 103 ORDER BY UnitRef"));
        }

        [Fact]
        public async Task DeleteItem()
        {
            var token = await Seed();
            InsertItem(104);

            var deleted = await _app.Post("/api/DeleteItemByItemRef", new { Token = token, ItemId = 104 });
            Assert.Equal("200", (string)deleted["code"]);
            Assert.Equal("Success", (string)deleted["object"]);
            // The item row itself is gone after the Success reply.
            Assert.Empty(_app.Query<int>("SELECT ItemID FROM INV.Item WHERE ItemID = 104"));

            var noId = await _app.Post("/api/DeleteItemByItemRef", new { Token = token });
            // A request with no ItemId answers 804 and names the missing field.
            Assert.Equal("804", (string)noId["code"]);
            Assert.Equal("Application Error : PleaseEnterItemId", (string)noId["object"]);
        }

        [Fact]
        public async Task PagingWindows()
        {
            var token = await Seed();

            // GetItemLimited numbers the rows by item id and returns rows Limited to Skip.
            var window = Rows(await _app.Post("/api/GetItemLimited", new { Token = token, Limited = 2, Skip = 3 }));
            // Items 1 to 3 have the lowest ids, so rows 2 to 3 are items 2 and 3.
            Assert.Equal(new[] { 2, 3 }, window.Select(i => (int)i["itemID"]).OrderBy(id => id));
            // With a date, only items changed after it are numbered.
            var changed = Rows(await _app.Post("/api/GetItemLimited", new { Token = token, Limited = 1, Skip = 3, Date = new DateTime(2024, 6, 1) }));
            // Only item 2 was changed after the date, so it is row 1 and the only row in the
            // window 1 to 3.
            Assert.Equal(2, (int)changed.Single()["itemID"]);

            // GetItemLimitedByItemId takes the window on the ids themselves.
            var byId = Rows(await _app.Post("/api/GetItemLimitedByItemId", new { Token = token, Limited = 1, Skip = 2 }));
            // Ids 1 to 2, whatever their row numbers.
            Assert.Equal(new[] { 1, 2 }, byId.Select(i => (int)i["itemID"]).OrderBy(id => id));

            // GetItemQuantityPriceFull takes Limited rows after Skip of the item's 6 rows.
            Assert.Equal(2, Rows(await _app.Post("/api/GetItemQuantityPriceFull", new { Token = token, ItemRef = 1, Limited = 2, Skip = 3 })).Count);
            // After skipping 5 of the 6 rows only one remains, though Limited allows 2.
            Assert.Single(Rows(await _app.Post("/api/GetItemQuantityPriceFull", new { Token = token, ItemRef = 1, Limited = 2, Skip = 5 })));
        }

        [Fact]
        public async Task ItemSearchByTextAndByCode()
        {
            var token = await Seed();

            // Text matches titles; each warehouse the item is kept in shows, an empty one with 0,
            // and a traced item's lots are summed per warehouse.
            var pens = Rows(await _app.Post("/api/GetItemQuantityPriceByItemSearch", new { Token = token, Search = "pen" }));
            // Search matches parts of titles: "pen" finds both "Blue pen" and "Red pencil".
            Assert.Equal(new[] { 1, 2 }, pens.Select(i => (int)i["itemID"]).OrderBy(id => id));
            var pen = pens.Single(i => (int)i["itemID"] == 1)["itemStockSummary"];
            // Item 1 in year 1: stock 1 holds 10 and stock 2 holds 4.
            Assert.Equal(new[] { (1, 10m), (2, 4m) }, pen.Select(s => ((int)s["stockRef"], (decimal)s["quantity"])).OrderBy(s => s.Item1));
            var pencil = pens.Single(i => (int)i["itemID"] == 2)["itemStockSummary"];
            // Item 2: stock 1 sums its lots to 8 with inputs 9, and stock 2, linked but without
            // summary rows, shows 0 and 0.
            Assert.Equal(new[] { (1, 8m, 9m), (2, 0m, 0m) }, pencil.Select(s => ((int)s["stockRef"], (decimal)s["quantity"], (decimal)s["inputQuantity"])).OrderBy(s => s.Item1));
            // The zero row still carries its stock's title from INV.Stock.
            Assert.Equal("Second store", (string)pencil.Single(s => (int)s["stockRef"] == 2)["stockTitle"]);

            // A code matches exactly; a service has one fixed row and is not looked up in stock.
            var service = Rows(await _app.Post("/api/GetItemQuantityPriceByItemSearch", new { Token = token, Search = "S-1" })).Single();
            // Item 3 is not linked to any stock, yet it gets one row with stock 0, quantity 1 and
            // a fixed stock title.
            var serviceRow = service["itemStockSummary"].Single();
            Assert.Equal((0, 1m, "خدمات"), ((int)serviceRow["stockRef"], (decimal)serviceRow["quantity"], (string)serviceRow["stockTitle"]));
            Assert.Equal(2000m, (decimal)service["priceNoteItem"].Single()["fee"]);

            var nothing = await _app.Post("/api/GetItemQuantityPriceByItemSearch", new { Token = token, Search = "no such item" });
            Assert.Equal("804", (string)nothing["code"]);
            // With no match the reply is 804 rather than 202.
            Assert.Equal("Application Error : CantFindItem", (string)nothing["object"]);

            // By code, a traced item lists its lots with their titles.
            var traced = Rows(await _app.Post("/api/GetItemQuantityPriceByItemCode", new { Token = token, ItemCode = "A-200" })).Single();
            // By code, item 2's lots stay separate rows with their tracing titles, unlike the
            // summed search row.
            Assert.Equal(new[] { ("Lot A", 3m), ("Lot B", 5m) }, traced["itemStockSummary"].Select(s => ((string)s["tracingTitle"], (decimal)s["quantity"])).OrderBy(s => s.Item1));
            var noCode = await _app.Post("/api/GetItemQuantityPriceByItemCode", new { Token = token, ItemCode = "" });
            Assert.Equal("804", (string)noCode["code"]);
            // An empty code is refused with 804 before any lookup.
            Assert.Equal("Application Error : Please Enter Item Code", (string)noCode["object"]);
        }

        [Fact]
        public async Task QuantityPerStockAndFiscalYear()
        {
            var token = await Seed();

            // Fiscal year and stock left out are the settings' (1 and 1).
            Assert.Equal(10m, (decimal)Rows(await _app.Post("/api/GetItemQuantityPriceBySaleTypeFiscalYearsStockRef", new { Token = token, ItemRef = 1, SaleTypeRef = 1 })).Single()["quantity"]);
            // Only the stock is given, so the year defaults to 1: item 1 holds 4 in stock 2.
            Assert.Equal(4m, (decimal)Rows(await _app.Post("/api/GetItemQuantityPriceBySaleTypeFiscalYearsStockRef", new { Token = token, ItemRef = 1, SaleTypeRef = 1, StockRef = 2 })).Single()["quantity"]);
            // Only the year is given, so the stock defaults to 1: item 1 holds 50 there in year 2.
            Assert.Equal(50m, (decimal)Rows(await _app.Post("/api/GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef", new { Token = token, ItemRef = 1, SaleTypeRef = 1, FiscalYearsRef = 2 })).Single()["quantity"]);
            // Nothing held in that stock that year: no row.
            var none = await _app.Post("/api/GetItemQuantityPriceBySaleTypeFiscalYearsStockRef", new { Token = token, ItemRef = 1, SaleTypeRef = 1, FiscalYearsRef = 2, StockRef = 2 });
            // The empty case still answers with an empty array as its object.
            Assert.Equal("202", (string)none["code"]);
            Assert.Empty((JArray)none["object"]);
        }

        [Fact]
        public async Task PricePerSaleType()
        {
            var token = await Seed();

            var wholesale = Rows(await _app.Post("/api/GetItemQuantityPrice", new { Token = token, ItemRef = 1, SaleTypeRef = 2 }));
            Assert.Equal(3, wholesale.Count);
            // Item 1's three summary rows, each with the wholesale sale type and fee 900.
            Assert.All(wholesale, r => Assert.Equal((2, 900m), ((int)r["saleTypeRef"], (decimal)r["fee"])));
            // Without an item, only the items priced for the sale type come back.
            var allWholesale = Rows(await _app.Post("/api/GetItemQuantityPrice", new { Token = token, SaleTypeRef = 2 }));
            // Only item 1 has a wholesale price, so every row is item 1's.
            Assert.All(allWholesale, r => Assert.Equal(1, (int)r["itemID"]));
            // An item with no price for the sale type is left out.
            Assert.Equal("202", (string)(await _app.Post("/api/GetItemQuantityPrice", new { Token = token, ItemRef = 2, SaleTypeRef = 2 }))["code"]);
        }

        [Fact]
        public async Task UpdateByIdReplacesTheStockSummaryAndPriceRows()
        {
            // The seed is still needed for the token and for item 1's rows, which are checked
            // below to be untouched.
            var token = await Seed();
            InsertItem(101);
            // Two old price rows and two old summary rows for item 101, which the update must
            // replace.
            _app.Execute("INSERT INTO SLS.PriceNoteItem (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee) VALUES (@Id, 1, 1, 101, 1, 100)",
                new[] { new { Id = 101 }, new { Id = 102 } });
            _app.Execute("INSERT INTO INV.ItemStockSummary (ItemStockSummaryID, StockRef, ItemRef, UnitRef, InputQuantity, FiscalYearRef) VALUES (@Id, 1, 101, 1, 7, 1)",
                new[] { new { Id = 101 }, new { Id = 102 } });
            // With LastId at 500 for both tables, each new row's id is predictable as 501.
            _app.Execute("UPDATE FMK.IDGeneration SET LastId = 500 WHERE TableName IN ('SLS.PriceNoteItem', 'INV.ItemStockSummary')");

            // The item, its prices and its stock rows come in one request; stock and unit refs are
            // sent as strings.
            var reply = await _app.Post("/api/UpdateItemById", new
            {
                Token = token,
                Item = new { ItemID = 101, Code = "T-101", Title = "Renamed", UnitRef = 1, Sellable = true, IsActive = true },
                PriceNoteItem = new[] { new { SaleTypeRef = 1, UnitRef = "1", Fee = 1500m, Discount = 10m } },
                ItemStockSummary = new[] { new { StockRef = "2", UnitRef = "1", InputQuantity = 20m, OutputQuantity = 5m } },
            });
            Assert.Equal("200", (string)reply["code"]);
            Assert.Equal("Success", (string)reply["object"]);

            Assert.Equal("Renamed", _app.Query<string>("SELECT Title FROM INV.Item WHERE ItemID = 101").Single());
            var price = _app.Query<(int Id, int SaleTypeRef, decimal Fee, decimal Discount, int CurrencyRef)>(
                "SELECT PriceNoteItemID, SaleTypeRef, Fee, Discount, CurrencyRef FROM SLS.PriceNoteItem WHERE ItemRef = 101").Single();
            // One price row replaces the two, taking id 501; CurrencyRef 1 is filled in though the
            // request sends none.
            Assert.Equal((501, 1, 1500m, 10m, 1), price);
            var stock = _app.Query<(int Id, int StockRef, decimal Input, decimal Output, int FiscalYearRef)>(
                "SELECT ItemStockSummaryID, StockRef, InputQuantity, OutputQuantity, FiscalYearRef FROM INV.ItemStockSummary WHERE ItemRef = 101").Single();
            // One summary row replaces the two, with id 501 and fiscal year 1 set though not sent.
            Assert.Equal((501, 2, 20m, 5m, 1), stock);
            // Both counters moved from 500 to 501, one id taken from each.
            Assert.Equal(new[] { 501, 501 }, _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName IN ('SLS.PriceNoteItem', 'INV.ItemStockSummary')"));
            // Other items keep their rows.
            Assert.Equal(2, _app.Query<int>("SELECT PriceNoteItemID FROM SLS.PriceNoteItem WHERE ItemRef = 1").Count);
            Assert.Equal(3, _app.Query<int>("SELECT ItemStockSummaryID FROM INV.ItemStockSummary WHERE ItemRef = 1").Count);
        }
    }
}
