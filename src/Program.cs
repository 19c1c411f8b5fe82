/*
 * Configures and starts the web host. It registers MVC with Newtonsoft JSON, cookie sign-in, an
 * in-memory session, a singleton LogWriter, a hosted background task and Swagger, then builds the
 * request pipeline.
 */
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.Extensions.FileProviders;
using LorviVan.Extensions;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews().AddNewtonsoftJson();
builder.Services.Configure<Microsoft.AspNetCore.Mvc.Razor.RazorViewEngineOptions>(o =>
{
    // Searched after the default locations: {1} is the controller name and {0} the view name.
    o.ViewLocationFormats.Add("/Web_Services/Views/{1}/{0}.cshtml");
    o.ViewLocationFormats.Add("/Web_Services/Views/Shared/{0}.cshtml");
});
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(o =>
{
    o.LoginPath = "/auth/sign-in";
    o.LogoutPath = "/auth/sign-out";
});
builder.Services.AddDistributedMemoryCache();
builder.Services.AddSession();
builder.Services.AddSingleton<LogWriter>();
builder.Services.AddHostedService<PeriodicBackgroundTask>();
builder.Services.AddSwaggerGen(c =>
{
    c.DocumentFilter<CustomDocumentFilter>();
    c.EnableAnnotations();
});

var app = builder.Build();

// Static files come from wwwroot beside the built program. The folder is created first because
// PhysicalFileProvider fails on a directory that does not exist.
var webRoot = Path.Combine(AppContext.BaseDirectory, "wwwroot");
Directory.CreateDirectory(webRoot);
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(webRoot) });
app.UseSwagger();
app.UseSwaggerUI();
app.UseRouting();
// Session comes before authentication, and authentication before authorization, so the cookie's
// user is known when access is checked.
app.UseSession();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapControllerRoute("default", "{controller}/{action=Index}/{id?}");

app.Run();

public partial class Program { }
