/*
 * Drives the recruitment HTTP endpoints end to end through the shared test host and checks what
 * they store and return. Small helpers post prerequisite rows in dependency order: a department
 * and employment type first, then a job position on them, then candidates on the position, then a
 * candidate's educations and experiences. Each test makes its own rows with GUID-suffixed names,
 * so it can pick them out of lists that also hold rows of other tests. For that reason list checks
 * compare relative positions or lower bounds rather than exact totals. Requests go through the
 * base class's Post, Get, Put, Delete and Call helpers.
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

public class RecruitmentTests : HRMSTestBase
{
    public RecruitmentTests(HRMSHostFixture host) : base(host)
    {
    }

    /// <summary>
    /// Appends a dash and the 32 hex digits of a new GUID, then keeps the first 30 characters, so
    /// "Dept" gives "Dept-" plus 25 hex digits. The range never overflows because the suffix alone
    /// is 33 characters, but a text of 29 or more characters would keep no GUID digits.
    /// </summary>
    private static string Unique(string text) => $"{text}-{Guid.NewGuid():N}"[..30];

    /// <summary>
    /// Reads the numeric "id" property; GetProperty throws KeyNotFoundException when a response has
    /// no id, which fails the test at that point.
    /// </summary>
    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();

    /// <summary>
    /// Takes the "items" array of a paged result and copies it, so callers can enumerate and index
    /// it more than once.
    /// </summary>
    private static JsonElement[] Items(JsonElement page) => page.GetProperty("items").EnumerateArray().ToArray();

    /// <summary>A department and an employment type for job positions.</summary>
    private async Task<(int departmentId, int employmentTypeId, string title)> DepartmentAndType()
    {
        var title = Unique("Dept");
        // The unique text is both the department's name and its title, and it is returned so tests
        // can match the departmentName that position reads join in.
        var department = await Post("/api/app/department", new { name = title, title, isActive = true });
        var departmentId = Id(department);
        // The employment type is always named "Contract", not made unique; tests assert
        // employmentTypeName against that fixed text.
        var type = await Post("/api/app/employment-type", new { name = "Contract" });
        return (departmentId, Id(type), title);
    }

    /// <summary>
    /// Salaries are fixed at 100 and 200. An unset education level or job function goes out as JSON
    /// null, and benifitIds falls back to an empty array so the body always carries a list.
    /// </summary>
    private Task<JsonElement> JobPosition(int departmentId, int typeId, string name, int? educationLevelId = null, int? jobFunctionId = null, int[]? benifitIds = null) =>
        Post("/api/app/job-position", new { name, jobTitle = name + " title", departmentId, employmentTypeId = typeId, educationLevelId, jobFunctionId, minSalary = 100, maxSalary = 200, benifitIds = benifitIds ?? Array.Empty<int>() });

    /// <summary>
    /// Candidates get cityId 0, genderId 1 and maritalStatusId 2, which the candidate tests read
    /// back as "Male" and "Married"; the name is the first name plus " Khan".
    /// </summary>
    private Task<JsonElement> Candidate(int jobPositionId, string firstName, string appliedDate = "2026-01-05T00:00:00") =>
        Post("/api/app/candidate", new { name = firstName + " Khan", firstName, lastName = "Khan", appliedDate, cityId = 0, jobPositionId, genderId = 1, maritalStatusId = 2 });

    /// <summary>
    /// Each case pairs a lookup route with the text field that lookup stores, "name" for some
    /// routes and "title" for others.
    /// </summary>
    [Theory]
    [InlineData("qualification-skill", "name")]
    [InlineData("qualification-education", "name")]
    [InlineData("qualification-language", "name")]
    [InlineData("qualification-certification", "name")]
    [InlineData("education-level", "title")]
    [InlineData("experience-level", "title")]
    [InlineData("job-function", "name")]
    [InlineData("recruitment-benifit", "name")]
    public async Task Lookups_are_created_read_listed_updated_and_deleted(string route, string field)
    {
        var a = Unique("A");
        // The second value differs from the first only in its first letter, "B" in place of "A",
        // so it sorts after the first ascending and before it descending.
        var b = "B" + a[1..];
        // A dictionary body lets the JSON property name come from the case rather than from a
        // fixed anonymous type.
        var first = Id(await Post($"/api/app/{route}", new Dictionary<string, string> { [field] = a }));
        var second = Id(await Post($"/api/app/{route}", new Dictionary<string, string> { [field] = b }));

        Assert.Equal(a, (await Get($"/api/app/{route}/{first}")).GetProperty(field).GetString());

        // MaxResultCount 1000 widens the page to take in the new rows alongside rows left by other
        // tests.
        var sorted = Items(await Get($"/api/app/{route}?Sorting={field}%20desc&MaxResultCount=1000")).Select(Id).ToList();
        // The second check matters because IndexOf gives -1 for an absent id, which would
        // otherwise satisfy the less-than test.
        Assert.True(sorted.IndexOf(second) < sorted.IndexOf(first) && sorted.IndexOf(second) >= 0);
        // SkipCount 1 with a page size of 1 asks for the second row only; with at least the two
        // rows just posted, exactly one item comes back while totalCount still counts every row.
        var page = await Get($"/api/app/{route}?SkipCount=1&MaxResultCount=1");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Single(Items(page));

        // Put answers with the stored row, so the new value is checked from the response without a
        // separate read.
        var updated = await Put($"/api/app/{route}/{first}", new Dictionary<string, string> { [field] = a + "x" });
        Assert.Equal(a + "x", updated.GetProperty(field).GetString());

        await Delete($"/api/app/{route}/{second}");
        // Call is given the expected status, here 404 for the row just deleted.
        await Call(HttpMethod.Get, $"/api/app/{route}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task A_create_missing_its_required_name_is_refused_and_stores_nothing()
    {
        // The count is taken before the bad post so the test can show the refused request stored
        // nothing.
        var before = (await Get("/api/app/qualification-skill")).GetProperty("totalCount").GetInt64();
        // An empty body leaves the required Name unset; the 400 response carries an error object
        // whose message names the field.
        var error = await Call(HttpMethod.Post, "/api/app/qualification-skill", new { }, HttpStatusCode.BadRequest);
        Assert.Contains("Name", error.GetProperty("error").GetProperty("message").GetString());
        Assert.Equal(before, (await Get("/api/app/qualification-skill")).GetProperty("totalCount").GetInt64());
    }

    [Fact]
    public async Task Job_positions_are_created_read_listed_updated_and_deleted()
    {
        var (departmentId, typeId, title) = await DepartmentAndType();
        var level = Id(await Post("/api/app/education-level", new { title = "Bachelor" }));
        var function = Id(await Post("/api/app/job-function", new { name = "Engineering" }));
        var name = Unique("Dev");
        // The first position links an education level, a job function and benifit ids 2 and 7. The
        // second has none of them and is named "Z" plus the same text, so it sorts after the first
        // by name.
        var first = await JobPosition(departmentId, typeId, name, level, function, new[] { 2, 7 });
        var second = await JobPosition(departmentId, typeId, "Z" + name);
        // Create assigns a job code with the "JobID-" prefix.
        Assert.StartsWith("JobID-", first.GetProperty("jobCode").GetString());
        // benifitIds come back as objects that each carry an "id", which is why Id is mapped over
        // them; the order 2, 7 is kept.
        Assert.Equal(new[] { 2, 7 }, first.GetProperty("benifitIds").EnumerateArray().Select(Id));

        // A read joins in the names of the department, employment type, education level and job
        // function; no city was set, so cityName is null.
        var read = await Get($"/api/app/job-position/{Id(first)}");
        Assert.Equal(title, read.GetProperty("departmentName").GetString());
        Assert.Equal("Contract", read.GetProperty("employmentTypeName").GetString());
        Assert.Equal("Bachelor", read.GetProperty("educationLevelName").GetString());
        Assert.Equal("Engineering", read.GetProperty("jobFunctionName").GetString());
        Assert.Equal(JsonValueKind.Null, read.GetProperty("cityName").ValueKind);

        // Sorting by name descending puts "Z..." first; an unknown sort property falls back to the name.
        var desc = Items(await Get("/api/app/job-position?Sorting=name%20desc&MaxResultCount=1000")).Select(Id).ToList();
        Assert.True(desc.IndexOf(Id(second)) < desc.IndexOf(Id(first)));
        // With the unknown property the rows still carry departmentName, and the assertion below
        // expects first ("Dev-…") before second ("ZDev-…"), that is ascending by name even though
        // " desc" was asked.
        var fallback = Items(await Get("/api/app/job-position?Sorting=nosuch%20desc&MaxResultCount=1000")).ToList();
        var mine = fallback.Single(j => Id(j) == Id(first));
        Assert.Equal(title, mine.GetProperty("departmentName").GetString());
        Assert.True(fallback.FindIndex(j => Id(j) == Id(first)) < fallback.FindIndex(j => Id(j) == Id(second)));

        // The update sends no education level or job function and replaces the benifit list with
        // the single id 3.
        var updated = await Put($"/api/app/job-position/{Id(first)}", new { name, jobTitle = "Lead", departmentId, employmentTypeId = typeId, minSalary = 300, maxSalary = 400, benifitIds = new[] { 3 } });
        // The job code is kept across the update, not reissued.
        Assert.Equal(first.GetProperty("jobCode").GetString(), updated.GetProperty("jobCode").GetString());
        Assert.Equal(300, updated.GetProperty("minSalary").GetDecimal());
        Assert.Equal(3, Id(updated.GetProperty("benifitIds")[0]));

        await Delete($"/api/app/job-position/{Id(second)}");
        await Call(HttpMethod.Get, $"/api/app/job-position/{Id(second)}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Next_job_code_and_next_candidate_code_preview_the_code_the_next_create_stores()
    {
        var (departmentId, typeId, _) = await DepartmentAndType();
        // The next-invoice-number route returns the code as plain text, hence GetStringAsync
        // rather than the JSON helper.
        var nextJob = await Client.GetStringAsync("/api/app/job-position/next-invoice-number");
        var job = await JobPosition(departmentId, typeId, Unique("Code"));
        Assert.Equal(nextJob, job.GetProperty("jobCode").GetString());
        // The number after "JobID-" is parsed, and once a position is stored the preview must be
        // one higher in at least two digits: "JobID-07" gives 7, then "JobID-08"; 99 would give
        // "JobID-100".
        var number = int.Parse(nextJob["JobID-".Length..]);
        Assert.Equal($"JobID-{number + 1:D2}", await Client.GetStringAsync("/api/app/job-position/next-invoice-number"));

        var nextCandidate = await Client.GetStringAsync("/api/app/candidate/next-invoice-number");
        var candidate = await Candidate(Id(job), "Code");
        Assert.Equal(nextCandidate, candidate.GetProperty("code").GetString());
        // Candidate codes work the same way with the "App-" prefix, so "App-09" is followed by
        // "App-10".
        var candidateNumber = int.Parse(nextCandidate["App-".Length..]);
        Assert.Equal($"App-{candidateNumber + 1:D2}", await Client.GetStringAsync("/api/app/candidate/next-invoice-number"));
    }

    [Fact]
    public async Task Candidates_applied_to_a_job_are_listed_with_name_and_applied_date()
    {
        var (departmentId, typeId, _) = await DepartmentAndType();
        var job = Id(await JobPosition(departmentId, typeId, Unique("Applied")));
        // A second position with its own candidate lets the test show that the list holds only
        // candidates of the asked position.
        var other = Id(await JobPosition(departmentId, typeId, Unique("Other")));
        await Candidate(job, "Ali", "2026-02-01T00:00:00");
        await Candidate(job, "Sara", "2026-02-03T00:00:00");
        await Candidate(other, "Omar");

        // This route answers with a plain JSON array, not a paged object, so the root is
        // enumerated directly.
        var applied = (await Get($"/api/app/job-position/candidates-applied-to-job?jobPositionId={job}")).EnumerateArray().ToList();
        // The order of the rows is not asserted; names are sorted before the comparison.
        Assert.Equal(new[] { "Ali", "Sara" }, applied.Select(c => c.GetProperty("firstName").GetString()).OrderBy(n => n));
        Assert.Contains(applied, c => c.GetProperty("appliedDate").GetString() == "2026-02-03T00:00:00");
        // These rows carry a null code, even though a created candidate does get a code, as the
        // code preview test shows.
        Assert.All(applied, c => Assert.Equal(JsonValueKind.Null, c.GetProperty("code").ValueKind));

        // A position id of 0 matches no position and gives an empty array.
        Assert.Empty((await Get("/api/app/job-position/candidates-applied-to-job?jobPositionId=0")).EnumerateArray());
    }

    [Fact]
    public async Task Candidates_are_created_read_listed_updated_and_deleted()
    {
        var (departmentId, typeId, _) = await DepartmentAndType();
        var job = await JobPosition(departmentId, typeId, Unique("Cand"));
        var first = await Candidate(Id(job), "Ali");
        var second = await Candidate(Id(job), "Bea");
        var grade = 2; // seeded grade "A"
        // One education and one experience are added to the first candidate so the read can show
        // both nested lists.
        await Post("/api/app/education", new { candidateId = Id(first), gradeId = grade, degree = "BSc", institution = "PU", startDate = "2018-01-01T00:00:00" });
        await Post("/api/app/experience", new { candidateId = Id(first), companyName = "Acme", position = "Dev", startDate = "2020-01-01T00:00:00", responsibilities = "code" });

        var read = await Get($"/api/app/candidate/{Id(first)}");
        // positionName is the position's jobTitle ("… title"), not its name.
        Assert.Equal(job.GetProperty("jobTitle").GetString(), read.GetProperty("positionName").GetString());
        Assert.Equal("Male", read.GetProperty("genderName").GetString());
        Assert.Equal("Married", read.GetProperty("maritalStatusName").GetString());
        // Assert.Single both checks there is exactly one education and returns it for the next
        // check.
        var education = Assert.Single(read.GetProperty("educations").EnumerateArray());
        Assert.Equal("A", education.GetProperty("gradeName").GetString());
        Assert.Equal("Acme", Assert.Single(read.GetProperty("experience").EnumerateArray()).GetProperty("companyName").GetString());

        // The Sorting text also filters on the code: a code that is no sort path finds that one candidate.
        var code = second.GetProperty("code").GetString();
        var byCode = await Get($"/api/app/candidate?Sorting={code}");
        var row = Items(byCode).Single(c => Id(c) == Id(second));
        Assert.Equal(job.GetProperty("jobTitle").GetString(), row.GetProperty("positionName").GetString());
        Assert.Equal("Married", row.GetProperty("maritalStatusName").GetString());
        // The plain list with a large page must also contain the first candidate.
        var all = await Get("/api/app/candidate?MaxResultCount=1000");
        Assert.Contains(Items(all), c => Id(c) == Id(first));

        // The update sets maritalStatusId to 1 and a new applied date; the stored code must not
        // change.
        var updated = await Put($"/api/app/candidate/{Id(first)}", new { name = "Ali K", firstName = "Ali", lastName = "K", appliedDate = "2026-03-01T00:00:00", jobPositionId = Id(job), genderId = 1, maritalStatusId = 1 });
        Assert.Equal("K", updated.GetProperty("lastName").GetString());
        Assert.Equal(first.GetProperty("code").GetString(), updated.GetProperty("code").GetString());

        // Ordering by "candidate.Id desc" with a page of one is expected to return the second
        // candidate, the later of the two created here.
        Assert.Equal(Id(second), Id(Items(await Get("/api/app/candidate?Sorting=candidate.Id desc&MaxResultCount=1")).Single()));
        await Delete($"/api/app/candidate/{Id(second)}");
        // After deletion the candidate is gone from the list, and its read gives 404.
        Assert.DoesNotContain(Items(await Get("/api/app/candidate?MaxResultCount=1000")), c => Id(c) == Id(second));
        await Call(HttpMethod.Get, $"/api/app/candidate/{Id(second)}", expected: HttpStatusCode.NotFound);
    }

    /// <summary>
    /// Each case gives a route, the text field to check and a JSON body template in which "{v}"
    /// marks the value of that field.
    /// </summary>
    [Theory]
    [InlineData("education", "degree", "{\"gradeId\":1,\"degree\":\"{v}\",\"institution\":\"PU\",\"startDate\":\"2018-01-01T00:00:00\"}")]
    [InlineData("experience", "companyName", "{\"companyName\":\"{v}\",\"position\":\"Dev\",\"startDate\":\"2020-01-01T00:00:00\"}")]
    public async Task Candidate_educations_and_experiences_are_created_read_listed_updated_and_deleted(string route, string field, string template)
    {
        var (departmentId, typeId, _) = await DepartmentAndType();
        var candidateId = Id(await Candidate(Id(await JobPosition(departmentId, typeId, Unique("Edu"))), "Edu"));
        // Substitutes the value into the template, adds candidateId and turns the dictionary back
        // into a JsonElement to post. No JSON escaping is needed because the values are Unique
        // texts of letters, hex digits and dashes.
        JsonElement Body(string v)
        {
            var e = JsonSerializer.Deserialize<Dictionary<string, object>>(template.Replace("{v}", v))!;
            e["candidateId"] = candidateId;
            return JsonSerializer.SerializeToElement(e);
        }
        var a = Unique("A");
        var first = Id(await Post($"/api/app/{route}", Body(a)));
        // As in the lookup test, "B" replaces the first letter so the second row sorts ahead of
        // the first when descending.
        var second = Id(await Post($"/api/app/{route}", Body("B" + a[1..])));

        var read = await Get($"/api/app/{route}/{first}");
        Assert.Equal(a, read.GetProperty(field).GetString());
        Assert.Equal(candidateId, read.GetProperty("candidateId").GetInt32());

        var sorted = Items(await Get($"/api/app/{route}?Sorting={field}%20desc&MaxResultCount=1000")).Select(Id).ToList();
        // The >= 0 check keeps a missing row from passing, since IndexOf gives -1 for it.
        Assert.True(sorted.IndexOf(second) >= 0 && sorted.IndexOf(second) < sorted.IndexOf(first));

        // Put with the same template changes only the checked field and must echo the new value.
        Assert.Equal(a + "x", (await Put($"/api/app/{route}/{first}", Body(a + "x"))).GetProperty(field).GetString());
        await Delete($"/api/app/{route}/{second}");
        await Call(HttpMethod.Get, $"/api/app/{route}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Unknown_ids_and_a_position_whose_department_is_gone_are_not_found()
    {
        // Id 987654 is taken to be unused, so the read gives 404.
        await Call(HttpMethod.Get, "/api/app/job-position/987654", expected: HttpStatusCode.NotFound);

        // The department is required: reading fails and the list's inner join drops the position.
        var (_, typeId, _) = await DepartmentAndType();
        // The create accepts the unknown department id 987654 and returns an id; only reading and
        // listing expose the missing department.
        var orphan = Id(await JobPosition(987654, typeId, Unique("Orphan")));
        await Call(HttpMethod.Get, $"/api/app/job-position/{orphan}", expected: HttpStatusCode.NotFound);
        Assert.DoesNotContain(Items(await Get("/api/app/job-position?MaxResultCount=1000")), j => Id(j) == orphan);
    }
}
