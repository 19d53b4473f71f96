using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class OrganizationTests : HRMSTestBase
{
    public OrganizationTests(HRMSHostFixture host) : base(host)
    {
    }

    [Fact]
    public async Task Companies_are_created_read_listed_updated_and_deleted()
    {
        var first = await Post("/api/app/company", new { companyCode = "C-1", name = "Acme", companyTypeId = 1 });
        var second = await Post("/api/app/company", new { companyCode = "C-2", name = "Globex", companyTypeId = 2 });
        var firstId = first.GetProperty("id").GetInt32();
        var secondId = second.GetProperty("id").GetInt32();

        var read = await Get($"/api/app/company/{secondId}");
        Assert.Equal("Globex", read.GetProperty("name").GetString());
        Assert.Equal("Public Limited", read.GetProperty("companyTypeName").GetString());

        var page = await Get("/api/app/company?SkipCount=1&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Single(page.GetProperty("items").EnumerateArray());

        var updated = await Put($"/api/app/company/{firstId}", new { companyCode = "C-1", name = "Acme Ltd", companyTypeId = 1 });
        Assert.Equal("Acme Ltd", updated.GetProperty("name").GetString());

        await Delete($"/api/app/company/{secondId}");
        await Call(HttpMethod.Get, $"/api/app/company/{secondId}", expected: HttpStatusCode.NotFound);

        var current = await Get("/api/app/company/current-by-tenant");
        Assert.NotEqual(0, current.GetProperty("id").GetInt32());
        Assert.False(string.IsNullOrEmpty(current.GetProperty("companyTypeName").GetString()));
    }
}
