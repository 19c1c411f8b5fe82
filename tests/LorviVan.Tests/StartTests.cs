/*
 * Checks that the Swagger document lists a path for every concrete controller in the program's
 * assembly that is routed "api/[controller]" and has at least one HTTP method attribute, comparing
 * in lower case.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;

namespace LorviVan.Tests
{
    public class StartTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public StartTests(AppFactory app)
        {
            _app = app;
        }

        [Fact]
        public async Task SwaggerListsTheApiOfEveryControllerInTheBuild()
        {
            var document = await _app.GetJson("/swagger/v1/swagger.json");
            var paths = ((Newtonsoft.Json.Linq.JObject)document["paths"]).Properties().Select(p => p.Name.ToLowerInvariant()).ToList();

            // The expected path is the class name without its "Controller" suffix; a class named
            // TokenController would give /api/token.
            var apiControllers = typeof(Program).Assembly.GetTypes()
                .Where(t => typeof(ControllerBase).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttribute<NonControllerAttribute>() == null
                    && t.GetCustomAttribute<RouteAttribute>()?.Template == "api/[controller]"
                    && t.GetMethods().Any(m => m.GetCustomAttributes<HttpMethodAttribute>().Any()))
                .Select(t => "/api/" + (t.Name.EndsWith("Controller") ? t.Name[..^"Controller".Length] : t.Name))
                .ToList();

            // Without this, a filter that matched nothing would let the loop pass vacuously.
            Assert.NotEmpty(apiControllers);
            foreach (var route in apiControllers)
                Assert.Contains(route.ToLowerInvariant(), paths);
        }
    }
}
