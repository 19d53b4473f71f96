/*
 * Manages attendance records: standard create, read, update and delete through the base class
 * under the HRMS.Attendances permissions, plus importing punches from a biometric device through
 * one zkemkeeper CZKEM object. The import first checks the device with a two-second connection
 * race, then disables the device, reads its whole log, folds punches into one row per employee per
 * day and inserts them in a single batch. The list methods return today's rows joined with
 * employee, branch or status names. GetListAsync also adds, per employee, fine, advance,
 * allowance, loan installment and benefit figures for the date range, plus monthly day and hour
 * totals. Other methods change a day's status and derive an hourly rate from basic salary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Departments;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Attendances;


/// <summary>
/// The class-level policy applies to every method; create, update and delete also need the policy
/// names set in the constructor, and UpdateAttendanceStatusAsync needs its own method-level policy.
/// </summary>
[Authorize("HRMS.Attendances")]
public class AttendanceAppService : CrudAppService<Attendance,AttendanceDto, int,AttendancePagedAndSortedResultRequestDto, CreateUpdateAttendanceDto>, IAttendanceService
{
    private readonly IAttendanceRepository _attendanceRepository;
    private readonly AttendanceMachine.IMachineRepository _machineRepository;
    private readonly Employee.Employees.IEmployeeRepository _employeeRepository;
    private readonly AttendanceStatusess.IAttendanceStatusRepository _attendanceStatusRepository;
    private readonly IRepository<AT.HRMS.Genders.Gender, int> _genderRepository;
    private readonly Organization.Departments.IDepartmentRepository _departmentRepository;
    private readonly AttendanceTypes.IAttendanceTypeRepository _attendanceTypeRepository;
    private readonly Organization.Shifts.IShiftRepository _shiftRepository;
    private readonly Employee.CurrentInfo.IEmployeeCurrentInfoRepository _employeeCurrentInfoRepository;
    private readonly FineManagement.FineAmounts.IFineAmountRepository _fineAmountRepository;
    private readonly Advance_Amounts.Advance_Payment.IAdvancePaymentRepository _advancePaymentRepository;
    private readonly Allownce.AllowanceTypes.IAllowanceTypeRepository _allowanceTypeRepository;
    private readonly Allownce.AllowanceItems.IAllowanceItemRepository _allowanceItemRepository;
    private readonly Employee.Benifits.IEmployeeBenifitRepository _employeeBenifitRepository;
    private readonly Loan.LoanApplications.ILoanApplicationRepository _loanApplicationRepository;
    private readonly Loan.LoanInstallments.ILoanInstallmentRepository _loanInstallmentRepository;
    private readonly IBranchRepository _branchRepository;
    /// <summary>
    /// One CZKEM object per service instance, created in the constructor rather than injected, so
    /// the connection opened in IsMachineConnected is the one GetAttendanceFromMachine then reads
    /// through.
    /// </summary>
    private readonly zkemkeeper.CZKEM _zkemkeeper;

    /// <summary>
    /// Only the attendance repository goes to the base class, so Repository and
    /// _attendanceRepository are the same object and either may be used for attendance rows.
    /// </summary>
    public AttendanceAppService(
        IAttendanceRepository attendanceRepository,
        AttendanceMachine.IMachineRepository machineRepository,
        AttendanceStatusess.IAttendanceStatusRepository attendanceStatusRepository,
        AttendanceTypes.IAttendanceTypeRepository attendanceTypeRepository,
        Employee.Employees.IEmployeeRepository employeeRepository,
        Employee.CurrentInfo.IEmployeeCurrentInfoRepository employeeCurrentInfoRepository,
        Organization.Shifts.IShiftRepository shiftRepository,
        IRepository<AT.HRMS.Genders.Gender, int> genderRepository,
        IDepartmentRepository departmentRepository,
         Allownce.AllowanceItems.IAllowanceItemRepository allowanceItemRepository,
        FineManagement.FineAmounts.IFineAmountRepository fineAmountRepository,
        Advance_Amounts.Advance_Payment.IAdvancePaymentRepository advancePaymentRepository,
        Allownce.AllowanceTypes.IAllowanceTypeRepository allowanceTypeRepository,
        Employee.Benifits.IEmployeeBenifitRepository employeeBenifitRepository,
        Loan.LoanApplications.ILoanApplicationRepository loanApplicationRepository,
        Loan.LoanInstallments.ILoanInstallmentRepository loanInstallmentRepository,
        IBranchRepository branchRepository
        ) : base(attendanceRepository)
    {
        // The base CrudAppService checks these names on its create, update and delete calls, on
        // top of the class-level policy.
        CreatePolicyName = "HRMS.Attendances.Create";
        UpdatePolicyName = "HRMS.Attendances.Edit";
        DeletePolicyName = "HRMS.Attendances.Delete";
        _attendanceRepository = attendanceRepository;
        _machineRepository = machineRepository;
        _attendanceStatusRepository = attendanceStatusRepository;
        _attendanceTypeRepository = attendanceTypeRepository;
        _employeeRepository = employeeRepository;
        _employeeCurrentInfoRepository = employeeCurrentInfoRepository;
        _shiftRepository = shiftRepository;
        _genderRepository = genderRepository;
        _departmentRepository = departmentRepository;
        _fineAmountRepository = fineAmountRepository;
        _advancePaymentRepository = advancePaymentRepository;
        _allowanceTypeRepository = allowanceTypeRepository;
        _allowanceItemRepository = allowanceItemRepository;
        _employeeBenifitRepository = employeeBenifitRepository;
        _loanApplicationRepository = loanApplicationRepository;
        _loanInstallmentRepository = loanInstallmentRepository;
        _branchRepository = branchRepository;
        _zkemkeeper = new zkemkeeper.CZKEM();
    }


    /// <summary>
    /// Runs the blocking Connect_Net on the thread pool and races it against a two-second delay;
    /// any exception from the connect call turns into false.
    /// </summary>
    private async Task<bool> IsMachineConnected(string ipAddress, int port)
    {
        var connectTask = Task.Run(() =>
        {
            try
            {
                return _zkemkeeper.Connect_Net(ipAddress, port);
            }
            catch
            {
                return false;
            }
        });

        var timeoutTask = Task.Delay(TimeSpan.FromSeconds(2));
        // The result is true only when the connect task finishes first and returns true; because
        // of the short-circuit, the connect task is awaited only once it is complete. A connect
        // that succeeds after three seconds still yields false here, and its late result is
        // discarded.
        return await Task.WhenAny(connectTask, timeoutTask) == connectTask && await connectTask;
    }

    public async Task GetAttendanceFromMachine(string ipAddress, int port, string machineName)
    {
        // The device must be registered with exactly this IP, port and name before it is
        // contacted.
        var machine = await _machineRepository.GetAsync(m => m.IpAddress == ipAddress && m.Port == port && m.MachineName == machineName);
        if (machine == null)
        {
            throw new Exception("Machine with the specified IP, Port, and Name not found. Please enter the correct details.");
        }

        // Device commands below assume the connection opened by this call on the shared CZKEM
        // object.
        if (!await IsMachineConnected(ipAddress, port))
        {
            throw new Exception("Unable to connect to the attendance machine.");
        }

        // The device is disabled while its log is read and re-enabled afterwards, also when an
        // exception stops the read.
        _zkemkeeper.EnableDevice(1, false);
        // Loads the device's general log into the SDK buffer; SSR_GetGeneralLogData below then
        // returns its records one by one for machine number 1.
        _zkemkeeper.ReadAllGLogData(1);
        List<Attendance> attendanceList = new List<Attendance>();

        // Every imported row gets attendance type 1 and status 2; dwWorkCode is passed by
        // reference on each read and is not used afterwards.
        int machineNumber = 1;
        int employeeId;
        int attendanceTypeId = 1;
        int attendanceStatusId = 2;
        int dwWorkCode = 0;

        try
        {
        // Each call yields the next record (enrollment number as a string, punch mode and time
        // parts) until it returns false at the end of the buffer.
        while (_zkemkeeper.SSR_GetGeneralLogData(machineNumber, out string employeeIdString, out int lastStatus, out int inOutMode,
            out int year, out int month, out int day, out int hour, out int minute, out int second, ref dwWorkCode))
        {
            // Enrollment numbers that are not integers are skipped silently, as are employees
            // without current info or whose shift cannot be found.
            if (!int.TryParse(employeeIdString, out employeeId))
            {
                continue;
            }

            var employeeCurrentInfo = await _employeeCurrentInfoRepository.FirstOrDefaultAsync(e => e.EmployeeId == employeeId);
            if (employeeCurrentInfo == null)
            {
                continue;
            }

            var shift = await _shiftRepository.FindAsync(employeeCurrentInfo.ShiftId);
            if (shift == null)
            {
                continue;
            }

            // TimeOnly.FromTimeSpan throws for shift times outside one day, which ends the read
            // through the finally block with nothing inserted.
            TimeOnly shiftStart = TimeOnly.FromTimeSpan(shift.CheckInTime);
            TimeOnly shiftEnd = TimeOnly.FromTimeSpan(shift.CheckOutTime);

            // An invalid date from the device throws here, with the same result: the device is
            // re-enabled and no rows of this pull are saved.
            var transactionDate = new DateTime(year, month, day);
            var transactionTime = new TimeOnly(hour, minute, second);
            var transactionDateOnly = DateOnly.FromDateTime(transactionDate);

            // A row already stored for this employee and date causes every later punch of that day
            // to be skipped, so rerunning the import neither duplicates rows nor updates stored
            // ones.
            var existingAttendance = await Repository.FirstOrDefaultAsync(a => a.Employeeid == employeeId && a.transationDate == transactionDateOnly);
            if (existingAttendance != null)
            {
                continue;
            }

            int overtimeMinutes = 0;
            // Mode 0 is taken as check-in and mode 1 as check-out; any other mode leaves both
            // times at midnight and adds no overtime.
            TimeOnly timeIn = inOutMode == 0 ? transactionTime : TimeOnly.MinValue;
            TimeOnly timeOut = inOutMode == 1 ? transactionTime : TimeOnly.MinValue;

            // Calculate overtime
            if (inOutMode == 0 && transactionTime < shiftStart)
            {
                // Early check-in counts as overtime: shift start 09:00, punch 08:30 gives 30
                // minutes.
                overtimeMinutes += (int)(shiftStart - transactionTime).TotalMinutes;
            }
            if (inOutMode == 1 && transactionTime > shiftEnd)
            {
                // Late check-out counts too: shift end 17:00, punch 18:15:50 gives 75 minutes,
                // since the cast drops the fractional minutes.
                overtimeMinutes += (int)(transactionTime - shiftEnd).TotalMinutes;
            }

            // A second punch of the same day in this pull fills the other time of that day's row.
            var pending = attendanceList.FirstOrDefault(a => a.Employeeid == employeeId && a.transationDate == transactionDateOnly);
            if (pending != null)
            {
                // A later punch of the same mode replaces the stored time while its overtime still
                // adds up: check-ins at 08:30 and 08:45 on a 09:00 shift leave TimeIn 08:45 with
                // 30 + 15 = 45 minutes.
                pending.TimeIn = inOutMode == 0 ? transactionTime : pending.TimeIn;
                pending.TimeOut = inOutMode == 1 ? transactionTime : pending.TimeOut;
                pending.OverTimeMinutes += overtimeMinutes;
                continue;
            }

            // The first punch of an employee's day in this pull creates the row, tagged with the
            // machine's number and name.
            var attendance = new Attendance
            {
                Employeeid = employeeId,
                transationDate = transactionDateOnly,
                TimeIn = timeIn,
                TimeOut = timeOut,
                AttendanceTypeId = attendanceTypeId,
                AttendanceStatusId = attendanceStatusId,
                MachineNo = machine.MachineNo,
                OverTimeMinutes = overtimeMinutes,
                Remarks = $"Auto-fetched from biometric machine: {machineName}"
            };

            attendanceList.Add(attendance);
        }
        }
        finally
        {
            // Runs on success and on any exception inside the loop, so the device is not left
            // disabled.
            _zkemkeeper.EnableDevice(1, true);
        }
        if (attendanceList.Count > 0)
        {
            // All rows of the pull are inserted in one call after the loop.
            await Repository.InsertManyAsync(attendanceList);
        }
    }


    /// <summary>
    /// Returns only today's rows, by UTC date; an EmployeeId of zero or less means all employees.
    /// The inner join drops rows whose employee does not exist, and the branch join is a left join.
    /// </summary>
    public async Task<PagedResultDto<AttendanceDto>> GetListSheetAttendance(AttendancePagedAndSortedResultRequestDto input)
    {
        var queryable = await _attendanceRepository.GetQueryableAsync();
        // The UTC date can differ from the server's local date around midnight.
        var today = DateOnly.FromDateTime(DateTime.UtcNow);

        var employeequeryable = await _employeeRepository.GetQueryableAsync();
        var branchqueryable = await _branchRepository.GetQueryableAsync();

        var query = from attendance in queryable
                    join emp in employeequeryable on attendance.Employeeid equals emp.Id
                    from branch in branchqueryable.Where(b => b.Id == emp.BranchId).DefaultIfEmpty()
                    where (input.EmployeeId <= 0 || attendance.Employeeid == input.EmployeeId)
                          && attendance.transationDate == today
                    select new
                    {
                        attendance,
                        employeeName = emp.Name,
                        employeeCode = emp.Code,
                        BranchName = branch != null ? branch.BranchCode + " " + branch.Name : string.Empty,
                        BranchCode = branch != null ? branch.BranchCode : string.Empty
                    };

        // Counted before paging, so totalCount is the number of today's rows matching the filter
        // rather than the page size.
        var totalCount = query.Count();

        var attendances = await AsyncExecuter.ToListAsync(
            query
                .OrderBy(j => j.attendance.transationDate)  // Default order by transaction date
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
        );

        var attendanceDtos = attendances
            .Select(joined =>
            {
                // The mapper copies the entity fields; the joined names are set afterwards because
                // the entity does not carry them.
                var dto = ObjectMapper.Map<Attendance, AttendanceDto>(joined.attendance);
                dto.EmployeeName = joined.employeeName;
                dto.EmployeeCode = joined.employeeCode;
                dto.BranchName = joined.BranchName;
                dto.BranchCode = joined.BranchCode;
                return dto;
            })
            .ToList();

        return new PagedResultDto<AttendanceDto>(totalCount, attendanceDtos);
    }

    
    /// <summary>
    /// Same filter, paging and count as GetListSheetAttendance, but joins the status name instead
    /// of the branch; rows whose status id has no match get an empty name.
    /// </summary>
    public async Task<PagedResultDto<AttendanceDto>> GetListDailyAttendances(AttendancePagedAndSortedResultRequestDto input)
    {
        var queryable = await _attendanceRepository.GetQueryableAsync();
        var today = DateOnly.FromDateTime(DateTime.UtcNow);

        var employeequeryable = await _employeeRepository.GetQueryableAsync();
        var statusqueryable = await _attendanceStatusRepository.GetQueryableAsync();

        var query = from attendance in queryable
                    join emp in employeequeryable on attendance.Employeeid equals emp.Id
                    from status in statusqueryable.Where(s => s.Id == attendance.AttendanceStatusId).DefaultIfEmpty()
                    where (input.EmployeeId <= 0 || attendance.Employeeid == input.EmployeeId)
                          && attendance.transationDate == today
                    select new
                    {
                        attendance,
                        employeeName = emp.Name,
                        AttendanceStatusName = status != null ? status.Name : string.Empty
                    };

        var totalCount = query.Count();

        var attendances = await AsyncExecuter.ToListAsync(
            query
                .OrderBy(j => j.attendance.transationDate)  // Default order by transaction date
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
        );

        var attendanceDtos = attendances
            .Select(joined =>
            {
                var dto = ObjectMapper.Map<Attendance, AttendanceDto>(joined.attendance);
                dto.EmployeeName = joined.employeeName;
                dto.AttendanceStatusName = joined.AttendanceStatusName;
                return dto;
            })
            .ToList();

        return new PagedResultDto<AttendanceDto>(totalCount, attendanceDtos);
    }

    /// <summary>
    /// Lists rows over an inclusive date range, then adds employee details, payroll amounts for
    /// that range and monthly summaries. Paging is applied to attendance rows before the department
    /// filter: totalCount includes rows outside the department, and rows whose employee is filtered
    /// out are dropped from the page.
    /// </summary>
    public override async Task<PagedResultDto<AttendanceDto>> GetListAsync(AttendancePagedAndSortedResultRequestDto input)
    {
        var queryable = await _attendanceRepository.GetQueryableAsync();

        // Without dates the range is today by UTC date; with only a start date it is that single
        // day.
        var startDate = input.StartDate.HasValue ? DateOnly.FromDateTime(input.StartDate.Value) : DateOnly.FromDateTime(DateTime.UtcNow);
        var endDate = input.EndDate.HasValue ? DateOnly.FromDateTime(input.EndDate.Value) : startDate;

        if (input.EmployeeId > 0)
            queryable = queryable.Where(a => a.Employeeid == input.EmployeeId);

        queryable = queryable.Where(a => a.transationDate >= startDate && a.transationDate <= endDate);

        var totalCount = await queryable.CountAsync();
        var attendances = await AsyncExecuter.ToListAsync(
            queryable
                .OrderBy(a => a.transationDate)
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
        );




        // All later lookups are limited to the employees on this page.
        var employeeIds = attendances.Select(a => a.Employeeid).Distinct().ToList();

        var employeequeryable = await _employeeRepository.GetQueryableAsync();
        if (input.DepartmentId.HasValue && input.DepartmentId > 0)
            employeequeryable = employeequeryable.Where(e => e.DepartmentId == input.DepartmentId);

        // Including Branch loads the navigation so the loop can read the branch code and name.
        employeequeryable = employeequeryable.Where(e => employeeIds.Contains(e.Id)).Include(e => e.Branch);
        var employees = await AsyncExecuter.ToListAsync(
            employeequeryable
        );

        // These reference tables are loaded in full and searched in memory for each row.
        var attendanceTypes = await _attendanceTypeRepository.GetListAsync();
        var attendanceStatuses = await _attendanceStatusRepository.GetListAsync();
        var genders = await _genderRepository.GetListAsync();
        var departments = await _departmentRepository.GetListAsync();

        // The date bounds cover whole days, from 00:00 on the start date to the last tick of the
        // end date, because these transaction dates are DateTime values.
        var fineAmounts = await _fineAmountRepository.GetListAsync(f => employeeIds.Contains(f.EmployeeId) && f.TransactionDate >= startDate.ToDateTime(TimeOnly.MinValue) && f.TransactionDate <= endDate.ToDateTime(TimeOnly.MaxValue));
        var advances = await _advancePaymentRepository.GetListAsync(x => employeeIds.Contains(x.EmployeeId) &&
     x.TransactionDate >= startDate.ToDateTime(TimeOnly.MinValue) &&
     x.TransactionDate <= endDate.ToDateTime(TimeOnly.MaxValue));



        // Benefits are not filtered by date; allowance items are reached through the benefit row
        // ids.
        var benefits = await _employeeBenifitRepository.GetListAsync(x => employeeIds.Contains(x.EmployeeId));
        var benefitIds = benefits.Select(b => b.Id).ToList();

        var allowanceItems = await _allowanceItemRepository.GetListAsync(x => benefitIds.Contains(x.EmployeeBenifitId));


        var loans = await _loanApplicationRepository.GetListAsync(x => employeeIds.Contains(x.EmployeeId));


        // Only unpaid installments dated in the range are kept; Include supplies LoanApplication
        // so the filter can reach the loan's employee.
        var installments = await (await _loanInstallmentRepository.GetQueryableAsync())
            .Include(x => x.LoanApplication)
            .Where(x => !x.IsPaid && x.Date >= startDate.ToDateTime(TimeOnly.MinValue)
    && x.Date <= endDate.ToDateTime(TimeOnly.MaxValue)
    && employeeIds.Contains(x.LoanApplication.EmployeeId))
            .ToListAsync();



        // Installments are joined back to the loaded loans to find their employee and summed per
        // employee: unpaid installments of 500 and 300 in the range give 800.
        var installmentLookup = installments
            .Join(loans,
                  installment => installment.LoanApplicationId,
                  loan => loan.Id,
                  (installment, loan) => new { installment.Amount, loan.EmployeeId })
            .GroupBy(x => x.EmployeeId)
            .ToDictionary(g => g.Key, g => g.Sum(x => x.Amount));


        // Sums the amounts of every allowance item under any of the employee's benefit rows, with
        // no filter on allowance type.
        var fuelItems = allowanceItems
            .Where(a => benefitIds.Contains(a.EmployeeBenifitId))
            .GroupBy(a => benefits.First(b => b.Id == a.EmployeeBenifitId).EmployeeId)
            .ToDictionary(g => g.Key, g => g.Sum(a => a.Amount));

        // Fines and advances in the range are summed per employee; when an employee has several
        // benefit rows, social security and provident fund come from the first one returned.
        var fineLookup = fineAmounts.GroupBy(f => f.EmployeeId).ToDictionary(g => g.Key, g => g.Sum(f => f.Amount));
        var advanceLookup = advances.GroupBy(a => a.EmployeeId).ToDictionary(g => g.Key, g => g.Sum(a => a.Amount));
        var socialSecurityLookup = benefits.GroupBy(b => b.EmployeeId).ToDictionary(g => g.Key, g => g.First().SocialSecurity);
        var providentFundLookup = benefits.GroupBy(b => b.EmployeeId).ToDictionary(g => g.Key, g => g.First().ProvidentFund);
        var attendanceDtos = new List<AttendanceDto>();

        // Each DTO gets its employee's totals for the whole range, so the same amounts repeat on
        // every row of that employee.
        foreach (var attendance in attendances)
        {
            // Employees removed by the department filter have no match here, so their rows are
            // left out.
            var emp = employees.FirstOrDefault(e => e.Id == attendance.Employeeid);
            if (emp == null) continue;

            var dto = ObjectMapper.Map<Attendance, AttendanceDto>(attendance);
            dto.EmployeeName = emp.Name;
            dto.EmployeeCode = emp.Code ?? string.Empty;
            dto.BranchCode = emp.Branch?.BranchCode ?? string.Empty;
            dto.BranchName = emp.Branch != null ? emp.Branch.BranchCode + " " + emp.Branch.Name : string.Empty;
            dto.FatherName = emp.FatherName;
            dto.BasicSalary = emp.BasicSalary;
            dto.DepartmentName = departments.FirstOrDefault(d => d.Id == emp.DepartmentId)?.Name ?? string.Empty;
            dto.GenderName = genders.FirstOrDefault(g => g.Id == emp.GenderId)?.Name ?? string.Empty;
            dto.AttendanceTypeName = attendanceTypes.FirstOrDefault(t => t.Id == attendance.AttendanceTypeId)?.Name ?? string.Empty;
            dto.AttendanceStatusName = attendanceStatuses.FirstOrDefault(s => s.Id == attendance.AttendanceStatusId)?.Name ?? string.Empty;
            dto.AttendanceStatusId = attendance.AttendanceStatusId;
            dto.FineAmount = fineLookup.ContainsKey(emp.Id) ? fineLookup[emp.Id] : 0;
            dto.AdvanceAmount = advanceLookup.ContainsKey(emp.Id) ? advanceLookup[emp.Id] : 0;
            dto.FuelAmount = fuelItems.ContainsKey(emp.Id) ? fuelItems[emp.Id] : 0;
            dto.InstallmentAmount = installmentLookup.ContainsKey(emp.Id) ? installmentLookup[emp.Id] : 0;
            // An employee without a benefit row gets the type's default value.
            dto.SocialSecurity = socialSecurityLookup.GetValueOrDefault(emp.Id);
            dto.ProvidentFund = providentFundLookup.GetValueOrDefault(emp.Id);
            var shiftHours = 0.0;
            // Two queries run per row to find the shift, so the cost grows with the page size.
            var employeeCurrentInfo = await _employeeCurrentInfoRepository.FirstOrDefaultAsync(e => e.EmployeeId == emp.Id);
            if (employeeCurrentInfo != null)
            {
                var shift = await _shiftRepository.FindAsync(employeeCurrentInfo.ShiftId);

                if (shift != null)
                {
                    // CheckOutTime and CheckInTime are TimeSpans, so a 09:00 to 17:30 shift gives
                    // 8.5 hours, while a shift ending before it starts, such as 22:00 to 06:00,
                    // gives -16.
                    var shiftDuration = (shift.CheckOutTime - shift.CheckInTime);
                    shiftHours = Math.Round(shiftDuration.TotalHours, 2);
                }

            }
            // The hours are the scheduled shift length, not the time between punches, and count
            // only when at least one time differs from midnight, the value the import leaves for a
            // missing punch.
            dto.TotalWorkingHours = (attendance.TimeIn != default || attendance.TimeOut != default) ? shiftHours : 0;


            attendanceDtos.Add(dto);
        }



        // Only DTOs on this page with positive hours are grouped, per employee and calendar month:
        // 20 such rows of 8.5 hours give 20 days and 170 hours.
        var summaryData = attendanceDtos
            .Where(a => a.TotalWorkingHours > 0 && a.transationDate.HasValue)
            .GroupBy(a => new { a.Employeeid, a.EmployeeName, Year = a.transationDate.Value.Year, Month = a.transationDate.Value.Month })
            .Select(g => new
            {
                g.Key.Employeeid,
                g.Key.EmployeeName,
                g.Key.Year,
                g.Key.Month,
                TotalDaysPresent = g.Count(),
                TotalMonthlyHours = g.Sum(x => x.TotalWorkingHours)
            })
            .ToList();

        // Fill summary into DTOs
        foreach (var summary in summaryData)
        {
            // The totals are written to every DTO of that employee and month on the page,
            // including rows with zero hours.
            var matchingDtos = attendanceDtos.Where(a =>
                a.Employeeid == summary.Employeeid &&
                a.transationDate?.Year == summary.Year &&
                a.transationDate?.Month == summary.Month);

            foreach (var dto in matchingDtos)
            {
                dto.MonthlyTotalDaysPresent = summary.TotalDaysPresent;
                dto.MonthlyTotalWorkingHours = summary.TotalMonthlyHours;
            }
        }

        foreach (var summary in summaryData)
        {
            // Writes one information line per employee and month to the log.
            Logger.LogInformation(
       $"[Monthly Summary] EmpId: {summary.Employeeid}, Name: {summary.EmployeeName}, {summary.Month}/{summary.Year} => Days: {summary.TotalDaysPresent}, Hours: {summary.TotalMonthlyHours}");
        }
        return new PagedResultDto<AttendanceDto>(totalCount, attendanceDtos);
    }


    /// <summary>
    /// Prefixes a sort expression with "attendance.": "TimeIn" becomes "attendance.TimeIn", and
    /// null or empty becomes "attendance.Name".
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "attendance.Name";
        }

        return $"attendance.{sorting}";
    }


    /// <summary>
    /// Needs the Edit policy on top of the class policy and changes the status of every row for
    /// that employee on the given row's date, not only the row whose id was passed.
    /// </summary>
    [Authorize("HRMS.Attendances.Edit")]
    public async Task UpdateAttendanceStatusAsync(int attendanceId, int newStatusId)
    {
        // Fetch the attendance record
        var attendance = await _attendanceRepository.GetAsync(attendanceId);
        if (attendance == null)
        {
            throw new Exception($"Attendance with ID {attendanceId} not found.");
        }

        // Validate Attendance Status ID
        var attendanceStatusExists = await _attendanceStatusRepository.AnyAsync(s => s.Id == newStatusId);
        if (!attendanceStatusExists)
        {
            throw new Exception($"Attendance Status with ID {newStatusId} does not exist.");
        }

        // Fetch all records for the employee on the same date
        var attendanceRecords = await _attendanceRepository.GetListAsync(a =>
            a.Employeeid == attendance.Employeeid &&
            a.transationDate == attendance.transationDate
        );

        // Update status for all matching records
        foreach (var record in attendanceRecords)
        {
            record.AttendanceStatusId = newStatusId;
        }

        // Save changes
        await _attendanceRepository.UpdateManyAsync(attendanceRecords);
    }


    /// <summary>
    /// Hourly rate is basic salary divided by weekdays in the month times shift hours: a salary of
    /// 44000, 22 weekdays and an 8-hour shift give 44000 / 176 = 250.
    /// </summary>
    public async Task<decimal> GetEmployeeDynamicPerHourRateAsync(int employeeId, DateTime? month = null)
    {
        // Get employee
        var employee = await _employeeRepository.GetAsync(employeeId);
        if (employee == null)
        {
            throw new Exception($"Employee with ID {employeeId} not found.");
        }

        // Get employee's current shift
        var currentInfo = await _employeeCurrentInfoRepository.FirstOrDefaultAsync(e => e.EmployeeId == employeeId);

        if (currentInfo == null)
        {
            throw new Exception($"Current info for employee {employeeId} not found.");
        }

        // Get shift details

        var shift = await _shiftRepository.GetAsync(currentInfo.ShiftId);
        if (shift == null)
        {
            throw new Exception($"Shift with ID {currentInfo.ShiftId} not found.");
        }

        // Parse shift times
        var basicSalary = employee.BasicSalary;

        TimeOnly shiftStart = TimeOnly.FromTimeSpan(shift.CheckInTime);


        // TimeOnly subtraction wraps around midnight, so a 22:00 to 06:00 shift gives 8 hours;
        // only equal check-in and check-out times give zero.
        var shiftHours = (TimeOnly.FromTimeSpan(shift.CheckOutTime) - shiftStart).TotalHours;
        if (shiftHours <= 0)
        {
            throw new Exception("Invalid shift time range.");
        }

        // Calculate working days
        var targetMonth = month?? DateTime.Today;
        var year = targetMonth.Year;
        var monthNumber = targetMonth.Month;

        // Counts every day of the month except Saturdays and Sundays; holidays are not subtracted.
        var workingDays = Enumerable.Range(1, DateTime.DaysInMonth(year, monthNumber))
            .Select(day => new DateTime(year, monthNumber, day))
            .Count(date => date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday);

        if (workingDays == 0)
        {
            throw new Exception("No working days in the target month.");
        }

        // Final calculation
        return basicSalary / (decimal)(workingDays * shiftHours);
    }

}
