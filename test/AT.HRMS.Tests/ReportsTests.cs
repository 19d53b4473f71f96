/*
 * Drives the report endpoints under /api/app/reports with rows each test posts itself, then picks
 * those rows out of the downloaded text by tag and checks fields by position or by exact
 * tab-separated runs. To test a report's filters, most tests post a matching row plus "other" rows
 * that each break one filter, then assert that the other tag is absent from the report. Helpers
 * prefixed R1, R2 and R3 build the prerequisite employees, departments, allocations and loans.
 * R2Staff keeps one department and employee in a static field that every test of the class reuses.
 * One test checks Excel content types and file names.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

/// <summary>
/// Reports: each test creates its rows over HTTP, downloads the report at its route and finds those
/// rows in the rendered text (a DataSet name, then one tab-separated line a row).
/// </summary>
public class ReportsTests : HRMSTestBase
{
    public ReportsTests(HRMSHostFixture host) : base(host) { }

    /// <summary>
    /// The name is followed by the first eight hex digits of a new GUID, so Tag("Emp") is 11
    /// characters and the default prefix "R" gives nine.
    /// </summary>
    private static string Tag(string name = "R") => name + Guid.NewGuid().ToString("N")[..8];

    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();

    /// <summary>
    /// Posts the body to /api/app/{service} and returns the stored id.
    /// </summary>
    private async Task<int> Create(string service, object body) => Id(await Post("/api/app/" + service, body));

    /// <summary>Downloads a report as an attachment and returns its text.</summary>
    private async Task<string> Report(string route)
    {
        // The route may start with an id path segment and carry a query string; it is appended
        // after "reports/".
        var response = await Client.GetAsync("/api/app/reports/" + route);
        // The body is read before the status check so a failure message shows the status code and
        // the server's text.
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{route}: {(int)response.StatusCode} {text}");
        // Every report must come as an attachment download.
        Assert.Equal("attachment", response.Content.Headers.ContentDisposition?.DispositionType);
        return text;
    }

    /// <summary>The fields of the one report line that holds the value.</summary>
    private static string[] R1Row(string text, string value) =>
        text.Split('\n').Single(line => line.Split('\t').Contains(value)).TrimEnd('\r').Split('\t');

    /// <summary>Creates a row with a unique name, finds it in the report and returns its fields.</summary>
    private async Task<string[]> R1Named(string service, string report, Func<string, object>? body = null)
    {
        // The unique name both identifies the row and is what R1Row searches for; a body factory
        // receives that name so tests can add fields around it.
        var name = Tag(service);
        // With no factory the body carries only the name.
        await Create(service, body?.Invoke(name) ?? new { name });
        return R1Row(await Report(report), name);
    }

    private async Task<int> R1Department(string name) => await Create("department", new { name, isActive = true });

    /// <summary>
    /// Each call creates a new branch, always named "R1 branch", and a new uniquely named
    /// department unless one is given. Gender 1, marital status 1, basic salary 30000 and joining
    /// date 2024-01-15 are fixed.
    /// </summary>
    private async Task<int> R1Employee(string name, int? department = null) => await Create("employee", new
    {
        name, fatherName = "F", genderId = 1, maritalStatusId = 1, branchId = await Create("branch", new { name = "R1 branch" }),
        departmentId = department ?? await R1Department(Tag("R1 dept")), basicSalary = 30000, joiningDate = "2024-01-15"
    });

    /// <summary>
    /// These lookup reports render two tab fields per row, one of them the name; the Length check
    /// holds the column count at two.
    /// </summary>
    [Fact]
    public async Task Qualification_skills_report_lists_skills() =>
        Assert.Equal(2, (await R1Named("qualification-skill", "qualification-skills-report")).Length);

    [Fact]
    public async Task Qualification_certificate_report_lists_certifications() =>
        Assert.Equal(2, (await R1Named("qualification-certification", "qualification-certificate-report")).Length);

    [Fact]
    public async Task Language_report_lists_languages() =>
        Assert.Equal(2, (await R1Named("qualification-language", "language-report")).Length);

    [Fact]
    public async Task Qualification_education_report_lists_educations() =>
        Assert.Equal(2, (await R1Named("qualification-education", "qualification-education-report")).Length);

    [Fact]
    public async Task Loan_type_report_lists_loan_types() =>
        Assert.Equal(2, (await R1Named("loan-type", "loan-typet-report")).Length);

    /// <summary>
    /// The posted totalApprovals of 3 is rendered as text in field 4 of the row.
    /// </summary>
    [Fact]
    public async Task Leave_type_report_lists_leave_types() =>
        Assert.Equal("3", (await R1Named("leave-type", "leave-type-report", name => new { name, totalApprovals = 3 }))[4]);

    /// <summary>
    /// Field 2 holds toDate in month/day/year form; StartsWith allows for the time part that
    /// follows.
    /// </summary>
    [Fact]
    public async Task Leave_period_report_lists_periods() =>
        Assert.StartsWith("12/31/2026", (await R1Named("leave-period", "leave-priod-report",
            name => new { name, fromDate = "2026-01-01", toDate = "2026-12-31", isActive = true }))[2]);

    /// <summary>
    /// Field 1 holds checkInTime as posted, "08:30:00".
    /// </summary>
    [Fact]
    public async Task Shift_report_lists_shifts() =>
        Assert.Equal("08:30:00", (await R1Named("shift", "shift-report",
            name => new { name, checkInTime = "08:30:00", checkOutTime = "17:00:00" }))[1]);

    /// <summary>
    /// The child department's row carries its parent's name in field 4, so the report resolves
    /// parentDepartmentId to a name.
    /// </summary>
    [Fact]
    public async Task Deparment_report_lists_departments_with_their_parent_name()
    {
        var parent = Tag("Parent");
        var parentId = await R1Department(parent);
        var child = await R1Named("department", "deparment-report", name => new { name, isActive = true, parentDepartmentId = parentId });
        Assert.Equal(parent, child[4]);
    }

    /// <summary>
    /// designationTypeId 2 is rendered as "Staff". From field 3 the row holds exactly the type
    /// name, the parent's id and the parent's name, so the row has six fields.
    /// </summary>
    [Fact]
    public async Task Designation_report_lists_designations_with_type_and_parent()
    {
        var boss = Tag("Boss");
        var bossId = await Create("designation", new { name = boss, designationTypeId = 1 });
        var clerk = await R1Named("designation", "designation-report", name => new { name, designationTypeId = 2, parentDesignationId = bossId });
        Assert.Equal(new[] { "Staff", bossId.ToString(), boss }, clerk[3..]);
    }

    /// <summary>
    /// The status is posted first, and its name is expected in field 3 of the day's row.
    /// </summary>
    [Fact]
    public async Task Leave_working_day_report_lists_days_with_their_status()
    {
        var status = Tag("Status");
        var statusId = await Create("leave-day-status", new { name = status });
        Assert.Equal(status, (await R1Named("leave-working-day", "leave-working-day-report", name => new { name, leaveDayStatusId = statusId }))[3]);
    }

    [Fact]
    public async Task Leave_policy_report_lists_policies_with_type_and_department()
    {
        // The loop makes two policies named other: one of another leave type in the same
        // department, and one of the same type in another department. That odd type and that odd
        // department are also named other.
        var (type, department, other) = (Tag("Type"), Tag("Dept"), Tag("Other"));
        var typeId = await Create("leave-type", new { name = type, totalApprovals = 1 });
        var departmentId = await R1Department(department);
        foreach (var (t, d) in new[] { (await Create("leave-type", new { name = other, totalApprovals = 1 }), departmentId), (typeId, await R1Department(other)) })
            await Create("leave-policy", new { name = other, leaveTypeId = t, departmentId = d, monthlyAllowedLeave = 2, yearlyAllowedLeave = 20, requiredApprovals = 1 });
        // The report is filtered on both leave type and department, so only the tagged policy
        // matches.
        var route = $"leave-policy-report?LeaveTypeId={typeId}&DepartmentId={departmentId}";
        var row = await R1Named("leave-policy", route,
            name => new { name, leaveTypeId = typeId, departmentId, monthlyAllowedLeave = 2, yearlyAllowedLeave = 20, requiredApprovals = 1 });
        // Fields 3 to 5 are the type name, the department id and the department name.
        Assert.Equal(new[] { type, departmentId.ToString(), department }, row[3..6]);
        // One DoesNotContain covers both extra policies, since their names and their odd type or
        // department all carry the other tag.
        Assert.DoesNotContain(other, await Report(route));
    }

    [Fact]
    public async Task Leave_application_report_lists_applications_with_employee_and_type()
    {
        // Of the three applications, the first matches both filters, the second belongs to another
        // employee named other, and the third uses a leave type named other.
        var (employee, type, subject, other) = (Tag("Emp"), Tag("Type"), Tag("Subject"), Tag("Other"));
        var employeeId = await R1Employee(employee);
        var typeId = await Create("leave-type", new { name = type, totalApprovals = 1 });
        foreach (var (e, t, s) in new[] { (employeeId, typeId, subject), (await R1Employee(other), typeId, other), (employeeId, await Create("leave-type", new { name = other, totalApprovals = 1 }), other) })
        {
            await Create("leave-application", new
            {
                subject = s, employeeId = e, leaveTypeId = t, requestDate = "2026-03-01", totalLeave = 3, details = "family",
                fromDate = "2026-03-10", toDate = "2026-03-12"
            });
        }
        var text = await Report($"leave-application-report?EmployeeId={employeeId}&LeaveTypeId={typeId}");
        // From field 8 the row holds exactly the employee's name, the type id and the type name.
        Assert.Equal(new[] { employee, typeId.ToString(), type }, R1Row(text, subject)[8..]);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_report_lists_employees_with_their_department()
    {
        var (employee, department, other) = (Tag("Emp"), Tag("Dept"), Tag("Other"));
        var departmentId = await R1Department(department);
        // The second employee shares the department, so only the EmployeeId filter keeps it out.
        var employeeId = await R1Employee(employee, departmentId);
        await R1Employee(other, departmentId);
        var text = await Report($"employee-report?EmployeeId={employeeId}&DepartmentId={departmentId}");
        // From field 6 the row ends with the department id and name.
        Assert.Equal(new[] { departmentId.ToString(), department }, R1Row(text, employee)[6..]);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_travel_record_report_lists_records_with_employee_and_way()
    {
        var (employee, way, purpose, other) = (Tag("Emp"), Tag("Way"), Tag("Purpose"), Tag("Other"));
        var employeeId = await R1Employee(employee);
        var wayId = await Create("employee-travel-way", new { name = way });
        // As with leave applications, the second record breaks the employee filter and the third
        // breaks the travel-way filter.
        foreach (var (e, w, p) in new[] { (employeeId, wayId, purpose), (await R1Employee(other), wayId, other), (employeeId, await Create("employee-travel-way", new { name = other }), other) })
            await Create("employee-travel-record", new { employeeId = e, name = "Trip", purpose = p, travelFrom = "LHE", travelTo = "KHI", travelDate = "2024-03-01", travelWayId = w });
        var text = await Report($"employee-travel-record-report?EmployeeId={employeeId}&TravelWayId={wayId}");
        // Fields 3 to 5 are the employee's name, the way id and the way name.
        Assert.Equal(new[] { employee, wayId.ToString(), way }, R1Row(text, purpose)[3..6]);
        Assert.DoesNotContain(other, text);
    }

    /// <summary>
    /// The field is static because xUnit makes a new class instance for each test; the cached tuple
    /// outlives one test and is reused by later tests in the same run.
    /// </summary>
    private static (int Dept, int Emp, string Name)? r2Staff;


    /// <summary>One department and one employee with unique names, made once over HTTP.</summary>
    private async Task<(int Dept, int Emp, string Name)> R2Staff()
    {
        // The rows are built on first use only; later calls return the cached ids.
        if (r2Staff == null)
        {
            var tag = Tag();
            var dept = Id(await Post("/api/app/department", new { name = tag + " dept", isActive = true }));
            // The branch code is the first six characters of the tag.
            var branch = Id(await Post("/api/app/branch", new { branchCode = tag[..6], name = tag + " branch" }));
            var emp = Id(await Post("/api/app/employee", new { name = tag + " emp", fatherName = "F", departmentId = dept, branchId = branch, genderId = 1 }));
            // The name kept is the employee's, tag plus " emp". The department was named tag plus
            // " dept", which the visitor test relies on.
            r2Staff = (dept, emp, tag + " emp");
        }
        return r2Staff.Value;
    }

    /// <summary>Posts a record of an employee and department (fields the services do not know are ignored), and one of another employee
    /// and one of another department, downloads the report of the first two and checks the others are not in it.</summary>
    private async Task<(string Text, string Tag)> R2Record(string service, string report)
    {
        // Three records share one body: the first matches, the second belongs to a new employee in
        // the same department, and the third to the same employee in a new department. amount 120
        // equals totalhour 2 times ratePerHour 60, so whichever of these fields a report shows,
        // the numbers agree.
        var (dept, emp, _) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        foreach (var (e, d, t) in new[] { (emp, dept, tag), (await R1Employee(other), dept, other), (emp, await R1Department(other), other) })
            await Post("/api/app/" + service, new { name = t, employeeId = e, departmentId = d, transactionDate = "2026-03-05", amount = 120, totalhour = 2, ratePerHour = 60, timeIn = "09:00:00", timeOut = "13:00:00", details = t });
        // Filtering on both employee and department must keep only the tagged record.
        var text = await Report($"{report}?EmployeeId={emp}&DepartmentId={dept}");
        Assert.DoesNotContain(other, text);
        return (text, tag);
    }

    [Fact]
    public async Task Loan_applications_report_lists_the_loans_with_employee_names()
    {
        var (dept, emp, name) = await R2Staff();
        var other = Tag();
        // loanAmount 300 is three installments of 100.
        Task<JsonElement> Lend(int employeeId) => Post("/api/app/loan-applicaation", new { employeeId, loanAmount = 300, disbursementDate = "2026-01-05", numberOfInstallments = 3, installmentAmount = 100, repaymentStartDate = "2026-01-31", loanPurpose = "Car" });
        var loan = Id(await Lend(emp));
        await Lend(await R1Employee(other));
        // loanTypeId 0 is sent along with the other filters; the other employee's loan must be
        // left out.
        var text = await Report($"loan-applications-report?EmployeeId={emp}&DepartmentId={dept}&loanTypeId=0");
        // The loan id is followed directly by the employee's name.
        Assert.Contains($"{loan}\t{name}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Advance_payment_report_lists_the_payments()
    {
        var (text, tag) = await R2Record("advance-payment", "advance-payment-report");
        // The record's name, the tag, is followed by its amount 120 without decimals.
        Assert.Contains(tag + "\t120", text);
    }

    [Fact]
    public async Task Fine_amount_report_lists_the_fines()
    {
        var (text, tag) = await R2Record("fine-amount", "fine-amount-report");
        Assert.Contains(tag + "\t120", text);
    }

    [Fact]
    public async Task Fine_time_report_lists_the_fines_with_hours_and_rate()
    {
        var (text, tag) = await R2Record("fine-time", "fine-time-report");
        // This report renders amount, hours and rate with two decimals: 120.00, 2.00 and 60.00.
        Assert.Contains(tag + "\t120.00\t2.00\t60.00", text);
    }

    [Fact]
    public async Task Over_time_record_report_lists_the_overtime()
    {
        var (text, tag) = await R2Record("overtime-record", "over-time-record-report");
        // Here the order is hours, rate and amount, then the tag.
        Assert.Contains("2.00\t60.00\t120.00\t" + tag, text);
    }

    [Fact]
    public async Task Off_day_work_report_lists_the_off_day_work()
    {
        var (text, tag) = await R2Record("offday-work", "off-day-work-report");
        // Time in and time out come first, then the rate 60.00 and the tag.
        Assert.Contains("09:00:00\t13:00:00\t60.00\t" + tag, text);
    }

    [Fact]
    public async Task Allowance_report_lists_the_allowance_records()
    {
        // GetAllowanceReportAsync: the GetAll prefix is taken off, as the convention does for every GetAll... name.
        var (text, tag) = await R2Record("allownces-record", "owance-report");
        // The amount 120 is printed without decimals before the tag.
        Assert.Contains("120\t" + tag, text);
    }

    [Fact]
    public async Task Fuel_rate_report_lists_the_rates()
    {
        // Fuel rates have no name, so a random year from 3000 to 8999 marks the row; the report
        // must hold month 7 and that year between tabs.
        var year = Random.Shared.Next(3000, 9000);
        await Post("/api/app/fuel-rate", new { transactionDate = "2026-03-01", monthId = 7, yearId = year, amount = 250.5 });
        Assert.Contains($"\t7\t{year}\t", await Report("fuel-rate-report"));
    }

    [Fact]
    public async Task Assets_inventory_report_lists_the_items_with_their_type()
    {
        // The second item has its own type named other, so the AssetsTypeId filter must drop it.
        var (tag, other) = (Tag(), Tag());
        var type = Id(await Post("/api/app/assets-type", new { name = tag + " type" }));
        await Post("/api/app/assets-inventory", new { assetsTypeId = type, assetsName = tag, serialNumber = "SN1", quantity = 10 });
        await Post("/api/app/assets-inventory", new { assetsTypeId = Id(await Post("/api/app/assets-type", new { name = other })), assetsName = other, quantity = 10 });
        var text = await Report($"assets-inventory-report?AssetsTypeId={type}");
        // The tagged item's name is followed by its serial number.
        Assert.Contains($"{tag}\tSN1\t", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Assets_allocation_report_lists_the_lines_of_one_allocation()
    {
        var (_, emp, name) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        var type = Id(await Post("/api/app/assets-type", new { name = tag + " type" }));
        var inventory = Id(await Post("/api/app/assets-inventory", new { assetsTypeId = type, assetsName = tag, quantity = 10 }));
        // Each allocation has one line of quantity 2, and the given text serves as both the
        // allocation's details and the line's remarks.
        async Task<int> Allocate(string remarks) => Id(await Post("/api/app/assets-allocations", new { employeeId = emp, details = remarks, transactionDate = "2026-01-05", assetsAllocationsItems = new[] { new { assetsInventoryId = inventory, quantity = 2, remarks } } }));
        var allocation = await Allocate(tag);
        await Allocate(other);
        // The allocation id comes as a path segment before the report name, and the employee id is
        // passed as well.
        var text = await Report($"{allocation}/assets-allocation-report?EmployeeId={emp}");
        // The tag appears several times because details, inventory name and line remarks all hold
        // it; the type name is the tag plus " type".
        Assert.Contains($"{name}\t2\t{tag}\t{tag} type\t{tag}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Expense_transaction_report_lists_the_lines_of_one_transaction()
    {
        var (_, emp, name) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        var method = Id(await Post("/api/app/payment-method", new { name = tag + " method" }));
        // Each claim has one category line of 20.5, and the line name is the varying text.
        async Task<int> Claim(string line) => Id(await Post("/api/app/expense-transaction", new { employeeId = emp, paymentMethodId = method, transactionDate = "2026-03-01", amount = 20.5, payee = "P", expenseCategories = new[] { new { name = line, amount = 20.5, note = "n" } } }));
        var claim = await Claim(tag);
        await Claim(other);
        // The report is selected by transaction id, so the second claim of the same employee must
        // be absent.
        var text = await Report($"expense-transaction-report?Id={claim}");
        // The row holds the method name, employee name, line name and 20.50 with two decimals.
        Assert.Contains($"{tag} method\t{name}\t{tag}\t20.50", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Job_position_report_lists_the_positions_with_department_names()
    {
        // GetJobPositionReportAsync answers the route and hands on to GetJobPositionReport, which builds the rows.
        var (dept, _, _) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        var type = Id(await Post("/api/app/employment-type", new { name = tag }));
        // The tagged position is in the cached department; the other is in a new department named
        // other, which the DepartmentId filter drops.
        foreach (var (t, d) in new[] { (tag, dept), (other, await R1Department(other)) })
            await Post("/api/app/job-position", new { name = t, jobTitle = t + " title", departmentId = d, employmentTypeId = type, minSalary = 100, maxSalary = 200, benifitIds = Array.Empty<int>() });
        var text = await Report($"job-position-report?DepartmentId={dept}");
        // The report shows the position's job title.
        Assert.Contains(tag + " title", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Candidate_report_lists_candidates_with_city_position_and_gender()
    {
        var (dept, _, _) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        var type = Id(await Post("/api/app/employment-type", new { name = tag }));
        // City and Job are local helpers so each candidate variant gets a fresh city or position.
        async Task<int> City(string t) => Id(await Post("/api/app/city", new { name = t + " city" }));
        async Task<int> Job(string t) => Id(await Post("/api/app/job-position", new { name = t, jobTitle = t + " title", departmentId = dept, employmentTypeId = type, benifitIds = Array.Empty<int>() }));
        var (city, job) = (await City(tag), await Job(tag));
        // The three candidates are: matching city and position, another city with the same
        // position, and the same city with another position.
        foreach (var (c, j, n) in new[] { (city, job, tag), (await City(other), job, other), (city, await Job(other), other) })
            await Post("/api/app/candidate", new { name = n, firstName = n, lastName = "K", appliedDate = "2026-01-05", cityId = c, jobPositionId = j, genderId = 1, maritalStatusId = 1 });
        var text = await Report($"candidate-report?CityId={city}&PositionId={job}");
        // The row shows the city name, the position's job title and "Male" for genderId 1.
        Assert.Contains($"\t{tag} city\t{tag} title\tMale", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Attendance_report_lists_attendance_with_type_status_and_employee()
    {
        var (_, emp, name) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        async Task<int> Status(string t) => Id(await Post("/api/app/attendance-status", new { name = t + " status" }));
        async Task<int> Type(string t) => Id(await Post("/api/app/attendance-type", new { name = t + " type" }));
        var (status, type) = (await Status(tag), await Type(tag));
        // Four records: the first matches, and then one each with another employee, another status
        // and another type, in that order.
        foreach (var (e, s, t, r) in new[] { (emp, status, type, tag), (await R1Employee(other), status, type, other), (emp, await Status(other), type, other), (emp, status, await Type(other), other) })
            await Post("/api/app/attendance", new { employeeid = e, transationDate = "2026-05-04", timeIn = "08:00:00", timeOut = "17:00:00", attendanceTypeId = t, attendanceStatusId = s, machineNo = 1, remarks = r });
        var text = await Report($"attendance-report?EmployeeId={emp}&AttendanceStatusId={status}&AttendanceTypeId={type}");
        // Time in is shortened to "08:00". The type id and name, employee id and name, machine
        // number 1 and the remarks follow.
        Assert.Contains($"{tag} status\t08:00\t{type}\t{tag} type\t{emp}\t{name}\t1\t{tag}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Visitor_transactions_report_lists_visits_with_type_department_and_employee()
    {
        var (dept, emp, name) = await R2Staff();
        var (tag, other) = (Tag(), Tag());
        var type = Id(await Post("/api/app/visitor-type", new { name = tag + " type" }));
        // Four visits: the matching one, then one each with another employee, another visitor type
        // and another department.
        foreach (var (e, t, d, n) in new[] { (emp, type, dept, tag), (await R1Employee(other), type, dept, other), (emp, Id(await Post("/api/app/visitor-type", new { name = other })), dept, other), (emp, type, await R1Department(other), other) })
            await Post("/api/app/visitor-transaction", new { name = n, purpose = "Repair", visitorTypeId = t, visitToEmployeeId = e, visitToDepartmentId = d, arrivalTime = "2026-04-01T09:00:00" });
        var text = await Report($"visitor-transactions-report?VisitToEmployeeId={emp}&VisitorTypeId={type}&DepartmentId={dept}");
        Assert.Contains($"\t{tag}\tRepair\t", text);
        // The department name is built from the employee name because R2Staff named both from one
        // tag, with " emp" and " dept".
        Assert.Contains($"\t{tag} type\t{name.Replace(" emp", " dept")}\t{name}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Advance_bulk_report_lists_the_lines_of_one_batch()
    {
        var (dept, emp, name) = await R2Staff();
        // Each batch has one line for the cached employee whose amount equals the batch total.
        Task<JsonElement> Bulk(decimal amount) => Post("/api/app/advance-bulk", new { departmentId = dept, transactionDate = "2026-05-01", totalAmount = amount, bulkDetails = new[] { new { employeeId = emp, earnings = 1000, attendance = 20, amount } } });
        var batch = await Bulk(77);
        // The second batch is told apart only by its invoice number, which must not appear as a
        // field of the first batch's report.
        var other = (await Bulk(66)).GetProperty("invoiceNo").GetString();
        var text = await Report($"advance-bulk-report?Id={Id(batch)}");
        // A row starts with the batch id, its date as month/day/year with time, the amount 77, the
        // employee's name and the father name "F".
        Assert.Contains($"{Id(batch)}\t05/01/2026 00:00:00\t77\t{name}\tF\t", text);
        // The amount is followed by the batch's own invoice number and "N/A".
        Assert.Contains($"\t77\t{batch.GetProperty("invoiceNo").GetString()}\tN/A", text);
        Assert.DoesNotContain($"\t{other}\t", text);
    }

    /// <summary>An employee "E"+tag in a new department, designation and city, and a new branch unless one is given.</summary>
    private async Task<(int Emp, int Branch, int Dept)> R3Emp(string tag, string joiningDate = "2024-01-15", int? branch = null)
    {
        // Each call adds a department, city and designation named "D", "C" and "G" plus the tag,
        // and a branch "B" plus the tag unless one is passed in; country and state ids are 1. The
        // default joining date lies inside R3Year, while "2023-01-15" puts an employee outside it.
        var b = branch ?? await Create("branch", new { name = "B" + tag });
        var d = await Create("department", new { name = "D" + tag, isActive = true });
        var e = await Create("employee", new
        {
            name = "E" + tag, fatherName = "F", genderId = 1, maritalStatusId = 1, countryId = 1, stateId = 1,
            cityId = await Create("city", new { name = "C" + tag }), branchId = b, departmentId = d,
            designationId = await Create("designation", new { name = "G" + tag }), basicSalary = 30000, joiningDate
        });
        return (e, b, d);
    }

    /// <summary>Hands the employee one new item "I"+tag of a type (named "T"+tag unless given) in two lines "L1"+tag and "L2"+tag.</summary>
    private async Task<(int Allocation, int[] Lines)> R3Allocate(int employeeId, string tag, string? type = null)
    {
        // The type is named "T" plus the tag unless given, as in the settlement test, which passes
        // "Non Consumables".
        var typeId = await Create("assets-type", new { name = type ?? "T" + tag });
        var inventory = await Create("assets-inventory", new { assetsTypeId = typeId, assetsName = "I" + tag, quantity = 10 });
        // Two lines on one item: quantity 1 with remarks "L1"+tag and quantity 2 with "L2"+tag.
        var items = new[] { 1, 2 }.Select(i => new { assetsInventoryId = inventory, quantity = i, remarks = $"L{i}{tag}" });
        var allocation = await Create("assets-allocations", new { employeeId, details = "A" + tag, transactionDate = "2024-02-05", assetsAllocationsItems = items });
        // Create returns only the allocation id, so the allocation is read back to learn its line
        // ids. Sorted ascending, the tests take Lines[0] as the L1 line.
        var read = await Get($"/api/app/assets-allocations/{allocation}");
        return (allocation, read.GetProperty("assetsAllocationsItemDto").EnumerateArray().Select(l => l.GetProperty("id").GetInt32()).OrderBy(x => x).ToArray());
    }

    /// <summary>
    /// 6000 is lent as three installments of 2000, disbursed inside R3Year.
    /// </summary>
    private async Task<int> R3Loan(int employeeId, string tag) => await Create("loan-applicaation", new
    {
        employeeId, loanAmount = 6000, disbursementDate = "2024-01-10", numberOfInstallments = 3,
        installmentAmount = 2000, repaymentStartDate = "2024-02-01", loanPurpose = "P" + tag
    });

    /// <summary>Two loan returns of one employee, remarked "R"+tag and "R"+other; returns the first's id.</summary>
    private async Task<int> R3Returns(string tag, string other)
    {
        var (e, _, _) = await R3Emp(tag);
        var loan = await R3Loan(e, tag);
        // Both returns pay 300 against the same 6000 loan. The first id is kept so its report can
        // be checked for the absence of the second's remark.
        int[] ids = new int[2];
        foreach (var (remark, i) in new[] { (tag, 0), (other, 1) })
        {
            ids[i] = await Create("loan-return", new
            {
                employeeId = e, returnDate = "2024-03-01", totalReturnAmount = 300, remarks = "R" + remark,
                loanReturnDetails = new[] { new { loanApplicationId = loan, totalLoanAmount = 6000, outstandingAmount = 6000, returnAmount = 300 } }
            });
        }
        return ids[0];
    }

    /// <summary>
    /// A date range query for the whole of 2024, appended to report routes that filter by dates.
    /// </summary>
    private const string R3Year = "startDate=2024-01-01&endDate=2024-12-31";

    [Fact]
    public async Task Assets_allocation_items_report_lists_the_lines_of_one_allocation()
    {
        var (tag, other) = (Tag(), Tag());
        var (e, _, _) = await R3Emp(tag);
        var (allocation, _) = await R3Allocate(e, tag);
        await R3Allocate(e, other);
        var text = await Report($"assets-allocation-items-report?Id={allocation}");
        Assert.Contains($"L1{tag}\tA{tag}\tI{tag}\tT{tag}\tE{tag}", text);
        Assert.Contains($"L2{tag}", text);
        Assert.DoesNotContain(other, text);
        // With the item's type gone, then its inventory, the lines stay with those names empty.
        var inventory = (await Get($"/api/app/assets-allocations/{allocation}")).GetProperty("assetsAllocationsItemDto")[0].GetProperty("assetsInventoryId").GetInt32();
        // The first line's inventory is read to find its type id, so the type can be deleted first
        // and the inventory after it.
        await Delete($"/api/app/assets-type/{(await Get($"/api/app/assets-inventory/{inventory}")).GetProperty("assetsTypeId").GetInt32()}");
        // With the type gone, its column is empty, which shows as two adjacent tabs.
        Assert.Contains($"L1{tag}\tA{tag}\tI{tag}\t\tE{tag}", await Report($"assets-allocation-items-report?Id={allocation}"));
        await Delete($"/api/app/assets-inventory/{inventory}");
        Assert.Contains($"L1{tag}\tA{tag}\t\t\tE{tag}", await Report($"assets-allocation-items-report?Id={allocation}"));
    }

    [Fact]
    public async Task Assets_clearance_report_lists_the_cleared_lines_of_one_clearance()
    {
        var (tag, other) = (Tag(), Tag());
        // Two clearances are made, one per employee. The conditional keeps the first id, since
        // clearance is 0 only until the first pass.
        int clearance = 0;
        foreach (var t in new[] { tag, other })
        {
            var (e, _, _) = await R3Emp(t);
            var (_, lines) = await R3Allocate(e, t);
            // Only the first line of each allocation is cleared.
            var id = await Create("assets-clearance", new
            {
                employeeId = e, details = "X" + t, transactionDate = "2024-03-01",
                assetsAllocationsItems = new[] { new { itemID = lines[0], assetsCondition = "Good" + t, isAssetClear = true, clearanceDate = "2024-03-01" } }
            });
            clearance = clearance != 0 ? clearance : id;
        }
        // The clearance id in the path picks the clearance, while EmployeeId is 0.
        var text = await Report($"{clearance}/assets-clearance-report?EmployeeId=0");
        // The row holds details, transaction date, employee name, clearance date, condition, an
        // empty field, "Cleared" for isAssetClear true, then the item name.
        Assert.Contains($"X{tag}\t03/01/2024 00:00:00\tE{tag}\t03/01/2024 00:00:00\tGood{tag}\t\tCleared\tI{tag}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Final_settlement_report_gives_the_clearances_assets_and_account_of_one_settlement()
    {
        var (tag, other) = (Tag(), Tag());
        var (e, _, d) = await R3Emp(tag);
        await R3Loan(e, tag);
        // The allocation's type is named "Non Consumables", not the tag.
        await R3Allocate(e, tag, "Non Consumables");
        var settlement = await Create("final-settlement", new { employeeId = e, settlementDate = "2024-06-15", remarks = "S" + tag });
        // A cleared department clearance tied to the settlement, with detail "K"+tag.
        await Create("department-clearance", new { finalSettlementsId = settlement, employeeId = e, departmentId = d, clearanceDate = "2024-06-30", isCleared = true, clearanceDetail = "K" + tag });
        // A second settlement of another employee must stay out of this settlement's report.
        await Create("final-settlement", new { employeeId = (await R3Emp(other)).Emp, settlementDate = "2024-06-15", remarks = "S" + other });
        var text = await Report($"{settlement}/final-settlement-report");
        // The first block: remarks, settlement date, employee, department, clearance date, detail
        // and "Cleared".
        Assert.Contains($"S{tag}\t06/15/2024 00:00:00\tE{tag}\tD{tag}\t06/30/2024 00:00:00\tK{tag}\tCleared", text);
        // An employee block with department, an empty field, branch, joining date and designation.
        Assert.Contains($"E{tag}\tD{tag}\t\tB{tag}\t01/15/2024 00:00:00\tG{tag}", text);
        // The assets block shows the item, quantity 1 and the remark of the L1 line.
        Assert.Contains($"I{tag}\t1\tL1{tag}", text);
        // Carriage returns are removed so the DataSet name "AccoutClearance" and its first row can
        // be matched across the line break; the row starts with the employee id and the 6000 loan.
        Assert.Contains($"\nAccoutClearance\n{e}\t6000\t15000.00", text.Replace("\r", ""));
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Loan_return_report_lists_the_lines_of_one_return()
    {
        var (tag, other) = (Tag(), Tag());
        // R3Returns gives the id of the first return, which goes in the path.
        var text = await Report($"{await R3Returns(tag, other)}/loan-return-report");
        // After remarks, return date and employee name come the values 300, 6000, 6000 and 300
        // posted on the return and its detail, then the loan's 2000 installment.
        Assert.Contains($"R{tag}\t03/01/2024 00:00:00\tE{tag}\t300\t6000\t6000\t300\t2000", text);
        // The loan purpose and its three installments come first, then the 300 written out in
        // words.
        Assert.Contains($"P{tag}\t3\tThree Hundred Only", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Installment_settlement_report_lists_the_lines_of_one_return()
    {
        var (tag, other) = (Tag(), Tag());
        // Only the first return's header fields and amount are checked.
        var text = await Report($"{await R3Returns(tag, other)}/installment-settlement-report");
        Assert.Contains($"R{tag}\t03/01/2024 00:00:00\tE{tag}\t300", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Chart_of_account_report_lists_accounts_with_parent_and_type()
    {
        var tag = Tag();
        // A parent account with accountNature 1 and a child of it with accountNature 2, both of
        // one new account type.
        var type = await Create("account-type", new { accountTypeName = "T" + tag });
        var parent = await Create("chart-of-account", new { accountCode = "P" + tag, accountName = "Parent" + tag, accountTypeId = type, accountNature = 1 });
        var child = await Create("chart-of-account", new { accountCode = "C" + tag, accountName = "Child" + tag, accountTypeId = type, parentAccountId = parent, accountNature = 2 });
        var text = await Report("chart-of-account-report");
        // The parent row has parent id 0 and the text "Parent Account" in place of a parent name,
        // and nature 1 shows as "Group".
        Assert.Contains($"{parent}\tParent{tag}\tP{tag}\t\t0\tParent Account\tGroup\tT{tag}", text);
        // The child row carries its parent's id and name, and nature 2 shows as "Transactional".
        Assert.Contains($"{child}\tChild{tag}\tC{tag}\t\t{parent}\tParent{tag}\tTransactional\tT{tag}", text);
    }

    [Fact]
    public async Task Employee_ledger_report_gives_the_lines_of_the_dates_with_running_balances()
    {
        var tag = Tag();
        var (e, _, _) = await R3Emp(tag);
        // Three entries: a 1000 debit in January, a 300 credit in February and a 50 debit in
        // March.
        await Create("employee-ledger", new { employeeId = e, transactionDate = "2024-01-05", debit = 1000, narration = "Loan" + tag });
        await Create("employee-ledger", new { employeeId = e, transactionDate = "2024-02-10", credit = 300, narration = "Repaid" + tag });
        await Create("employee-ledger", new { employeeId = e, transactionDate = "2024-03-15", debit = 50, narration = "Fine" + tag });
        // Only February is asked for.
        var text = await Report($"employee-ledger?employeeId={e}&startDate=2024-02-01&endDate=2024-02-29");
        // The February row shows debit 0, credit 300 and balance 700, so the running balance
        // starts from the January debit before the range: 1000 − 300 = 700. The range dates
        // follow, then the transaction date as day-month-year.
        Assert.Contains($"{e}\tE{tag}\t02/10/2024 00:00:00\t\t0\t300\t700\tRepaid{tag}\t02/01/2024 00:00:00\t02/29/2024 00:00:00\t10-02-2024", text);
        // Entries outside the range get no rows.
        Assert.DoesNotContain("Loan" + tag, text);
        Assert.DoesNotContain("Fine" + tag, text);
    }

    [Fact]
    public async Task Salary_sheet_report_lists_the_lines_of_one_sheet()
    {
        var (tag, other) = (Tag(), Tag());
        // One sheet per employee, each in its own department; the first id is kept as in the
        // clearance test.
        int sheet = 0;
        foreach (var t in new[] { tag, other })
        {
            var (e, _, d) = await R3Emp(t);
            // Each sheet has one line: present 30, payable 40000 and overtime 2 at rate 100.
            var id = await Create("salary-sheet-master", new { departmentId = d, fromDate = "2024-04-01", toDate = "2024-04-30", salarySheets = new[] { new { employeeId = e, present = 30, payable = 40000, overTime = 2, overTimeRate = 100 } } });
            sheet = sheet != 0 ? sheet : id;
        }
        var text = await Report($"salary-sheet-report?Id={sheet}");
        // The line's payable 40000.00, present 30, 0, rate 100.00 and overtime 2.00 come before
        // the department name.
        Assert.Contains($"40000.00\t30\t0\t100.00\t2.00\tD{tag}", text);
        // The employee block shows name, father name, basic salary 30000, gender and branch.
        Assert.Contains($"E{tag}\tF\t30000\tMale\tB{tag}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_salary_slip_gives_one_employee_of_one_sheet_with_allowances()
    {
        var (tag, other) = (Tag(), Tag());
        var (a, _, d) = await R3Emp(tag);
        var (b, _, _) = await R3Emp(other);
        // One allowance type is shared. Each employee gets a benefit record on bank 1 with one
        // 1500 allowance of that type.
        var allowance = await Create("allowance-type", new { name = "W" + tag, details = "d" });
        foreach (var e in new[] { a, b })
        {
            var benefit = await Create("employee-benifit", new { employeeId = e, accountNumber = "PK1", bankId = 1 });
            await Create("allowance-item", new { employeeBenifitId = benefit, allowanceTypeId = allowance, amount = 1500 });
        }
        // The sheet master is created with employee b's line; employee a's line is added
        // separately through the salary-sheet service.
        var sheet = await Create("salary-sheet-master", new { departmentId = d, fromDate = "2024-04-01", toDate = "2024-04-30", salaryMonth = 4, salaryYear = 2024, salarySheets = new[] { new { employeeId = b, present = 30, payable = 40000 } } });
        await Create("salary-sheet", new
        {
            salarySheetMasterId = sheet, employeeId = a, present = 28, absentDays = 2, absentAmount = 2000, basicAmount = 30000, overTime = 3, overTimeRate = 100,
            overTimeHours = 3, overTimeAmount = 300, addDeductionAmount = 150, grossAmount = 31650, grandTotal = 31500, payable = 31500
        });
        // The slip is asked for employee a on this master, so b, named by the other tag, must not
        // appear.
        var text = await Report($"employee-salary-slip?masterId={sheet}&employeeId={a}");
        Assert.Contains($"\n{a}\t", text);
        // bankId 1 is shown as the bank's name, followed by the account number, the employee name
        // and a's posted figures from absentAmount 2000.00 on, ending with month 4, year 2024 and
        // basic 30000.00.
        Assert.Contains($"\tB{tag}\t01/15/2024 00:00:00\tD{tag}\tG{tag}\tHabib Bank Limited\tPK1\tE{tag}\t2000.00\t3.00\t2\t3.00\t100.00\t300.00\t150.00\t31650.00\t31500.00\t4\t2024\t30000.00", text);
        // a's allowance name is followed by its 1500.00 and then 31500.00.
        Assert.Contains($"W{tag}\t1500.00\t31500.00", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_data_report_lists_the_branch_employees_who_joined_in_the_dates()
    {
        var (tag, other) = (Tag(), Tag());
        // The tagged employee is in a new branch. The other employee joins the same branch in
        // 2023, outside R3Year, and must be left out.
        var (_, branch, dept) = await R3Emp(tag);
        await R3Emp(other, "2023-01-15", branch);
        // A third employee is given no marital status, country, state or city.
        await Create("employee", new { name = "N" + tag, fatherName = "F", genderId = 1, branchId = branch, departmentId = dept, joiningDate = "2024-01-15" });
        var text = await Report($"employee-data-report?branchId={branch}&departmentId=0&designationId=0&employeeId=0&{R3Year}");
        Assert.Contains($"F\tE{tag}\t", text);
        // That employee's row ends with gender "Male" and four "Not Specified" fields, where the
        // full employee below shows marital status, country, state and city.
        Assert.EndsWith("\tMale\tNot Specified\tNot Specified\tNot Specified\tNot Specified", string.Join("\t", R1Row(text, "N" + tag)));
        // The full row: joining date, designation, department, empty fields, branch, salary 30000,
        // then gender, marital status 1, country 1, state 1 and the city.
        Assert.Contains($"\t01/15/2024 00:00:00\tG{tag}\tD{tag}\t\t\t\tB{tag}\t30000\t\t\tMale\tSingle\tPakistan\tDhaka\tC{tag}", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_assets_report_lists_the_cleared_lines_when_asked()
    {
        var tag = Tag();
        var (e, branch, _) = await R3Emp(tag);
        var (_, lines) = await R3Allocate(e, tag);
        // Only the L1 line, lines[0], is cleared.
        await Create("assets-clearance", new { employeeId = e, assetsAllocationsItems = new[] { new { itemID = lines[0], assetsCondition = "Good", isAssetClear = true, clearanceDate = "2024-03-01" } } });
        // typeId 0 lists every line of the employee.
        var all = await Report($"employee-assets-report?typeId=0&branchId={branch}&departmentId=0&designationId=0&employeeId={e}&{R3Year}");
        Assert.Contains($"E{tag}\t", all);
        // The uncleared L2 line of quantity 2 shows empty clearance fields and "Pending".
        Assert.Contains($"I{tag}\tT{tag}\t2\tL2{tag}\t\t\t\tPending\t\tPending", all);
        // With typeId 3 the report keeps only the cleared line.
        var cleared = await Report($"employee-assets-report?typeId=3&branchId={branch}&departmentId=0&designationId=0&employeeId={e}&{R3Year}");
        // The L1 line shows condition "Good", the clearance date and "Cleared".
        Assert.Contains($"I{tag}\tT{tag}\t1\tL1{tag}\tGood\t\t\tPending\t03/01/2024 00:00:00\tCleared", cleared);
        Assert.DoesNotContain($"L2{tag}", cleared);
    }

    [Fact]
    public async Task Employee_loan_report_lists_the_loans_of_the_branch_employees_who_joined_in_the_dates()
    {
        var (tag, other) = (Tag(), Tag());
        var (e, branch, _) = await R3Emp(tag);
        var loan = await R3Loan(e, tag);
        // A second loan of the same employee gets purpose "P"+tag+"U" and no returns.
        await R3Loan(e, tag + "U");
        // The other employee joins the same branch in 2023 and must be left out by the date range.
        await R3Loan((await R3Emp(other, "2023-01-15", branch)).Emp, other);
        // Two returns, of 300 and 200, go against the first loan.
        foreach (var amount in new[] { 300, 200 })
            await Create("loan-return", new { employeeId = e, returnDate = "2024-03-01", totalReturnAmount = amount, loanReturnDetails = new[] { new { loanApplicationId = loan, totalLoanAmount = 6000, outstandingAmount = 6000, returnAmount = amount } } });
        var text = await Report($"employee-loan-report?branchId={branch}&departmentId=0&designationId=0&employeeId=0&{R3Year}");
        // The loan row: employee id, loan id, purpose, installment 2000, three installments, 6000
        // and the disbursement date.
        Assert.Contains($"{e}\t{loan}\tP{tag}\t2000\t3\t6000\t01/10/2024 00:00:00", text);
        Assert.Contains($"\tF\tE{tag}\t", text);
        Assert.Contains($"\tG{tag}\tD{tag}\tB{tag}\t5500", text);
        // The last field is what remains of each loan: 6000 − 300 − 200 = 5500 for the first,
        // while the untouched second loan keeps 6000.
        Assert.Equal("5500", R1Row(text, "P" + tag)[^1]);
        Assert.Equal("6000", R1Row(text, $"P{tag}U")[^1]);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_expense_report_lists_the_expense_lines_of_the_branch_employees_in_the_dates()
    {
        var (tag, other) = (Tag(), Tag());
        // The tagged employee joined in 2023 but spends in 2024; the other employee joined in 2024
        // but spends in 2023.
        var (e, branch, _) = await R3Emp(tag, "2023-01-15");
        var (o, _, _) = await R3Emp(other, "2024-01-15", branch);
        var method = await Create("payment-method", new { name = "M" + tag });
        // Each transaction has two category lines, Fuel at 20.5 and Toll at 10.0.
        foreach (var (employeeId, t, day) in new[] { (e, tag, "2024-03-01"), (o, other, "2023-03-01") })
        {
            await Create("expense-transaction", new
            {
                employeeId, paymentMethodId = method, transactionDate = day, amount = 30.5,
                expenseCategories = new[] { new { name = "Fuel" + t, amount = 20.5, note = "f" }, new { name = "Toll" + t, amount = 10.0, note = "t" } }
            });
        }
        // Since the tagged lines appear and the other's do not, the date range applies to the
        // transaction date, not the joining date.
        var text = await Report($"employee-expense-report?branchId={branch}&departmentId=0&designationId=0&employeeId=0&{R3Year}");
        // Each category line is its own row: date, note, amount with two decimals, line name,
        // method, father name and employee name.
        Assert.Contains($"03/01/2024 00:00:00\tf\t20.50\tFuel{tag}\tM{tag}\tF\tE{tag}\t", text);
        Assert.Contains($"\tt\t10.00\tToll{tag}\tM{tag}\tF\tE{tag}\t", text);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Employee_advance_report_lists_single_and_bulk_advances_of_the_employee()
    {
        var (tag, other) = (Tag(), Tag());
        var (e, _, d) = await R3Emp(tag);
        var (o, _, _) = await R3Emp(other);
        // A single advance of 300 for the employee, and one of 100 for the other employee in the
        // same department.
        await Create("advance-payment", new { employeeId = e, departmentId = d, transactionDate = "2024-04-01", amount = 300, details = "Single" + tag });
        await Create("advance-payment", new { employeeId = o, departmentId = d, transactionDate = "2024-04-01", amount = 100, details = "Single" + other });
        // The bulk batch holds the same line twice, giving the employee two advances of 200.
        var line = new { employeeId = e, earnings = 1000, attendance = 20, amount = 200 };
        await Create("advance-bulk", new { departmentId = d, transactionDate = "2024-05-01", totalAmount = 400, details = "Bulk" + tag, bulkDetails = new[] { line, line } });
        var text = await Report($"employee-advance-report?branchId=0&departmentId=0&designationId=0&employeeId={e}&{R3Year}");
        Assert.Contains($"F\tE{tag}\t", text);
        Assert.Contains($"\tG{tag}\tD{tag}\tB{tag}\t", text);
        Assert.Contains($"\t300\t04/01/2024 00:00:00\tSingle{tag}", text);
        // Splitting on the bulk line's text gives three pieces, so it occurs exactly twice, once
        // per bulk line.
        Assert.Equal(3, text.Split($"\t200\t05/01/2024 00:00:00\tBulk{tag}").Length);
        Assert.DoesNotContain(other, text);
    }

    [Fact]
    public async Task Reports_asked_in_Excel_are_labelled_as_Excel()
    {
        var (e, _, _) = await R3Emp(Tag());
        var settlement = await Create("final-settlement", new { employeeId = e, settlementDate = "2024-06-15" });
        // Every route ends in "?" or "&", so "Type=Excel" is appended as one more query parameter.
        // Routes needing an id get 0, except the final settlement, which gets a real one.
        foreach (var route in new[]
        {
            "qualification-skills-report?", "leave-type-report?", "shift-report?", "fine-amount-report?EmployeeId=0&DepartmentId=0&", "fuel-rate-report?",
            "0/assets-allocation-report?EmployeeId=0&", "expense-transaction-report?Id=0&", "attendance-report?EmployeeId=0&AttendanceStatusId=0&AttendanceTypeId=0&",
            "advance-bulk-report?Id=0&", "assets-allocation-items-report?Id=0&", "0/assets-clearance-report?EmployeeId=0&", $"{settlement}/final-settlement-report?",
            "0/loan-return-report?", "chart-of-account-report?", "salary-sheet-report?Id=0&", $"employee-salary-slip?masterId=0&employeeId={e}&", "job-position-report?DepartmentId=0&"
        })
        {
            var response = await Client.GetAsync($"/api/app/reports/{route}Type=Excel");
            // The message names the route and the content type it got.
            Assert.True(response.Content.Headers.ContentType?.MediaType == "application/vnd.ms-excel", $"{route} {response.Content.Headers.ContentType}");
        }
        // Asked in Excel, the department report is named "Departments.xls".
        Assert.Equal("Departments.xls", (await Client.GetAsync("/api/app/reports/deparment-report?Type=Excel")).Content.Headers.ContentDisposition?.FileName);
        // Type ExcelOpenXml gives the Open XML spreadsheet type and an .xlsx file name.
        var openXml = (await Client.GetAsync("/api/app/reports/chart-of-account-report?Type=ExcelOpenXml")).Content.Headers;
        Assert.Equal(("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "ChartOfAccounts.xlsx"), (openXml.ContentType?.MediaType, openXml.ContentDisposition?.FileName));
    }

    [Fact]
    public async Task Daily_visitors_report_lists_the_visits_that_arrived_in_the_dates()
    {
        var (tag, other) = (Tag(), Tag());
        var (e, _, _) = await R3Emp(tag);
        var type = await Create("visitor-type", new { name = "T" + tag });
        // Two visits to the same employee, on April 1 and May 1, each from 09:00 to 10:00.
        foreach (var (name, day) in new[] { (tag, "2024-04-01"), (other, "2024-05-01") })
        {
            await Create("visitor-transaction", new { name = "V" + name, cnic = "123", contact = "0300", purpose = "Meet", visitorTypeId = type, visitToEmployeeId = e, arrivalTime = day + "T09:00:00", departureTime = day + "T10:00:00" });
        }
        // The range covers April 1 and 2 only.
        var text = await Report("daily-visitors-report?startDate=2024-04-01&endDate=2024-04-02");
        // The row holds department, employee, visitor, cnic, contact and purpose, then the
        // departure before the arrival time, the type and the arrival date as day-month-year.
        Assert.Contains($"D{tag}\tE{tag}\tV{tag}\t123\t0300\tMeet\t04/01/2024 10:00:00\t04/01/2024 09:00:00\tT{tag}\t01-04-2024", text);
        Assert.DoesNotContain(other, text);
    }
}
