/*
 * Checks the lookup endpoints and the file manager of the HRMS host over HTTP. Each test makes its
 * own rows with names carrying a random Tag, then finds them in a lookup answer by id through Ids
 * or Of, so rows left by other tests or runs do not disturb the checks. Org and Employee build the
 * least a lookup needs, and Accounts builds a small chart of accounts for the account-type
 * lookups. The file tests go through Send, which puts the file name in the query string, and check
 * both a round trip and the refusal of names that climb out of the folder.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class LookupsTests : HRMSTestBase
{
    private const string LookUp = "/api/app/look-up/";
    private const string Files = "/api/app/file-manager/";

    public LookupsTests(HRMSHostFixture host) : base(host)
    {
    }

    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();
    /// <summary>
    /// Six hex characters from a new GUID: short enough to serve as an account code, and different
    /// on each call.
    /// </summary>
    private static string Tag() => Guid.NewGuid().ToString("N")[..6];

    /// <summary>The ids a lookup answers, in its order.</summary>
    private async Task<int[]> Ids(string lookup) =>
        (await Get(LookUp + lookup)).GetProperty("items").EnumerateArray().Select(Id).ToArray();

    /// <summary>The value of one member of the item with the given id in a lookup.</summary>
    private async Task<string?> Of(string lookup, int id, string member = "name") =>
        (await Get(LookUp + lookup)).GetProperty("items").EnumerateArray().Single(i => Id(i) == id).GetProperty(member).GetString();

    /// <summary>
    /// No branchCode is sent, so the server assigns one; the lookup test reads it back before
    /// checking the label.
    /// </summary>
    private async Task<(int Branch, int Dept)> Org(string name) =>
        (Id(await Post("/api/app/branch", new { name = name + " branch" })),
         Id(await Post("/api/app/department", new { name = name + " dept", isActive = true })));

    /// <summary>
    /// A minimal employee with no code; the code is read from the create answer.
    /// </summary>
    private async Task<JsonElement> Employee(string name, (int Branch, int Dept) org) =>
        await Post("/api/app/employee", new { name, fatherName = "F", branchId = org.Branch, departmentId = org.Dept });

    [Fact]
    public async Task Lookups_answer_their_tables_rows_as_id_and_name()
    {
        var t = Tag();
        // Seeded rows.
        Assert.Contains("Pakistan", (await Get(LookUp + "country-lookup")).GetRawText());
        // Seeded rows are checked by searching the raw JSON text of the whole answer.
        Assert.Contains("Box of 10", (await Get(LookUp + "pack-size-lookup")).GetRawText());
        // Matches raw text, so it also relies on bankCode being written just before name in each
        // item.
        Assert.Contains("\"bankCode\":\"HBL\",\"name\":\"Habib Bank Limited\"", (await Get(LookUp + "bank-lookup")).GetRawText());
        // Of uses Single, so it fails when the id is missing from the lookup or appears in it
        // twice.
        Assert.Equal("Private Limited", await Of("company-type-lookup", 1));

        // Rows created over HTTP, whose names the entities hold under other members.
        var accountType = Id(await Post("/api/app/account-type", new { accountTypeName = "Type " + t }));
        // The type is posted as accountTypeName but the lookup answers it under name.
        Assert.Equal("Type " + t, await Of("account-type-lookup", accountType));
        var account = Id(await Post("/api/app/chart-of-account", new { accountCode = t, accountName = "Acc " + t, accountTypeId = accountType }));
        Assert.Equal("Acc " + t, await Of("chart-of-account-lookup", account));
        Assert.Equal("Edu " + t, await Of("education-levels-lookup", Id(await Post("/api/app/education-level", new { title = "Edu " + t }))));
        Assert.Equal("Exp " + t, await Of("experience-levels-lookup", Id(await Post("/api/app/experience-level", new { title = "Exp " + t }))));
        var assetsType = Id(await Post("/api/app/assets-type", new { name = "Kind " + t }));
        Assert.Equal("Kind " + t, await Of("assets-type-lookup", assetsType));
        var item = Id(await Post("/api/app/assets-inventory", new { assetsTypeId = assetsType, assetsName = "Laptop " + t, quantity = 1, purchasePrice = 5 }));
        Assert.Equal("Laptop " + t, await Of("assets-inventory-lookup", item));
        // GetAllowanceTypeLookup starts with GetAll, so the convention routes it as "owance-type-lookup".
        Assert.Equal("Fuel " + t, await Of("owance-type-lookup", Id(await Post("/api/app/allowance-type", new { name = "Fuel " + t, details = "d" }))));

        // Labels composed by hand: shift times, branch code and name, employee name and code.
        var shift = Id(await Post("/api/app/shift", new { name = "Day " + t, checkInTime = "08:30:00", checkOutTime = "16:45:00" }));
        // The check-in and check-out times are cut to hours and minutes and joined to the name
        // with " - ".
        Assert.Equal($"Day {t} - 08:30 - 16:45", await Of("shift-lookup", shift));
        var org = await Org(t);
        var branchCode = (await Get($"/api/app/branch/{org.Branch}")).GetProperty("branchCode").GetString();
        // The label is the assigned branch code, a space, then the branch name.
        Assert.Equal($"{branchCode} {t} branch", await Of("branch-lookup", org.Branch));
        var employee = await Employee("Emp " + t, org);
        var code = employee.GetProperty("code").GetString();
        // The label is the name followed by " - " and the code in parentheses; the code is also
        // given on its own below.
        Assert.Equal($"Emp {t} - ({code})", await Of("employee-lookup", Id(employee)));
        Assert.Equal(code, await Of("employee-lookup", Id(employee), "employeeCode"));

        // The machine's three lookups read the same row; the port comes back as text.
        var device = new TcpListener(IPAddress.Loopback, 0);
        device.Start();
        try
        {
            var port = ((IPEndPoint)device.LocalEndpoint).Port;
            var machine = Id(await Post("/api/app/machine", new { machineName = "Gate " + t, machineNo = 3, ipAddress = "127.0.0.1", port }));
            Assert.Equal("Gate " + t, await Of("machine-name-lookup", machine, "machineName"));
            Assert.Equal("127.0.0.1", await Of("ip-address-day-lookup", machine, "ipAddress"));
            // The port is posted as a number but the lookup gives it back under portNo as a
            // string.
            Assert.Equal(port.ToString(), await Of("port-lookup", machine, "portNo"));
        }
        finally
        {
            // Stopped in finally so the port is released even when an assertion above fails.
            device.Stop();
        }
    }

    [Fact]
    public async Task Employees_of_one_department_are_listed_by_name_and_no_department_gives_none()
    {
        var t = Tag();
        var org = await Org(t);
        var zed = await Employee("Zed " + t, org);
        var amy = await Employee("Amy " + t, org);
        // A third employee in another department under the same branch, which must not appear in
        // the list.
        await Employee("Other " + t, (org.Branch, Id(await Post("/api/app/department", new { name = "Other " + t, isActive = true }))));

        var items = (await Get(LookUp + $"employee-from-department-lookup?departmentId={org.Dept}")).GetProperty("items").EnumerateArray().ToArray();
        // Amy comes before Zed though Zed was created first, so the list is ordered by name.
        Assert.Equal(new[] { Id(amy), Id(zed) }, items.Select(Id));
        Assert.Equal($"Amy {t} - ({amy.GetProperty("code").GetString()})", items[0].GetProperty("name").GetString());

        // A department id of 0 and no department id at all both give an empty list.
        Assert.Empty(await Ids("employee-from-department-lookup?departmentId=0"));
        Assert.Empty(await Ids("employee-from-department-lookup"));
    }

    /// <summary>Two account types, each with a header (nature 1) and a transactional account (nature 0).</summary>
    private async Task<(int Type, int Header, int Posting, int OtherPosting)> Accounts()
    {
        var t = Tag();
        var type = Id(await Post("/api/app/account-type", new { accountTypeName = "Assets " + t }));
        var other = Id(await Post("/api/app/account-type", new { accountTypeName = "Other " + t }));
        // The header has nature 1; the posting account below is nature 0 and sits under it as its
        // parent.
        var header = Id(await Post("/api/app/chart-of-account", new { accountCode = t + "-1", accountName = "Group " + t, accountTypeId = type, accountNature = 1 }));
        var posting = Id(await Post("/api/app/chart-of-account", new { accountCode = t + "-1-1", accountName = "Cash " + t, accountTypeId = type, accountNature = 0, parentAccountId = header }));
        // Another nature-0 account under the second type, to show lookups keep to the asked type.
        var otherPosting = Id(await Post("/api/app/chart-of-account", new { accountCode = t + "-2", accountName = "Bank " + t, accountTypeId = other, accountNature = 0 }));
        return (type, header, posting, otherPosting);
    }

    [Fact]
    public async Task Accounts_of_a_type_are_its_transactional_ones_and_an_unknown_type_has_none()
    {
        var (type, _, posting, _) = await Accounts();
        var items = (await Get(LookUp + $"chart-of-accounts-by-account-type?accountTypeId={type}")).GetProperty("items").EnumerateArray().ToArray();
        // Only the posting account: the header of the same type is left out, and so is the other
        // type's account.
        Assert.Equal(new[] { posting }, items.Select(Id));
        Assert.StartsWith("Cash ", items[0].GetProperty("name").GetString());
        // An unknown type gives an empty list rather than an error.
        Assert.Empty(await Ids("chart-of-accounts-by-account-type?accountTypeId=999999"));
    }

    [Fact]
    public async Task The_transectional_account_lookup_lists_header_accounts()
    {
        var (_, header, posting, otherPosting) = await Accounts();
        // This lookup includes the header account and leaves out both nature-0 accounts.
        var ids = await Ids("co-account-transectional-lookup");
        Assert.Contains(header, ids);
        Assert.DoesNotContain(posting, ids);
        Assert.DoesNotContain(otherPosting, ids);
    }

    /// <summary>
    /// Uri.EscapeDataString keeps slashes and dots of the file name intact inside the query value.
    /// </summary>
    private async Task<HttpResponseMessage> Send(HttpMethod method, string action, string fileName) =>
        await Client.SendAsync(new HttpRequestMessage(method, Files + action + "?fileName=" + Uri.EscapeDataString(fileName)));

    [Fact]
    public async Task A_file_is_uploaded_downloaded_as_the_same_bytes_and_deleted()
    {
        var bytes = Encoding.UTF8.GetBytes("payslip " + Tag());
        // The form field is named file and carries a client file name that starts with "../".
        var form = new MultipartFormDataContent { { new ByteArrayContent(bytes), "file", "../slip.txt" } };
        var upload = await Client.PostAsync(Files + "upload-file", form);
        var name = await upload.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, upload.StatusCode);
        // The stored name is the folder, a 36-character GUID, an underscore and the base name; the
        // "../" is dropped.
        Assert.Matches("^FileManager/[0-9a-f-]{36}_slip.txt$", name);

        var download = await Send(HttpMethod.Post, "download-file", name);
        Assert.Equal(HttpStatusCode.OK, download.StatusCode);
        Assert.Equal(bytes, await download.Content.ReadAsByteArrayAsync());

        Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Delete, "file", name)).StatusCode);
        // Once the file is deleted, downloading it answers 500.
        Assert.Equal(HttpStatusCode.InternalServerError, (await Send(HttpMethod.Post, "download-file", name)).StatusCode);
    }

    [Fact]
    public async Task File_names_that_leave_the_file_manager_folder_are_refused()
    {
        // One download and one delete, each with a name leading out of the folder; the delete uses
        // a Tag name so no real file is at stake.
        foreach (var (method, action, name) in new[] { (HttpMethod.Post, "download-file", "../appsettings.json"), (HttpMethod.Delete, "file", "../../" + Tag() + ".txt") })
        {
            var response = await Send(method, action, name);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            // The body of the 500 answer carries the refusal message, checked by substring.
            Assert.Contains("does not refer to a file in the file manager folder", await response.Content.ReadAsStringAsync());
        }
    }
}
