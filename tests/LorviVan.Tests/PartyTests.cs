/*
 * Runs the program's party routes end to end. Each test inserts its own ERP rows through the
 * AppFactory and posts a body with a token to /api/<route> through Call. It then checks the
 * reply's code, object or errorMessage and, for writes, the rows the database holds afterwards.
 * Party lays down one party with a ledger row, two phones and two addresses, so reads can count
 * the joined rows it yields and writes can show which rows changed. Each test uses its own party
 * ids because the AppFactory, and the rows written through it, serve the whole class.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// Parties, their ledger (DL) rows, phones and addresses, read, changed and
    /// deleted through the program's routes on ERP rows each test inserts.
    /// </summary>
    public class PartyTests : IClassFixture<AppFactory>
    {
        /// <summary>
        /// xUnit hands this same AppFactory to every test in the class, so each test picks party
        /// ids (101, 102, …) that no other test uses.
        /// </summary>
        private readonly AppFactory _app;

        public PartyTests(AppFactory app)
        {
            _app = app;
        }

        /// <summary>
        /// A party with its DL row (DLId = id, Code = code), phones (id*10+1, +2; the second is the
        /// main one) and addresses (id*10+1, +2; the second is the main one) at location 1.
        /// </summary>
        private void Party(int id, string code, string name, string lastName, string identification, DateTime? modified = null)
        {
            // INSERT OR IGNORE lets every Party call, in this test or an earlier one, add location
            // 1 without failing on the row already there.
            _app.Execute("INSERT OR IGNORE INTO GNR.Location (LocationId, Title, Code) VALUES (1, 'Tehran', '021')");
            // The DL title is the last name, a space, then the name, so Karimi and Ali give
            // 'Karimi Ali'. The title, search and duplicate-name checks below all rely on this
            // form.
            _app.Execute("INSERT INTO ACC.DL (DLId, Code, Title, Title_En, Type) VALUES (@id, @code, @title, @title, 1)", new { id, code, title = lastName + " " + name });
            // Without a date, the party gets a fixed modification date that falls before the
            // paged-read test's cut-off, so only that test's own parties reach its results.
            _app.Execute("INSERT INTO GNR.Party (PartyId, DLRef, Type, Name, LastName, IdentificationCode, IsCustomer, LastModificationDate) VALUES (@id, @id, 1, @name, @lastName, @identification, 1, @modified)",
                new { id, name, lastName, identification, modified = modified ?? new DateTime(2025, 1, 1) });
            // Phone ids are id*10+1 and id*10+2, e.g. 1061 and 1062 for party 106. The first is
            // '021'+id and not main; the second is '0912'+id and is the main one.
            _app.Execute("INSERT INTO GNR.PartyPhone (PartyPhoneId, PartyRef, IsMain, Type, Phone) VALUES (@p1, @id, 0, 2, @phone1), (@p2, @id, 1, 2, @phone2)",
                new { id, p1 = id * 10 + 1, p2 = id * 10 + 2, phone1 = "021" + id, phone2 = "0912" + id });
            // Addresses take the same two ids: 'Work '+id is not main and 'Home '+id is main, with
            // Address and Adress_En written alike. Two phones times two addresses is why the
            // joined reads return four rows per party.
            _app.Execute("INSERT INTO GNR.PartyAddress (PartyAddressId, PartyRef, IsMain, Type, Address, Adress_En, LocationRef, ZipCode) VALUES (@a1, @id, 0, 6, @address1, @address1, 1, '111'), (@a2, @id, 1, 6, @address2, @address2, 1, '222')",
                new { id, a1 = id * 10 + 1, a2 = id * 10 + 2, address1 = "Work " + id, address2 = "Home " + id });
        }

        /// <summary>
        /// Reads the public properties of an anonymous object, so each property name becomes a
        /// request key as written, and a null property is still sent as a key with a null value. An
        /// empty object sends only the token.
        /// </summary>
        private async Task<JObject> Call(string route, object body)
        {
            var values = body.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(body));
            // Each call takes a token from the factory. To see the token check refuse a request, a
            // test has to post directly instead of using Call.
            values["Token"] = await _app.Token();
            return await _app.Post("/api/" + route, values);
        }

        /// <summary>
        /// Reads party 101 through each lookup route and checks which shape each reply has: a list,
        /// one object, flat joined rows or nested records.
        /// </summary>
        [Fact]
        public async Task PartiesAreReadByRefCodeIdentificationPageAndSearch()
        {
            Party(101, "1101", "Ali", "Karimi", "0011223344");

            var all = await Call("GetParty", new { });
            // The unfiltered list may hold parties from other tests, so only the presence of 101
            // with its DL code is checked.
            Assert.Contains(all["object"], p => (int)p["partyId"] == 101 && (string)p["code"] == "1101");

            var byRef = await Call("GetPartyByPartyRef", new { PartyRef = 101 });
            Assert.Equal("Karimi", (string)byRef["object"][0]["lastName"]);

            var byCode = await Call("GetPartyByCode", new { PartyCode = "1101" });
            Assert.Equal("200", (string)byCode["code"]);
            Assert.Equal(101, (int)byCode["object"][0]["partyId"]);
            // The title comes from the DL row Party wrote, last name first.
            Assert.Equal("Karimi Ali", (string)byCode["object"][0]["title"]);

            var byIdentification = await Call("GetPartyByIdentificationCode", new { PartyIdentificationCode = "0011223344" });
            // Looked up by identification code, the reply's object is one record rather than an
            // array, and it carries the main phone and main address.
            Assert.Equal("0912101", (string)byIdentification["object"]["phone"]);
            Assert.Equal("Home 101", (string)byIdentification["object"]["address"]);

            var limited = await Call("GetPartyLimited", new { Limited = 1, Skip = 50 });
            Assert.Equal("200", (string)limited["code"]);
            // Rows 1 to 50 of the paged read include four rows for party 101, one for each phone
            // and address pair.
            Assert.Equal(4, limited["object"].Count(p => (int)p["partyId"] == 101));

            var phonesByCode = await Call("GetPartyPartyPhoneByCode", new { PartyCode = "1101" });
            // Sorting first makes the check ignore the order in which the route lists the two
            // phones.
            Assert.Equal(new[] { "021101", "0912101" }, phonesByCode["object"].Select(p => (string)p["phone"]).OrderBy(p => p));
            var phonesById = await Call("GetPartyPartyPhoneByIdentificationCode", new { PartyIdentificationCode = "0011223344" });
            Assert.Equal(2, ((JArray)phonesById["object"]).Count);

            // With Entites 'search', the partial text 'Kari' finds party 101 as a single record
            // with both phones nested, and the address carries its location's title.
            var search = await Call("GetPartyPartyPhonePartyAddress", new { Entites = "search", Search = "Kari" });
            Assert.Equal("200", (string)search["code"]);
            var found = search["object"].Single(p => (int)p["partyId"] == 101);
            Assert.Equal("Ali", (string)found["name"]);
            Assert.Equal(2, ((JArray)found["partyPhone"]).Count);
            Assert.Equal("Tehran", (string)found["partyAddress"][0]["locationTitle"]);

            // With Entites 'didar', party 101 comes back as exactly one record.
            var listed = await Call("GetPartyPartyPhonePartyAddress", new { Entites = "didar" });
            Assert.Equal("Ali", (string)listed["object"].Single(p => (int)p["partyId"] == 101)["name"]);

            // With no Entites, the same route returns flat joined rows, four of them for party
            // 101.
            var full = await Call("GetPartyPartyPhonePartyAddress", new { });
            Assert.Equal(4, full["object"].Count(p => (int)p["partyId"] == 101));
        }

        /// <summary>
        /// Address ids follow Party's rule, so 1021 is 'Work 102' and 1022 is the main 'Home 102'.
        /// </summary>
        [Fact]
        public async Task AddressesAreReadAllByPartyRefAndByPartyCode()
        {
            Party(102, "1102", "Sara", "Ahmadi", "0022334455");

            var all = await Call("GetPartyAddress", new { });
            Assert.Contains(all["object"], a => (int)a["partyAddressId"] == 1021);

            var byRef = await Call("GetPartyAddressByPartyRef", new { PartyRef = 102 });
            // By party ref, the main address 1022 comes before 1021, and the check compares this
            // order.
            Assert.Equal(new[] { 1022, 1021 }, byRef["object"].Select(a => (int)a["partyAddressId"]));

            // This route takes the party code under Code, whereas GetPartyByCode takes it under
            // PartyCode.
            var byCode = await Call("GetPartyAddressByPartyCode", new { Code = "1102" });
            Assert.Equal("200", (string)byCode["code"]);
            // The first row is the main 'Home' address, with its location's title joined in.
            Assert.Equal("Home 102", (string)byCode["object"][0]["address"]);
            Assert.Equal("Tehran", (string)byCode["object"][0]["locationTitle"]);
        }

        [Fact]
        public async Task PartyAndItsDlAreUpdatedByCodeAndByPartyRef()
        {
            Party(103, "1103", "Reza", "Moradi", "0033445566");
            Party(104, "1104", "Nima", "Rahimi", "0044556677");

            // Name, LastName and EconomicCode are written to party 103, and its DL title is
            // rebuilt last name first as 'Moradi2 Reza2'.
            var byCode = await Call("UpdatePartyByCode", new { Code = "1103", Type = 1, Name = "Reza2", LastName = "Moradi2", EconomicCode = "E1" });
            Assert.Equal("Success", (string)byCode["object"]);
            var party = _app.Query<(string, string, string)>("SELECT Name, LastName, EconomicCode FROM GNR.Party WHERE PartyId = 103").Single();
            Assert.Equal(("Reza2", "Moradi2", "E1"), party);
            Assert.Equal("Moradi2 Reza2", _app.Query<string>("SELECT Title FROM ACC.DL WHERE DLId = 103").Single());

            // By ref, the party is found through PartyId. With Type 2 and an empty last name, the
            // DL title comes out as 'Nima Co', the same as FullName.
            var byRef = await Call("UpdatePartyByPartyRef", new { PartyId = 104, Type = 2, Name = "Nima Co", LastName = "", Code = "1104", FullName = "Nima Co", IsCustomer = true });
            Assert.Equal("200", (string)byRef["code"]);
            Assert.Equal(("Nima Co", 2), _app.Query<(string, int)>("SELECT Name, Type FROM GNR.Party WHERE PartyId = 104").Single());
            Assert.Equal("Nima Co", _app.Query<string>("SELECT Title FROM ACC.DL WHERE DLId = 104").Single());

            // This route changes only the DL row, setting its title to 'Rahimi Nima'.
            var dl = await Call("UpdatePartyDlByPartyRef", new { PartyId = 104, Type = 1, Name = "Nima", LastName = "Rahimi", Code = "1104", FullName = "Rahimi Nima" });
            Assert.Equal("200", (string)dl["code"]);
            Assert.Equal("Rahimi Nima", _app.Query<string>("SELECT Title FROM ACC.DL WHERE DLId = 104").Single());
        }

        [Fact]
        public async Task PartyIsUpdatedWithItsPhoneAndAddressByCode()
        {
            Party(105, "1105", "Mina", "Saberi", "0055667788");

            // The plain update is checked only with Contains: the new phone and address must be
            // among the party's rows, whether or not the old rows remain.
            var updated = await Call("UpdatePartyPartyPhonePartyAddressByCode", new { Code = "1105", Type = 1, Name = "Mina2", Phone = "09120000105", Address = "New 105", ZipCode = "999", LocationRef = 1 });
            Assert.Equal("Success", (string)updated["object"]);
            Assert.Equal("Mina2", _app.Query<string>("SELECT Name FROM GNR.Party WHERE PartyId = 105").Single());
            Assert.Contains("09120000105", _app.Query<string>("SELECT Phone FROM GNR.PartyPhone WHERE PartyRef = 105"));
            Assert.Contains("New 105", _app.Query<string>("SELECT Address FROM GNR.PartyAddress WHERE PartyRef = 105"));

            // After the clean update, exactly one phone remains (the new one), while both address
            // rows are rewritten to the new text.
            var clean = await Call("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1105", Type = 1, Name = "Mina3", LastName = "Saberi3", Phone = "09120000205", Address = "Clean 105", ZipCode = "888", LocationRef = 1 });
            Assert.Equal("Success", (string)clean["object"]);
            Assert.Equal(("Mina3", "Saberi3"), _app.Query<(string, string)>("SELECT Name, LastName FROM GNR.Party WHERE PartyId = 105").Single());
            Assert.Equal(new[] { "09120000205" }, _app.Query<string>("SELECT Phone FROM GNR.PartyPhone WHERE PartyRef = 105"));
            Assert.Equal(new[] { "Clean 105", "Clean 105" }, _app.Query<string>("SELECT Address FROM GNR.PartyAddress WHERE PartyRef = 105"));

            // Left out of the request, the zip code and the last name keep their stored values.
            await Call("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1105", Type = 1, Name = "Mina4", Address = "Clean 105b" });
            // Both address rows keep zip code 888 from the previous call, and the DL title joins
            // the stored last name 'Saberi3' with the new name 'Mina4'.
            Assert.Equal(new[] { "888", "888" }, _app.Query<string>("SELECT ZipCode FROM GNR.PartyAddress WHERE PartyRef = 105"));
            Assert.Equal("Saberi3 Mina4", _app.Query<string>("SELECT d.Title FROM ACC.DL d INNER JOIN GNR.Party p ON p.DLRef = d.DLId WHERE p.PartyId = 105").Single());
        }

        [Fact]
        public async Task OnePhoneOrAddressRowIsEditedOrRemoved()
        {
            Party(106, "1106", "Hadi", "Nouri", "0066778899");

            var phone = await Call("UpdatePartyPhoneByPartyPhoneRef", new { PartyPhoneId = 1061, Phone = "02155555" });
            Assert.Equal("Success", (string)phone["object"]);
            // Editing phone 1061 changes only that row; the main phone 1062 keeps '0912106'.
            Assert.Equal(new[] { "02155555", "0912106" }, _app.Query<string>("SELECT Phone FROM GNR.PartyPhone WHERE PartyRef = 106 ORDER BY PartyPhoneId"));

            var address = await Call("UpdatePartyAddressByPartyAddressRef", new { PartyAddressId = 1061, Address = "Office 106", ZipCode = "333", LocationRef = 1 });
            Assert.Equal("Success", (string)address["object"]);
            // One address edit writes the text to both Address and Adress_En.
            Assert.Equal(("Office 106", "Office 106", "333"), _app.Query<(string, string, string)>("SELECT Address, Adress_En, ZipCode FROM GNR.PartyAddress WHERE PartyAddressId = 1061").Single());

            var deleted = await Call("DeletePartyAddressByPartyAddressId", new { PartyAddressId = 1061 });
            Assert.Equal("Success", (string)deleted["object"]);
            // Deleting address 1061 leaves the main address 1062 in place.
            Assert.Equal(new[] { 1062 }, _app.Query<int>("SELECT PartyAddressId FROM GNR.PartyAddress WHERE PartyRef = 106"));
        }

        [Fact]
        public async Task PartyIsDeletedWithItsDlPhonesAndAddresses()
        {
            Party(107, "1107", "Omid", "Jafari", "0077889900");
            // This ExtraData row is tied to party 107 by EntityRef, and the check below expects
            // DeleteParty to remove it along with the party, DL row, phones and addresses.
            _app.Execute("INSERT INTO FMK.ExtraData (ExtraDataID, EntityRef, EntityTypeName) VALUES (107, 107, 'SG.General.PartyManagement.Common.DsParty')");

            var deleted = await Call("DeleteParty", new { PartyId = 107 });

            Assert.Equal("Success", (string)deleted["object"]);
            Assert.Empty(_app.Query<int>("SELECT PartyId FROM GNR.Party WHERE PartyId = 107"));
            Assert.Empty(_app.Query<int>("SELECT DLId FROM ACC.DL WHERE DLId = 107"));
            Assert.Empty(_app.Query<int>("SELECT PartyPhoneId FROM GNR.PartyPhone WHERE PartyRef = 107"));
            Assert.Empty(_app.Query<int>("SELECT PartyAddressId FROM GNR.PartyAddress WHERE PartyRef = 107"));
            Assert.Empty(_app.Query<int>("SELECT ExtraDataID FROM FMK.ExtraData WHERE EntityRef = 107"));
        }

        /// <summary>
        /// Every refused update must return code 804 and its own text, and party 111's rows must
        /// stay as Party wrote them.
        /// </summary>
        [Fact]
        public async Task UpdatesAnswerAMissingOrOverlongFieldWithTheirOwnTextAndChangeNothing()
        {
            Party(111, "1111", "Kian", "Shams", "0111");
            Party(112, "1112", "Dara", "Vafa", "0112");
            var longName = new string('x', 251);

            // The text is compared character for character, spelling and spacing included, so
            // these strings must match the program's own messages exactly.
            async Task Refused(string route, object body, string text)
            {
                var reply = await Call(route, body);
                Assert.Equal("804", (string)reply["code"]);
                Assert.Equal(text, (string)reply["errorMessage"]);
            }

            // The string 'null' is refused as if no code had been given.
            await Refused("UpdatePartyByCode", new { Code = "null", Name = "Kian" }, "Application Error : Please Inter PartyCode");
            // 251 characters is one over the 250 limit for Name.
            await Refused("UpdatePartyByCode", new { Code = "1111", Name = longName }, "Application Error : Max Length Name : 250");
            // Type 3 is outside the allowed 1 or 2.
            await Refused("UpdatePartyByCode", new { Code = "1111", Name = "Kian", Type = 3 }, "Application Error : Type Range 1 or 2 ");
            // Renaming 111 to Dara Vafa would give the DL title 'Vafa Dara', which party 112's DL
            // row already holds.
            await Refused("UpdatePartyByCode", new { Code = "1111", Type = 1, Name = "Dara", LastName = "Vafa" }, "Application Error : This Name Has Exist In DL : Vafa Dara");
            await Refused("UpdatePartyByCode", new { Code = "9999", Type = 1, Name = "New", LastName = "Name" }, "Application Error : Party Not Found : 9999");

            // Phone id 1111 is party 111's own first phone (111*10+1), so the final checks show
            // that the refused edits left it alone.
            await Refused("UpdatePartyPhoneByPartyPhoneRef", new { Phone = "021" }, "Application Error :  PartyPhoneId Required");
            await Refused("UpdatePartyPhoneByPartyPhoneRef", new { PartyPhoneId = 1111 }, "Application Error : Phone Required");
            // 21 digits is one over the 20-character limit.
            await Refused("UpdatePartyPhoneByPartyPhoneRef", new { PartyPhoneId = 1111, Phone = new string('1', 21) }, "Application Error : Phone Max Length 20 Character");

            // Address id 1111 is party 111's first address, 'Work 111'.
            await Refused("UpdatePartyAddressByPartyAddressRef", new { Address = "A" }, "Application Error :  PartyAddressId Required");
            await Refused("UpdatePartyAddressByPartyAddressRef", new { PartyAddressId = 1111, Address = "A" }, "Application Error : Location Ref NULL");
            // As with the code, the string 'null' is refused as a missing address.
            await Refused("UpdatePartyAddressByPartyAddressRef", new { PartyAddressId = 1111, LocationRef = 1, Address = "null" }, "Application Error : Address Required");
            // 401 characters is one over the 400 limit for Address.
            await Refused("UpdatePartyAddressByPartyAddressRef", new { PartyAddressId = 1111, LocationRef = 1, Address = new string('a', 401) }, "Application Error : Max Length Address :400");

            await Refused("UpdatePartyPartyPhonePartyAddressByCode", new { Name = "Kian" }, "Application Error : Code Required");
            await Refused("UpdatePartyPartyPhonePartyAddressByCode", new { Code = "9999", Type = 1, Name = "Kian" }, "Application Error : Party Not Found 9999");
            // With a code and a name but no Type, the refusal names Type.
            await Refused("UpdatePartyPartyPhonePartyAddressByCode", new { Code = "1111", Name = "Kian" }, "Application Error : Type Is Not Null or Zero");
            await Refused("UpdatePartyPartyPhonePartyAddressByCode", new { Code = "1111", Type = 1 }, "Application Error : Name Is Null or Empty");
            // 41 characters is one over the 40 limit for EconomicCode.
            await Refused("UpdatePartyPartyPhonePartyAddressByCode", new { Code = "1111", Type = 1, Name = "Kian", EconomicCode = new string('1', 41) }, "Application Error : Max Length EconomicCode : 40");

            await Refused("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Name = "Kian" }, "Application Error : Code Required");
            await Refused("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1111", Name = "Kian" }, "Application Error : Type Is Not Null or Zero");
            await Refused("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1111", Type = 1 }, "Application Error : Name Is Null or Empty");
            // 41 characters is one over the 40 limit for IdentificationCode.
            await Refused("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1111", Type = 1, Name = "Kian", IdentificationCode = new string('1', 41) }, "Application Error : Max Length IdentificationCode : 40");
            await Refused("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "9999", Type = 1, Name = "Kian" }, "Application Error : Party Not Found 9999");

            // After every refusal, party 111 still has its name, both phones and both addresses in
            // id order, so no refused call wrote anything.
            Assert.Equal(("Kian", "Shams"), _app.Query<(string, string)>("SELECT Name, LastName FROM GNR.Party WHERE PartyId = 111").Single());
            Assert.Equal(new[] { "021111", "0912111" }, _app.Query<string>("SELECT Phone FROM GNR.PartyPhone WHERE PartyRef = 111 ORDER BY PartyPhoneId"));
            Assert.Equal(new[] { "Work 111", "Home 111" }, _app.Query<string>("SELECT Address FROM GNR.PartyAddress WHERE PartyRef = 111 ORDER BY PartyAddressId"));
        }

        [Fact]
        public async Task ReadsAndDeletesAnswerAMissingOrUnknownKeyWithTheirOwnText()
        {
            // Both code lookups give the same text when no PartyCode key is sent.
            Assert.Equal("Application Error : Please Enter PartyCode", (string)(await Call("GetPartyByCode", new { }))["errorMessage"]);
            Assert.Equal("Application Error : Please Enter PartyCode", (string)(await Call("GetPartyAddressByPartyCode", new { }))["errorMessage"]);
            Assert.Equal("Application Error : Party Not Found", (string)(await Call("GetPartyByCode", new { PartyCode = "9999" }))["errorMessage"]);
            Assert.Equal("Application Error : pleaseEnterPartyId", (string)(await Call("DeleteParty", new { }))["errorMessage"]);
            // Party id 9999 is never inserted, so it stands for an unknown key.
            Assert.Equal("Application Error : CantFindPartyId", (string)(await Call("DeleteParty", new { PartyId = 9999 }))["errorMessage"]);
            Assert.Equal("Application Error : pleaseEnterPartyAddressId", (string)(await Call("DeletePartyAddressByPartyAddressId", new { }))["errorMessage"]);
            Assert.Equal("Application Error : CantFindPartyAddressId", (string)(await Call("DeletePartyAddressByPartyAddressId", new { PartyAddressId = 9999 }))["errorMessage"]);

            // Posting without Call sends a string that is not a token, and the reply code is 800
            // rather than 804.
            var badToken = await _app.Post("/api/DeleteParty", new { PartyId = 9999, Token = "not-a-token" });
            Assert.Equal("800", (string)badToken["code"]);
        }

        [Fact]
        public async Task PagedReadNumbersJoinedRowsByPartyAndKeepsOnlyRowsChangedAfterTheDate()
        {
            // Parties 121 to 123 are modified after the cut-off date used below, and 120 before
            // it, so 120 never appears. 121 is the newest, then 122, then 123.
            Party(123, "1123", "C", "Third", "0123", new DateTime(2090, 1, 1));
            Party(121, "1121", "A", "First", "0121", new DateTime(2090, 1, 3));
            Party(122, "1122", "B", "Second", "0122", new DateTime(2090, 1, 2));
            Party(120, "1120", "Old", "Old", "0120", new DateTime(2089, 12, 1));

            // Limited and Skip are the first and last row numbers, inclusive, over the joined rows
            // (four per party), numbered newest party first. So 121 holds rows 1–4, 122 rows 5–8
            // and 123 rows 9–12.
            async Task<List<int>> Page(int? limited, int? skip) =>
                (await Call("GetPartyLimited", new { Limited = limited, Skip = skip, DateToString = "2089-12-31" }))["object"].Select(p => (int)p["partyId"]).ToList();

            // Rows 1 to 4 are all party 121's.
            Assert.Equal(new[] { 121, 121, 121, 121 }, await Page(1, 4));
            // Rows 3 to 10 are 121's last two, all four of 122's and 123's first two. The expected
            // list has the oldest party first.
            Assert.Equal(new[] { 123, 123, 122, 122, 122, 122, 121, 121 }, await Page(3, 10));
            // Asking for rows 11 to 20 yields only rows 11 and 12, the last two, both party 123's.
            Assert.Equal(new[] { 123, 123 }, await Page(11, 20));
            // With neither bound set, a single row of party 121 comes back.
            Assert.Equal(new[] { 121 }, await Page(null, null));
            // Row 13 is past the twelfth and last row, so nothing matches and the reply code is
            // 202.
            var none = await Call("GetPartyLimited", new { Limited = 13, Skip = 20, DateToString = "2089-12-31" });
            Assert.Equal("202", (string)none["code"]);
        }

        [Fact]
        public async Task DeletePartyRefusesAPartyWithAQuotation()
        {
            Party(131, "1131", "Tara", "Zand", "0131");
            // This quotation names party 131 as its customer, and the refused delete must then
            // leave the party, its DL row and both phones in place.
            _app.Execute("INSERT INTO SLS.Quotation (QuotationId, CustomerPartyRef, Number, Date, Price, NetPrice, FiscalYearRef, SaleTypeRef, Creator) VALUES (1, 131, 1001, '2025-02-01', 100, 100, 1, 1, 1)");

            var refused = await Call("DeleteParty", new { PartyId = 131 });

            Assert.Equal("Application Error : CantDeletePartyBecausePartyHasAQuotation", (string)refused["errorMessage"]);
            Assert.Single(_app.Query<int>("SELECT PartyId FROM GNR.Party WHERE PartyId = 131"));
            Assert.Single(_app.Query<int>("SELECT DLId FROM ACC.DL WHERE DLId = 131"));
            Assert.Equal(2, _app.Query<int>("SELECT PartyPhoneId FROM GNR.PartyPhone WHERE PartyRef = 131").Count);
        }

        [Fact]
        public async Task CleanUpdateReplacesThePhonesAndGivesAPartyWithoutAddressANewOne()
        {
            Party(141, "1141", "Yas", "Kamali", "0141");
            // With 141's addresses removed, the clean update has to create an address rather than
            // rewrite one.
            _app.Execute("DELETE FROM GNR.PartyAddress WHERE PartyRef = 141");

            var clean = await Call("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1141", Type = 1, Name = "Yasmin", LastName = "Kamali", Phone = "09350000141", Address = "New 141", ZipCode = "333", LocationRef = 1 });

            Assert.Equal("Success", (string)clean["object"]);
            var phone = _app.Query<(int, string)>("SELECT PartyPhoneId, Phone FROM GNR.PartyPhone WHERE PartyRef = 141").Single();
            Assert.Equal("09350000141", phone.Item2);
            // The new phone's id equals the GNR.PartyPhone counter's LastId afterwards, so the id
            // is drawn from FMK.IDGeneration.
            Assert.Equal(phone.Item1, _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = 'GNR.PartyPhone'").Single());
            Assert.Equal(("New 141", "333"), _app.Query<(string, string)>("SELECT Address, ZipCode FROM GNR.PartyAddress WHERE PartyRef = 141").Single());

            // With no Phone or Address sent, the clean update keeps the single phone it wrote
            // before.
            var kept = await Call("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1141", Type = 1, Name = "Yasmin", LastName = "Kamali" });
            Assert.Equal("Success", (string)kept["object"]);
            Assert.Single(_app.Query<string>("SELECT Phone FROM GNR.PartyPhone WHERE PartyRef = 141"));

            // A phone that can't be written leaves the party with its phones and name.
            Party(142, "1142", "Nika", "Sadri", "0142");
            // Party 143 holds phones 1431 and 1432.
            Party(143, "1143", "Omid", "Sadri", "0143");
            // The counter's current value is saved so it can be put back after the forced failure.
            var counter = _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = 'GNR.PartyPhone'").Single();
            // With LastId at 1430, the next phone id drawn lands on 1431, party 143's first phone,
            // so writing party 142's new phone fails.
            _app.Execute("UPDATE FMK.IDGeneration SET LastId = 1430 WHERE TableName = 'GNR.PartyPhone'");
            var failed = await Call("UpdateCleanPartyPartyPhonePartyAddressByCode", new { Code = "1142", Type = 1, Name = "Nikoo", Phone = "09350000142" });
            // The counter is restored before any assertion, so a failing check cannot leave it
            // pointing at ids already taken for the tests that follow.
            _app.Execute("UPDATE FMK.IDGeneration SET LastId = @counter WHERE TableName = 'GNR.PartyPhone'", new { counter });
            // This route reports the failure in object, not in errorMessage.
            Assert.StartsWith("Application Error", (string)failed["object"]);
            // Party 142 keeps phones 1421 and 1422 and the name 'Nika', so the name change sent in
            // the same call was not kept.
            Assert.Equal(new[] { 1421, 1422 }, _app.Query<int>("SELECT PartyPhoneId FROM GNR.PartyPhone WHERE PartyRef = 142 ORDER BY PartyPhoneId"));
            Assert.Equal("Nika", _app.Query<string>("SELECT Name FROM GNR.Party WHERE PartyId = 142").Single());
        }
    }
}
