/*
 * Reports version numbers, sends SMS verification messages and runs a periodic sync worker.
 * SetVersion reads the running assembly's version, and also reads the latest version row from the
 * Nornevel database. SmsProviders.Send turns '$'-separated keys and values into a JSON request to
 * the configured SMS server, and it turns every failure into a response object.
 * PeriodicBackgroundTask wakes every configured number of minutes and posts each pending reference
 * record to a URL read from the configuration table. It deletes a record once its post succeeds,
 * so unsent records are retried on later ticks.
 */
using Microsoft.Extensions.Configuration;
using System.Data.SqlClient;
using System.Reflection;
using Dapper;
using LorviVan.Database;

namespace LorviVan.Extensions
{
    public class SetVersion
    {
       
        /// <summary>
        /// Assigns the given version to the AssemblyName object returned by GetName for the
        /// executing assembly.
        /// </summary>
        private static void SetAssemblyVersion(Version version)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var assemblyName = assembly.GetName();
            assemblyName.Version = version;
        }

        public void ChangeVersion(int mj,int mi,int bu,int rev) {

            System.Version version = new Version(mj, mi, bu, rev);

            SetAssemblyVersion(version);

        }
        public string GetVersion()
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = currentAssembly.GetName();
            return assemblyName.Version.Major.ToString() +"."+assemblyName.Version.Minor.ToString()+"."+assemblyName.Version.Build.ToString()+"."+ assemblyName.Version.Revision.ToString(); ;
        }

        public async Task<string> GetVersionNornevel()
        {
            using var con = new SqlConnection(Connection.SepiNornevel());

            // Picks the row with the highest VersionID and concatenates its four columns into one
            // dotted string on the SQL side.
            string sqlQuery = @"SELECT TOP 1 CAST(Major AS VARCHAR(10)) + '.' + CAST(Minor AS VARCHAR(10)) + '.' + CAST(Build AS VARCHAR(10)) + '.' + CAST(Revision AS VARCHAR(10)) AS Version FROM [FMK].[Version] ORDER BY VersionID DESC;";

            // Returns null when the Version table has no rows.
            var Version = await con.QueryFirstOrDefaultAsync<string>(sqlQuery);

            return  Version;
        }
    }

    public static class SmsAuthentication
    {
        /// <summary>
        /// Credentials read by SmsToken to request its token.
        /// </summary>
        public static string GetUserApiKey = "YOUR_SMS_USER_API_KEY";
        public static string GetSecretKey = "YOUR_SMS_SECRET_KEY";

    }
    public class SmsProviders
    {
        public class VerifySendResponse
        {
            public string status { get; set; }
            public string message { get; set; }

        }

        public class VerifySendParameterModel
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        public class VerifySendModel
        {
            public string Mobile { get; set; }
            public int TemplateId { get; set; }
            public VerifySendParameterModel[] Parameters { get; set; }
        }
        /// <summary>
        /// Pairs the nth key with the nth value, then posts them with the template and mobile
        /// number and returns the parsed reply. Any exception, including a non-success status,
        /// comes back as a response with status "404".
        /// </summary>
        public async Task<VerifySendResponse> Send(int template, string mobile, string keys, string values)
        {
            try
            {
                List<VerifySendParameterModel> vpm = new List<VerifySendParameterModel>();
                // Keys and values are split on '$', e.g. keys "code$time" with values "4821$5"
                // give two parameters, code=4821 and time=5. Extra values are ignored. Fewer
                // values than keys raise an index error, which the catch turns into an error
                // response.
                var keysarray = keys.Split('$', StringSplitOptions.None);
                var valuesarray = values.Split('$', StringSplitOptions.None);

                for (int i = 0; i < keysarray.Length; i++)
                {
                    var x = new VerifySendParameterModel();
                    x.Name = keysarray[i];
                    x.Value = valuesarray[i];
                    vpm.Add(x);
                }

                using var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Add("x-api-key", "YOUR_SMS_API_KEY");

                var send = new VerifySendModel()
                {
                    Mobile = mobile,
                    TemplateId = template,
                    Parameters = vpm.ToArray()
                };

                var jsonSend = Newtonsoft.Json.JsonConvert.SerializeObject(send);
                var httpContent = new StringContent(jsonSend, System.Text.Encoding.UTF8, "application/json");

                // The endpoint is the configured SmsServer base address followed by
                // /v1/send/verify.
                var responseMessage = await httpClient.PostAsync(NornevelConfiguration.GetNornevelConfiguration().SmsServer + "/v1/send/verify", httpContent);

                if (responseMessage.IsSuccessStatusCode)
                {
                    string data = await responseMessage.Content.ReadAsStringAsync();
                    VerifySendResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<VerifySendResponse>(data);
                    return response;
                }
                else
                {
                    // Throwing here sends HTTP failures through the same catch, so the caller sees
                    // the status code and body in the message.
                    throw new Exception($"Error: {responseMessage.StatusCode}, Details: {await responseMessage.Content.ReadAsStringAsync()}");
                }


            }

            catch (Exception ex) { 
                
                // Callers tell a failure apart by this fixed status and the "SMS Error : " prefix,
                // not by an exception.
                return new VerifySendResponse() {message="SMS Error : " + ex.Message,status="404"} ;
            }
           
        }
    }
    public static class SmsToken
    {

        /// <summary>
        /// Set once, when SmsToken is first accessed, from the two SmsAuthentication values.
        /// </summary>
        public static string Token = new SmsIrRestfulNetCore.Token().GetToken(SmsAuthentication.GetUserApiKey, SmsAuthentication.GetSecretKey);
    }


    public class PeriodicBackgroundTask : BackgroundService
    {

        private readonly IConfiguration Configuration;
        private readonly ILogger<PeriodicBackgroundTask> _logger;
        public PeriodicBackgroundTask(
            ILogger<PeriodicBackgroundTask> logger, IConfiguration configuration)
        {   
            _logger = logger;
            Configuration = configuration;
        }
        /// <summary>
        /// The three catch levels do different jobs. The innermost stops the current tick's
        /// remaining records, the middle logs a failed tick and keeps the loop running, and the
        /// outer ends the task, logging only when shutdown was not requested.
        /// </summary>
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            try
            {
                // Timers holds the interval in minutes, e.g. "5" gives a tick every five minutes.
                // A missing or non-numeric value throws before the loop starts, and the outer
                // catch then ends the task.
                string? timer = Configuration["Timers"];
                using PeriodicTimer timerr = new(TimeSpan.FromMinutes(double.Parse(timer)));

                // WaitForNextTickAsync throws when the token is cancelled during the wait, and the
                // outer catch skips logging in that case.
                while (!stoppingToken.IsCancellationRequested
                    && await timerr.WaitForNextTickAsync(stoppingToken))
                {
                    try
                    {
                    var con = new SqlConnection(Connection.SetSolridex());
                    var con2 = new SqlConnection(Connection.SepiNornevel());
                    // Rows are read oldest change first, and the alias fills
                    // ViewModelLog.Reference from the Refrence column.
                    var cmd = "SELECT *, Refrence AS Reference FROM dbo.RefrenceRecorder order by ChangedOn";
                    var cmd2 = "SELECT [Value] FROM [FMK].[Configuration]  WHERE        ([Key] = 'CompanyWebSite                                    ')";
                    var Invoice = await con.QueryAsync<ViewModelLog>(cmd);

                    if (Invoice.ToList().Count > 0)
                    {
                        try
                        {
                            foreach (var item in Invoice)
                            {

                                // The target URL is read again for every record, so a change in
                                // the configuration table applies from the next record on.
                                var VarCompanyWebSite = await con2.ExecuteScalarAsync<string>(cmd2);
                                var url = VarCompanyWebSite;
                                using (var httpClient = new HttpClient())
                                {
                                    // Maps the log row to the outgoing shape: Operation becomes
                                    // Action and Tables becomes Modules.
                                    var invoice = new ViewModelInsert()
                                    {
                                        Action = item.Operation,
                                        Modules = item.Tables,
                                        Refrence = item.Reference

                                    };
                                    var jsoninvoice = Newtonsoft.Json.JsonConvert.SerializeObject(invoice);
                                    var httpContent = new StringContent(jsoninvoice, System.Text.Encoding.UTF8, "application/json");

                                    var responseMessage = await httpClient.PostAsync(url, httpContent);
                                    if (responseMessage.IsSuccessStatusCode)
                                    {


                                        var data = responseMessage.Content.ReadAsStringAsync();
                                        var sql = "DELETE FROM [dbo].[RefrenceRecorder] Where Refrence = @Refrence AND Tables = @Tables";
                                        // Deletes only after a successful post, matching on both
                                        // reference and table, so records whose post failed stay
                                        // queued for the next tick.
                                        await con.ExecuteAsync(sql, new { Refrence = item.Reference.ToString(), Tables = item.Tables });
                                    }
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Periodic sync of reference records failed.");
                        }


                        con.Close();
                    }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Periodic sync run failed.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!stoppingToken.IsCancellationRequested)
                    _logger.LogError(ex, "Periodic background task stopped.");
            }
        }
        /// <summary>
        /// Row shape for RefrenceRecorder; Dapper fills properties by matching column names.
        /// </summary>
        public class ViewModelLog
        {

            public Guid Id { get; set; }
            public string Tables { get; set; }
            public int Reference { get; set; }
            public string Operation { get; set; }
            public string ChangedBy { get; set; }
            public DateTime ChangedOn { get; set; }
            public string ChangedName { get; set; }
            public string ChangedValues { get; set; }

        }

        /// <summary>
        /// Body posted to the company web site; its property names become the JSON keys.
        /// </summary>
        public class ViewModelInsert
        {

            public int Refrence { get; set; }
            public string Action { get; set; }

            public string Modules { get; set; }

        }


    }
}
