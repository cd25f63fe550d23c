// Stand-in for the two vendor servers that Form1 names, started by start.sh on 127.0.0.1:
// the file server (https, files.vendor.example) and the licence database (http,
// licenses.vendor.example/api/v1). Both names point here through /etc/hosts.
using Microsoft.Extensions.FileProviders;

var app = WebApplication.CreateBuilder(args).Build();

// The file server: /delivery/<file> serves the files of the delivery folder beside this one.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "delivery")),
    RequestPath = "/delivery",
});

// The licence database is a licence server: its stand-in refuses every request.
app.Map("/api/v1/{**path}", () =>
    Results.Text("Refused: the licence database stand-in grants nothing.", statusCode: StatusCodes.Status401Unauthorized));

app.Run();
