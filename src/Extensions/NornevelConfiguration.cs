/*
 * Loads and saves the service settings as JSON with Newtonsoft, in a file under Configuration
 * beside the program.
 */
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Extensions
{
    /// <summary>
    /// Reads and writes the service settings file, Configuration/NornevelConfiguration.json beside
    /// the program.
    /// </summary>
    public static class NornevelConfiguration
    {
        public static string FilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "NornevelConfiguration.json");

        public static ConfigNornevelConfiguration GetNornevelConfiguration()
        {
            // A missing file throws instead of giving default settings.
            return JsonConvert.DeserializeObject<ConfigNornevelConfiguration>(File.ReadAllText(FilePath));
        }

        public static void UpdateNornevelConfiguration(ConfigNornevelConfigurationUpdate values)
        {
            // Overwrites the whole file, so any setting that ConfigNornevelConfigurationUpdate
            // lacks is dropped.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
