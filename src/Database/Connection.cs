/*
 * Builds SQL Server connection strings from files in the application's Configuration folder and
 * returns the database creation script as text. The first method prefers the JSON settings and
 * falls back to the four-line Nornevel.txt; the second reads Solridex.txt with older keyword
 * names. Each call rereads its files, so edits take effect on the next call.
 */
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Database
{
    public static class Connection
    {
        public static string SepiNornevel()
        {

            // A missing JSON file throws here before any fallback, while JSON that deserializes to
            // null takes the text-file path below.
            var settings = JsonConvert.DeserializeObject<ConfigNornevelConfiguration>(
            System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Configuration", "NornevelConfiguration.json")));

            if (settings != null)
            {
                // A blank server name, or one of "0" or "1", counts as unset and uses Nornevel.txt
                // instead.
                if (settings.ServerName != "" && settings.ServerName != "0" && settings.ServerName != "1")
                {
                    // A port is appended after a comma, so server "db01" with port "1433" gives
                    // "Server=db01,1433".
                    if (settings.DatabasePort != "")
                    {
                        return "Server=" + settings.ServerName + "," + settings.DatabasePort + ";Database=" + settings.DatabaseName + ";User Id=" + settings.DatabaseUsername + ";Password=" + settings.DatabasePassword + ";Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
                    }

                    return "Server=" + settings.ServerName + ";Database=" + settings.DatabaseName + ";User Id=" + settings.DatabaseUsername + ";Password=" + settings.DatabasePassword + ";Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
                }
                var lines = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Nornevel.txt");
                return "Server=" + lines[0] + ";Database=" + lines[1] + ";User Id=" + lines[2] + ";Password=" + lines[3] + ";" + "Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
            }

            var text = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Nornevel.txt");
            return "Server=" + text[0] + ";Database=" + text[1] + ";User Id=" + text[2] + ";Password=" + text[3] + ";" + "Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
        }
        public static string SetSolridex()
        {
            // Solridex.txt uses the same four-line order as Nornevel.txt.
            var text = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Solridex.txt");
            return "data source=" + text[0] + ";initial catalog=" + text[1] + ";persist security info=True;user id=" + text[2] + ";password=" + text[3] + ";MultipleActiveResultSets=True;";
        }
        public static string GetSql()
        {
            // The script comes back as one string, without splitting into batches.
            return System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "/SQL/DatabaseCreationScript.txt");
        }
    }
}
