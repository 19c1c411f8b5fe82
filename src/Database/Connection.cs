using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Database
{
    public static class Connection
    {
        public static string SepiNornevel()
        {

            var ss = JsonConvert.DeserializeObject<ConfigNornevelConfiguration>(
            System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Configuration", "NornevelConfiguration.json")));

            // A null result, from an empty file or JSON "null", goes to the text-file fallback. A
            // missing JSON file throws before reaching it.
            if (ss != null)
            {
                // A blank server name, or one of "0" or "1", counts as unset and uses Nornevel.txt
                // instead.
                if (ss.ServerName != "" && ss.ServerName != "0" && ss.ServerName != "1")
                {
                    // With a port, the server becomes "name,port", which is SQL Server's form for
                    // an explicit port.
                    if (ss.DatabasePort != "")
                    {
                        string? SepiNornevel = "Server=" + ss.ServerName + "," + ss.DatabasePort + ";Database=" + ss.DatabaseName + ";User Id=" + ss.DatabaseUsername + ";Password=" + ss.DatabasePassword + ";Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
                        return SepiNornevel;
                    }

                    string? SepiNornevel3 = "Server=" + ss.ServerName + ";Database=" + ss.DatabaseName + ";User Id=" + ss.DatabaseUsername + ";Password=" + ss.DatabasePassword + ";Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
                    return SepiNornevel3;
                }
                // Lines one to four must hold server, database, user and password. Fewer lines
                // throw IndexOutOfRangeException.
                var ee = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Nornevel.txt");
                string? SepiNornevel2 = "Server=" + ee[0] + ";Database=" + ee[1] + ";User Id=" + ee[2] + ";Password=" + ee[3] + ";" + "Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
                return SepiNornevel2;
            }

            var e = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Nornevel.txt");
            string? SepiNornevel4 = "Server=" + e[0] + ";Database=" + e[1] + ";User Id=" + e[2] + ";Password=" + e[3] + ";" + "Integrated Security=False;TrustServerCertificate=True;MultipleActiveResultSets=True;";
            return SepiNornevel4;
        }
        public static string SetSolridex()
        {
            // Solridex.txt uses the same four-line order as Nornevel.txt.
            var text = System.IO.File.ReadAllLines(System.AppDomain.CurrentDomain.BaseDirectory + "/Configuration/Solridex.txt");
            string? SolriDexCS = "data source=" + text[0] + ";initial catalog=" + text[1] + ";persist security info=True;user id=" + text[2] + ";password=" + text[3] + ";MultipleActiveResultSets=True;";
            return SolriDexCS;
        }
        public static string GetSql()
        {
            var text = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "/SQL/DatabaseCreationScript.txt");

            return text;
        }
    }
}
