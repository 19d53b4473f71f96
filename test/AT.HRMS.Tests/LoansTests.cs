/*
 * Exercises the loan, guarantor, approval, return, settlement and advance endpoints of the HRMS
 * host over HTTP, posting anonymous objects as JSON and reading the answers as JsonElement. Staff
 * creates one branch, one department and two employees on first use and caches their ids in a
 * static field, so every test in the class shares the same borrower and guarantor and their loans
 * pile up from test to test. Loan posts an application of fixed shape that most tests build on,
 * and LedgerLine writes ledger rows whose survival is checked after deletes. Because rows
 * accumulate, list checks use ">= 2" totals or sort by id descending rather than exact counts.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

public class LoansTests : HRMSTestBase
{
    /// <summary>
    /// Static because xUnit builds a new instance of the class for each test, so an instance field
    /// would not survive between tests. Null until the first Staff call fills it.
    /// </summary>
    private static (int Dept, int A, int B)? staff;

    public LoansTests(HRMSHostFixture host) : base(host)
    {
    }

    /// <summary>One department and two employees (borrower A, guarantor B), made once over HTTP.</summary>
    private async Task<(int Dept, int A, int B)> Staff()
    {
        // Only the first call posts anything; later calls from any test of the class return the
        // cached ids unchanged.
        if (staff == null)
        {
            var branch = Id(await Post("/api/app/branch", new { branchCode = "LN0001", name = "Loans branch" }));
            var dept = Id(await Post("/api/app/department", new { name = "Loans dept", isActive = true }));
            // A local function, so both employees are tied to the branch and department made just
            // above.
            async Task<int> Emp(string name) => Id(await Post("/api/app/employee", new
            {
                name, fatherName = "F", countryId = 1, genderId = 1, maritalStatusId = 1, cityId = 1,
                nationalityId = 1, departmentId = dept, branchId = branch, basicSalary = 1000
            }));
            // The borrower is created before the guarantor, so A is the borrower and B the
            // guarantor; other tests assert these names when reading records back.
            staff = (dept, await Emp("Lena Borrower"), await Emp("Gary Guarantor"));
        }
        return staff.Value;
    }

    /// <summary>
    /// GetProperty throws when the answer has no id member, so a create that fails makes the test
    /// fail at this point.
    /// </summary>
    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();
    /// <summary>
    /// Returns the raw body as a string, used for the next-number endpoints that answer plain text
    /// rather than JSON.
    /// </summary>
    private Task<string> Text(string url) => Client.GetStringAsync(url);

    /// <summary>
    /// installmentAmount is always amount / 3, whatever installments says: 900 gives 300 and 600
    /// gives 200, the values the outstanding and installment tests expect. Dates are fixed and the
    /// purpose is always Car, which the return test reads back through a detail line.
    /// </summary>
    private async Task<JsonElement> Loan(int employeeId, decimal amount, int installments = 3) =>
        await Post("/api/app/loan-applicaation", new
        {
            employeeId, loanAmount = amount, disbursementDate = "2026-01-05", numberOfInstallments = installments,
            installmentAmount = amount / 3, repaymentStartDate = "2026-01-31", loanPurpose = "Car"
        });

    /// <summary>A ledger line of the employee as another record of that number with one more digit writes it.</summary>
    private async Task<int> LedgerLine(int employeeId, string transactionType, string narration) =>
        Id(await Post("/api/app/employee-ledger", new { employeeId, transactionDate = "2026-02-01", transactionType, narration }));

    /// <summary>
    /// Runs once for each service; all three take the same name-only payload, so one body covers
    /// them.
    /// </summary>
    [Theory]
    [InlineData("loan-type")]
    [InlineData("loan-status")]
    [InlineData("loan-approved")]
    public async Task Named_lookups_are_created_read_listed_updated_and_deleted(string service)
    {
        var url = $"/api/app/{service}";
        // Two rows are made so that the sorted, one-item page below can tell the newer one apart.
        var first = Id(await Post(url, new { name = "Personal" }));
        var second = Id(await Post(url, new { name = "Vehicle" }));
        Assert.Equal("Vehicle", (await Get($"{url}/{second}")).GetProperty("name").GetString());
        // Sorting by Id descending with one result gives the newest row; totalCount counts every
        // row in the table, including rows from earlier runs, hence the ">=" check.
        var page = await Get($"{url}?Sorting=Id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items")[0]));
        // Put answers with the updated row, so the new name is read straight from its response.
        Assert.Equal("Personal 2", (await Put($"{url}/{first}", new { name = "Personal 2" })).GetProperty("name").GetString());
        await Delete($"{url}/{second}");
        // After the delete, a read of the same id must answer 404; Call is given NotFound as the
        // expected status.
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Loan_guarantors_are_created_read_listed_updated_and_deleted()
    {
        var (_, a, b) = await Staff();
        var loan = Id(await Loan(a, 300));
        // The guarantor here is employee B; the second guarantor below is the borrower A themself,
        // which the API accepts.
        var first = Id(await Post("/api/app/loan-guarantor", new { loanApplicationId = loan, guarantorEmployeeId = b }));
        var second = Id(await Post("/api/app/loan-guarantor", new { loanApplicationId = loan, guarantorEmployeeId = a }));
        Assert.Equal("Gary Guarantor", (await Get($"/api/app/loan-guarantor/{first}")).GetProperty("guarantorEmployeeName").GetString());
        var page = await Get("/api/app/loan-guarantor?Sorting=id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        // Single also checks that MaxResultCount=1 limits the page to exactly one item.
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        // Moves the second guarantor from A to B; the answer carries the new guarantor id.
        var updated = await Put($"/api/app/loan-guarantor/{second}", new { loanApplicationId = loan, guarantorEmployeeId = b });
        Assert.Equal(b, updated.GetProperty("guarantorEmployeeId").GetInt32());
        await Delete($"/api/app/loan-guarantor/{second}");
        await Call(HttpMethod.Get, $"/api/app/loan-guarantor/{second}", expected: HttpStatusCode.NotFound);
        // The loan shows its remaining guarantor with the employee's name.
        var withGuarantors = await Get($"/api/app/loan-applicaation/{loan}");
        // Single holds only because the second guarantor was deleted above, leaving exactly one on
        // the loan, with its name taken from employee B.
        Assert.Equal("Gary Guarantor", withGuarantors.GetProperty("loanGuarantorDtos").EnumerateArray().Single().GetProperty("guarantorEmployeeName").GetString());
    }

    [Fact]
    public async Task Loan_applications_are_created_read_listed_updated_and_deleted()
    {
        var (_, a, _) = await Staff();
        // Read before the create and compared with the number the create assigns, so no other loan
        // may be created between the two calls.
        var next = await Text("/api/app/loan-applicaation/next-invoice-number");
        var first = await Loan(a, 1200);
        Assert.Equal(next, first.GetProperty("invoiceNumber").GetString());
        // Zero installments is accepted; Loan still sends an installment amount of 600 / 3 = 200.
        var secondLoan = await Loan(a, 600, installments: 0);
        var second = Id(secondLoan);
        Assert.Equal(600, (await Get($"/api/app/loan-applicaation/{second}")).GetProperty("loanAmount").GetDecimal());

        // No sorting is given, yet the first item must be the loan just made, so the default order
        // puts the newest loan first.
        var newest = (await Get("/api/app/loan-applicaation?MaxResultCount=1")).GetProperty("items")[0];
        Assert.Equal(second, Id(newest));
        Assert.Equal("Lena Borrower", newest.GetProperty("employeeName").GetString());
        // Sorting=Amount over up to 1000 items must come back in ascending loanAmount order, which
        // the OrderBy comparison below checks.
        var byAmount = (await Get("/api/app/loan-applicaation?Sorting=Amount&MaxResultCount=1000")).GetProperty("items")
            .EnumerateArray().Select(x => x.GetProperty("loanAmount").GetDecimal()).ToList();
        Assert.Equal(byAmount.OrderBy(x => x), byAmount);

        // The update omits installments and repayment start; its answer must still carry the
        // invoice number given at creation.
        var updated = await Put($"/api/app/loan-applicaation/{second}", new { employeeId = a, loanAmount = 700, disbursementDate = "2026-02-01", loanPurpose = "Books" });
        Assert.Equal(700, updated.GetProperty("loanAmount").GetDecimal());
        Assert.Equal(secondLoan.GetProperty("invoiceNumber").GetString(), updated.GetProperty("invoiceNumber").GetString());
        // The narration names the second loan's invoice number with a 5 appended, so it refers to
        // a different invoice than the loan being deleted.
        var other = await LedgerLine(a, "Loan disbursed", $"Loan disbursed: Car (Invoice: {secondLoan.GetProperty("invoiceNumber").GetString()}5)");
        await Delete($"/api/app/loan-applicaation/{second}");
        await Call(HttpMethod.Get, $"/api/app/loan-applicaation/{second}", expected: HttpStatusCode.NotFound);
        // This read must succeed, which shows that deleting the loan left this ledger line in
        // place.
        await Get($"/api/app/employee-ledger/{other}");
        // A loan not disbursed yet is saved with its ledger line.
        await Post("/api/app/loan-applicaation", new { employeeId = a, loanAmount = 100, loanPurpose = "Later" });
    }

    [Fact]
    public async Task The_last_loan_of_an_employee_is_the_newest_one()
    {
        var (_, a, b) = await Staff();
        // Two loans for B; the later one must be the one reported as the last.
        await Loan(b, 100);
        var newest = Id(await Loan(b, 200));
        Assert.Equal(newest, Id(await Get($"/api/app/loan-applicaation/last-loan-by-employee?employeeId={b}")));
        // 987654 is used throughout as an id no test creates; an employee with no loan gets 204
        // rather than 404.
        await Call(HttpMethod.Get, "/api/app/loan-applicaation/last-loan-by-employee?employeeId=987654", expected: HttpStatusCode.NoContent);
    }

    [Fact]
    public async Task Loan_approvals_are_created_read_listed_updated_and_deleted()
    {
        var (_, a, b) = await Staff();
        // Each run adds another "Approved" status, so the test works with this id rather than
        // looking the name up.
        var status = Id(await Post("/api/app/loan-status", new { name = "Approved" }));
        var loan = Id(await Loan(a, 100));
        // Two approvals on the same loan, one by each employee, so names can be checked against
        // both.
        var first = Id(await Post("/api/app/loan-approval", new { loanApplicationId = loan, loanStatusId = status, employeeId = a, details = "ok" }));
        var second = Id(await Post("/api/app/loan-approval", new { loanApplicationId = loan, loanStatusId = status, employeeId = b, details = "ok too" }));
        var read = await Get($"/api/app/loan-approval/{first}");
        Assert.Equal("Approved", read.GetProperty("loanStatusName").GetString());
        Assert.Equal("Lena Borrower", read.GetProperty("employeeName").GetString());
        var list = await Get("/api/app/loan-approval");
        // The request sends no paging, and the test expects the answer to hold every approval, so
        // items length equals totalCount.
        Assert.Equal(list.GetProperty("totalCount").GetInt64(), list.GetProperty("items").GetArrayLength());
        Assert.Contains(list.GetProperty("items").EnumerateArray(), x => Id(x) == second && x.GetProperty("employeeName").GetString() == "Gary Guarantor");
        // The Put answer carries the changed details text.
        Assert.Equal("changed", (await Put($"/api/app/loan-approval/{second}", new { loanApplicationId = loan, loanStatusId = status, employeeId = b, details = "changed" })).GetProperty("details").GetString());
        Assert.Equal(second, Id((await Get("/api/app/loan-approval?Sorting=id desc&MaxResultCount=1")).GetProperty("items").EnumerateArray().Single()));
        await Delete($"/api/app/loan-approval/{second}");
        // After the delete the approval is gone from the list as well as from the single read
        // below.
        Assert.DoesNotContain((await Get("/api/app/loan-approval")).GetProperty("items").EnumerateArray(), x => Id(x) == second);
        await Call(HttpMethod.Get, $"/api/app/loan-approval/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Updating_the_status_sets_it_on_the_loan_application()
    {
        var (_, a, _) = await Staff();
        var loan = Id(await Loan(a, 100));
        // This route takes the loan application id, not an approval id; the status is a query
        // value and the body is empty.
        await Put($"/api/app/loan-approval/{loan}/status?approvalStatus=2", new { });
        var read = await Get($"/api/app/loan-applicaation/{loan}");
        Assert.Equal(2, read.GetProperty("approvalStatus").GetInt32());
        // Besides the status, the update changes the disbursement date away from the one Loan
        // sent.
        Assert.NotEqual("2026-01-05T00:00:00", read.GetProperty("disbursementDate").GetString());
        // An unknown loan id on the same route gives 404.
        await Call(HttpMethod.Put, "/api/app/loan-approval/987654/status?approvalStatus=2", new { }, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task The_status_lookup_lists_every_loan_status()
    {
        // A fresh "Pending" row each run; Contains matches id and name together, so older rows
        // with the same name do not satisfy it.
        var status = Id(await Post("/api/app/loan-status", new { name = "Pending" }));
        var items = (await Get("/api/app/loan-approval/loan-status-lookup")).GetProperty("items");
        Assert.Contains(items.EnumerateArray(), x => Id(x) == status && x.GetProperty("name").GetString() == "Pending");
    }

    [Fact]
    public async Task Loan_returns_are_created_read_listed_updated_and_deleted()
    {
        var (_, a, _) = await Staff();
        var loan = Id(await Loan(a, 1200));
        // Read before the first return is posted and compared with the invoiceNo that return
        // receives.
        var next = await Text("/api/app/loan-return/next-invoice-number");
        // One detail line returns 300 of the 1200 loan; the totals are sent by the test, not
        // worked out here.
        var first = await Post("/api/app/loan-return", new
        {
            employeeId = a, returnDate = "2026-03-01", totalReturnAmount = 300, remarks = "March",
            loanReturnDetails = new[] { new { loanApplicationId = loan, totalLoanAmount = 1200, outstandingAmount = 1200, returnAmount = 300 } }
        });
        Assert.Equal(next, first.GetProperty("invoiceNo").GetString());
        // A return with no detail lines is accepted.
        var second = Id(await Post("/api/app/loan-return", new { employeeId = a, returnDate = "2026-04-01", totalReturnAmount = 100 }));
        var detail = (await Get($"/api/app/loan-return/{Id(first)}")).GetProperty("loanReturnDetail").EnumerateArray().Single();
        Assert.Equal(300, detail.GetProperty("returnAmount").GetDecimal());
        // The detail's loanPurpose is Car, the purpose Loan gives every application, so it comes
        // from the linked loan.
        Assert.Equal("Car", detail.GetProperty("loanPurpose").GetString());
        var page = await Get("/api/app/loan-return?Sorting=id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        // An update replaces the return's detail lines with the ones sent.
        await Put($"/api/app/loan-return/{Id(first)}", new
        {
            employeeId = a, returnDate = "2026-03-01", totalReturnAmount = 250,
            loanReturnDetails = new[] { new { loanApplicationId = loan, totalLoanAmount = 1200, outstandingAmount = 1200, returnAmount = 250 } }
        });
        var lines = (await Get($"/api/app/loan-return/{Id(first)}")).GetProperty("loanReturnDetail");
        Assert.Equal(250, lines.EnumerateArray().Single().GetProperty("returnAmount").GetDecimal());
        // Same pattern as in the application test: the narration names the second return's invoice
        // number with a 5 appended.
        var other = await LedgerLine(a, "Loan Return", $"Loan Return: Loan Amount Returned Against Invoice: {(await Get($"/api/app/loan-return/{second}")).GetProperty("invoiceNo").GetString()}5");
        await Delete($"/api/app/loan-return/{second}");
        await Call(HttpMethod.Get, $"/api/app/loan-return/{second}", expected: HttpStatusCode.NotFound);
        // Must still be readable after the second return is deleted.
        await Get($"/api/app/employee-ledger/{other}");
    }

    [Fact]
    public async Task Loans_of_an_employee_show_their_outstanding_amounts()
    {
        var (_, a, b) = await Staff();
        // B already has loans from other tests, so each lookup below is narrowed to this loan's
        // id.
        var loan = Id(await Loan(b, 900));
        var forReturn = (await Get($"/api/app/loan-return/loan-by-employee-id?employeeId={b}")).EnumerateArray().Single(x => x.GetProperty("loanApplicationId").GetInt32() == loan);
        // Nothing has been returned, so outstanding equals the full 900, and the installment is
        // 900 / 3 = 300 as Loan sent it.
        Assert.Equal(900, forReturn.GetProperty("outstandingAmount").GetDecimal());
        Assert.Equal(300, forReturn.GetProperty("installmentAmount").GetDecimal());
        var forSettlement = (await Get($"/api/app/settlement-installment/loan-by-employee-id?employeeId={b}")).EnumerateArray().Single(x => x.GetProperty("loanApplicationId").GetInt32() == loan);
        Assert.Equal(900, forSettlement.GetProperty("loanAmount").GetDecimal());
        // No settlement has been posted against this loan, so its settled amount is 0.
        Assert.Equal(0, forSettlement.GetProperty("settlementAmount").GetDecimal());
        // An unknown employee gives an empty array rather than an error, for both endpoints.
        Assert.Empty((await Get("/api/app/loan-return/loan-by-employee-id?employeeId=987654")).EnumerateArray());
        Assert.Empty((await Get("/api/app/settlement-installment/loan-by-employee-id?employeeId=987654")).EnumerateArray());
    }

    [Fact]
    public async Task Installments_fall_monthly_from_the_repayment_start()
    {
        var (_, a, b) = await Staff();
        // 600 over three installments, as Loan sends by default.
        var loan = Id(await Loan(b, 600));
        // The endpoint answers installments of every loan B holds, so the rows are filtered to
        // this loan.
        var all = (await Get($"/api/app/loan-return/loan-installment-by-employee-id?employeeId={b}")).EnumerateArray().ToList();
        var mine = all.Where(x => x.GetProperty("loanApplicationId").GetInt32() == loan).ToList();
        // The three dates step one month each from the repayment start and land on month ends,
        // February's shorter end included; they are compared as raw JSON strings.
        Assert.Equal(new[] { "2026-01-31T00:00:00", "2026-02-28T00:00:00", "2026-03-31T00:00:00" }, mine.Select(x => x.GetProperty("date").GetString()));
        // Each installment is 600 / 3 = 200, and every row carries the whole 600 as outstanding
        // because nothing has been returned.
        Assert.All(mine, x => Assert.Equal(200, x.GetProperty("amount").GetDecimal()));
        Assert.All(mine, x => Assert.Equal(600, x.GetProperty("outstandingLoanAmount").GetDecimal()));
        // The total is the sum of all the employee's loans.
        var total = (await Get($"/api/app/loan-return/loan-by-employee-id?employeeId={b}")).EnumerateArray().Sum(x => x.GetProperty("totalLoanAmount").GetDecimal());
        // The sum is taken from the return lookup just before, so loans other tests gave B are
        // counted on both sides.
        Assert.Equal(total, mine[0].GetProperty("totalLoanAmount").GetDecimal());
        Assert.Empty((await Get("/api/app/loan-return/loan-installment-by-employee-id?employeeId=987654")).EnumerateArray());
    }

    [Fact]
    public async Task Settlement_installments_are_created_read_listed_updated_and_deleted()
    {
        var (_, a, b) = await Staff();
        var loan = Id(await Loan(a, 1200));
        var next = await Text("/api/app/settlement-installment/next-invoice-number");
        // The first settlement has one detail line settling 200 against the 1200 loan.
        var first = await Post("/api/app/settlement-installment", new { employeeId = a, settlementInstallmentDetails = new[] { new { loanApplicationId = loan, settlementAmount = 200 } } });
        Assert.Equal(next, first.GetProperty("invoiceNo").GetString());
        // next[4..] drops the four-character "ISI-" prefix; for "ISI-07" it gives 7, and the loop
        // posts 8 through 101. D2 pads to at least two digits, so 8 becomes "ISI-08" and 100
        // becomes "ISI-100": the numbering must run on past two digits. If next is already above
        // 100, the loop does nothing.
        for (var n = int.Parse(next[4..]) + 1; n <= 101; n++)
        {
            Assert.Equal($"ISI-{n:D2}", (await Post("/api/app/settlement-installment", new { employeeId = b })).GetProperty("invoiceNo").GetString());
        }
        // Created after the loop, so it is the newest settlement for the sorted one-item page
        // below.
        var second = Id(await Post("/api/app/settlement-installment", new { employeeId = b }));
        var line = (await Get($"/api/app/settlement-installment/{Id(first)}")).GetProperty("settlementInstallmentDetailDtos").EnumerateArray().Single();
        Assert.Equal(200, line.GetProperty("settlementAmount").GetDecimal());
        // loanAmount was not sent in the detail; it comes from the linked 1200 loan.
        Assert.Equal(1200, line.GetProperty("loanAmount").GetDecimal());
        var page = await Get("/api/app/settlement-installment?Sorting=id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        // The update sends one line of 250, and the read below must show that single line instead
        // of the old one.
        await Put($"/api/app/settlement-installment/{Id(first)}", new { employeeId = a, settlementInstallmentDetails = new[] { new { loanApplicationId = loan, settlementAmount = 250 } } });
        var lines = (await Get($"/api/app/settlement-installment/{Id(first)}")).GetProperty("settlementInstallmentDetailDtos");
        Assert.Equal(250, lines.EnumerateArray().Single().GetProperty("settlementAmount").GetDecimal());
        await Delete($"/api/app/settlement-installment/{second}");
        await Call(HttpMethod.Get, $"/api/app/settlement-installment/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Advance_payments_are_created_read_listed_updated_and_deleted()
    {
        var (dept, a, b) = await Staff();
        var next = await Text("/api/app/advance-payment/next-invoice-number");
        // Advance payments name their number invoiceNumber, where returns and settlements use
        // invoiceNo.
        var first = await Post("/api/app/advance-payment", new { employeeId = a, departmentId = dept, transactionDate = "2026-04-01", amount = 300, details = "April" });
        Assert.Equal(next, first.GetProperty("invoiceNumber").GetString());
        var second = Id(await Post("/api/app/advance-payment", new { employeeId = b, departmentId = dept, transactionDate = "2026-04-02", amount = 200 }));
        var read = await Get($"/api/app/advance-payment/{second}");
        // The employee and department names are resolved from the ids sent.
        Assert.Equal("Gary Guarantor", read.GetProperty("employeeName").GetString());
        Assert.Equal("Loans dept", read.GetProperty("departmentName").GetString());
        var page = await Get("/api/app/advance-payment?Sorting=id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        var updated = await Put($"/api/app/advance-payment/{Id(first)}", new { employeeId = a, departmentId = dept, transactionDate = "2026-04-01", amount = 350 });
        Assert.Equal(350, updated.GetProperty("amount").GetDecimal());
        // The update keeps the invoice number that was given at creation.
        Assert.Equal(next, updated.GetProperty("invoiceNumber").GetString());
        var other = await LedgerLine(b, "Advance disbursed", $"Advance disbursed:  (Invoice: {read.GetProperty("invoiceNumber").GetString()}5)");
        await Delete($"/api/app/advance-payment/{second}");
        await Call(HttpMethod.Get, $"/api/app/advance-payment/{second}", expected: HttpStatusCode.NotFound);
        await Get($"/api/app/employee-ledger/{other}");
    }

    [Fact]
    public async Task Advance_bulks_are_created_with_details_read_listed_updated_and_deleted()
    {
        var (dept, a, b) = await Staff();
        // Two detail lines, one per employee, whose amounts add up to the totalAmount of 500 that
        // the test sends.
        var first = await Post("/api/app/advance-bulk", new
        {
            departmentId = dept, transactionDate = "2026-05-01", totalAmount = 500, details = "May",
            bulkDetails = new[] { new { employeeId = a, earnings = 1000, attendance = 20, amount = 300 }, new { employeeId = b, earnings = 900, attendance = 18, amount = 200 } }
        });
        Assert.NotEqual(0, Id(first));
        Assert.StartsWith("BADV-", first.GetProperty("invoiceNo").GetString());
        // A bulk with no detail lines is accepted.
        var second = Id(await Post("/api/app/advance-bulk", new { departmentId = dept, transactionDate = "2026-05-02", totalAmount = 0 }));
        var lines = (await Get($"/api/app/advance-bulk/{Id(first)}")).GetProperty("bulkDetails").EnumerateArray().ToList();
        // Sorting the amounts in descending order makes the check independent of the order in
        // which the lines come back.
        Assert.Equal(new[] { 300m, 200m }, lines.Select(x => x.GetProperty("amount").GetDecimal()).OrderDescending());
        var page = await Get("/api/app/advance-bulk?Sorting=id desc&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(second, Id(page.GetProperty("items").EnumerateArray().Single()));
        // The list item, found among up to 1000, carries the department name as well as the single
        // read.
        var mine = (await Get("/api/app/advance-bulk?MaxResultCount=1000")).GetProperty("items").EnumerateArray().Single(x => Id(x) == Id(first));
        Assert.Equal("Loans dept", mine.GetProperty("departmentName").GetString());
        // The update sends one line for A only, and the read below must show just that line with
        // 400.
        await Put($"/api/app/advance-bulk/{Id(first)}", new
        {
            departmentId = dept, transactionDate = "2026-05-01", totalAmount = 400,
            bulkDetails = new[] { new { employeeId = a, earnings = 1000, attendance = 20, amount = 400 } }
        });
        var updated = await Get($"/api/app/advance-bulk/{Id(first)}");
        Assert.Equal(400, updated.GetProperty("bulkDetails").EnumerateArray().Single().GetProperty("amount").GetDecimal());
        // The invoice code stays as it was at creation.
        Assert.Equal(first.GetProperty("invoiceNo").GetString(), updated.GetProperty("invoiceNo").GetString());
        await Delete($"/api/app/advance-bulk/{second}");
        await Call(HttpMethod.Get, $"/api/app/advance-bulk/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task The_next_bulk_code_is_the_lowest_free_one()
    {
        var (dept, _, _) = await Staff();
        // The code offered is read first and must be the one the next create takes.
        var next = await Text("/api/app/advance-bulk/next-bulk-invoice-code");
        var made = await Post("/api/app/advance-bulk", new { departmentId = dept, transactionDate = "2026-05-03", totalAmount = 0 });
        Assert.Equal(next, made.GetProperty("invoiceNo").GetString());
        // The code is BADV- followed by exactly four digits.
        Assert.Matches(@"^BADV-\d{4}$", next);
        // Once taken, the code is not offered again.
        Assert.NotEqual(next, await Text("/api/app/advance-bulk/next-bulk-invoice-code"));
        // Deleting the bulk frees its code again.
        await Delete($"/api/app/advance-bulk/{Id(made)}");
        // After the delete the same code is offered again, so the lowest unused code comes first,
        // not the next after the highest.
        Assert.Equal(next, await Text("/api/app/advance-bulk/next-bulk-invoice-code"));
    }

    [Fact]
    public async Task Deleting_an_unknown_id_is_not_found()
    {
        foreach (var service in new[] { "loan-applicaation", "loan-return", "advance-payment", "advance-bulk" })
        {
            // Each service must answer 404 for an id no test creates.
            await Call(HttpMethod.Delete, $"/api/app/{service}/987654", expected: HttpStatusCode.NotFound);
        }
    }
}
