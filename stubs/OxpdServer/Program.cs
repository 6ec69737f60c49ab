// Stand-in for the OXPd server (the server that puts apps onto printer devices), not the real one:
// it checks the printer address and admin password of Deploy's form against its configuration
// (Printers:<address>=<admin password>) and writes a line for each app it would deploy or undeploy.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

WebApplication app = WebApplication.Create(args);
foreach (string action in new[] { "deploy", "undeploy" })
{
    app.MapPost("/info/" + action + "app", async (HttpRequest request) =>
    {
        IFormCollection form = await request.ReadFormAsync();
        string printer = form["printerAddress"];
        string password = app.Configuration["Printers:" + printer];
        if (password == null)
            return Results.Json(new { error = $"Printer '{printer}' can not be reached." }, statusCode: 400);
        if (password != form["password"])
            return Results.Json(new { error = "Wrong admin password." }, statusCode: 403);
        Console.WriteLine($"{action}ed {printer} useF2p={form["useF2p"]} useSi={form["useSi"]} useStatistic={form["useStatistic"]} useTls={form["useTls"]} cvid={form["cvid"]} cpid={form["cpid"]}");
        return Results.Ok();
    });
}
app.Run();
