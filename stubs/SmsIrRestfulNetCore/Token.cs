// Stand-in for the SmsIrRestfulNetCore package (not served by any registry here): only the
// member the program calls, Token.GetToken, which asks the SMS provider for a session token.
using System.Text;
using System.Text.Json;

namespace SmsIrRestfulNetCore
{
    public class Token
    {
        /// <summary>
        /// Posts the key pair to the provider's token address (SMS_TOKEN_URL) and returns the
        /// token it answers with.
        /// </summary>
        public string GetToken(string userApiKey, string secretKey)
        {
            var url = Environment.GetEnvironmentVariable("SMS_TOKEN_URL") ?? "https://api.sms.ir/v1/token";
            using var client = new HttpClient();
            var body = JsonSerializer.Serialize(new { UserApiKey = userApiKey, SecretKey = secretKey });
            var reply = client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")).Result;
            return reply.Content.ReadAsStringAsync().Result;
        }
    }
}
