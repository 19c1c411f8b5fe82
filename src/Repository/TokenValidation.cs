using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using LorviVan.Controllers;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository
{
    /// <summary>
    /// The licence and the API token. The licence, Configuration/Token.License, holds six fields
    /// (ip, hard drive, expiry ticks, status, user, password), each encrypted on its own and
    /// joined by '&amp;'. A token is issued for the licence's user and password and is accepted
    /// while that licence is active and unexpired.
    /// </summary>
    public static class TokenValidation
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("LorviVan.Token.License"));

        private static string LicensePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Token.License");

        /// <summary>
        /// AES with a fresh IV in front of the cipher text, as Base64 (which holds no '&amp;').
        /// </summary>
        public static string EncryptString(string plainText)
        {
            using var aes = Aes.Create();
            aes.Key = Key;
            var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? ""), aes.IV);
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        /// <summary>
        /// The plain text, or an empty string for null or damaged input.
        /// </summary>
        public static string DecryptString(string cipherText)
        {
            try
            {
                var data = Convert.FromBase64String(cipherText);
                using var aes = Aes.Create();
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(data[16..], data[..16]));
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string ComputeSha256Hash(string rawData)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(rawData))).ToLowerInvariant();
        }

        /// <summary>
        /// The machine's own IPv4 address on its first working network interface, or the loopback
        /// address when it has none.
        /// </summary>
        public static Task<string> GetPublicIpAddress()
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return Task.FromResult(address?.ToString() ?? "127.0.0.1");
        }

        public static string GetHardDrive()
        {
            if (OperatingSystem.IsWindows())
                return Wmi("SELECT SerialNumber FROM Win32_DiskDrive", "SerialNumber");
            return FirstLine("/etc/machine-id") ?? FirstLine("/var/lib/dbus/machine-id") ?? GetName();
        }

        public static string GetProcessor()
        {
            if (OperatingSystem.IsWindows())
                return Wmi("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
            var model = File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name")) : null;
            return model?.Split(':', 2)[1].Trim() ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        }

        public static string GetName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Reports a new licence to the licence server (setting LicenseServer).
        /// </summary>
        public static Task<ApplicationMessages> Send(string password, string username, string hard, string ip)
        {
            return new LoginController().SendServer(username, password, ip, hard);
        }

        /// <summary>
        /// A token for the licence's user, or an error text when the credentials differ from the
        /// licence's.
        /// </summary>
        public static string RepositoryToken(string username, string password, string licenseUsername, string licensePassword)
        {
            if (string.IsNullOrEmpty(username) || username != licenseUsername || password != licensePassword)
                return "Error : Username Or Password Incorrect";
            return EncryptString(licenseUsername + "|" + ComputeSha256Hash(licensePassword) + "|" + DateTime.Now.Ticks);
        }

        /// <summary>
        /// True for a token that RepositoryToken issued under the current licence, while that
        /// licence is active and unexpired.
        /// </summary>
        public static bool TokenValidations(ViewModelsToken values)
        {
            if (string.IsNullOrEmpty(values?.Token) || !File.Exists(LicensePath))
                return false;
            var parts = File.ReadAllText(LicensePath).Split('&');
            if (parts.Length < 6 || DecryptString(parts[3]) != "True")
                return false;
            if (!long.TryParse(DecryptString(parts[2]), out var expire) || DateTime.Now.Ticks > expire)
                return false;
            var token = DecryptString(values.Token).Split('|');
            return token.Length == 3 && token[0] == DecryptString(parts[4]) && token[1] == ComputeSha256Hash(DecryptString(parts[5]));
        }

        private static string FirstLine(string path)
        {
            return File.Exists(path) ? File.ReadLines(path).FirstOrDefault()?.Trim() : null;
        }

        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        private static string Wmi(string query, string property)
        {
            using var searcher = new ManagementObjectSearcher(query);
            return searcher.Get().Cast<ManagementObject>().Select(o => o[property]?.ToString()?.Trim()).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? GetName();
        }
    }
}
