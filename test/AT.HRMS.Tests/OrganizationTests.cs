/*
 * These tests drive the organization and chart-of-account endpoints over HTTP through the shared
 * host fixture. Each test posts its own rows and keeps the ids that come back. It then checks the
 * single read, paging, sorting, the names the server joins in, the update answer and what a
 * deleted id answers. Rows made by other tests may also be listed, so checks compare only the
 * test's own ids and accept totals of at least two. The code-generation tests read the next code
 * as plain text before and after inserts and deletes to pin down how it advances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class OrganizationTests : HRMSTestBase
{
    /// <summary>
    /// The injected host fixture is passed to the base class, whose Client and Get, Post, Put,
    /// Delete and Call helpers every test here uses.
    /// </summary>
    public OrganizationTests(HRMSHostFixture host) : base(host)
    {
    }

    [Fact]
    public async Task Companies_are_created_read_listed_updated_and_deleted()
    {
        // The two companies get different type ids so the single read can check the type name
        // joined in for type id 2.
        var first = await Post("/api/app/company", new { companyCode = "C-1", name = "Acme", companyTypeId = 1 });
        var second = await Post("/api/app/company", new { companyCode = "C-2", name = "Globex", companyTypeId = 2 });
        var firstId = first.GetProperty("id").GetInt32();
        var secondId = second.GetProperty("id").GetInt32();

        var read = await Get($"/api/app/company/{secondId}");
        Assert.Equal("Globex", read.GetProperty("name").GetString());
        Assert.Equal("Public Limited", read.GetProperty("companyTypeName").GetString());

        // With at least two companies, skipping one row at a page size of one must still give
        // exactly one item; totalCount counts all rows, not just the page.
        var page = await Get("/api/app/company?SkipCount=1&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Single(page.GetProperty("items").EnumerateArray());

        // Filtering to the two ids keeps their relative order from the descending name sort. The
        // second name sorts after the first, so the expected list is [secondId, firstId].
        var sorted = (await Get("/api/app/company?Sorting=Name%20desc&MaxResultCount=1000")).GetProperty("items").EnumerateArray()
            .Select(c => c.GetProperty("id").GetInt32()).Where(id => id == firstId || id == secondId).ToList();
        Assert.Equal(new[] { secondId, firstId }, sorted);

        // The update sends the whole body with code and type unchanged, and the answered row
        // already carries the new name.
        var updated = await Put($"/api/app/company/{firstId}", new { companyCode = "C-1", name = "Acme Ltd", companyTypeId = 1 });
        Assert.Equal("Acme Ltd", updated.GetProperty("name").GetString());

        await Delete($"/api/app/company/{secondId}");
        await Call(HttpMethod.Get, $"/api/app/company/{secondId}", expected: HttpStatusCode.NotFound);

        // This route must resolve to some existing company with a non-empty type name, whichever
        // rows were made above.
        var current = await Get("/api/app/company/current-by-tenant");
        Assert.NotEqual(0, current.GetProperty("id").GetInt32());
        Assert.False(string.IsNullOrEmpty(current.GetProperty("companyTypeName").GetString()));
    }

    /// <summary>
    /// JsonElement.GetProperty throws KeyNotFoundException on a missing property, so a row without
    /// "id" fails the test here.
    /// </summary>
    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();

    private static string Str(JsonElement e, string name) => e.GetProperty(name).GetString()!;

    /// <summary>The ids of a list page, in the order it answers them.</summary>
    private static List<int> Ids(JsonElement page) => page.GetProperty("items").EnumerateArray().Select(Id).ToList();

    /// <summary>Sends a call that answers plain text, such as a generated code, and returns the text.</summary>
    private async Task<string> Text(HttpMethod method, string url)
    {
        // The raw Client is used because the body is plain text, not JSON. Status and body go into
        // the assertion message so a failure shows the server's answer.
        var response = await Client.SendAsync(new HttpRequestMessage(method, url));
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == HttpStatusCode.OK, $"{method} {url}: {(int)response.StatusCode} {text}");
        return text;
    }

    /// <summary>
    /// This takes the first 8 of the 32 hex digits of a new Guid in "N" form. Two rows of one test
    /// share the suffix, e.g. "A 1f3c9b2e" and "B 1f3c9b2e", so only the letter decides their
    /// order.
    /// </summary>
    private static string Tag() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>Lists a route sorted as asked and asserts that the first id comes before the second.</summary>
    private async Task AssertOrder(string route, string sorting, int before, int after)
    {
        // MaxResultCount=1000 lets both rows land on one page, and Uri.EscapeDataString turns
        // "Name desc" into "Name%20desc".
        var page = await Get($"/api/app/{route}?Sorting={Uri.EscapeDataString(sorting)}&MaxResultCount=1000");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        var ids = Ids(page);
        // Both ids must be listed. If after is missing, IndexOf gives -1 and before < -1 fails;
        // before at 2 and after at 5 passes.
        Assert.True(ids.IndexOf(before) >= 0 && ids.IndexOf(before) < ids.IndexOf(after), $"{route} {sorting}");
    }

    /// <summary>
    /// field is the camelCase JSON property and sortField the PascalCase name used in Sorting. Only
    /// account-type uses accountTypeName.
    /// </summary>
    [Theory]
    [InlineData("account-type", "accountTypeName", "AccountTypeName")]
    [InlineData("city", "name", "Name")]
    [InlineData("nationality", "name", "Name")]
    [InlineData("currency-type", "name", "Name")]
    [InlineData("salary-type", "name", "Name")]
    [InlineData("employment-type", "name", "Name")]
    [InlineData("employee-blood-group", "name", "Name")]
    [InlineData("employee-pay-grade", "name", "Name")]
    public async Task Named_lookups_are_created_read_listed_updated_and_deleted(string route, string field, string sortField)
    {
        var tag = Tag();
        // A dictionary builds the body because the property name varies by route, which an
        // anonymous type cannot do.
        var first = Id(await Post($"/api/app/{route}", new Dictionary<string, object> { [field] = "A " + tag }));
        var second = Id(await Post($"/api/app/{route}", new Dictionary<string, object> { [field] = "B " + tag }));

        Assert.Equal("B " + tag, Str(await Get($"/api/app/{route}/{second}"), field));
        // "B ..." sorts above "A ..." when descending, so the second row must come first.
        await AssertOrder(route, sortField + " desc", second, first);
        Assert.Single(Ids(await Get($"/api/app/{route}?SkipCount=1&MaxResultCount=1")));

        // Renaming the first row to "C ..." is checked on the update answer itself, not by a fresh
        // read.
        var updated = await Put($"/api/app/{route}/{first}", new Dictionary<string, object> { [field] = "C " + tag });
        Assert.Equal("C " + tag, Str(updated, field));
        await Delete($"/api/app/{route}/{second}");
        await Call(HttpMethod.Get, $"/api/app/{route}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Bank_details_are_created_read_listed_updated_and_deleted()
    {
        // The second row omits accountName and branchName and is still created.
        var first = Id(await Post("/api/app/bank-detail", new { employeeId = 1, bankId = 1, accountNumber = "111", accountName = "Ali", branchName = "Main" }));
        var second = Id(await Post("/api/app/bank-detail", new { employeeId = 2, bankId = 1, accountNumber = "222" }));

        var read = await Get($"/api/app/bank-detail/{first}");
        Assert.Equal("111", Str(read, "accountNumber"));
        Assert.Equal("Main", Str(read, "branchName"));
        // "Id desc" expects the later row first, so this relies on ids growing in creation order.
        await AssertOrder("bank-detail", "Id desc", second, first);

        // The update moves the row to bank id 3, and the answer reads it back.
        var updated = await Put($"/api/app/bank-detail/{first}", new { employeeId = 1, bankId = 3, accountNumber = "333" });
        Assert.Equal(3, updated.GetProperty("bankId").GetInt32());
        await Delete($"/api/app/bank-detail/{second}");
        await Call(HttpMethod.Get, $"/api/app/bank-detail/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Branches_get_the_next_free_code_and_keep_it_on_update()
    {
        // The preview is read before inserting, and the create must hand out exactly that code,
        // ignoring the branchCode the body sends.
        var next = await Text(HttpMethod.Get, "/api/app/branch/next-branch-code");
        var first = await Post("/api/app/branch", new { name = "North", branchCode = "ignored" });
        Assert.Equal(next, Str(first, "branchCode"));
        // A code is "BRC - " followed by at least four digits.
        Assert.Matches(@"^BRC - \d{4,}$", Str(first, "branchCode"));
        var second = await Post("/api/app/branch", new { name = "South" });
        Assert.NotEqual(Str(first, "branchCode"), Str(second, "branchCode"));

        Assert.Equal("South", Str(await Get($"/api/app/branch/{Id(second)}"), "name"));
        await AssertOrder("branch", "Name desc", Id(second), Id(first));

        // The update tries to set "BRC - 9999", yet the code stays as created and only the name
        // changes.
        var updated = await Put($"/api/app/branch/{Id(first)}", new { name = "North 2", branchCode = "BRC - 9999" });
        Assert.Equal(Str(first, "branchCode"), Str(updated, "branchCode"));
        Assert.Equal("North 2", Str(updated, "name"));

        // Deleting frees the code, which the next branch gets again.
        await Delete($"/api/app/branch/{Id(second)}");
        await Call(HttpMethod.Get, $"/api/app/branch/{Id(second)}", expected: HttpStatusCode.NotFound);
        // The code freed by the delete above is what the preview answers again.
        Assert.Equal(Str(second, "branchCode"), await Text(HttpMethod.Get, "/api/app/branch/next-branch-code"));
    }

    [Fact]
    public async Task Departments_get_the_next_free_code_and_their_parent_name()
    {
        var next = await Text(HttpMethod.Get, "/api/app/department/next-department-code");
        // The code "X" in the body is ignored in favour of the preview, and the tagged name keeps
        // this parent distinct from other departments.
        var parent = await Post("/api/app/department", new { name = "Sales " + Tag(), code = "X", isActive = true });
        Assert.Equal(next, Str(parent, "code"));
        // A code is "DEP" followed by at least two digits.
        Assert.Matches(@"^DEP\d{2,}$", Str(parent, "code"));
        var child = await Post("/api/app/department", new { name = "Admin", parentDepartmentId = Id(parent), isActive = true });

        var read = await Get($"/api/app/department/{Id(child)}");
        // A single read gives the child its parent's name and gives the parent-less row a JSON
        // null.
        Assert.Equal(Str(parent, "name"), Str(read, "parentDepartmentName"));
        Assert.Equal(JsonValueKind.Null, (await Get($"/api/app/department/{Id(parent)}")).GetProperty("parentDepartmentName").ValueKind);

        // "Admin" sorts before "Sales ..." ascending, and the order flips descending.
        await AssertOrder("department", "Name", Id(child), Id(parent));
        await AssertOrder("department", "Name desc", Id(parent), Id(child));
        var page = await Get("/api/app/department?MaxResultCount=1000");
        var listed = page.GetProperty("items").EnumerateArray().Single(d => Id(d) == Id(parent));
        // In the list the same missing parent name comes back as an empty string, unlike the null
        // from the single read.
        Assert.Equal("", Str(listed, "parentDepartmentName"));

        // The update's "DEP99" is ignored while isActive false is stored.
        var updated = await Put($"/api/app/department/{Id(parent)}", new { name = "Sales 2", code = "DEP99", isActive = false });
        Assert.Equal(Str(parent, "code"), Str(updated, "code"));
        Assert.False(updated.GetProperty("isActive").GetBoolean());

        await Delete($"/api/app/department/{Id(child)}");
        await Call(HttpMethod.Get, $"/api/app/department/{Id(child)}", expected: HttpStatusCode.NotFound);
        // After the child is deleted, its code is offered again as the next one.
        Assert.Equal(Str(child, "code"), await Text(HttpMethod.Get, "/api/app/department/next-department-code"));
    }

    [Fact]
    public async Task Designations_are_listed_with_their_type_and_parent_names()
    {
        // The boss has type 1 and a tagged name; the clerk has type 2 and points to the boss as
        // parent.
        var boss = Id(await Post("/api/app/designation", new { name = "Manager " + Tag(), designationTypeId = 1 }));
        var clerk = Id(await Post("/api/app/designation", new { name = "Clerk", designationTypeId = 2, parentDesignationId = boss }));

        var read = await Get($"/api/app/designation/{clerk}");
        // Type id 2 resolves to "Staff", and the parent's tagged name is joined in.
        Assert.Equal("Staff", Str(read, "designationTypeName"));
        Assert.StartsWith("Manager", Str(read, "parentDesignationName"));
        // "Manager ..." sorts above "Clerk" descending.
        await AssertOrder("designation", "Name desc", boss, clerk);

        var updated = await Put($"/api/app/designation/{boss}", new { name = "Boss", designationTypeId = 1 });
        Assert.Equal("Boss", Str(updated, "name"));
        await Delete($"/api/app/designation/{clerk}");
        // An unknown id answers no content rather than not-found.
        await Call(HttpMethod.Get, $"/api/app/designation/{clerk}", expected: HttpStatusCode.NoContent);
    }

    [Fact]
    public async Task Shifts_compute_their_working_hours_also_across_midnight()
    {
        // The totalWorkingHourse of 3 in the body is replaced by the computed span: 08:30 to 17:00
        // is 8.5 hours.
        var day = await Post("/api/app/shift", new { name = "Day", checkInTime = "08:30:00", checkOutTime = "17:00:00", totalWorkingHourse = 3 });
        Assert.Equal(8.5m, day.GetProperty("totalWorkingHourse").GetDecimal());
        // 22:00 to 06:00 wraps midnight: 2 hours before it plus 6 after gives 8.
        var night = await Post("/api/app/shift", new { name = "Night", checkInTime = "22:00:00", checkOutTime = "06:00:00" });
        Assert.Equal(8m, night.GetProperty("totalWorkingHourse").GetDecimal());

        Assert.Equal("Night", Str(await Get($"/api/app/shift/{Id(night)}"), "name"));
        await AssertOrder("shift", "Name desc", Id(night), Id(day));

        // Equal in and out times give 0 hours, not 24.
        var updated = await Put($"/api/app/shift/{Id(day)}", new { name = "Day", checkInTime = "09:00:00", checkOutTime = "09:00:00" });
        Assert.Equal(0m, updated.GetProperty("totalWorkingHourse").GetDecimal());
        await Delete($"/api/app/shift/{Id(night)}");
        await Call(HttpMethod.Get, $"/api/app/shift/{Id(night)}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Chart_of_accounts_are_created_read_listed_updated_and_deleted()
    {
        // A fresh account type keeps these accounts apart from others.
        var type = Id(await Post("/api/app/account-type", new { accountTypeName = "Assets" }));
        // The group has nature 1 and no parent. "Z Group ..." sorts above "A Cash" descending, so
        // the group comes first.
        var group = Id(await Post("/api/app/chart-of-account", new { accountCode = "7", accountName = "Z Group " + Tag(), accountTypeId = type, accountNature = 1 }));
        var cash = Id(await Post("/api/app/chart-of-account", new { accountCode = "7-01", accountName = "A Cash", accountTypeId = type, parentAccountId = group }));

        Assert.Equal("7-01", Str(await Get($"/api/app/chart-of-account/{cash}"), "accountCode"));
        await AssertOrder("chart-of-account", "AccountName desc", group, cash);
        var items = (await Get("/api/app/chart-of-account?MaxResultCount=1000")).GetProperty("items").EnumerateArray().ToList();
        // A top-level account lists "Parent Account" as its parent name, while a child lists its
        // parent's account name.
        Assert.Equal("Parent Account", Str(items.Single(a => Id(a) == group), "parentAccountName"));
        Assert.StartsWith("Z Group", Str(items.Single(a => Id(a) == cash), "parentAccountName"));

        var updated = await Put($"/api/app/chart-of-account/{cash}", new { accountCode = "7-01", accountName = "Cash in hand", accountTypeId = type, parentAccountId = group });
        Assert.Equal("Cash in hand", Str(updated, "accountName"));
        await Delete($"/api/app/chart-of-account/{cash}");
        await Call(HttpMethod.Get, $"/api/app/chart-of-account/{cash}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Account_codes_follow_the_type_parent_and_nature()
    {
        // A fresh type means no codes exist yet for it.
        var type = Id(await Post("/api/app/account-type", new { accountTypeName = "Liabilities" }));
        // The local functions build the GET preview and the POST generator queries, and parent 0
        // means no parent.
        string next(int parent, int nature) => $"/api/app/chart-of-account/next-account-code?accountTypeId={type}&parentAccountId={parent}&accountNature={nature}";
        string generate(int parent, int nature) => $"/api/app/chart-of-account/generate-account-code?accountTypeId={type}&parentAccountId={parent}&accountNature={nature}";

        // Before any account exists, the first group code is "1" and the first transactional code
        // is the type id plus "-01", e.g. type 12 gives "12-01".
        Assert.Equal("1", await Text(HttpMethod.Get, next(0, 1)));
        Assert.Equal($"{type}-01", await Text(HttpMethod.Get, next(0, 0)));
        // Top-level accounts are added: group "4" and transactional "1-05".
        var group = Id(await Post("/api/app/chart-of-account", new { accountCode = "4", accountName = "Group", accountTypeId = type, accountNature = 1 }));
        await Post("/api/app/chart-of-account", new { accountCode = "1-05", accountName = "Top", accountTypeId = type, accountNature = 0 });
        // The next group code is one above the highest, 4 to 5. The transactional suffix follows
        // 05 to 06 but keeps the type id as its prefix.
        Assert.Equal("5", await Text(HttpMethod.Get, next(0, 1)));
        Assert.Equal($"{type}-06", await Text(HttpMethod.Get, next(0, 0)));

        // A child group code is the parent code followed by a serial, so group "4" starts at "41".
        Assert.Equal("41", await Text(HttpMethod.Post, generate(group, 1)));
        await Post("/api/app/chart-of-account", new { accountCode = "43", accountName = "Sub", accountTypeId = type, parentAccountId = group, accountNature = 1 });
        // After "43" exists the next is "44", one above the highest child, not the first gap.
        Assert.Equal("44", await Text(HttpMethod.Post, generate(group, 1)));
        await Post("/api/app/chart-of-account", new { accountCode = "410", accountName = "Tenth", accountTypeId = type, parentAccountId = group, accountNature = 1 });
        // After "410" the next is "411", so children compare as numbers (410 > 43), not as text.
        Assert.Equal("411", await Text(HttpMethod.Post, generate(group, 1)));
        // A transactional child of group "4" starts at "4-01"; once that exists, the GET preview
        // answers "4-02".
        Assert.Equal("4-01", await Text(HttpMethod.Post, generate(group, 0)));
        await Post("/api/app/chart-of-account", new { accountCode = "4-01", accountName = "Leaf", accountTypeId = type, parentAccountId = group });
        Assert.Equal("4-02", await Text(HttpMethod.Get, next(group, 0)));
        // Even type id 0 answers a code beginning "1-".
        Assert.StartsWith("1-", await Text(HttpMethod.Get, "/api/app/chart-of-account/next-account-code?accountTypeId=0&parentAccountId=0&accountNature=0"));
    }

    /// <summary>
    /// Each case must answer status 500 with exactly the given message under error.message.
    /// </summary>
    [Theory]
    [InlineData(-1, 0, 1, "Invalid AccountTypeId")]
    [InlineData(1, 999999, 0, "Parent account not found.")]
    [InlineData(1, -2, 0, "Transactional accounts must have a Group parent.")]
    [InlineData(1, -1, 5, "Invalid account nature specified.")]
    public async Task Account_codes_refuse_a_bad_type_parent_or_nature(int type, int parent, int nature, string message)
    {
        // -1 stands for a group account and -2 for a transactional one, made here.
        var group = Id(await Post("/api/app/chart-of-account", new { accountCode = "9", accountName = "G", accountTypeId = 1, accountNature = 1 }));
        // The leaf sits under the group and gives no nature; the third case uses it as a parent
        // that is not a group.
        var leaf = Id(await Post("/api/app/chart-of-account", new { accountCode = "9-01", accountName = "L", accountTypeId = 1, parentAccountId = group }));
        // Values other than -1 and -2, such as 999999, pass through unchanged as the parent id.
        parent = parent == -1 ? group : parent == -2 ? leaf : parent;
        var error = await Call(HttpMethod.Get, $"/api/app/chart-of-account/next-account-code?accountTypeId={type}&parentAccountId={parent}&accountNature={nature}", expected: HttpStatusCode.InternalServerError);
        Assert.Equal(message, error.GetProperty("error").GetProperty("message").GetString());
    }
}
