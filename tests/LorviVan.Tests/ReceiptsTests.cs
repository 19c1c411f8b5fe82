/*
 * Records receipts through GenerateReceipt, checks the header with its cheque, draft and POS rows
 * in the RPA tables, and reads them back through three routes. The constructor seeds reference
 * rows once per shared database: a fiscal year, a currency, customer ledger rows 50 to 52, a cash
 * desk on ledger 60, a bank, a bank account and a POS terminal on that account. Each test uses its
 * own customer ledger, so reads by ledger code find exactly one receipt. The last test forces a
 * key clash on the POS table, to show that a failing line undoes the header, its other lines and
 * the header key counter.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// A receipt recorded with cash, cheque, draft and POS lines, and read back.
    /// The settings' defaults are fiscal year 1 and currency 1.
    /// </summary>
    public class ReceiptsTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public ReceiptsTests(AppFactory app)
        {
            _app = app;
            // Seeding runs only while fiscal year 1 is missing, because xUnit builds a new
            // instance per test on the same database.
            if (_app.Query<int>("SELECT FiscalYearId FROM FMK.FiscalYear WHERE FiscalYearId = 1").Count == 0)
            {
                _app.Execute("INSERT INTO FMK.FiscalYear (FiscalYearId, Title) VALUES (1, '1404')");
                _app.Execute("INSERT INTO GNR.Currency (CurrencyID, Title, Title_En) VALUES (1, 'Rial', 'IRR')");
                // One row is inserted per element of the array, giving ledgers 50, 51, 52 and 60.
                _app.Execute("INSERT INTO ACC.DL (DLId, Code, Title, Type) VALUES (@id, @code, @title, 1)", new[]
                {
                    new { id = 50, code = "1020000007", title = "Customer A" },
                    new { id = 51, code = "1020000008", title = "Customer B" },
                    new { id = 52, code = "1020000009", title = "Customer C" },
                    new { id = 60, code = "3000001", title = "Cash desk" },
                });
                // Cash 5 is booked on ledger 60 and titled "Front desk", the title the read routes
                // must return.
                _app.Execute("INSERT INTO RPA.Cash (CashId, Title, DlRef, CurrencyRef) VALUES (5, 'Front desk', 60, 1)");
                _app.Execute("INSERT INTO RPA.Bank (BankId, Title) VALUES (7, 'Bank Seven')");
                _app.Execute("INSERT INTO RPA.BankAccount (BankAccountId, BankBranchRef, AccountNo, CurrencyRef) VALUES (11, 3, '0101-22', 1)");
                // POS 9 sits on bank account 11, which belongs to currency 1.
                _app.Execute("INSERT INTO RPA.Pos (PosId, BankAccountRef, TerminalNo, CurrencyRef) VALUES (9, 11, 'T-900', 1)");
            }
        }

        /// <summary>
        /// Posts a full receipt for the given ledger, asserts success, and returns the new header
        /// id.
        /// </summary>
        private async Task<int> Generate(int dlRef)
        {
            // The lines add up to the amount: cheque 400 + draft 350 + POS 250 = 1000.
            var reply = await _app.Post("/api/GenerateReceipt", new
            {
                Token = await _app.Token(),
                DlRef = dlRef,
                CashRef = 5,
                Date = new DateTime(2025, 5, 1),
                Amount = 1000m,
                TotalAmount = 1000m,
                Description = "May payment",
                ReceiptCheque = new[] { new { Number = "C-1", BankRef = 7, DlRef = dlRef, Amount = 400m, SayadCode = "1234567890123456" } },
                ReceiptDraft = new[] { new { Number = "D-1", BankAccountRef = 11, Amount = 350m } },
                ReceiptPos = new[] { new { PosRef = 9, Amount = 250m, AmountInBaseCurrency = 260m, TrackingCode = "TR-77" } },
            });
            Assert.Equal("200", (string)reply["code"]);
            // The answer holds two ids joined by "&", and for a new receipt both are the header
            // id.
            var ids = ((string)reply["object"]).Split('&');
            Assert.Equal(ids[0], ids[1]);
            return int.Parse(ids[0]);
        }

        [Fact]
        public async Task GenerateReceiptStoresTheHeaderWithAllItsLines()
        {
            var id = await Generate(50);

            // FiscalYearRef and CurrencyRef are not sent, yet both come out as 1.
            var header = _app.Query<(int DlRef, int CashRef, int FiscalYearRef, int CurrencyRef, decimal TotalAmount, string Description, DateTime Date)>(
                "SELECT DlRef, CashRef, FiscalYearRef, CurrencyRef, TotalAmount, Description, Date FROM RPA.ReceiptHeader WHERE ReceiptHeaderId = @id", new { id }).Single();
            Assert.Equal((50, 5, 1, 1, 1000m, "May payment", new DateTime(2025, 5, 1)), header);

            var cheque = _app.Query<(int ReceiptChequeId, string Number, int BankRef, decimal Amount, string SayadCode)>(
                "SELECT ReceiptChequeId, Number, BankRef, Amount, SayadCode FROM RPA.ReceiptCheque WHERE ReceiptHeaderRef = @id", new { id }).Single();
            Assert.Equal(("C-1", 7, 400m, "1234567890123456"), (cheque.Number, cheque.BankRef, cheque.Amount, cheque.SayadCode));
            // The cheque also gets exactly one history row.
            Assert.Equal(11, _app.Query<int>("SELECT Type FROM RPA.ReceiptChequeHistory WHERE ReceiptChequeRef = @ReceiptChequeId", new { cheque.ReceiptChequeId }).Single());
            Assert.Equal(350m, _app.Query<decimal>("SELECT Amount FROM RPA.ReceiptDraft WHERE ReceiptHeaderRef = @id AND BankAccountRef = 11", new { id }).Single());
            Assert.Equal((250m, "TR-77"), _app.Query<(decimal, string)>("SELECT Amount, TrackingCode FROM RPA.ReceiptPos WHERE ReceiptHeaderRef = @id AND PosRef = 9", new { id }).Single());
        }

        [Fact]
        public async Task ReadRoutesReturnTheRecordedReceiptWithItsLines()
        {
            var id = await Generate(51);
            var token = await _app.Token();

            var all = await _app.Post("/api/GetReceipt", new { Token = token });
            var byId = await _app.Post("/api/GetReceiptById", new { Token = token, ReceiptHeaderId = id });
            // Ledger code 1020000008 is ledger 51, which only this test uses, so the code read
            // finds this receipt alone.
            var byDl = await _app.Post("/api/GetReceiptByDlCode", new { Token = token, DlCode = "1020000008" });

            foreach (var reply in new[] { all, byId, byDl })
            {
                Assert.Equal("200", (string)reply["code"]);
                // Receipts from other tests share the table, so this one is picked out by id.
                var receipt = ((JArray)reply["object"]).Single(r => (int)r["receiptHeaderId"] == id);
                Assert.Equal("1020000008", (string)receipt["dlCode"]);
                Assert.Equal("Customer B", (string)receipt["dlTitle"]);
                Assert.Equal("Front desk", (string)receipt["cashTitle"]);
                Assert.Equal("Rial", (string)receipt["currencyTitle"]);
                Assert.Equal(1000m, (decimal)receipt["totalAmount"]);
                Assert.Equal("C-1", (string)receipt["receiptCheque"].Single()["number"]);
                Assert.Equal(350m, (decimal)receipt["receiptDraft"].Single()["amount"]);
                Assert.Equal(9, (int)receipt["receiptPos"].Single()["posRef"]);
            }
            Assert.Single((JArray)byId["object"]);
            Assert.Single((JArray)byDl["object"]);

            var none = await _app.Post("/api/GetReceiptByDlCode", new { Token = token, DlCode = "no-such-code" });
            // An empty result is answered with code 202 and an empty array, not an error.
            Assert.Equal("202", (string)none["code"]);
            Assert.Empty((JArray)none["object"]);
        }

        [Fact]
        public async Task BaseCurrencyAmountsFallBackToTheAmountsAtTheRateAndLinesWithoutTheirRefAreSkipped()
        {
            var token = await _app.Token();
            // Lines with a zero ref are dropped without failing the receipt: the cheques with
            // BankRef 0 or DlRef 0, the draft with BankAccountRef 0, and the only POS line.
            var reply = await _app.Post("/api/GenerateReceipt", new
            {
                Token = token,
                DlRef = 52,
                CashRef = 5,
                Rate = 3m,
                Amount = 500m,
                Discount = 20m,
                TotalAmount = 480m,
                TotalAmountInBaseCurrency = 1440m,
                ReceiptCheque = new object[] { new { BankRef = 7, DlRef = 52, Amount = 100m }, new { BankRef = 0, DlRef = 52, Amount = 1m }, new { BankRef = 7, DlRef = 0, Amount = 2m } },
                ReceiptDraft = new[] { new { BankAccountRef = 11, Amount = 200m, AmountInBaseCurrency = 0m }, new { BankAccountRef = 0, Amount = 3m, AmountInBaseCurrency = 0m } },
                ReceiptPos = new[] { new { PosRef = 0, Amount = 4m } },
            });
            Assert.Equal("200", (string)reply["code"]);
            var id = int.Parse(((string)reply["object"]).Split('&')[0]);

            var header = _app.Query<(decimal Rate, decimal AmountInBaseCurrency, decimal DiscountInBaseCurrency, decimal TotalAmountInBaseCurrency)>(
                "SELECT Rate, AmountInBaseCurrency, DiscountInBaseCurrency, TotalAmountInBaseCurrency FROM RPA.ReceiptHeader WHERE ReceiptHeaderId = @id", new { id }).Single();
            // Rate 3 gives AmountInBaseCurrency 500 × 3 = 1500 and DiscountInBaseCurrency 20 × 3 =
            // 60. The total sent, 1440, is stored as sent.
            Assert.Equal((3m, 1500m, 60m, 1440m), header);
            // The lines do not apply the rate: the cheque sends no base amount, the draft sends 0,
            // and each stores its own amount, 100 and 200.
            Assert.Equal(new[] { 100m }, _app.Query<decimal>("SELECT AmountInBaseCurrency FROM RPA.ReceiptCheque WHERE ReceiptHeaderRef = @id", new { id }));
            Assert.Equal(new[] { 200m }, _app.Query<decimal>("SELECT AmountInBaseCurrency FROM RPA.ReceiptDraft WHERE ReceiptHeaderRef = @id", new { id }));
            Assert.Empty(_app.Query<int>("SELECT ReceiptPosId FROM RPA.ReceiptPos WHERE ReceiptHeaderRef = @id", new { id }));
        }

        [Fact]
        public async Task AFailingLineRollsBackTheWholeReceiptAndAnswersTheError()
        {
            // The header key this request would take is the counter's last value plus one.
            var nextHeader = _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = 'RPA.ReceiptHeader'").Single() + 1;
            // With the POS counter at 900 and a row already keyed 901, the receipt's POS line
            // clashes on its key.
            _app.Execute("UPDATE FMK.IDGeneration SET LastId = 900 WHERE TableName = 'RPA.ReceiptPos'");
            _app.Execute("INSERT INTO RPA.ReceiptPos (ReceiptPosId, PosRef, Amount, ReceiptHeaderRef) VALUES (901, 9, 1, 0)");

            var reply = await _app.Post("/api/GenerateReceipt", new
            {
                Token = await _app.Token(),
                DlRef = 52,
                Amount = 70m,
                ReceiptDraft = new[] { new { BankAccountRef = 11, Amount = 30m } },
                ReceiptPos = new[] { new { PosRef = 9, Amount = 40m } },
            });

            Assert.Equal("804", (string)reply["code"]);
            Assert.StartsWith("Application Error : ", (string)reply["object"]);
            // Neither the header nor its draft line is left under the key the request would have
            // used.
            Assert.Empty(_app.Query<int>("SELECT ReceiptHeaderId FROM RPA.ReceiptHeader WHERE ReceiptHeaderId = @nextHeader", new { nextHeader }));
            Assert.Empty(_app.Query<int>("SELECT ReceiptDraftId FROM RPA.ReceiptDraft WHERE ReceiptHeaderRef = @nextHeader", new { nextHeader }));
            // The header counter is back at its earlier value, so the rollback also covers the key
            // taken for the header.
            Assert.Equal(nextHeader - 1, _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = 'RPA.ReceiptHeader'").Single());
            // Removes the blocking row so that later POS lines keyed from the counter don't
            // collide with it.
            _app.Execute("DELETE FROM RPA.ReceiptPos WHERE ReceiptPosId = 901");
        }
    }
}
