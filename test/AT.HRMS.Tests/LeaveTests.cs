/*
 * Exercises the leave API through the shared host: named settings, leave types, periods, working
 * days, policies, holidays, approvals and leave applications. The helpers create the parent rows a
 * test needs, with names made distinct by a random suffix, and Crud runs one create, read, list,
 * update and delete cycle on a service. Listed pages are sorted by descending id, so a test's own
 * newest rows must come first in a table that other tests also write to. Invoice numbering, the
 * status update and rows whose joined parent is gone are each checked separately.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

/// <summary>Leave settings, holidays, policies, applications and their approvals.</summary>
public class LeaveTests : HRMSTestBase
{
    /// <summary>
    /// Every route below is relative to this prefix.
    /// </summary>
    private const string Api = "/api/app/";

    public LeaveTests(HRMSHostFixture host) : base(host)
    {
    }

    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();
    private static string? Str(JsonElement e, string name) => e.GetProperty(name).GetString();
    /// <summary>
    /// Pulls the array of items out of a paged list answer.
    /// </summary>
    private static JsonElement[] Items(JsonElement page) => page.GetProperty("items").EnumerateArray().ToArray();
    /// <summary>
    /// Appends six hex characters of a new Guid, so each call gives a different name, for example
    /// "Annual" followed by a space and the suffix.
    /// </summary>
    private static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Two approvals unless the caller says otherwise; the type name always starts with "Annual".
    /// </summary>
    private async Task<int> LeaveType(int totalApprovals = 2) =>
        Id(await Post(Api + "leave-type", new { name = Unique("Annual"), totalApprovals }));

    private async Task<int> Status(string name) => Id(await Post(Api + "leave-status", new { name }));

    /// <summary>
    /// A period that is marked active and spans one whole year.
    /// </summary>
    private async Task<int> Period() =>
        Id(await Post(Api + "leave-period", new { name = Unique("Period"), fromDate = "2026-01-01", toDate = "2026-12-31", isActive = true }));

    private async Task<int> Application(int leaveTypeId, string subject = "Trip")
    {
        var employees = Items(await Get(Api + "employee?MaxResultCount=1"));
        // Uses the first listed employee if there is one, otherwise sends a null employee id.
        int? employeeId = employees.Length > 0 ? Id(employees[0]) : null;
        // A three-day application; every call sends the same dates and details, so only the
        // subject and type tell applications apart.
        return Id(await Post(Api + "leave-application", new
        {
            subject, employeeId, leaveTypeId, requestDate = "2026-03-01", totalLeave = 3, details = "family",
            fromDate = "2026-03-10", toDate = "2026-03-12"
        }));
    }

    /// <summary>Creates two records, reads one, lists both, updates one, deletes the other.</summary>
    private async Task Crud(string service, object first, object second, object update, string field, string expected, Action<JsonElement>? checkRead = null)
    {
        var url = Api + service;
        var a = Id(await Post(url, first));
        var b = Id(await Post(url, second));
        // The optional check gets the read of the second record, for service-specific fields.
        checkRead?.Invoke(await Get($"{url}/{b}"));

        // The space in the sort is URL-encoded; a page of two sorted by descending id must hold
        // exactly this test's two new rows, newest first.
        var page = await Get(url + "?Sorting=Id%20desc&MaxResultCount=2");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(new[] { b, a }, Items(page).Select(Id));

        // The field is checked both in the PUT answer and on a fresh read, so the update must
        // persist, not just be echoed.
        Assert.Equal(expected, Str(await Put($"{url}/{a}", update), field));
        Assert.Equal(expected, Str(await Get($"{url}/{a}"), field));
        await Delete($"{url}/{b}");
        await Call(HttpMethod.Get, $"{url}/{b}", expected: HttpStatusCode.NotFound);
    }

    /// <summary>
    /// Runs once for each of the two services, which both take only a name.
    /// </summary>
    [Theory]
    [InlineData("leave-day-status")]
    [InlineData("leave-status")]
    public async Task Named_settings_are_created_read_listed_updated_and_deleted(string service) =>
        await Crud(service, new { name = "Half day" }, new { name = "Off" }, new { name = "Full day" }, "name", "Full day",
            read => Assert.Equal("Off", Str(read, "name")));

    [Fact]
    public async Task Leave_types_are_created_read_listed_updated_and_deleted() =>
        await Crud("leave-type",
            new { name = "Casual", totalApprovals = 1 },
            new { name = "Sick", detail = "with certificate", accruedFlag = true, carriedForwed = true, totalApprovals = 2 },
            new { name = "Casual leave", totalApprovals = 3 }, "name", "Casual leave",
            read =>
            {
                Assert.Equal("with certificate", Str(read, "detail"));
                // The update sends no detail or carry-forward flag; only the second record's
                // stored flags are read here.
                Assert.True(read.GetProperty("carriedForwed").GetBoolean());
                Assert.Equal(2, read.GetProperty("totalApprovals").GetInt32());
            });

    [Fact]
    public async Task Leave_periods_are_created_read_listed_updated_and_deleted() =>
        await Crud("leave-period",
            new { name = "2026", fromDate = "2026-01-01T00:00:00", toDate = "2026-12-31T00:00:00", isActive = true },
            new { name = "2027", fromDate = "2027-01-01T00:00:00", toDate = "2027-12-31T00:00:00" },
            new { name = "2026", fromDate = "2026-02-01T00:00:00", toDate = "2026-12-31T00:00:00", isActive = false }, "fromDate", "2026-02-01",
            read =>
            {
                Assert.Equal("2027-12-31", Str(read, "toDate"));
                // The second period omits isActive, and it reads back as JSON null rather than
                // false.
                Assert.Equal(JsonValueKind.Null, read.GetProperty("isActive").ValueKind);
            });

    [Fact]
    public async Task Working_days_are_created_read_listed_updated_and_deleted()
    {
        var working = Id(await Post(Api + "leave-day-status", new { name = "Working" }));
        var off = Id(await Post(Api + "leave-day-status", new { name = "Weekend" }));
        await Crud("leave-working-day",
            new { name = "Monday", leaveDayStatusId = working },
            new { name = "Sunday", leaveDayStatusId = off },
            new { name = "Mon", leaveDayStatusId = working }, "name", "Mon",
            read => Assert.Equal("Weekend", Str(read, "leaveDayStatusName")));
    }

    [Fact]
    public async Task Leave_policies_are_created_read_listed_updated_and_deleted()
    {
        var type = await LeaveType();
        var department = Id(await Post(Api + "department", new { name = "Leave HR", isActive = true }));
        // Every policy shares one leave type and one department, varying only its name and yearly
        // allowance.
        object Policy(string name, int yearly) => new { name, leaveTypeId = type, departmentId = department, monthlyAllowedLeave = 2, yearlyAllowedLeave = yearly, requiredApprovals = 1 };
        await Crud("leave-policy", Policy("Staff", 20), Policy("Managers", 30), Policy("All staff", 24), "name", "All staff",
            read => Assert.Equal(30, read.GetProperty("yearlyAllowedLeave").GetInt32()));

        // After Crud deleted the second policy, the newest left is the updated first one, listed
        // with its joined names.
        var listed = Items(await Get(Api + "leave-policy?Sorting=Id%20desc&MaxResultCount=1")).Single();
        Assert.Equal("Leave HR", Str(listed, "departmentName"));
        // The type name starts with "Annual" because LeaveType adds a random suffix.
        Assert.StartsWith("Annual", Str(listed, "leaveTypeName"));
    }

    [Fact]
    public async Task Holidays_are_created_read_listed_updated_and_deleted()
    {
        var period = await Period();
        object Holiday(string name, string date) => new { name, holidayDate = date, leavePeriodId = period, colorCode = "#ff0000" };
        await Crud("leave-holiday", Holiday("New Year", "2026-01-01"), Holiday("Labour Day", "2026-05-01"), Holiday("Year start", "2026-01-02"), "holidayDate", "2026-01-02",
            read =>
            {
                Assert.Equal("Labour Day", Str(read, "name"));
                // The joined period name starts with "Period" for the same reason.
                Assert.StartsWith("Period", Str(read, "leavePeriodName"));
            });
    }

    [Fact]
    public async Task Holidays_of_a_period_are_listed_as_calendar_events()
    {
        var period = await Period();
        // A second period whose holiday must not appear in the first period's events.
        var other = await Period();
        var id = Id(await Post(Api + "leave-holiday", new { name = "Eid", holidayDate = "2026-03-20", leavePeriodId = period, colorCode = "#00ff00" }));
        await Post(Api + "leave-holiday", new { name = "Other", holidayDate = "2026-04-01", leavePeriodId = other });

        // Only holidays of the given period come back, as a bare array rather than a paged answer.
        var events = (await Get($"{Api}leave-holiday/by-leave-period?leavePeriodId={period}")).EnumerateArray().ToArray();
        var e = Assert.Single(events);
        // The event id is the holiday id as a string, and the start and end are both the holiday's
        // date.
        Assert.Equal(id.ToString(), Str(e, "id"));
        Assert.Equal("Eid", Str(e, "title"));
        Assert.Equal("2026-03-20", Str(e, "start"));
        Assert.Equal("2026-03-20", Str(e, "end"));
        // The holiday's colour code is returned as the event's background colour.
        Assert.Equal("#00ff00", Str(e, "backgroundColor"));

        // An unknown period gives an empty array, not 404.
        Assert.Empty((await Get($"{Api}leave-holiday/by-leave-period?leavePeriodId=987654")).EnumerateArray());
    }

    [Fact]
    public async Task Approvals_are_created_read_listed_updated_and_deleted()
    {
        var type = await LeaveType();
        var pending = await Status("Pending");
        var approved = await Status("Approved");
        var a = await Application(type);
        var b = await Application(type);
        await Crud("application-approval",
            new { leaveApplicationId = a, leaveStatusId = pending, approvedDate = "2026-03-02T00:00:00" },
            new { leaveApplicationId = b, leaveStatusId = approved, approvedDate = "2026-03-03T00:00:00" },
            new { leaveApplicationId = a, leaveStatusId = approved, approvedDate = "2026-03-04T00:00:00" }, "approvedDate", "2026-03-04T00:00:00",
            read => Assert.Equal("Approved", Str(read, "leaveStatusName")));
    }

    [Fact]
    public async Task Leave_applications_are_created_read_listed_updated_and_deleted()
    {
        var type = await LeaveType(totalApprovals: 3);
        var first = await Application(type, "Trip");
        var second = await Application(type, "Flu");
        // Both applications share one type that needs three approvals, which the read must show.
        Assert.NotEqual(0, first);

        var read = await Get($"{Api}leave-application/{second}");
        Assert.Equal("Flu", Str(read, "subject"));
        Assert.Equal("2026-03-10", Str(read, "fromDate"));
        Assert.Equal(3, read.GetProperty("totalApprovals").GetInt32());
        Assert.StartsWith("Annual", Str(read, "leaveTypeName"));
        // Application invoice numbers carry the prefix "LAI-".
        Assert.StartsWith("LAI-", Str(read, "invoiceNumber"));

        var page = await Get(Api + "leave-application?Sorting=id desc&MaxResultCount=2");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(new[] { second, first }, Items(page).Select(Id));

        // The update sends no invoice number, and the existing one must be kept.
        var invoice = Str(await Get($"{Api}leave-application/{first}"), "invoiceNumber");
        var updated = await Put($"{Api}leave-application/{first}", new
        {
            subject = "Long trip", leaveTypeId = type, requestDate = "2026-03-01", totalLeave = 5, details = "family",
            fromDate = "2026-03-10", toDate = "2026-03-14"
        });
        Assert.Equal("Long trip", Str(updated, "subject"));
        Assert.Equal(invoice, Str(updated, "invoiceNumber"));
        Assert.Equal(5, updated.GetProperty("totalLeave").GetInt32());

        await Delete($"{Api}leave-application/{second}");
        await Call(HttpMethod.Get, $"{Api}leave-application/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Next_invoice_number_follows_the_latest_and_is_given_to_the_next_application()
    {
        // A string result comes back as plain text, not JSON.
        var next = await Client.GetStringAsync(Api + "leave-application/next-invoice-number");
        var id = await Application(await LeaveType());
        Assert.Equal(next, Str(await Get($"{Api}leave-application/{id}"), "invoiceNumber"));

        // The number follows the prefix, so "LAI-07" gives 7.
        var number = int.Parse(next.Replace("LAI-", ""));
        // D2 pads to at least two digits, so 8 is expected as "LAI-08".
        Assert.Equal($"LAI-{number + 1:D2}", await Client.GetStringAsync(Api + "leave-application/next-invoice-number"));
        var leaveType = await LeaveType();
        // Creates applications until the number reaches 101, checking that numbering goes past two
        // digits; D2 does not cut 100 short. Starting from 7, this loop makes 94 applications, and
        // it makes none once the number is already past 101.
        for (var n = number + 1; n <= 101; n++)
        {
            Assert.Equal($"LAI-{n:D2}", Str(await Get($"{Api}leave-application/{await Application(leaveType)}"), "invoiceNumber"));
        }
    }

    [Fact]
    public async Task Status_update_adds_the_approval_once_then_changes_it()
    {
        var application = await Application(await LeaveType());
        var pending = await Status("Pending");
        var approved = await Status("Approved");

        // The first status update creates the approval and the second changes it instead of adding
        // another.
        await Call(HttpMethod.Put, $"{Api}leave-application/{application}/status?approvalStatus={pending}");
        await Call(HttpMethod.Put, $"{Api}leave-application/{application}/status?approvalStatus={approved}");

        // A very large page size lists every approval, and only this application's approvals are
        // kept.
        var mine = Items(await Get(Api + "application-approval?MaxResultCount=100000"))
            .Where(i => i.GetProperty("leaveApplicationId").GetInt32() == application).ToArray();
        var approval = Assert.Single(mine);
        Assert.Equal(approved, approval.GetProperty("leaveStatusId").GetInt32());
        Assert.Equal("Approved", Str(approval, "leaveStatusName"));
        // The status update stamps the approval with the current local date.
        Assert.Equal(DateTime.Now.Date, approval.GetProperty("approvedDate").GetDateTime().Date);

        // A status update for an unknown application answers 404.
        await Call(HttpMethod.Put, $"{Api}leave-application/987654/status?approvalStatus={approved}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Rows_whose_joined_parent_is_missing_are_not_found_but_still_counted()
    {
        var period = await Period();
        var holiday = Id(await Post(Api + "leave-holiday", new { name = "Orphan", holidayDate = "2026-06-01", leavePeriodId = period }));
        // The holiday count is taken before its period is deleted.
        var before = (await Get(Api + "leave-holiday")).GetProperty("totalCount").GetInt64();
        // The period is deleted while a holiday still refers to it, and the delete succeeds.
        await Delete($"{Api}leave-period/{period}");

        // Once its joined period is gone, the holiday reads as 404.
        await Call(HttpMethod.Get, $"{Api}leave-holiday/{holiday}", expected: HttpStatusCode.NotFound);
        // The orphaned holiday still counts in the list total.
        Assert.Equal(before, (await Get(Api + "leave-holiday")).GetProperty("totalCount").GetInt64());

        // A working day can be created with a status id that does not exist, but reading it back
        // gives 404.
        var day = Id(await Post(Api + "leave-working-day", new { name = "Nowhere", leaveDayStatusId = 987654 }));
        await Call(HttpMethod.Get, $"{Api}leave-working-day/{day}", expected: HttpStatusCode.NotFound);
    }
}
