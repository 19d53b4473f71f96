/*
 * Starts the HTTP API: the Npgsql switches are set before any Npgsql code runs, then the modules
 * under HRMSHttpApiHostModule are registered and initialized against the built provider, the
 * schema migrator runs in its own scope before any request is served, and requests are
 * authenticated and authorized before reaching the controllers.
 */
using System;
using AT.HRMS;
using AT.HRMS.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

// The raw commands read timestamps as local times and call the stored procedures as functions.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);

var builder = WebApplication.CreateBuilder(args);
await builder.Services.AddApplicationAsync<HRMSHttpApiHostModule>();
var app = builder.Build();
await app.Services.GetRequiredService<IAbpApplicationWithExternalServiceProvider>().InitializeAsync(app.Services);

using (var scope = app.Services.CreateScope())
{
    await scope.ServiceProvider.GetRequiredService<IHRMSDbSchemaMigrator>().MigrateAsync();
}

app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();

public partial class Program
{
}
