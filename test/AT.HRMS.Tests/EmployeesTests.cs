/*
 * Exercises the employee HTTP API end to end through the shared host: employees, their
 * sub-records, benefits, final settlements, clearances and the ledger. The static organisation
 * cache is made by the first test that needs it and reused by all later ones, so every employee
 * hangs off one branch and one department. NewEmployee and Emp build on Org, and Crud drives one
 * create, read, list, update and delete cycle per sub-service. Lists unfiltered by employee also
 * hold rows from other tests, so their assertions check only the newest item or a lower bound on
 * the count.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class EmployeesTests : HRMSTestBase
{
    /// <summary>
    /// Static, so it lives for the process rather than one test instance; it holds the ids of the
    /// branch and department every employee here is created under.
    /// </summary>
    private static (int Branch, int Dept)? org;

    public EmployeesTests(HRMSHostFixture host) : base(host)
    {
    }

    /// <summary>
    /// GetProperty throws when the property is absent, so a missing field fails the test instead of
    /// reading as null.
    /// </summary>
    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();
    private static string? Str(JsonElement e, string name) => e.GetProperty(name).GetString();
    private static decimal Dec(JsonElement e, string name) => e.GetProperty(name).GetDecimal();

    /// <summary>One branch and one department, made once over HTTP.</summary>
    private async Task<(int Branch, int Dept)> Org()
    {
        // The right side runs only while the cache is null, so the two POSTs happen on the first
        // call alone, branch first and then department.
        org ??= (Id(await Post("/api/app/branch", new { name = "Staff branch" })),
                 Id(await Post("/api/app/department", new { name = "Staff dept", isActive = true })));
        return org.Value;
    }

    /// <summary>
    /// Returns the whole created body, not just the id, because the first test reads the generated
    /// code from it; the father name, gender, marital status and joining date are fixed.
    /// </summary>
    private async Task<JsonElement> NewEmployee(string name, decimal salary = 30000)
    {
        var (branch, dept) = await Org();
        return await Post("/api/app/employee", new
        {
            name, fatherName = "F", genderId = 1, maritalStatusId = 1, branchId = branch, departmentId = dept,
            basicSalary = salary, joiningDate = "2024-01-15"
        });
    }

    /// <summary>
    /// Shortcut for tests that need only the new employee's id, optionally with a chosen basic
    /// salary.
    /// </summary>
    private async Task<int> Emp(string name = "Worker", decimal salary = 30000) => Id(await NewEmployee(name, salary));

    /// <summary>
    /// The CRUD every listed employee sub-service shares: create two for one employee, read the
    /// second with its joined name, list that employee's one-item page newest first, update the
    /// first, delete the second.
    /// </summary>
    private async Task Crud(string service, object first, object second, object update,
        string joinedName, string joinedValue, string? updatedName, string? updatedValue)
    {
        var url = $"/api/app/{service}";
        var a = Id(await Post(url, first));
        var b = Id(await Post(url, second));
        // The second record is read because the fourth and fifth arguments describe a joined name
        // that only it carries, for example a status id of 2 reading back as "Probation".
        Assert.Equal(joinedValue, Str(await Get($"{url}/{b}"), joinedName));
        // The employee id is read back from the service rather than passed in, which also checks
        // that it round-trips.
        var employeeId = (await Get($"{url}/{a}")).GetProperty("employeeId").GetInt32();
        // A page of one, sorted by descending id: the total still counts both records while the
        // single item must be the newer one.
        var page = await Get($"{url}?EmployeeId={employeeId}&Sorting=id desc&MaxResultCount=1");
        Assert.Equal(2, page.GetProperty("totalCount").GetInt64());
        Assert.Equal(b, Id(page.GetProperty("items").EnumerateArray().Single()));
        var updated = await Put($"{url}/{a}", update);
        // A null field name skips the update check; the languages test uses this and checks the
        // updated row itself afterwards.
        if (updatedName != null)
        {
            Assert.Equal(updatedValue, Str(updated, updatedName));
        }
        await Delete($"{url}/{b}");
        // After deleting the second record only the updated first one remains for the employee.
        Assert.Equal(1, (await Get($"{url}?EmployeeId={employeeId}")).GetProperty("totalCount").GetInt64());
    }

    [Fact]
    public async Task Employees_are_created_with_a_code_read_with_joined_names_listed_updated_and_deleted()
    {
        var designation = Id(await Post("/api/app/designation", new { name = "Clerk" }));
        var first = await NewEmployee("Ali");
        var second = await NewEmployee("Babar");
        // Codes are split on dashes; every segment but the last must match and the last must rise
        // by one, so a code ending in 41 is followed by one ending in 42.
        var code = Str(first, "code")!.Split('-');
        var next = Str(second, "code")!.Split('-');
        Assert.Equal(code[..^1], next[..^1]);
        Assert.Equal(int.Parse(code[^1]) + 1, int.Parse(next[^1]));

        var read = await Get($"/api/app/employee/{Id(first)}");
        Assert.Equal("Staff dept", Str(read, "departmentName"));
        Assert.Equal("Staff branch", Str(read, "branchName"));
        // Gender id 1, as NewEmployee sends it, is expected to read back with the name "Male".
        Assert.Equal("Male", Str(read, "genderName"));
        // The joining date comes back as a date-only string, with no time part.
        Assert.Equal("2024-01-15", Str(read, "joiningDate"));

        var page = await Get("/api/app/employee?Sorting=id desc&MaxResultCount=1");
        // Other tests add employees to the same database, so only a lower bound on the total
        // holds.
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(Id(second), Id(page.GetProperty("items")[0]));

        var (branch, dept) = await Org();
        // The update resends the whole record and adds the designation made at the start, which
        // the later read must show by name.
        var updated = await Put($"/api/app/employee/{Id(first)}", new
        {
            name = "Ali Khan", fatherName = "F", genderId = 1, maritalStatusId = 1, branchId = branch,
            departmentId = dept, designationId = designation, basicSalary = 35000
        });
        Assert.Equal(35000, Dec(updated, "basicSalary"));
        Assert.Equal("Clerk", Str(await Get($"/api/app/employee/{Id(first)}"), "designationName"));

        await Delete($"/api/app/employee/{Id(second)}");
        // A deleted employee answers 404 rather than an empty body.
        await Call(HttpMethod.Get, $"/api/app/employee/{Id(second)}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task An_employee_needs_a_known_branch_and_department_and_sorting_is_checked()
    {
        var (branch, dept) = await Org();
        // Omitting the branch is refused with 403 and a message that contains the required-fields
        // text.
        var noBranch = await Call(HttpMethod.Post, "/api/app/employee", new { name = "N", fatherName = "F", departmentId = dept }, HttpStatusCode.Forbidden);
        Assert.Contains("Branch and Department are required", Str(noBranch.GetProperty("error"), "message"));
        // A department id that does not exist is refused with an exact message, even with a valid
        // branch.
        var unknown = await Call(HttpMethod.Post, "/api/app/employee", new { name = "N", fatherName = "F", branchId = branch, departmentId = 999999 }, HttpStatusCode.Forbidden);
        Assert.Equal("Invalid Branch or Department.", Str(unknown.GetProperty("error"), "message"));
        // Sorting by a joined name rather than a column is refused, as is a sort direction that is
        // neither ascending nor descending.
        await Call(HttpMethod.Get, "/api/app/employee?Sorting=departmentName", expected: HttpStatusCode.Forbidden);
        await Call(HttpMethod.Get, "/api/app/employee?Sorting=name sideways", expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task Current_infos_are_created_read_with_joined_names_listed_updated_and_deleted()
    {
        // A second employee is made so the first record can name it as supervisor.
        var boss = await Emp("Boss");
        var e = await Emp();
        // The first record carries two off days and the update replaces them with one.
        await Crud("employee-current-info",
            new { employeeId = e, name = "Now", statusId = 1, supervisorId = boss, offDayId = new[] { 1, 3 } },
            new { employeeId = e, name = "Later", statusId = 2 },
            new { employeeId = e, name = "Now 2", statusId = 3, offDayId = new[] { 5 } },
            "statusName", "Probation", "name", "Now 2");
        // After Crud deletes the second record only the updated first remains, so item 0 is it.
        var list = await Get($"/api/app/employee-current-info?EmployeeId={e}");
        var item = list.GetProperty("items")[0];
        // Off days come back as objects with an id, and the update leaves exactly day 5, not the
        // union with days 1 and 3.
        Assert.Equal(new[] { 5 }, item.GetProperty("offDayId").EnumerateArray().Select(d => d.GetProperty("id").GetInt32()));
        // Unlike most services here, an unknown id on this one answers 403, not 404.
        await Call(HttpMethod.Get, "/api/app/employee-current-info/999999", expected: HttpStatusCode.Forbidden);
        await Call(HttpMethod.Get, "/api/app/employee-current-info?Sorting=nope", expected: HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task Dependents_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        // Relation id 2 must read back under the field "dependentRelationIdName" as "Son".
        await Crud("employee-depandent",
            new { employeeId = e, name = "Sara", dependentRelationId = 1 },
            new { employeeId = e, name = "Omar", dependentRelationId = 2 },
            new { employeeId = e, name = "Sara K", dependentRelationId = 1 },
            "dependentRelationIdName", "Son", "name", "Sara K");
    }

    [Fact]
    public async Task Educations_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        // Two qualifications are made so the read of the second record can show the joined name
        // "MSc".
        var bsc = Id(await Post("/api/app/qualification-education", new { name = "BSc" }));
        var msc = Id(await Post("/api/app/qualification-education", new { name = "MSc" }));
        await Crud("employee-education",
            new { employeeId = e, educationId = bsc, startDate = "2010-09-01", endDate = "2014-06-30" },
            new { employeeId = e, educationId = msc, startDate = "2015-09-01" },
            new { employeeId = e, educationId = bsc, startDate = "2011-09-01", endDate = "2014-06-30" },
            "educationName", "MSc", "startDate", "2011-09-01");
    }

    [Fact]
    public async Task Documents_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        // The second document has no expiry; the update moves the first one's expiry forward a
        // year.
        await Crud("employee-document",
            new { employeeId = e, documentTypeId = 1, validUntill = "2030-01-01", description = "CNIC copy" },
            new { employeeId = e, documentTypeId = 2, description = "Passport" },
            new { employeeId = e, documentTypeId = 1, validUntill = "2031-01-01", description = "CNIC renewed" },
            "documentTypeName", "Passport", "validUntill", "2031-01-01");
    }

    [Fact]
    public async Task Languages_are_created_read_with_skill_names_listed_updated_and_deleted()
    {
        var e = await Emp();
        // The update changes the language and drops all skills but reading, which is why its check
        // is skipped here.
        await Crud("employee-language",
            new { employeeId = e, languageId = 1, readingSkillId = 3, writingSkillId = 2, understandingSkillId = 3, speakingSkillId = 1 },
            new { employeeId = e, languageId = 2, readingSkillId = 1, speakingSkillId = 2 },
            new { employeeId = e, languageId = 3, readingSkillId = 2 },
            "speakingSkillName", "Intermediate", null, null);
        // Sorted by language descending, the only row left is the updated one, with language 3 and
        // reading skill 2.
        var left = (await Get($"/api/app/employee-language?EmployeeId={e}&Sorting=languageId desc")).GetProperty("items")[0];
        Assert.Equal("Arabic", Str(left, "languageName"));
        Assert.Equal("Intermediate", Str(left, "readingSkillName"));
        // An id well past any created row answers 404.
        await Call(HttpMethod.Get, $"/api/app/employee-language/{Id(left) + 1000}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Skills_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        // Both records share one skill, so the joined skill name is the same for either.
        var skill = Id(await Post("/api/app/qualification-skill", new { name = "C#" }));
        await Crud("employee-skill",
            new { employeeId = e, skillId = skill, description = "Backend" },
            new { employeeId = e, skillId = skill, description = "APIs" },
            new { employeeId = e, skillId = skill, description = "Backend dev" },
            "skillName", "C#", "description", "Backend dev");
    }

    [Fact]
    public async Task Histories_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        // Only the second history has a resignation date, and that is the joined value checked on
        // read.
        await Crud("employee-history",
            new { employeeId = e, name = "H1", companyName = "Acme", workFrom = "2015-01-01", workTo = "2018-12-31", lastSalary = 20000 },
            new { employeeId = e, name = "H2", companyName = "Globex", workFrom = "2019-01-01", workTo = "2023-12-31", resignedAt = "2023-12-15" },
            new { employeeId = e, name = "H1", companyName = "Acme Ltd", workFrom = "2015-01-01", workTo = "2018-12-31" },
            "resignedAt", "2023-12-15", "companyName", "Acme Ltd");
    }

    [Fact]
    public async Task Travel_ways_and_records_are_created_read_listed_updated_and_deleted()
    {
        var air = Id(await Post("/api/app/employee-travel-way", new { name = "Air" }));
        var road = Id(await Post("/api/app/employee-travel-way", new { name = "Road" }));
        Assert.Equal("Road", Str(await Get($"/api/app/employee-travel-way/{road}"), "name"));
        // A page of one sorted by descending id shows the newer travel way.
        var ways = await Get("/api/app/employee-travel-way?Sorting=id desc&MaxResultCount=1");
        Assert.Equal(road, Id(ways.GetProperty("items")[0]));
        // Renaming Road to Rail before the records are made means the second record's joined way
        // name reads "Rail".
        Assert.Equal("Rail", Str(await Put($"/api/app/employee-travel-way/{road}", new { name = "Rail" }), "name"));

        var e = await Emp();
        await Crud("employee-travel-record",
            new { employeeId = e, name = "Trip A", travelFrom = "LHE", travelTo = "KHI", travelDate = "2024-03-01", travelWayId = air },
            new { employeeId = e, name = "Trip B", travelWayId = road },
            new { employeeId = e, name = "Trip A", travelDate = "2024-03-02", travelWayId = air },
            "travelWayName", "Rail", "travelDate", "2024-03-02");

        // The travel way is deleted while the first travel record still refers to it, and the
        // delete still succeeds.
        await Delete($"/api/app/employee-travel-way/{road}");
        await Call(HttpMethod.Get, $"/api/app/employee-travel-way/{road}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Benefits_keep_bank_details_and_allowance_items()
    {
        var e = await Emp();
        var plain = Id(await Post("/api/app/employee-benifit", new { employeeId = e, socialSecurity = 500, providentFund = 800 }));
        var banked = await Post("/api/app/employee-benifit", new { employeeId = e, accountNumber = "PK123", accountName = "W", bankId = 1 });
        // A benefit posted without account fields has a bank detail id of 0, while one with them
        // gets a nonzero id.
        Assert.Equal(0, (await Get($"/api/app/employee-benifit/{plain}")).GetProperty("bankDetailId").GetInt32());
        Assert.NotEqual(0, banked.GetProperty("bankDetailId").GetInt32());

        var type = Id(await Post("/api/app/allowance-type", new { name = "Fuel", details = "fuel" }));
        // The allowance item is attached to the banked benefit and must show with its joined type
        // name when that benefit is read.
        await Post("/api/app/allowance-item", new { employeeBenifitId = Id(banked), allowanceTypeId = type, amount = 1500 });
        var read = await Get($"/api/app/employee-benifit/{Id(banked)}");
        Assert.Equal("Fuel", Str(read.GetProperty("allowanceItemDtos")[0], "allowanceTypeName"));

        // The EmployeeId filter is given as a comma-separated list, here the two benefit ids, and
        // the answer must be exactly those two, newest first.
        var list = await Get($"/api/app/employee-benifit?EmployeeId={plain},{Id(banked)}&Sorting=id desc");
        Assert.Equal(new[] { Id(banked), plain }, list.GetProperty("items").EnumerateArray().Select(Id));
        var page = await Get($"/api/app/employee-benifit?EmployeeId={plain},{Id(banked)}&Sorting=id desc&MaxResultCount=1");
        // With a page of one the total still counts both matches, and the single item is the newer
        // benefit.
        Assert.Equal(2, page.GetProperty("totalCount").GetInt32());
        Assert.Equal(Id(banked), Id(page.GetProperty("items").EnumerateArray().Single()));
        // Unfiltered and sorted newest first, the banked benefit is the latest across the whole
        // table.
        Assert.Equal(Id(banked), Id((await Get("/api/app/employee-benifit?Sorting=id desc")).GetProperty("items")[0]));

        // An update replaces the bank detail and drops the allowance items.
        var updated = await Put($"/api/app/employee-benifit/{Id(banked)}", new { employeeId = e, accountNumber = "PK999" });
        // The update gets a new bank detail id rather than keeping the old one.
        Assert.NotEqual(banked.GetProperty("bankDetailId").GetInt32(), updated.GetProperty("bankDetailId").GetInt32());
        Assert.Empty((await Get($"/api/app/employee-benifit/{Id(banked)}")).GetProperty("allowanceItemDtos").EnumerateArray());

        await Delete($"/api/app/employee-benifit/{plain}");
        await Call(HttpMethod.Get, $"/api/app/employee-benifit/{plain}", expected: HttpStatusCode.NotFound);
        // A bank detail id that does not exist is refused with 403.
        await Call(HttpMethod.Post, "/api/app/employee-benifit", new { employeeId = e, bankDetailId = 999999 }, HttpStatusCode.Forbidden);
    }

    [Fact]
    public async Task Final_settlements_are_created_once_per_employee_read_listed_updated_and_deleted()
    {
        var a = await Emp("Leaver A");
        var b = await Emp("Leaver B");
        var first = await Post("/api/app/final-settlement", new { employeeId = a, settlementDate = "2024-06-15", totalAmount = 45000, remarks = "leaving" });
        // The second settlement belongs to a different employee, so it is not a duplicate.
        var second = Id(await Post("/api/app/final-settlement", new { employeeId = b, settlementDate = "2024-06-20", totalAmount = 1000 }));
        // Settlement invoice numbers carry the prefix "FSI-".
        Assert.StartsWith("FSI-", Str(first, "invoiceNo"));
        // A second settlement for an employee who already has one is refused with 403 and this
        // exact message.
        var duplicate = await Call(HttpMethod.Post, "/api/app/final-settlement", new { employeeId = a, settlementDate = "2024-06-16" }, HttpStatusCode.Forbidden);
        Assert.Equal("A Final Settlement already exists for this Employee.", Str(duplicate.GetProperty("error"), "message"));

        Assert.Equal("Leaver A", Str(await Get($"/api/app/final-settlement/{Id(first)}"), "employeeName"));
        var page = await Get("/api/app/final-settlement?Sorting=id desc&MaxResultCount=1");
        // Other tests also create settlements, so only a lower bound on the total holds.
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        var updated = await Put($"/api/app/final-settlement/{second}", new { employeeId = b, settlementDate = "2024-06-21", totalAmount = 2000 });
        Assert.Equal(2000, Dec(updated, "totalAmount"));
        await Delete($"/api/app/final-settlement/{second}");
        await Call(HttpMethod.Get, $"/api/app/final-settlement/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task The_next_invoice_number_is_the_one_the_next_settlement_gets()
    {
        // The next invoice number comes back as plain text rather than JSON, hence the raw string
        // read.
        var next = await Client.GetStringAsync("/api/app/final-settlement/next-invoice-number");
        var created = await Post("/api/app/final-settlement", new { employeeId = await Emp(), settlementDate = "2024-07-01" });
        Assert.Equal(next, Str(created, "invoiceNo"));
        var after = await Client.GetStringAsync("/api/app/final-settlement/next-invoice-number");
        // Skipping the four characters of "FSI-" leaves the number, so if the first read ended in
        // 07 the one after creating must parse as 8.
        Assert.Equal(int.Parse(next[4..]) + 1, int.Parse(after[4..]));
    }

    [Fact]
    public async Task Department_clearances_are_created_read_listed_updated_and_deleted_and_show_on_their_settlement()
    {
        var e = await Emp();
        var (_, dept) = await Org();
        // A fresh employee gets its own settlement, since only one is allowed per employee.
        var settlement = Id(await Post("/api/app/final-settlement", new { employeeId = e, settlementDate = "2024-06-30" }));
        var url = "/api/app/department-clearance";
        var a = Id(await Post(url, new { finalSettlementsId = settlement, employeeId = e, departmentId = dept, clearanceDate = "2024-06-30", isCleared = true, remarks = "ok" }));
        var b = Id(await Post(url, new { finalSettlementsId = settlement, employeeId = e, departmentId = dept, clearanceDate = "2024-06-30" }));
        Assert.Equal("ok", Str(await Get($"{url}/{a}"), "remarks"));
        // The list is not filtered, so only the newest item, the second clearance, is checked.
        var page = await Get($"{url}?Sorting=id desc&MaxResultCount=1");
        Assert.Equal(b, Id(page.GetProperty("items")[0]));
        var updated = await Put($"{url}/{b}", new { finalSettlementsId = settlement, employeeId = e, departmentId = dept, isCleared = true, remarks = "done" });
        Assert.True(updated.GetProperty("isCleared").GetBoolean());

        // Reading the settlement must include both clearances, each with the shared department's
        // joined name.
        var clearances = (await Get($"/api/app/final-settlement/{settlement}")).GetProperty("departmentClearances");
        Assert.Equal(2, clearances.GetArrayLength());
        Assert.All(clearances.EnumerateArray(), c => Assert.Equal("Staff dept", Str(c, "departmentName")));

        await Delete($"{url}/{b}");
        await Call(HttpMethod.Get, $"{url}/{b}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task The_account_settlement_gives_the_unpaid_loan_and_the_salary_up_to_the_day()
    {
        var e = await Emp(salary: 30000);
        // A loan of 6000 in three installments of 2000; no salary has been saved, so nothing of it
        // is repaid.
        await Post("/api/app/loan-applicaation", new
        {
            employeeId = e, loanAmount = 6000, disbursementDate = "2024-01-10", numberOfInstallments = 3,
            installmentAmount = 2000, repaymentStartDate = "2024-02-01", loanPurpose = "Bike"
        });
        var account = await Get($"/api/app/final-settlement/employee-account-settlement?employeeId={e}&date=2024-06-15");
        Assert.Equal(e, account.GetProperty("employeeId").GetInt32());
        Assert.Equal(6000, Dec(account, "outstandingLoan"));
        // Half the 30000 salary: the date is the 15th of a 30-day month, so 30000 / 30 × 15 =
        // 15000.
        Assert.Equal(15000, Dec(account, "monthSalary"));

        // An unknown nonzero employee id still answers 200 with a month salary of 0.
        var unknown = await Get("/api/app/final-settlement/employee-account-settlement?employeeId=999999&date=2024-06-15");
        Assert.Equal(0, Dec(unknown, "monthSalary"));
        // An employee id of zero answers with a server error instead.
        await Call(HttpMethod.Get, "/api/app/final-settlement/employee-account-settlement?employeeId=0&date=2024-06-15", expected: HttpStatusCode.InternalServerError);
    }

    [Fact]
    public async Task Ledger_lines_are_created_read_listed_updated_and_deleted()
    {
        var e = await Emp();
        var url = "/api/app/employee-ledger";
        var a = Id(await Post(url, new { employeeId = e, transactionDate = "2024-05-01", transactionType = "Bonus", debit = 500, narration = "Bonus" }));
        var b = Id(await Post(url, new { employeeId = e, transactionDate = "2024-05-02", transactionType = "Payment", credit = 200, narration = "Paid" }));
        Assert.Equal("Paid", Str(await Get($"{url}/{b}"), "narration"));
        var page = await Get($"{url}?Sorting=id desc&MaxResultCount=1");
        Assert.Equal(b, Id(page.GetProperty("items")[0]));
        // The update resends the line with a larger debit, and the PUT answer already carries the
        // new amount.
        Assert.Equal(700, Dec(await Put($"{url}/{a}", new { employeeId = e, transactionDate = "2024-05-01", debit = 700, narration = "Bonus" }), "debit"));
        await Delete($"{url}/{b}");
        await Call(HttpMethod.Get, $"{url}/{b}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task The_ledger_gives_running_balances_with_and_without_dates()
    {
        var e = await Emp();
        // Three lines on ascending dates: a debit of 1000, a credit of 300 and a debit of 50.
        await Post("/api/app/employee-ledger", new { employeeId = e, transactionDate = "2024-01-05", debit = 1000, narration = "Loan" });
        await Post("/api/app/employee-ledger", new { employeeId = e, transactionDate = "2024-02-10", credit = 300, narration = "Repaid" });
        await Post("/api/app/employee-ledger", new { employeeId = e, transactionDate = "2024-03-15", debit = 50, narration = "Fine" });

        // With no date range the ledger lists every line of the employee in date order.
        var all = (await Get($"/api/app/employee-ledger/employee-ledger?EmployeeId={e}")).GetProperty("items");
        Assert.Equal(new[] { "Loan", "Repaid", "Fine" }, all.EnumerateArray().Select(x => Str(x, "narration")));
        // The balance runs as debits minus credits: 1000, then 1000 − 300 = 700, then 700 + 50 =
        // 750.
        Assert.Equal(new[] { 1000m, 700m, 750m }, all.EnumerateArray().Select(x => Dec(x, "balance")));

        // The range holds only the credit line, yet its balance is 700, so lines before the start
        // date still count toward the running balance.
        var february = await Get($"/api/app/employee-ledger/employee-ledger?EmployeeId={e}&StartDate=2024-02-01&EndDate=2024-02-10");
        Assert.Equal(1, february.GetProperty("totalCount").GetInt32());
        var line = february.GetProperty("items")[0];
        Assert.Equal(300, Dec(line, "credit"));
        Assert.Equal(700, Dec(line, "balance"));
        Assert.Equal(new DateTime(2024, 2, 10), line.GetProperty("transactionDate").GetDateTime());
    }

    [Fact]
    public async Task Saving_a_salary_posts_the_installment_and_the_net_salary_and_marks_the_installment_paid()
    {
        var e = await Emp(salary: 30000);
        // A benefit with no bank details, only so the fuel allowance can be attached to it.
        var benefit = Id(await Post("/api/app/employee-benifit", new { employeeId = e }));
        var type = Id(await Post("/api/app/allowance-type", new { name = "Fuel", details = "fuel" }));
        await Post("/api/app/allowance-item", new { employeeBenifitId = benefit, allowanceTypeId = type, amount = 1500 });
        await Post("/api/app/loan-applicaation", new
        {
            employeeId = e, loanAmount = 6000, disbursementDate = "2024-01-10", numberOfInstallments = 3,
            installmentAmount = 2000, repaymentStartDate = "2024-02-01", loanPurpose = "Bike"
        });

        // Saves the salary for the month in which the first installment falls; the default
        // expected status is 200.
        await Call(HttpMethod.Post, $"/api/app/employee-ledger/save-salary-to-ledger?employeeId={e}&startDate=2024-02-01&endDate=2024-02-29");

        // The saved lines are filtered by the current local date, so they are expected to be dated
        // on the day of the save.
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        // The range has no end, so every line from today is listed, in the order the save wrote
        // them.
        var lines = (await Get($"/api/app/employee-ledger/employee-ledger?EmployeeId={e}&StartDate={today}")).GetProperty("items").EnumerateArray().ToList();
        Assert.Equal(new[] { "Loan installment February 2024", "Net Salary for February 2024" }, lines.Take(2).Select(x => Str(x, "narration")));
        Assert.Equal(2000, Dec(lines[0], "credit"));
        Assert.Equal(29500, Dec(lines[1], "debit"));   // 30000 + 1500 fuel - 2000 installment
        // The third line pays out the net salary as a credit of the same amount, so it cancels the
        // debit before it.
        Assert.Equal(29500, Dec(lines[2], "credit"));
        Assert.Equal(4000, Dec(lines[2], "balance"));  // the 6000 loan less the 2000 installment

        // The settlement view sees the installment as paid: one of the three is gone, leaving
        // 4000.
        var account = await Get($"/api/app/final-settlement/employee-account-settlement?employeeId={e}&date=2024-03-31");
        Assert.Equal(4000, Dec(account, "outstandingLoan"));
        // Saved again, the month deducts no installment that is paid already.
        await Call(HttpMethod.Post, $"/api/app/employee-ledger/save-salary-to-ledger?employeeId={e}&startDate=2024-02-01&endDate=2024-02-29");
        // Indexes 0 to 2 are the first save's lines, so index 3 is the second save's installment
        // line.
        var again = (await Get($"/api/app/employee-ledger/employee-ledger?EmployeeId={e}&StartDate={today}")).GetProperty("items").EnumerateArray().ToList();
        Assert.Equal(("Loan installment February 2024", 0m), (Str(again[3], "narration"), Dec(again[3], "credit")));
        // Saving the salary of an unknown employee answers 404.
        await Call(HttpMethod.Post, "/api/app/employee-ledger/save-salary-to-ledger?employeeId=999999&startDate=2024-02-01&endDate=2024-02-29", expected: HttpStatusCode.NotFound);
    }
}
