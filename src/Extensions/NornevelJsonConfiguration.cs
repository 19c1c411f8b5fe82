using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Extensions
{
    /// <summary>
    /// The settings file as the dashboard's settings page reads and writes it. The uploaded logo
    /// and signer images are kept as wwwroot/Images/logo.png and signer.png, served at
    /// /Images/logo.png and /Images/signer.png.
    /// </summary>
    public class NornevelJsonConfiguration
    {
        public async Task<ViewModelSettingsPage> GetConfiguration()
        {
            return JsonConvert.DeserializeObject<ViewModelSettingsPage>(await File.ReadAllTextAsync(NornevelConfiguration.FilePath));
        }

        public async Task<ApplicationMessages> UpdateConfiguration(ViewModelSettingsPage model, IFormFile? logo, IFormFile? signer)
        {
            // A blank form field binds as null; the connection tells a blank server and port by "".
            model.ServerName ??= "";
            model.DatabasePort ??= "";
            await File.WriteAllTextAsync(NornevelConfiguration.FilePath, JsonConvert.SerializeObject(model, Formatting.Indented));

            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "Images");
            Directory.CreateDirectory(folder);
            foreach (var (file, name) in new[] { (logo, "logo.png"), (signer, "signer.png") })
            {
                if (file == null || file.Length == 0)
                    continue;
                using var stream = File.Create(Path.Combine(folder, name));
                await file.CopyToAsync(stream);
            }
            return new ApplicationMessages { IsOk = true, Code = "200", ErrorMessage = "Success", Object = "Success" };
        }
    }
}
