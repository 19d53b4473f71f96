/*
 * Tests the HR host's attendance HTTP API end to end through the base class's Post, Get, Put,
 * Delete and Call helpers. They cover name lookups, biometric machine records, manual attendance
 * rows, status changes, the per-hour rate and pulling punches from a device. Each device is a
 * loopback TCP listener that writes fixed punch lines to whoever connects, so machine creation and
 * pulls find something listening. Stopping a listener makes that address unreachable. The helpers
 * build a fresh branch, department, employee and optional shift for each test, so each test reads
 * back only its own employee's rows.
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

/// <summary>
/// The host comes from HRMSHostFixture through the base class, so rows from other tests may exist;
/// assertions filter by this test's employee ids or only bound totals from below.
/// </summary>
public class AttendanceTests : HRMSTestBase
{
    public AttendanceTests(HRMSHostFixture host) : base(host)
    {
    }

    /// <summary>Plays the attendance device on 127.0.0.1: each connection gets the punch lines, then is closed.</summary>
    private static TcpListener Device(params string[] punches)
    {
        // Port 0 makes the operating system pick a free port, which PortOf reads back after Start.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The accept loop runs in the background: each connection receives every punch line in the
        // given order, each followed by a newline, and is then disposed, so a second pull reads
        // the same lines again.
        _ = Task.Run(async () =>
        {
            try
            {
                // The loop ends only when Stop makes the pending accept throw, which the catch
                // below swallows.
                while (true)
                {
                    using var client = await listener.AcceptTcpClientAsync();
                    await client.GetStream().WriteAsync(Encoding.UTF8.GetBytes(string.Concat(punches.Select(p => p + "\n"))));
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        });
        return listener;
    }

    private static int PortOf(TcpListener device) => ((IPEndPoint)device.LocalEndpoint).Port;

    private static int Id(JsonElement e) => e.GetProperty("id").GetInt32();

    /// <summary>
    /// Error responses carry their text under error.message; tests compare it with the server's
    /// exact wording.
    /// </summary>
    private static string? Message(JsonElement e) => e.GetProperty("error").GetProperty("message").GetString();

    /// <summary>An employee of a new branch and department, with current info on a new shift when times are given.</summary>
    private async Task<int> Employee(decimal salary, string? checkIn = null, string? checkOut = null)
    {
        // Every call creates a new branch and department, so two employees never share them.
        var branch = Id(await Post("/api/app/branch", new { branchCode = "ATT", name = "Attendance branch" }));
        var department = Id(await Post("/api/app/department", new { code = "ATT", name = "Attendance dept", isActive = true }));
        var employee = Id(await Post("/api/app/employee", new
        {
            name = "Punch", fatherName = "Clock", countryId = 1, genderId = 1, maritalStatusId = 1,
            cityId = 1, nationalityId = 1, branchId = branch, departmentId = department, basicSalary = salary
        }));
        // Without a check-in time no shift or current info is created, which the tests use to
        // reach the "current info not found" and skipped-employee paths.
        if (checkIn != null)
        {
            var shift = Id(await Post("/api/app/shift", new { name = "Att shift", checkInTime = checkIn, checkOutTime = checkOut }));
            await Post("/api/app/employee-current-info", new { employeeId = employee, name = "current", employmentTypeId = 1, payGradeId = 1, statusId = 1, shiftId = shift });
        }
        return employee;
    }

    /// <summary>
    /// The defaults give a 09:00–17:30 day with status 1 and machine number 1; the remarks value
    /// "hand" lets the machine test tell manual rows from fetched ones.
    /// </summary>
    private Task<JsonElement> Attendance(int employee, string date, string timeIn = "09:00:00", string timeOut = "17:30:00", int statusId = 1) =>
        Post("/api/app/attendance", new { employeeid = employee, transationDate = date, timeIn, timeOut, attendanceTypeId = 1, attendanceStatusId = statusId, machineNo = 1, remarks = "hand" });

    /// <summary>
    /// Both ends of the date range are included, as the machine test shows: its 2030-07-03 row
    /// comes back for a query ending on that date.
    /// </summary>
    private async Task<JsonElement[]> Rows(int employee, string from, string to) =>
        (await Get($"/api/app/attendance?EmployeeId={employee}&StartDate={from}&EndDate={to}&MaxResultCount=100")).GetProperty("items").EnumerateArray().ToArray();

    private async Task NameLookupCrud(string route)
    {
        var first = Id(await Post(route, new { name = "First" }));
        var second = Id(await Post(route, new { name = "Second" }));

        Assert.Equal("Second", (await Get($"{route}/{second}")).GetProperty("name").GetString());

        // Sorting by id descending with a page of two is expected to return the two ids just
        // created, newest first; totalCount is only checked as at least 2 because other rows may
        // already exist.
        var page = await Get($"{route}?Sorting=id desc&MaxResultCount=2");
        Assert.True(page.GetProperty("totalCount").GetInt64() >= 2);
        Assert.Equal(new[] { second, first }, page.GetProperty("items").EnumerateArray().Select(Id).ToArray());

        Assert.Equal("Renamed", (await Put($"{route}/{first}", new { name = "Renamed" })).GetProperty("name").GetString());
        await Delete($"{route}/{second}");
        await Call(HttpMethod.Get, $"{route}/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public Task Attendance_statuses_are_created_read_listed_updated_and_deleted() => NameLookupCrud("/api/app/attendance-status");

    [Fact]
    public Task Attendance_types_are_created_read_listed_updated_and_deleted() => NameLookupCrud("/api/app/attendance-type");

    [Fact]
    public async Task Machines_are_created_read_listed_updated_and_deleted()
    {
        // Both devices must be listening, because machine creation refuses an address it cannot
        // reach, as the next test shows.
        using var gate = Device();
        using var door = Device();
        var first = Id(await Post("/api/app/machine", new { machineName = "Gate", machineNo = 1, ipAddress = "127.0.0.1", port = PortOf(gate) }));
        var second = Id(await Post("/api/app/machine", new { machineName = "Door", machineNo = 2, ipAddress = "127.0.0.1", port = PortOf(door) }));

        var read = await Get($"/api/app/machine/{second}");
        Assert.Equal("Door", read.GetProperty("machineName").GetString());
        Assert.Equal(PortOf(door), read.GetProperty("port").GetInt32());

        var page = await Get("/api/app/machine?Sorting=id desc&MaxResultCount=2");
        Assert.Equal(new[] { second, first }, page.GetProperty("items").EnumerateArray().Select(Id).ToArray());

        var updated = await Put($"/api/app/machine/{first}", new { machineName = "Main gate", machineNo = 1, ipAddress = "127.0.0.1", port = PortOf(gate) });
        Assert.Equal("Main gate", updated.GetProperty("machineName").GetString());
        await Delete($"/api/app/machine/{second}");
        await Call(HttpMethod.Get, $"/api/app/machine/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Machine_create_refuses_an_unreachable_device_and_a_taken_address()
    {
        // Starting and then stopping the listener leaves a port number that nothing listens on.
        var down = Device();
        var downPort = PortOf(down);
        down.Stop();
        // An unreachable device is refused with 403, and the connectivity check reports false for
        // the same port.
        var refused = await Call(HttpMethod.Post, "/api/app/machine", new { machineName = "Off", machineNo = 1, ipAddress = "127.0.0.1", port = downPort }, HttpStatusCode.Forbidden);
        Assert.Equal("The provided machine is not connected or not reachable.", Message(refused));
        Assert.False((await Post($"/api/app/machine/is-machine-connected?ipAddress=127.0.0.1&port={downPort}", new { })).GetBoolean());

        using var device = Device();
        var port = PortOf(device);
        Assert.True((await Post($"/api/app/machine/is-machine-connected?ipAddress=127.0.0.1&port={port}", new { })).GetBoolean());
        // The address check is false before registration and true after it; a second machine on
        // the same IP and port is then refused with 500, even with a different name and number.
        Assert.False((await Post($"/api/app/machine/check-ip-port-exists?ipAddress=127.0.0.1&port={port}", new { })).GetBoolean());
        await Post("/api/app/machine", new { machineName = "One", machineNo = 1, ipAddress = "127.0.0.1", port });
        Assert.True((await Post($"/api/app/machine/check-ip-port-exists?ipAddress=127.0.0.1&port={port}", new { })).GetBoolean());
        var duplicate = await Call(HttpMethod.Post, "/api/app/machine", new { machineName = "Two", machineNo = 2, ipAddress = "127.0.0.1", port }, HttpStatusCode.InternalServerError);
        Assert.Equal("A machine with the same IP address and port already exists.", Message(duplicate));
    }

    [Fact]
    public async Task Attendances_are_created_read_listed_updated_and_deleted()
    {
        var employee = await Employee(30000, "09:00:00", "17:30:00");
        var first = Id(await Attendance(employee, "2030-03-04"));
        var second = Id(await Attendance(employee, "2030-03-05", timeOut: "00:00:00"));
        // The fine is dated the evening of 2030-03-05 and is expected as 120 on that day's row.
        await Post("/api/app/fine-amount", new { name = "Late", employeeId = employee, departmentId = 1, amount = 120, transactionDate = "2030-03-05T18:00:00" });

        var read = await Get($"/api/app/attendance/{second}");
        Assert.Equal("2030-03-05", read.GetProperty("transationDate").GetString());

        // SkipCount=1 with MaxResultCount=1 returns only the second of the two rows, while
        // totalCount still counts both.
        var page = await Get($"/api/app/attendance?EmployeeId={employee}&StartDate=2030-03-01&EndDate=2030-03-31&SkipCount=1&MaxResultCount=1");
        Assert.Equal(2, page.GetProperty("totalCount").GetInt64());
        var row = Assert.Single(page.GetProperty("items").EnumerateArray());
        Assert.Equal(second, Id(row));
        Assert.Equal("Punch", row.GetProperty("employeeName").GetString());
        Assert.Equal("Attendance dept", row.GetProperty("departmentName").GetString());
        Assert.Equal(30000m, row.GetProperty("basicSalary").GetDecimal());
        // 8.5 is the length of the 09:00–17:30 shift, and it is expected even though this row's
        // time out is 00:00:00.
        Assert.Equal(8.5, row.GetProperty("totalWorkingHours").GetDouble());
        Assert.Equal(120m, row.GetProperty("fineAmount").GetDecimal());

        var month = await Rows(employee, "2030-03-01", "2030-03-31");
        // Every row of the month carries the month totals: 2 days present and 2 × 8.5 = 17.0
        // hours.
        Assert.All(month, r => Assert.Equal(2, r.GetProperty("monthlyTotalDaysPresent").GetInt32()));
        Assert.All(month, r => Assert.Equal(17.0, r.GetProperty("monthlyTotalWorkingHours").GetDouble()));

        var updated = await Put($"/api/app/attendance/{first}", new { employeeid = employee, transationDate = "2030-03-04", timeIn = "08:00:00", timeOut = "17:30:00", attendanceTypeId = 1, attendanceStatusId = 1, machineNo = 1, remarks = "fixed" });
        Assert.Equal("fixed", updated.GetProperty("remarks").GetString());
        await Delete($"/api/app/attendance/{second}");
        await Call(HttpMethod.Get, $"/api/app/attendance/{second}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Daily_and_sheet_lists_show_todays_attendance_with_names()
    {
        var employee = await Employee(30000);
        var status = Id(await Post("/api/app/attendance-status", new { name = "On time" }));
        // The UTC date is used here, and the 2030 row added next must not appear in either the
        // daily list or the sheet list.
        var today = DateTime.UtcNow.ToString("yyyy-MM-dd");
        var id = Id(await Attendance(employee, today, statusId: status));
        await Attendance(employee, "2030-01-01");

        var daily = Assert.Single((await Get($"/api/app/attendance/daily-attendances?EmployeeId={employee}")).GetProperty("items").EnumerateArray());
        Assert.Equal(id, Id(daily));
        Assert.Equal("Punch", daily.GetProperty("employeeName").GetString());
        Assert.Equal("On time", daily.GetProperty("attendanceStatusName").GetString());

        var sheet = Assert.Single((await Get($"/api/app/attendance/sheet-attendance?EmployeeId={employee}")).GetProperty("items").EnumerateArray());
        Assert.Equal(id, Id(sheet));
        Assert.Equal((await Get($"/api/app/employee/{employee}")).GetProperty("code").GetString(), sheet.GetProperty("employeeCode").GetString());
        // The branch name is expected as the branch code, a space, then the branch's own name; the
        // code is taken from the row rather than assumed.
        Assert.Equal(sheet.GetProperty("branchCode").GetString() + " Attendance branch", sheet.GetProperty("branchName").GetString());
    }

    [Fact]
    public async Task Status_update_covers_every_record_of_that_employee_and_day()
    {
        var employee = await Employee(30000);
        var status = Id(await Post("/api/app/attendance-status", new { name = "Excused" }));
        var morning = Id(await Attendance(employee, "2030-05-06", timeOut: "00:00:00"));
        await Attendance(employee, "2030-05-06", timeIn: "00:00:00");
        await Attendance(employee, "2030-05-07");

        // A single record id changes the status of both 2030-05-06 rows, while 2030-05-07 keeps
        // status 1; ordering by date puts the two same-day rows first.
        await Call(HttpMethod.Put, $"/api/app/attendance/attendance-status?attendanceId={morning}&newStatusId={status}");
        var rows = await Rows(employee, "2030-05-06", "2030-05-07");
        Assert.Equal(new[] { status, status, 1 }, rows.OrderBy(r => r.GetProperty("transationDate").GetString()).Select(r => r.GetProperty("attendanceStatusId").GetInt32()).ToArray());

        // An unknown status id fails with 500, while an unknown attendance id gives 404.
        await Call(HttpMethod.Put, $"/api/app/attendance/attendance-status?attendanceId={morning}&newStatusId=987654", expected: HttpStatusCode.InternalServerError);
        await Call(HttpMethod.Put, $"/api/app/attendance/attendance-status?attendanceId=987654&newStatusId={status}", expected: HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Per_hour_rate_is_salary_over_weekdays_times_shift_hours()
    {
        // September 2026 has 22 weekdays; an 8-hour shift gives 35200 / 176.
        var employee = await Employee(35200, "09:00:00", "17:00:00");
        // A mid-month date is expected to use the whole month's 22 weekdays, and the 09:00–17:00
        // shift gives the 8 hours.
        Assert.Equal(200m, (await Get($"/api/app/attendance/employee-dynamic-per-hour-rate?employeeId={employee}&month=2026-09-15")).GetDecimal());

        var withoutInfo = await Employee(35200);
        // An employee without current info is refused with 500, and the message names the employee
        // id.
        var error = await Call(HttpMethod.Get, $"/api/app/attendance/employee-dynamic-per-hour-rate?employeeId={withoutInfo}&month=2026-09-15", expected: HttpStatusCode.InternalServerError);
        Assert.Equal($"Current info for employee {withoutInfo} not found.", Message(error));
    }

    [Fact]
    public async Task Machine_punches_are_saved_with_overtime_against_the_shift()
    {
        var worker = await Employee(30000, "09:00:00", "17:30:00");
        var noInfo = await Employee(30000);
        var noShift = await Employee(30000);
        // This current info has shiftId 0, and the pull is expected to save no rows for this
        // employee.
        await Post("/api/app/employee-current-info", new { employeeId = noShift, name = "current", employmentTypeId = 1, payGradeId = 1, statusId = 1, shiftId = 0 });
        await Attendance(worker, "2030-07-03");
        // The third field is 0 on punches that land in timeIn and 1 on those that land in timeOut;
        // the pull still succeeds with a line whose id is not a number.
        using var device = Device(
            $"{worker},1,0,2030-07-01 08:30:00,0",
            $"{worker},1,1,2030-07-01 18:00:00,0",
            $"{worker},1,1,2030-07-02 18:45:00,0",
            $"{worker},1,0,2030-07-03 07:00:00,0",
            $"{noInfo},1,0,2030-07-01 08:00:00,0",
            $"{noShift},1,0,2030-07-01 08:00:00,0",
            "badge,1,0,2030-07-01 08:00:00,0");
        var name = $"Gate {PortOf(device)}";
        await Post("/api/app/machine", new { machineName = name, machineNo = 7, ipAddress = "127.0.0.1", port = PortOf(device) });

        await Get($"/api/app/attendance/attendance-from-machine?ipAddress=127.0.0.1&port={PortOf(device)}&machineName={Uri.EscapeDataString(name)}");
        // The second pull reads the same punches again, and the row count below stays at 3, so
        // repeated punches add no rows.
        await Get($"/api/app/attendance/attendance-from-machine?ipAddress=127.0.0.1&port={PortOf(device)}&machineName={Uri.EscapeDataString(name)}");

        var rows = (await Rows(worker, "2030-07-01", "2030-07-03")).OrderBy(r => r.GetProperty("transationDate").GetString()).ToArray();
        Assert.Equal(3, rows.Length);
        // 08:30 is 30 minutes before 09:00 and 18:00 is 30 minutes after 17:30, giving 60; machine
        // number 7 comes from the registered machine.
        Assert.Equal(("08:30:00", "18:00:00", 60, 7), (rows[0].GetProperty("timeIn").GetString(), rows[0].GetProperty("timeOut").GetString(), rows[0].GetProperty("overTimeMinutes").GetInt32(), rows[0].GetProperty("machineNo").GetInt32()));
        // With no in-punch on 2030-07-02, timeIn is 00:00:00, and 18:45 − 17:30 gives 75 minutes
        // of overtime.
        Assert.Equal(("00:00:00", "18:45:00", 75), (rows[1].GetProperty("timeIn").GetString(), rows[1].GetProperty("timeOut").GetString(), rows[1].GetProperty("overTimeMinutes").GetInt32()));
        Assert.Equal($"Auto-fetched from biometric machine: {name}", rows[1].GetProperty("remarks").GetString());
        // 2030-07-03 already had a manual row, so the 07:00 punch leaves it in place and its
        // remarks stay "hand".
        Assert.Equal("hand", rows[2].GetProperty("remarks").GetString());
        Assert.Empty(await Rows(noInfo, "2030-07-01", "2030-07-03"));
        Assert.Empty(await Rows(noShift, "2030-07-01", "2030-07-03"));
    }

    [Fact]
    public async Task Machine_pull_refuses_an_unknown_machine_and_a_device_that_is_down()
    {
        var device = Device();
        var port = PortOf(device);
        await Post("/api/app/machine", new { machineName = "Sleepy", machineNo = 8, ipAddress = "127.0.0.1", port });
        // A machine name that does not match the one registered at this address gives 404 while
        // the device is still up.
        await Call(HttpMethod.Get, $"/api/app/attendance/attendance-from-machine?ipAddress=127.0.0.1&port={port}&machineName=Other", expected: HttpStatusCode.NotFound);

        device.Stop();
        // Once the device is stopped, pulling from the registered machine fails with 500 and a
        // connection message.
        var error = await Call(HttpMethod.Get, $"/api/app/attendance/attendance-from-machine?ipAddress=127.0.0.1&port={port}&machineName=Sleepy", expected: HttpStatusCode.InternalServerError);
        Assert.Equal("Unable to connect to the attendance machine.", Message(error));
    }
}
