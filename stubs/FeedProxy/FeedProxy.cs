// Stand-in for the author's GBK-to-UTF-8 feed proxy. GET /GBKTOUTF8.php?url=U answers the feed at U, decoded
// from the encoding that its XML declaration names and sent as UTF-8. With no internet here, U is read from a
// folder laid out like the sites (--feeds, default stubs/feeds): http://host/path is FOLDER/host/path.
// It listens on --urls, default http://127.0.0.1:8088.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class FeedProxy
{
    private static readonly Regex Declared = new Regex("encoding=\"([^\"]+)\"");

    public static WebApplication Create(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var builder = WebApplication.CreateBuilder(args);
        builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:8088");
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        var feeds = app.Configuration["feeds"] ?? "stubs/feeds";
        app.MapGet("/GBKTOUTF8.php", (string url) =>
        {
            var site = new Uri(url);
            var path = Path.Combine(feeds, site.Host + site.AbsolutePath);
            if (!File.Exists(path))
            {
                return Results.NotFound();
            }
            var bytes = File.ReadAllBytes(path);
            var encoding = Encoding.GetEncoding(Declared.Match(Encoding.ASCII.GetString(bytes)).Groups[1].Value);
            var xml = Declared.Replace(encoding.GetString(bytes), "encoding=\"utf-8\"", 1);
            return Results.Text(xml, "text/xml", Encoding.UTF8);
        });
        return app;
    }

    public static void Main(string[] args)
    {
        Create(args).Run();
    }
}
