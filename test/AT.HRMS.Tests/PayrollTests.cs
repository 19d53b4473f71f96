/*
 * These tests drive the payroll endpoints over HTTP through the shared host fixture. Staff gives
 * most tests a fresh department, branch and employee, so joined names and per-department lookups
 * can be checked without clashing with other rows. Record and Sheet each build one request body
 * reused across several routes. Each test then creates, reads, sorts, pages, updates and deletes
 * its rows, or checks generated invoice numbers and the duplicate rule for salary sheets.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class PayrollTests : HRMSTestBase
{
    public PayrollTests(HRMSHostFixture host) : base(host)
    {
    }

    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();

    private static string Str(JsonElement e, string name) => e.GetProperty(name).GetString()!;

    /// <summary>
    /// GetDecimal reads the JSON number exactly, so 2500.5 compares equal to 2500.5m.
    /// </summary>
    private static decimal Dec(JsonElement e, string name) => e.GetProperty(name).GetDecimal();

    private static string Tag() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// EnsureSuccessStatusCode throws HttpRequestException on a non-success status, which fails the
    /// test; the body comes back as raw text.
    /// </summary>
    private async Task<string> Text(string url) => await (await Client.GetAsync(url)).EnsureSuccessStatusCode().Content.ReadAsStringAsync();

    /// <summary>
    /// By default this asks for up to 1000 rows so the test's own ids appear on one page.
    /// </summary>
    private async Task<int[]> Ids(string route, string query = "MaxResultCount=1000") =>
        (await Get($"/api/app/{route}?{query}")).GetProperty("items").EnumerateArray().Select(Id).ToArray();

    /// <summary>Lists a route sorted as asked, asserts the first id comes before the second, and that a page holds one row.</summary>
    private async Task AssertOrder(string route, string sorting, int before, int after)
    {
        // If after is missing, IndexOf gives -1 and the assertion fails, so both ids must be
        // listed.
        var ids = (await Ids(route, $"Sorting={Uri.EscapeDataString(sorting)}&MaxResultCount=1000")).ToList();
        Assert.True(ids.IndexOf(before) >= 0 && ids.IndexOf(before) < ids.IndexOf(after), $"{route} {sorting}");
        // Skipping one row at a page size of one must give one item, which holds because the
        // caller has just made two.
        Assert.Single(await Ids(route, "SkipCount=1&MaxResultCount=1"));
    }

    /// <summary>
    /// This expects status 404 for the given id.
    /// </summary>
    private Task Gone(string route, int id) => Call(HttpMethod.Get, $"/api/app/{route}/{id}", expected: HttpStatusCode.NotFound);

    /// <summary>A department, a branch and an employee of that department.</summary>
    private async Task<(int employee, int department, string employeeName, string departmentName)> Staff()
    {
        // The tagged names make this department and employee unique, so later lookups by
        // department id or name match only them.
        var (departmentName, employeeName) = ("Pay " + Tag(), "Emp " + Tag());
        var department = Id(await Post("/api/app/department", new { name = departmentName, title = departmentName, isActive = true }));
        var branch = Id(await Post("/api/app/branch", new { name = "Pay branch" }));
        // The employee references the new department and branch; the other lookup ids are fixed at
        // 1.
        var employee = await Post("/api/app/employee", new { name = employeeName, fatherName = "F", countryId = 1, genderId = 1, maritalStatusId = 1, departmentId = department, branchId = branch, cityId = 1, nationalityId = 1, basicSalary = 30000, status = true });
        return (Id(employee), department, employeeName, departmentName);
    }

    [Theory]
    [InlineData("allowance-type")]
    [InlineData("overtime-category")]
    public async Task Named_lookups_are_created_read_listed_updated_and_deleted(string route)
    {
        var tag = Tag();
        // Both rows share the tag, so "B ..." sorts above "A ..." descending.
        var first = Id(await Post($"/api/app/{route}", new { name = "A " + tag, details = "d" }));
        var second = Id(await Post($"/api/app/{route}", new { name = "B " + tag, details = "d" }));
        Assert.Equal("B " + tag, Str(await Get($"/api/app/{route}/{second}"), "name"));
        await AssertOrder(route, "Name desc", second, first);
        Assert.Equal("C " + tag, Str(await Put($"/api/app/{route}/{first}", new { name = "C " + tag, details = "d" }), "name"));
        await Delete($"/api/app/{route}/{second}");
        await Gone(route, second);
    }

    [Fact]
    public async Task Fuel_rates_are_created_read_listed_updated_and_deleted()
    {
        // Only month and amount vary; date and year stay fixed.
        object Rate(int month, decimal amount) => new { transactionDate = "2026-01-05", monthId = month, yearId = 2026, amount };
        var first = Id(await Post("/api/app/fuel-rate", Rate(1, 250.5m)));
        var second = Id(await Post("/api/app/fuel-rate", Rate(2, 9260)));
        Assert.Equal(250.5m, Dec(await Get($"/api/app/fuel-rate/{first}"), "amount"));
        // 9260 sorts above 250.5 descending, so the second rate comes first.
        await AssertOrder("fuel-rate", "Amount desc", second, first);
        Assert.Equal(3, (await Put($"/api/app/fuel-rate/{first}", Rate(3, 255))).GetProperty("monthId").GetInt32());
        await Delete($"/api/app/fuel-rate/{second}");
        await Gone("fuel-rate", second);
    }

    [Fact]
    public async Task Allowance_items_are_listed_with_their_type_name()
    {
        var (employee, _, _, _) = await Staff();
        // Allowance items hang off an employee-benifit row, which needs the staff employee.
        var benefit = Id(await Post("/api/app/employee-benifit", new { employeeId = employee, socialSecurity = 100, providentFund = 200 }));
        var housing = Id(await Post("/api/app/allowance-type", new { name = "Housing", details = "h" }));
        var medical = Id(await Post("/api/app/allowance-type", new { name = "Medical", details = "m" }));
        var first = Id(await Post("/api/app/allowance-item", new { employeeBenifitId = benefit, allowanceTypeId = housing, amount = 5000 }));
        var second = Id(await Post("/api/app/allowance-item", new { employeeBenifitId = benefit, allowanceTypeId = medical, amount = 2500.5 }));

        var read = await Get($"/api/app/allowance-item/{second}");
        Assert.Equal(("Medical", 2500.5m), (Str(read, "allowanceTypeName"), Dec(read, "amount")));
        // 5000 sorts above 2500.5 descending, so the first item comes first.
        await AssertOrder("allowance-item", "Amount desc", first, second);
        await Put($"/api/app/allowance-item/{first}", new { employeeBenifitId = benefit, allowanceTypeId = medical, amount = 5500 });
        // After the update points the first item at the medical type, a fresh read joins in the
        // new type's name.
        Assert.Equal("Medical", Str(await Get($"/api/app/allowance-item/{first}"), "allowanceTypeName"));
        await Delete($"/api/app/allowance-item/{second}");
        // The deleted item drops out of the list and its id answers 404.
        Assert.DoesNotContain(second, await Ids("allowance-item"));
        await Call(HttpMethod.Get, $"/api/app/allowance-item/{second}", expected: HttpStatusCode.NotFound);
    }

    /// <summary>One body for every employee record: each service binds the fields it has.</summary>
    private static object Record(int employee, int department, int n) => new
    {
        name = $"{n} rec", employeeId = employee, departmentId = department, transactionDate = $"2026-03-0{n}", details = "d",
        amount = 100 * n, totalhour = n, ratePerHour = 100 * n, timeIn = "09:00:00", timeOut = $"1{n}:00:00",
    };

    [Theory]
    [InlineData("allownces-record", "amount")]
    [InlineData("overtime-record", "amount")]
    [InlineData("offday-work", "ratePerHour")]
    [InlineData("fine-amount", "amount")]
    [InlineData("fine-time", "amount")]
    public async Task Employee_records_carry_the_employee_and_department_names(string route, string field)
    {
        var (employee, department, employeeName, departmentName) = await Staff();
        // Record fills every field any of these services may bind, and n must be a single digit
        // for the date and timeOut strings. For n = 2: amount and ratePerHour are 200, totalhour
        // 2, date 2026-03-02, out at 12:00.
        var first = await Post($"/api/app/{route}", Record(employee, department, 1));
        var second = Id(await Post($"/api/app/{route}", Record(employee, department, 2)));

        var read = await Get($"/api/app/{route}/{second}");
        Assert.Equal((employeeName, departmentName, 200m), (Str(read, "employeeName"), Str(read, "departmentName"), Dec(read, field)));
        // 200 sorts above 100 descending, so the second record comes first.
        await AssertOrder(route, field + " desc", second, Id(first));

        // The update with n = 3 makes the checked field 300.
        var updated = await Put($"/api/app/{route}/{Id(first)}", Record(employee, department, 3));
        Assert.Equal(300m, Dec(updated, field));
        if (route.StartsWith("fine"))
        {
            // The invoice number given at creation stays.
            Assert.Equal(Str(first, "invoiceNumber"), Str(updated, "invoiceNumber"));
        }
        await Delete($"/api/app/{route}/{second}");
        Assert.DoesNotContain(second, await Ids(route));
        await Call(HttpMethod.Get, $"/api/app/{route}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Theory]
    [InlineData("fine-amount", "FAI-")]
    [InlineData("fine-time", "FTI-")]
    public async Task Fines_preview_the_next_invoice_number(string route, string prefix)
    {
        var (employee, department, _, _) = await Staff();
        // The preview has the prefix and at least two digits, and asking twice gives the same
        // value, so previewing does not use a number up.
        var next = await Text($"/api/app/{route}/next-invoice-number");
        Assert.Matches($"^{prefix}\\d{{2,}}$", next);
        Assert.Equal(next, await Text($"/api/app/{route}/next-invoice-number"));
        Assert.Equal(next, Str(await Post($"/api/app/{route}", Record(employee, department, 1)), "invoiceNumber"));
        // next[4..] skips the four-character prefix; e.g. "FAI-07" parses to 7 and the next
        // preview is "FAI-08".
        Assert.Equal($"{prefix}{int.Parse(next[4..]) + 1:D2}", await Text($"/api/app/{route}/next-invoice-number"));
        // Creating records up to number 101 checks the two-digit padding and its growth: n = 9
        // gives "FAI-09" and n = 100 gives "FAI-100". If the preview is already past 101, the loop
        // does not run.
        for (var n = int.Parse(next[4..]) + 1; n <= 101; n++)
        {
            Assert.Equal($"{prefix}{n:D2}", Str(await Post($"/api/app/{route}", Record(employee, department, 1)), "invoiceNumber"));
        }
    }

    /// <summary>
    /// Any lines passed become the salarySheets array; with none the master is sent with an empty
    /// array.
    /// </summary>
    private static object Sheet(int department, string from, string to, params object[] lines) => new { departmentId = department, fromDate = from, toDate = to, salarySheets = lines };

    /// <summary>
    /// Single throws unless exactly one listed master has this department, so callers use it only
    /// for a Staff department with one sheet.
    /// </summary>
    private async Task<JsonElement> ListedSheet(int department) =>
        (await Get("/api/app/salary-sheet-master?MaxResultCount=1000")).GetProperty("items").EnumerateArray().Single(m => m.GetProperty("departmentId").GetInt32() == department);

    [Fact]
    public async Task Salary_sheet_masters_are_created_read_listed_updated_and_deleted()
    {
        var (employee, department, _, departmentName) = await Staff();
        var (_, other, _, _) = await Staff();
        var first = Id(await Post("/api/app/salary-sheet-master", Sheet(department, "2026-04-01", "2026-04-30", new { employeeId = employee, present = 30, payable = 40000 })));
        // The second master belongs to another fresh department and has no lines.
        var second = Id(await Post("/api/app/salary-sheet-master", Sheet(other, "2026-05-01", "2026-05-31")));

        var line = Assert.Single((await Get($"/api/app/salary-sheet-master/{first}")).GetProperty("salarySheetDtos").EnumerateArray());
        Assert.Equal((first, employee, 40000m), (line.GetProperty("salarySheetMasterId").GetInt32(), line.GetProperty("employeeId").GetInt32(), Dec(line, "payable")));
        // "DepartmentId desc" expects the later-made department first, which relies on ids growing
        // in creation order.
        await AssertOrder("salary-sheet-master", "DepartmentId desc", second, first);
        Assert.Equal(departmentName, Str(await ListedSheet(department), "departmentName"));

        // The update shortens the period, and the answered toDate starts with the new day whatever
        // time part follows.
        Assert.StartsWith("2026-04-29", Str(await Put($"/api/app/salary-sheet-master/{first}", Sheet(department, "2026-04-01", "2026-04-29")), "toDate"));
        await Delete($"/api/app/salary-sheet-master/{second}");
        await Gone("salary-sheet-master", second);
    }

    [Fact]
    public async Task A_salary_sheet_is_saved_with_its_lines()
    {
        var (employee, department, _, _) = await Staff();
        await Post("/api/app/salary-sheet-master/save-salary-sheet", Sheet(department, "2026-03-01", "2026-03-31",
            new { employeeId = employee, present = 26, absent = 4, overTimeRate = 150, overTime = 10, fine = 500, advance = 1000, installment = 2000, payable = 27000 }));

        // The saved master is found through its department, then read by id to get its lines.
        var line = Assert.Single((await Get($"/api/app/salary-sheet-master/{Id(await ListedSheet(department))}")).GetProperty("salarySheetDtos").EnumerateArray());
        Assert.Equal((26, 4), (line.GetProperty("present").GetInt32(), line.GetProperty("absent").GetInt32()));
        Assert.Equal((10m, 500m, 1000m, 2000m, 27000m), (Dec(line, "overTime"), Dec(line, "fine"), Dec(line, "advance"), Dec(line, "installment"), Dec(line, "payable")));
    }

    [Fact]
    public async Task A_salary_sheet_is_refused_for_the_same_department_and_days_even_at_other_times()
    {
        var (_, department, _, _) = await Staff();
        var (_, other, _, _) = await Staff();
        await Post("/api/app/salary-sheet-master/save-salary-sheet", Sheet(department, "2026-06-01", "2026-06-30"));
        // Times of day on the same dates still count as the same range: the second save is refused
        // with 403 and the given message.
        var error = await Call(HttpMethod.Post, "/api/app/salary-sheet-master/save-salary-sheet", Sheet(department, "2026-06-01T10:00:00", "2026-06-30T18:00:00"), HttpStatusCode.Forbidden);
        Assert.Equal("Salary sheet is already saved for this department and date range.", Str(error.GetProperty("error"), "message"));

        // Another department, or other days of the same one, are saved.
        await Post("/api/app/salary-sheet-master/save-salary-sheet", Sheet(other, "2026-06-01", "2026-06-30"));
        // A range ending a day earlier is accepted, so the rule compares the exact days, not
        // overlap.
        await Post("/api/app/salary-sheet-master/save-salary-sheet", Sheet(department, "2026-06-01", "2026-06-29"));
        // Only the other department is looked up, since the first now has two masters and
        // ListedSheet would throw.
        Assert.Empty((await ListedSheet(other)).GetProperty("salarySheetDtos").EnumerateArray());
    }

    [Fact]
    public async Task Salary_sheet_lines_are_created_read_listed_updated_and_deleted()
    {
        var (employee, department, _, _) = await Staff();
        var master = Id(await Post("/api/app/salary-sheet-master", Sheet(department, "2026-07-01", "2026-07-31")));
        // Each line belongs to the new master and the staff employee.
        object Line(int present, decimal payable) => new { salarySheetMasterId = master, employeeId = employee, present, payable };
        var first = Id(await Post("/api/app/salary-sheet", Line(20, 35000)));
        var second = Id(await Post("/api/app/salary-sheet", Line(21, 98000)));

        Assert.Equal(35000m, Dec(await Get($"/api/app/salary-sheet/{first}"), "payable"));
        // 98000 sorts above 35000 descending, so the second line comes first.
        await AssertOrder("salary-sheet", "Payable desc", second, first);
        Assert.Equal(22, (await Put($"/api/app/salary-sheet/{first}", Line(22, 36000))).GetProperty("present").GetInt32());
        // Both lines made through the line route show up on their master.
        Assert.Equal(2, (await Get($"/api/app/salary-sheet-master/{master}")).GetProperty("salarySheetDtos").GetArrayLength());
        await Delete($"/api/app/salary-sheet/{second}");
        await Gone("salary-sheet", second);
    }

    [Fact]
    public async Task Unknown_ids_and_employees_are_not_found_a_bad_sort_is_refused_and_allowance_records_are_whole()
    {
        var (employee, department, _, _) = await Staff();
        // A fine posted for a nonexistent employee id is still created, yet reading it back
        // answers 404, as do ids never made.
        var ghost = Id(await Post("/api/app/fine-amount", Record(int.MaxValue, department, 1)));
        await Gone("fine-amount", ghost);
        await Gone("fine-amount", int.MaxValue);
        await Gone("salary-sheet-master", int.MaxValue);

        // An unknown sort direction answers 500 with a message beginning "Invalid sorting
        // expression."
        var error = await Call(HttpMethod.Get, "/api/app/fine-amount?Sorting=Amount%20sideways", expected: HttpStatusCode.InternalServerError);
        Assert.StartsWith("Invalid sorting expression.", Str(error.GetProperty("error"), "message"));

        var record = Id(await Post("/api/app/allownces-record", new { employeeId = employee, departmentId = department, transactionDate = "2026-03-01", amount = 1500.75, details = "fuel" }));
        // The allowance record's 1500.75 reads back as 1501, a whole number.
        Assert.Equal(1501m, Dec(await Get($"/api/app/allownces-record/{record}"), "amount"));
    }
}
