using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Model.DTO;
using Dapper;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Services.GNR
{

    /// <summary>
    /// Creates customer party rows in GNR.Party, either inside a caller's connection and
    /// transaction or on a connection and transaction of its own.
    /// </summary>
    public class IServicesGenerateParty
    {

        /// <summary>
        /// Runs entirely on the caller's connection and transaction and never commits or rolls
        /// back; the caller owns both and must undo the work when IsOk is false. Object always
        /// carries the reserved id, on failure too.
        /// </summary>
        public async Task<ApplicationMessages> GeneratePartyTrans(GenerateParty value, ConfigNornevelConfiguration config, int _newdlId, string phone, System.Data.SqlClient.SqlConnection _connection, System.Data.Common.DbTransaction transaction)
        {
            // The id is reserved before the try block, so an exception thrown here reaches the
            // caller instead of becoming an ApplicationMessages result.
            int _newId = SettId.GetNextIdAndUpdateTrans("GNR.Party", _connection, transaction, 1);
            DateTime date = DateTime.Now;

            try
            {


                #region changeValuesIfNull

                // The literal text "null", an empty string and a real null all become null, so an
                // unset code is stored as SQL NULL rather than as the word "null". The value
                // object is changed in place, so the caller sees the normalised codes.
                if (value.RegistrationCode == "null" || value.RegistrationCode == "" || value.RegistrationCode == null)
                {
                    value.RegistrationCode = null;
                }
                if (value.EconomicCode == "null" || value.EconomicCode == "" || value.EconomicCode == null)
                {
                    value.EconomicCode = null;
                }
                if (value.IdentificationCode == "null" || value.IdentificationCode == "" || value.IdentificationCode == null)
                {
                    value.IdentificationCode = null;
                }

                #endregion

                #region insertData
                // Names are passed through the Arabic converter before storage, and the same
                // converted text fills both the local and the _En columns.
                var partyname = LanguageConvertor.ArabicConvertor(value.Name);
                var partyfamily = LanguageConvertor.ArabicConvertor(value.LastName);
                // Fixed flags make every record a plain customer with no credit and no quantity
                // credit. Type falls back to 1 when the request leaves it null.
                var dynamicParty = new DataModelParty()
                {
                    BrokerOpeningBalanceType = 2,
                    CommissionRate = 0,
                    CreationDate = date,
                    Creator = config.DefaultUserRef,
                    CreditCheckingType = 3,//       از اعتبار مشتري استفاده نشود1: اگر بعد از صدور فاکتور فروش از حد اعتبار مشتري عبور کند تذکر نمايش داده مي شود. باقي مدارک استفاده مي نمايند و در صورت اقدام نيز فاکتور قابل ثبت نمي باشد Warning:2 - اگر صدور فاکتور مورد تأييد قرار نگيرد استفاده قابل ثبت نمي باشد Limit- 3 از اعتبار مشتري استفاده نشود 
                    CustomerCategoryForTax = 2,//دسته بندي مشتريان مالياتي 1 مصرف کننده نهايي 2 ساير
                    DLRef = _newdlId,
                    DiscountRate = 0,
                    HasCredit = false,//بدون اعتبار مشتري
                    IsBroker = false,
                    IsCustomer = true,
                    IsEmployee = false,
                    IsVendor = false,
                    IsInBlacklist = false,
                    LastModificationDate = date,
                    LastModifier = config.DefaultUserRef,
                    Version = 1,// سیستمی است که خود سپیدار انجام می‌دهد
                    Type = value.Type ?? 1,//شخص حقوقي = 2شخص حقيقي 1
                    SubType = 7, //سیستمی است که خود سپیدار انجام می‌دهد
                    PartyId = _newId,
                    LastName = partyfamily,//نام خانوادگي/ نام شرکت
                    Name = partyname,//نام
                    LastName_En = partyfamily,
                    Name_En = partyname,

                    IdentificationCode = value.IdentificationCode,//کد ملي/ شماره ثبت
                    EconomicCode = value.EconomicCode,//کد/شماره اقتصادي
                    RegistrationCode = value.RegistrationCode,//کد پستي
                    IsPurchasingAgent = false,//آيا کارشناس خريدار است؟ صفر بله 1 خير
                    HasQuantityCredit = false,//موجودي اعتباري دارد؟            
                    QuantityCreditCheckingType = 3,//       از اعتبار مشتري استفاده نشود1: اگر بعد از صدور فاکتور فروش از حد اعتبار مشتري عبور کند تذکر نمايش داده مي شود. باقي مدارک استفاده مي نمايند و در صورت اقدام نيز فاکتور قابل ثبت نمي باشد Warning:2 - اگر صدور فاکتور مورد تأييد قرار نگيرد استفاده قابل ثبت نمي باشد Limit- 3 از اعتبار مشتري استفاده نشود 
                };

                #endregion
                // The trailing SELECT of SCOPE_IDENTITY is never read, because ExecuteAsync
                // returns only the affected row count. The key is PartyId, taken from the reserved
                // id.
                var mutationSql = @" INSERT INTO GNR.Party ( PartyId, DLRef, Type, SubType, Name, LastName, Name_En, LastName_En, IdentificationCode, EconomicCode, RegistrationCode, IsCustomer, IsVendor, IsEmployee, IsBroker, IsInBlacklist, IsPurchasingAgent, HasCredit, CreditCheckingType, DiscountRate, CommissionRate, BrokerOpeningBalanceType, CustomerCategoryForTax, HasQuantityCredit, QuantityCreditCheckingType, Creator, CreationDate, LastModifier, LastModificationDate, Version ) VALUES ( @PartyId, @DLRef, @Type, @SubType, @Name, @LastName, @Name_En, @LastName_En, @IdentificationCode, @EconomicCode, @RegistrationCode, @IsCustomer, @IsVendor, @IsEmployee, @IsBroker, @IsInBlacklist, @IsPurchasingAgent, @HasCredit, @CreditCheckingType, @DiscountRate, @CommissionRate, @BrokerOpeningBalanceType, @CustomerCategoryForTax, @HasQuantityCredit, @QuantityCreditCheckingType, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @Version ); SELECT CAST(SCOPE_IDENTITY() as int);";
                var dynamicParameters = new DynamicParameters(dynamicParty);
                int resultParty = await _connection.ExecuteAsync(mutationSql, dynamicParameters, transaction);


                // One inserted row gives a count of 1, which counts as success; zero rows is
                // reported back as a failure together with that count.
                if (resultParty > 0)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Success",
                        Code = "200",
                        IsOk = true,
                        Object = _newId,
                    };

                }
                else
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error :  Insert Party " + resultParty.ToString(),
                        Code = "",
                        IsOk = false,
                        Object = _newId
                    };


                }
            }
            catch (Exception e)
            {
                // When an inner exception exists only its message is returned, so the outer
                // message is dropped in that case.
                if (e.InnerException != null)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }
                else
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Exception :" + e.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }

            }
        }
        /// <summary>
        /// Standalone version: it opens its own connection and transaction, and commits only when
        /// at least one row was inserted.
        /// </summary>
        public async Task<ApplicationMessages> GenerateParty(GenerateParty value, ConfigNornevelConfiguration config, int _newdlId, string phone)
        {

            var sql = new System.Data.SqlClient.SqlConnection(
            Database.Connection.SepiNornevel());
            System.Data.Common.DbTransaction transaction = null;
            GenericDapperRepository generic = new GenericDapperRepository(Database.Connection.SepiNornevel());
            // The id is reserved outside the transaction opened below, so a rollback here does not
            // give the id back.
            int _newId = SettId.GetNextIdAndUpdate("GNR.Party", 1);
            DateTime date = DateTime.Now;

            try
            {


                #region changeValuesIfNull

                if (value.RegistrationCode == "null" || value.RegistrationCode == "" || value.RegistrationCode == null)
                {
                    value.RegistrationCode = null;
                }
                if (value.EconomicCode == "null" || value.EconomicCode == "" || value.EconomicCode == null)
                {
                    value.EconomicCode = null;
                }
                if (value.IdentificationCode == "null" || value.IdentificationCode == "" || value.IdentificationCode == null)
                {
                    value.IdentificationCode = null;
                }

                #endregion


                // The codes are normalised before the connection is opened, and the insert runs
                // only after the transaction has begun.
                await sql.OpenAsync();
                transaction = sql.BeginTransaction();

                #region insertData
                var partyname = LanguageConvertor.ArabicConvertor(value.Name);
                var partyfamily = LanguageConvertor.ArabicConvertor(value.LastName);

                // The INSERT text is built by the repository from an empty DataModelParty. The
                // values come only from the parameter object below, so the two must share the same
                // property names.
                var generRow = new DataModelParty();
                var sb = await generic.InsertAsync("GNR.Party", generRow);

                Dapper.DynamicParameters dynamicParty;
                var sqlCommandParty = sb;

                dynamicParty = new Dapper.DynamicParameters(new DataModelParty()
                {
                    BrokerOpeningBalanceType = 2,
                    CommissionRate = 0,
                    CreationDate = date,
                    Creator = config.DefaultUserRef,
                    CreditCheckingType = 3,//       از اعتبار مشتري استفاده نشود1: اگر بعد از صدور فاکتور فروش از حد اعتبار مشتري عبور کند تذکر نمايش داده مي شود. باقي مدارک استفاده مي نمايند و در صورت اقدام نيز فاکتور قابل ثبت نمي باشد Warning:2 - اگر صدور فاکتور مورد تأييد قرار نگيرد استفاده قابل ثبت نمي باشد Limit- 3 از اعتبار مشتري استفاده نشود 
                    CustomerCategoryForTax = 2,//دسته بندي مشتريان مالياتي 1 مصرف کننده نهايي 2 ساير
                    DLRef = _newdlId,
                    DiscountRate = 0,
                    HasCredit = false,//بدون اعتبار مشتري
                    IsBroker = false,
                    IsCustomer = true,
                    IsEmployee = false,
                    IsVendor = false,
                    IsInBlacklist = false,
                    LastModificationDate = date,
                    LastModifier = config.DefaultUserRef,
                    Version = 1,// سیستمی است که خود سپیدار انجام می‌دهد
                    Type = value.Type ?? 1,//شخص حقوقي = 2شخص حقيقي 1
                    SubType = 7, //سیستمی است که خود سپیدار انجام می‌دهد
                    PartyId = _newId,
                    LastName = partyfamily,//نام خانوادگي/ نام شرکت
                    Name = partyname,//نام
                    LastName_En = partyfamily,
                    Name_En = partyname,

                    IdentificationCode = value.IdentificationCode,//کد ملي/ شماره ثبت
                    EconomicCode = value.EconomicCode,//کد/شماره اقتصادي
                    RegistrationCode = value.RegistrationCode,//کد پستي
                    IsPurchasingAgent = false,//آيا کارشناس خريدار است؟ صفر بله 1 خير
                    HasQuantityCredit = false,//موجودي اعتباري دارد؟            
                    QuantityCreditCheckingType = 3,//       از اعتبار مشتري استفاده نشود1: اگر بعد از صدور فاکتور فروش از حد اعتبار مشتري عبور کند تذکر نمايش داده مي شود. باقي مدارک استفاده مي نمايند و در صورت اقدام نيز فاکتور قابل ثبت نمي باشد Warning:2 - اگر صدور فاکتور مورد تأييد قرار نگيرد استفاده قابل ثبت نمي باشد Limit- 3 از اعتبار مشتري استفاده نشود 
                });
                #endregion

                int resultParty = await sql.ExecuteAsync(sqlCommandParty, dynamicParty, transaction);


                if (resultParty > 0)
                {
                    // The connection is closed straight after the commit, so each call uses one
                    // connection once.
                    await transaction.CommitAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Success",
                        Code = "200",
                        IsOk = true,
                        Object = _newId,
                    };

                }
                else
                {
                    await transaction.RollbackAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error :  Insert Party " + resultParty.ToString(),
                        Code = "",
                        IsOk = false,
                        Object = _newId
                    };


                }
            }
            catch (Exception e)
            {
                // The exception path closes the connection without an explicit rollback of the
                // open transaction.
                await sql.CloseAsync();
                if (e.InnerException != null)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }
                else
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Exception :" + e.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }

            }
        }
        /// <summary>
        /// This has an empty body, so calling it removes nothing.
        /// </summary>
        public void RoleBack(object _id)
        {
        }
    }
}
