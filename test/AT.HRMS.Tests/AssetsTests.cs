/*
 * Drives the assets, expense and visitor endpoints of the test host over HTTP through the base
 * class's Get, Post, Put, Delete and Call helpers, asserting on the JSON they return. Most tests
 * create two records, read one back by id, check that a page sorted by id desc lists the newest
 * first, update one with PUT, delete the other and expect 404 when it is read again. The static
 * helpers pull ids, strings and page rows out of JsonElement responses, while Employee and
 * Allocate build the employee and allocation lines that clearances, claims and visits refer to.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace AT.HRMS.Tests;

/// <summary>Assets, expenses and visitors.</summary>
public class AssetsTests : HRMSTestBase
{
    private const string Clearance = "/api/app/assets-clearance";
    private const string Expense = "/api/app/expense-transaction";

    public AssetsTests(HRMSHostFixture host) : base(host)
    {
    }

    /// <summary>
    /// Both overloads read a JSON number as int and throw if the property is missing or not an int;
    /// the first reads "id", the second a named key such as "assetsAllocationId".
    /// </summary>
    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();
    private static int Id(JsonElement e, string name) => e.GetProperty(name).GetInt32();
    private static string? Str(JsonElement e, string name) => e.GetProperty(name).GetString();
    /// <summary>
    /// A paged result carries its rows under "items" and the count of all matching rows under
    /// "totalCount"; only the rows are returned.
    /// </summary>
    private static JsonElement[] Items(JsonElement page) => page.GetProperty("items").EnumerateArray().ToArray();
    /// <summary>
    /// Single throws unless the id is on the page exactly once, so callers either ask for 1000 rows
    /// or for a small page that must hold it.
    /// </summary>
    private static JsonElement Find(JsonElement page, int id) => Items(page).Single(i => Id(i) == id);
    /// <summary>
    /// The upper bound is exclusive, so ids fall in 1,000,000 to 1,999,999; a fresh one per test
    /// keeps per-employee results, like the one-clearance-per-employee rule, apart from other
    /// tests' records.
    /// </summary>
    private static int NoEmployee() => Random.Shared.Next(1_000_000, 2_000_000);

    /// <summary>An employee: the first one listed, else one created with a branch and a department.</summary>
    private async Task<(int Id, string? Name)> Employee()
    {
        // An employee is created only when the list is empty; its branch and department are posted
        // first, in that order, because the employee body needs their ids.
        var items = Items(await Get("/api/app/employee?MaxResultCount=1"));
        var e = items.Length > 0 ? items[0] : await Post("/api/app/employee", new
        {
            name = "Asset Holder",
            fatherName = "Holder Sr",
            branchId = Id(await Post("/api/app/branch", new { branchCode = "AST1", name = "Assets branch" })),
            departmentId = Id(await Post("/api/app/department", new { code = "AST", name = "Assets department", isActive = true })),
        });
        // The stored name is returned so that tests can compare it with the employeeName or
        // visitToEmployeeName that other endpoints report.
        return (Id(e), Str(e, "name"));
    }

    /// <summary>Hands an employee one new inventory item in <paramref name="lines"/> lines; returns the line ids in order.</summary>
    private async Task<int[]> Allocate(int employeeId, string asset, int lines)
    {
        var type = Id(await Post("/api/app/assets-type", new { name = asset + " type" }));
        var inventory = Id(await Post("/api/app/assets-inventory", new { assetsTypeId = type, assetsName = asset, quantity = 10 }));
        // Line i asks for quantity i, so lines = 2 gives quantities 1 and 2 of the same inventory
        // item, which holds 10.
        var items = Enumerable.Range(1, lines).Select(i => new { assetsInventoryId = inventory, quantity = i, remarks = $"line {i}" });
        var allocation = await Post("/api/app/assets-allocations", new { employeeId, details = asset, transactionDate = "2026-01-05", assetsAllocationsItems = items });
        var read = await Get($"/api/app/assets-allocations/{Id(allocation)}");
        // Ids are sorted ascending, so index 0 is the lowest line id; the assets-by-employee test
        // expects the endpoint to return the lines in this same order.
        return read.GetProperty("assetsAllocationsItemDto").EnumerateArray().Select(Id).OrderBy(x => x).ToArray();
    }

    [Theory]
    [InlineData("assets-type")]
    [InlineData("payment-method")]
    [InlineData("visitor-type")]
    public async Task Named_lookups_are_created_read_listed_updated_and_deleted(string service)
    {
        var url = "/api/app/" + service;
        var first = Id(await Post(url, new { name = "First" }));
        var second = Id(await Post(url, new { name = "Second" }));
        Assert.Equal("Second", Str(await Get($"{url}/{second}"), "name"));

        // With ids rising in creation order, the two newest records, second then first, lead a
        // page sorted by id desc.
        var page = await Get($"{url}?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, Items(page).Select(Id));
        // totalCount counts every stored record of the service, not just the page, so other rows
        // can push it past 2.
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);

        Assert.Equal("Renamed", Str(await Put($"{url}/{first}", new { name = "Renamed" }), "name"));
        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Inventory_items_are_numbered_joined_to_their_type_listed_updated_and_deleted()
    {
        const string url = "/api/app/assets-inventory";
        var type = Id(await Post("/api/app/assets-type", new { name = "Laptops" }));
        // The whole response is kept because its productNumber seeds the numbering loop below.
        var first = await Post(url, new { assetsTypeId = type, assetsName = "XPS", purchasePrice = 1500.5, quantity = 3 });
        var second = Id(await Post(url, new { assetsTypeId = type, assetsName = "Elite", purchasePrice = 900, quantity = 2 }));
        Assert.NotEqual(0, Id(first));

        var read = await Get($"{url}/{Id(first)}");
        Assert.Equal("Laptops", Str(read, "assetsTypeName"));
        Assert.Equal("Laptops", Str(Find(await Get($"{url}?MaxResultCount=1000"), second), "assetsTypeName"));
        // Skipping the newest record (second) in id desc order leaves first as the only row of a
        // one-row page.
        Assert.Equal(Id(first), Id(Items(await Get($"{url}?Sorting=id desc&SkipCount=1&MaxResultCount=1")).Single()));
        // [3..] cuts "PN-" off; second took the number after first, so the loop starts two past it
        // and creates spares up to 101, each expected to get n padded to at least two digits. If
        // first got PN-05, the loop expects PN-07 to PN-101, crossing from two to three digits at
        // PN-100; if first is already past 99, it runs zero times.
        for (var n = int.Parse(Str(first, "productNumber")![3..]) + 2; n <= 101; n++)
        {
            Assert.Equal($"PN-{n:D2}", Str(await Post(url, new { assetsTypeId = type, assetsName = "Spare", quantity = 1 }), "productNumber"));
        }

        var updated = await Put($"{url}/{second}", new { assetsTypeId = type, assetsName = "Elite 2", purchasePrice = 950, quantity = 2 });
        // The PUT answers with the updated record, so the new price is read from its body.
        Assert.Equal(950m, updated.GetProperty("purchasePrice").GetDecimal());
        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Theory]
    [InlineData("assets-inventory", "PN-", "productNumber")]
    [InlineData("assets-allocations", "AAI-", "invoiceNumber")]
    [InlineData("assets-clearance", "ACI-", "invoiceNumber")]
    [InlineData("expense-transaction", "ETI-", "invoiceNumber")]
    public async Task Next_invoice_number_is_the_one_the_next_record_gets(string service, string prefix, string field)
    {
        var url = "/api/app/" + service;
        // GetStringAsync gives the raw body, and the test compares it as is with the JSON field,
        // so the endpoint must answer with the bare number text.
        var next = await Client.GetStringAsync(url + "/next-invoice-number");
        // Inventory needs only a name, and allocations and expenses need an employee and payment
        // method; only the clearance is sent the predicted number.
        object body = service switch
        {
            "assets-inventory" => new { assetsName = "Cable" },
            // A clearance keeps the number its client sends.
            "assets-clearance" => new { employeeId = NoEmployee(), invoiceNumber = next },
            _ => new { employeeId = NoEmployee(), paymentMethodId = 1, details = "Numbered" },
        };
        Assert.Equal(next, Str(await Post(url, body), field));
        // The next number is the prefix plus one more, padded to two digits: after ETI-07 is used,
        // ETI-08 is expected; after ACI-99, ACI-100.
        Assert.Equal($"{prefix}{int.Parse(next[prefix.Length..]) + 1:D2}", await Client.GetStringAsync(url + "/next-invoice-number"));
    }

    [Fact]
    public async Task Allocations_are_created_with_lines_read_listed_updated_and_deleted()
    {
        const string url = "/api/app/assets-allocations";
        var employee = NoEmployee();
        // Allocate returns line ids only, so the allocation id is read back from a line.
        var lines = await Allocate(employee, "Dock", 2);
        var first = Id(await Get($"/api/app/assets-allocations-item/{lines[0]}"), "assetsAllocationId");
        // A second allocation without lines, used for the list and delete checks.
        var second = Id(await Post(url, new { employeeId = employee, details = "Spare", transactionDate = "2026-01-06" }));

        var read = await Get($"{url}/{first}");
        Assert.All(read.GetProperty("assetsAllocationsItemDto").EnumerateArray(), l => Assert.Equal("Dock", Str(l, "assetsInventoryName")));
        Assert.Equal("Spare", Str(Find(await Get($"{url}?MaxResultCount=1000"), second), "details"));
        // Newest first, skipping one: the lineless second allocation is skipped and first remains.
        Assert.Equal(first, Id(Items(await Get($"{url}?Sorting=id desc&SkipCount=1&MaxResultCount=1")).Single()));

        // The update keeps and changes only the lines named by itemID, and deletes the others.
        var updated = await Put($"{url}/{first}", new
        {
            employeeId = employee, details = "Dock 2", transactionDate = "2026-01-05",
            assetsAllocationsItems = new[] { new { itemID = lines[1], assetsInventoryId = 0, quantity = 7, remarks = "kept" } },
        });
        Assert.Equal("Dock 2", Str(updated, "details"));
        // Single also checks that lines[0], not named in the update, is gone.
        var kept = (await Get($"{url}/{first}")).GetProperty("assetsAllocationsItemDto").EnumerateArray().Single();
        Assert.Equal(lines[1], Id(kept));
        Assert.Equal(7m, kept.GetProperty("quantity").GetDecimal());

        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Allocation_lines_are_created_read_listed_updated_and_deleted()
    {
        const string url = "/api/app/assets-allocations-item";
        // A one-line allocation supplies a valid allocation id and inventory id for the lines
        // created below.
        var line = await Get($"{url}/{(await Allocate(NoEmployee(), "Mouse", 1))[0]}");
        var allocation = Id(line, "assetsAllocationId");
        var inventory = Id(line, "assetsInventoryId");
        var first = Id(await Post(url, new { assetsAllocationId = allocation, assetsInventoryId = inventory, quantity = 2, remarks = "a" }));
        var second = Id(await Post(url, new { assetsAllocationId = allocation, assetsInventoryId = inventory, quantity = 3, remarks = "b" }));

        var read = await Get($"{url}/{second}");
        Assert.Equal("Mouse", Str(read, "assetsInventoryName"));
        Assert.Equal(3m, read.GetProperty("quantity").GetDecimal());
        var page = await Get($"{url}?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, Items(page).Select(Id));
        // The list, like the read by id, joins each line to its inventory name.
        Assert.Equal("Mouse", Str(Find(page, first), "assetsInventoryName"));

        var updated = await Put($"{url}/{first}", new { assetsAllocationId = allocation, assetsInventoryId = inventory, quantity = 4, remarks = "a2" });
        Assert.Equal("a2", Str(updated, "remarks"));
        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Clearances_clear_the_lines_they_name_and_are_read_listed_updated_and_deleted()
    {
        // A stored employee is needed here, since the read by id must report its name.
        var (employee, name) = await Employee();
        var lines = await Allocate(employee, "Badge", 2);
        var first = Id(await Post(Clearance, new
        {
            employeeId = employee, details = "Exit", transactionDate = "2026-02-01",
            assetsAllocationsItems = new[] { new { itemID = lines[0], assetsCondition = "Good", isAssetClear = true, clearanceDate = "2026-02-01" } },
        }));
        // A second clearance under a fresh employee id, since one employee cannot hold two
        // clearances.
        var second = Id(await Post(Clearance, new { employeeId = NoEmployee(), details = "Other", transactionDate = "2026-01-01" }));

        var read = await Get($"{Clearance}/{first}");
        Assert.Equal(name, Str(read, "employeeName"));
        // Only the line named at creation is on the clearance; lines[1] of the same allocation is
        // not.
        var cleared = read.GetProperty("assetsAllocationsItemDto").EnumerateArray().Single();
        Assert.Equal(lines[0], Id(cleared));
        Assert.Equal("Badge", Str(cleared, "assetsInventoryName"));
        Assert.True(cleared.GetProperty("isAssetClear").GetBoolean());

        // MaxResultCount limits the rows to one while totalCount still counts both clearances and
        // any others.
        var list = await Get($"{Clearance}?MaxResultCount=1");
        Assert.Single(Items(list));
        Assert.True(list.GetProperty("totalCount").GetInt32() >= 2);
        Assert.Equal("Other", Str(Find(await Get($"{Clearance}?MaxResultCount=1000"), second), "details"));

        var updated = await Put($"{Clearance}/{first}", new
        {
            employeeId = employee, details = "Exit 2", transactionDate = "2026-02-02",
            assetsAllocationsItems = new[] { new { itemID = lines[1], assetsCondition = "Bad", isAssetClear = false } },
        });
        Assert.Equal("Exit 2", Str(updated, "details"));
        // Unlike the allocation update, naming lines[1] adds it while lines[0] stays, leaving two
        // lines on the clearance.
        Assert.Equal(2, (await Get($"{Clearance}/{first}")).GetProperty("assetsAllocationsItemDto").GetArrayLength());

        // Deleting a clearance takes its clearance data off its lines.
        await Delete($"{Clearance}/{first}");
        await Call(HttpMethod.Get, $"{Clearance}/{first}", expected: HttpStatusCode.NotFound);
        var line = await Get($"/api/app/assets-allocations-item/{lines[0]}");
        Assert.Equal(JsonValueKind.Null, line.GetProperty("assetsClearanceId").ValueKind);
        Assert.Equal(JsonValueKind.Null, line.GetProperty("isAssetClear").ValueKind);

        // A clearance keeps the number its client sends; the next one counts on from the highest.
        await Post(Clearance, new { employeeId = NoEmployee(), invoiceNumber = "ACI-99" });
        await Post(Clearance, new { employeeId = NoEmployee(), invoiceNumber = "ACI-100" });
        Assert.Equal("ACI-101", await Client.GetStringAsync(Clearance + "/next-invoice-number"));
    }

    [Fact]
    public async Task Assets_by_employee_lists_each_handed_over_line_with_its_name_and_clearance()
    {
        var employee = NoEmployee();
        var lines = await Allocate(employee, "Headset", 2);
        // Only lines[1] is cleared, and this clearance carries no details or date.
        await Post(Clearance, new { employeeId = employee, assetsAllocationsItems = new[] { new { itemID = lines[1], assetsCondition = "Worn", isAssetClear = true } } });

        // This endpoint answers with a bare JSON array, not a paged result.
        var held = (await Get($"{Clearance}/assets-by-employee-id?employeeId={employee}")).EnumerateArray().ToArray();
        // Both handed-over lines come back, in ascending id order, matching the sorted ids from
        // Allocate.
        Assert.Equal(lines, held.Select(h => Id(h, "assetsAllocationItemId")));
        Assert.All(held, h => Assert.Equal("Headset", Str(h, "assetsInventoryName")));
        // GetBoolean needs a boolean, so an uncleared line is reported here as false, while the
        // line endpoint shows null once its clearance is deleted.
        Assert.Equal(new[] { false, true }, held.Select(h => h.GetProperty("isAssetClear").GetBoolean()));
        Assert.Equal("Worn", Str(held[1], "assetsCondition"));
        // Employee id 0 gives an empty array rather than an error.
        Assert.Empty((await Get($"{Clearance}/assets-by-employee-id?employeeId=0")).EnumerateArray());
    }

    [Fact]
    public async Task A_second_clearance_for_an_employee_is_refused()
    {
        var employee = NoEmployee();
        // The first clearance needs nothing but the employee id.
        await Post(Clearance, new { employeeId = employee });
        // The refusal comes back as 403 with a JSON error whose message says the clearance already
        // exists.
        var error = await Call(HttpMethod.Post, Clearance, new { employeeId = employee }, HttpStatusCode.Forbidden);
        Assert.Contains("already exists", error.GetProperty("error").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Expense_lines_are_created_read_listed_updated_and_deleted()
    {
        const string url = "/api/app/expense-category";
        // A minimal claim as the parent of the lines; payment method id 1 is used throughout this
        // class.
        var claim = Id(await Post(Expense, new { employeeId = NoEmployee(), paymentMethodId = 1 }));
        var first = Id(await Post(url, new { expenseTransactionId = claim, name = "Parking", amount = 3, note = "p" }));
        var second = Id(await Post(url, new { expenseTransactionId = claim, name = "Snacks", amount = 2.5, note = "s" }));

        // 2.5 comes back as a decimal without rounding.
        Assert.Equal(2.5m, (await Get($"{url}/{second}")).GetProperty("amount").GetDecimal());
        Assert.Equal(new[] { second, first }, Items(await Get($"{url}?Sorting=id desc&MaxResultCount=2")).Select(Id));

        Assert.Equal("Parking 2", Str(await Put($"{url}/{first}", new { expenseTransactionId = claim, name = "Parking 2", amount = 4, note = "p" }), "name"));
        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Expense_claims_are_created_with_lines_read_listed_updated_and_deleted()
    {
        var (employee, name) = await Employee();
        var first = Id(await Post(Expense, new
        {
            employeeId = employee, paymentMethodId = 1, transactionDate = "2026-03-01", amount = 30.5, payee = "Shell",
            expenseCategories = new[] { new { name = "Fuel", amount = 20.5, note = "f" }, new { name = "Toll", amount = 10.0, note = "t" } },
        }));
        var second = Id(await Post(Expense, new { employeeId = employee, paymentMethodId = 1, transactionDate = "2026-03-02", amount = 5, payee = "Cafe" }));

        var read = await Get($"{Expense}/{first}");
        // Names are ordered before comparing, since the order of lines in the response is not
        // asserted.
        Assert.Equal(new[] { "Fuel", "Toll" }, read.GetProperty("expenseCategoryDto").EnumerateArray().Select(c => Str(c, "name")).OrderBy(n => n));
        // A claim without lines reports an empty array, not null.
        Assert.Empty((await Get($"{Expense}/{second}")).GetProperty("expenseCategoryDto").EnumerateArray());

        // Paging counts claims: the top two are the second claim and the first with both its lines.
        var page = await Get($"{Expense}?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, Items(page).Select(Id));
        // Had the page been cut over claim and line rows joined together, its two rows would hold
        // second and only one of first's lines; two lines here show that whole claims are paged.
        Assert.Equal(2, Find(page, first).GetProperty("expenseCategoryDto").GetArrayLength());
        Assert.Equal(name, Str(Find(page, first), "employeeName"));

        // An update replaces the lines.
        await Put($"{Expense}/{first}", new
        {
            employeeId = employee, paymentMethodId = 1, transactionDate = "2026-03-01", amount = 40, payee = "Shell",
            expenseCategories = new[] { new { name = "Fuel", amount = 40, note = "f2" } },
        });
        var updated = await Get($"{Expense}/{first}");
        Assert.Equal(40m, updated.GetProperty("amount").GetDecimal());
        // Single shows that the old Fuel and Toll lines are gone and only the new Fuel line
        // remains.
        Assert.Equal("f2", Str(updated.GetProperty("expenseCategoryDto").EnumerateArray().Single(), "note"));

        await Delete($"{Expense}/{second}");
        await Call(HttpMethod.Get, $"{Expense}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Update_status_records_the_approval_and_its_user()
    {
        var claim = Id(await Post(Expense, new { employeeId = NoEmployee(), paymentMethodId = 1, payee = "Taxi" }));
        var user = Guid.NewGuid();
        // Both values travel in the query string; the PUT has no body.
        await Call(HttpMethod.Put, $"{Expense}/{claim}/status?approvalStatus=2&user={user}");

        var read = await Get($"{Expense}/{claim}");
        Assert.Equal(2, read.GetProperty("approvalStatus").GetInt32());
        Assert.Equal(user, read.GetProperty("approvalUser").GetGuid());
    }

    [Fact]
    public async Task Unknown_ids_are_not_found_on_update_status_allocation_update_and_clearance_delete()
    {
        // Id 0 is used as the unknown id in all three calls.
        await Call(HttpMethod.Put, $"{Expense}/0/status?approvalStatus=1&user={Guid.Empty}", expected: HttpStatusCode.NotFound);
        await Call(HttpMethod.Put, "/api/app/assets-allocations/0", new { employeeId = 1 }, HttpStatusCode.NotFound);
        // The repository's DeleteAsync by id returns quietly for an unknown id, so that call alone
        // would not give this 404.
        await Call(HttpMethod.Delete, $"{Clearance}/0", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Visitor_items_are_created_read_with_their_visit_listed_updated_and_deleted()
    {
        const string url = "/api/app/visitor-item";
        // A visit with only a name serves as the parent of both items.
        var visit = Id(await Post("/api/app/visitor-transaction", new { name = "Guest visit" }));
        var first = Id(await Post(url, new { visitorTransactionId = visit, name = "Bag" }));
        var second = Id(await Post(url, new { visitorTransactionId = visit, name = "Umbrella" }));

        var read = await Get($"{url}/{second}");
        Assert.Equal("Umbrella", Str(read, "name"));
        // The item read joins its visit's name.
        Assert.Equal("Guest visit", Str(read, "visitorTransactionName"));
        var page = await Get($"{url}?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, Items(page).Select(Id));
        Assert.Equal("Guest visit", Str(Find(page, first), "visitorTransactionName"));

        Assert.Equal("Helmet", Str(await Put($"{url}/{first}", new { visitorTransactionId = visit, name = "Helmet" }), "name"));
        await Delete($"{url}/{second}");
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Visits_are_created_read_with_names_and_items_listed_updated_and_deleted()
    {
        const string url = "/api/app/visitor-transaction";
        var type = Id(await Post("/api/app/visitor-type", new { name = "Contractor" }));
        var (host, hostName) = await Employee();
        var first = Id(await Post(url, new { name = "Ann", cnic = "12345", purpose = "Repair", visitorTypeId = type, visitToEmployeeId = host, arrivalTime = "2026-04-01T09:00:00" }));
        // Ben is posted with visitorTypeId 0 and no host employee.
        var second = Id(await Post(url, new { name = "Ben", visitorTypeId = 0 }));
        await Post("/api/app/visitor-item", new { visitorTransactionId = first, name = "Toolbox" });

        var read = await Get($"{url}/{first}");
        Assert.Equal("Contractor", Str(read, "visitorTypeName"));
        Assert.Equal(hostName, Str(read, "visitToEmployeeName"));
        Assert.Equal("", Str(read, "departmentName"));
        // The read includes the visit's items, here the one Toolbox posted above.
        Assert.Equal("Toolbox", Str(read.GetProperty("visitorItemDtos").EnumerateArray().Single(), "name"));

        // A visit whose type is missing is kept with no type name.
        var list = await Get($"{url}?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, Items(list).Select(Id));
        Assert.Null(Str(Find(list, second), "visitorTypeName"));
        Assert.Equal(hostName, Str(Find(list, first), "visitToEmployeeName"));
        // The list includes the items too, not only the read by id.
        Assert.Single(Find(list, first).GetProperty("visitorItemDtos").EnumerateArray());

        // The PUT sends only name and type.
        Assert.Equal("Ann B", Str(await Put($"{url}/{first}", new { name = "Ann B", visitorTypeId = type }), "name"));
        await Delete($"{url}/{second}");
        // The deleted visit is gone from the plain list as well as from the read by id.
        Assert.DoesNotContain(second, Items(await Get(url)).Select(Id));
        await Call(HttpMethod.Get, $"{url}/{second}", expected: HttpStatusCode.NotFound);
    }
}
