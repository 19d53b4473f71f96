using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using AT.HRMS.EntityFrameworkCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AT.HRMS.Tests;

/// <summary>
/// Starts the host in-process against the database HRMS_Test, dropped first so that the schema
/// migrator creates it anew, as it does at a real start.
/// </summary>
public class HRMSHostFixture : WebApplicationFactory<Program>
{
    public const string ConnectionString = "Host=localhost;Port=5432;Database=HRMS_Test;Username=postgres;Password=postgres";

    public HRMSHostFixture()
    {
        // Npgsql reads these once per process, and this process drops the database before the
        // host's start sets them, so they are set here as Program.cs sets them.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
        using var db = new HRMSDbContext(new DbContextOptionsBuilder<HRMSDbContext>().UseNpgsql(ConnectionString).Options);
        db.Database.EnsureDeleted();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", ConnectionString);
    }
}

[CollectionDefinition("HRMS")]
public class HRMSCollection : ICollectionFixture<HRMSHostFixture>
{
}

[Collection("HRMS")]
public abstract class HRMSTestBase
{
    protected readonly HttpClient Client;
    protected readonly HRMSHostFixture Host;

    protected HRMSTestBase(HRMSHostFixture host)
    {
        Host = host;
        Client = host.CreateClient();
    }

    /// <summary>Sends a call, asserts the status it answers with and returns its JSON body, if any.</summary>
    protected async Task<JsonElement> Call(HttpMethod method, string url, object? body = null, HttpStatusCode expected = HttpStatusCode.OK)
    {
        var request = new HttpRequestMessage(method, url);
        if (body != null)
        {
            request.Content = JsonContent.Create(body);
        }
        var response = await Client.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(expected == response.StatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
        return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement;
    }

    protected Task<JsonElement> Get(string url) => Call(HttpMethod.Get, url);
    protected Task<JsonElement> Post(string url, object body) => Call(HttpMethod.Post, url, body);
    protected Task<JsonElement> Put(string url, object body) => Call(HttpMethod.Put, url, body);
    protected Task<JsonElement> Delete(string url) => Call(HttpMethod.Delete, url);
}
