// Stand-in for the outside servers the dashboard calls, all served by one program on loopback:
// - the SMS provider (POST /v1/send/verify) keeps each message; GET /v1/send/verify lists them;
// - the licence server (POST /api/UpdateToken, /api/Token/GenerateToken) always refuses;
// - the token service (POST /api/v2/GetToken/GetToken) answers the same user id for the same token;
// - the ticket server (POST /api/GetTickets, /api/CreateTicket, /api/CreateTicketReplay) keeps
//   tickets and the texts of their replies per user; the update server (GET /api/GetSliders,
//   /api/GetUpdates) serves the sliders and updates of OutsideServers.json.
// Start: dotnet run --project stubs/OutsideServers --urls http://127.0.0.1:5100, then point the
// address settings of Configuration/NornevelConfiguration.json at that address.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace OutsideServers
{
    public static class StandIn
    {
        public record Replay(string Message, Guid UserId, Guid TicketId);
        public record Ticket(Guid Id, Guid UserId, string Title, string Description, List<string> Replies);

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Starts the stand-in on the given address (port 0: a free port); app.Urls names it.</summary>
        public static async Task<WebApplication> Start(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url });
            await app.StartAsync();
            return app;
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var messages = new ConcurrentQueue<JsonObject>();
            var tickets = new ConcurrentDictionary<Guid, List<Ticket>>();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "OutsideServers.json")));
            object Answer(object value) => new { IsOk = true, ErrorMessage = "Success", Code = "200", Object = value };
            object Refuse(string error) => new { IsOk = false, ErrorMessage = error, Code = "404", Object = (object)null };

            app.MapPost("/v1/send/verify", (JsonObject message) =>
            {
                messages.Enqueue(message);
                return new { status = "1", message = "Success" };
            });
            app.MapGet("/v1/send/verify", () => messages);

            IResult Refused() => Results.Json(new { IsOk = false, ErrorMessage = "License refused", Code = "403", Object = (object)null }, statusCode: 403);
            app.MapPost("/api/UpdateToken", Refused);
            app.MapPost("/api/Token/GenerateToken", Refused);

            app.MapPost("/api/v2/GetToken/GetToken", (JsonObject body) =>
                Answer(new { Id = new Guid(MD5.HashData(Encoding.UTF8.GetBytes((string)body["Token"] ?? ""))) }));

            List<Ticket> Of(Guid user) => tickets.GetOrAdd(user, _ => new List<Ticket>());
            app.MapPost("/api/GetTickets", (Ticket query) =>
            {
                lock (tickets) return Answer(Of(query.UserId).ToList());
            });
            app.MapPost("/api/CreateTicket", (Ticket value) =>
            {
                var ticket = new Ticket(Guid.NewGuid(), value.UserId, value.Title, value.Description, new List<string>());
                lock (tickets) Of(value.UserId).Add(ticket);
                return Answer(ticket);
            });
            app.MapPost("/api/CreateTicketReplay", (Replay value) =>
            {
                lock (tickets)
                {
                    var ticket = Of(value.UserId).FirstOrDefault(t => t.Id == value.TicketId);
                    if (ticket == null)
                        return Refuse("Ticket not found");
                    ticket.Replies.Add(value.Message);
                    return Answer(ticket);
                }
            });

            app.MapGet("/api/GetSliders", () => Answer(data["Sliders"]));
            app.MapGet("/api/GetUpdates", () => Answer(data["Updates"]));
            return app;
        }
    }
}
