/*
 * Reads an employee's ledger through a PostgreSQL stored procedure and posts one pay period's
 * salary entries into the ledger. GetEmployeeLedgerAsync opens the context's connection itself,
 * maps each reader row to an entity and then to a DTO, and closes the connection in finally.
 * SaveSalaryToLedgerAsync gathers overtime, fines, advances, unpaid loan installments and
 * allowance items for the employee and period, works out a net salary, writes the ledger rows, and
 * marks that period's installments as paid. The base CRUD service handles plain create, read,
 * update and delete on EmployeeLedger.
 */
using AT.HRMS.Advance_Amounts.Advance_Payment;
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.Attendances;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Employee.Employees;
using AT.HRMS.EntityFrameworkCore;
using AT.HRMS.FineManagement.FineAmounts;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanInstallments;
using Microsoft.AspNetCore.Authorization;
using Npgsql;
using NpgsqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Ledger;

/// <summary>
/// The class-level policy guards every method, and the constructor sets separate policies for
/// create, edit and delete.
/// </summary>
[Authorize("HRMS.EmployeeLedger")]
public class EmployeeLedgerAppService :
CrudAppService<EmployeeLedger, EmployeeLedgerDto, int, EmployeeIdPagedAndSortedResultRequestDto, CreateUpdateEmployeeLedgerDto>,
IEmployeeLedgerService
{
    private readonly IEmployeeLedgerRepository _employeeLedgerRepository;
    private readonly IEmployeeRepository _employeeRepository;
    private readonly IAdvancePaymentRepository _advancePaymentRepository;
    private readonly ILoanApplicationRepository _loanApplicationRepository;
    private readonly ILoanInstallmentRepository _loanInstallmentRepository;
    private readonly IFineAmountRepository _fineAmountRepository;
    private readonly IAllowanceItemRepository _allowanceItemRepository;
    private readonly IAllowanceTypeRepository _allowanceTypeRepository;
    private readonly IEmployeeBenifitRepository _employeeBenifitRepository;
    /// <summary>
    /// Used directly for raw ADO.NET access to the stored procedure, bypassing the repositories.
    /// </summary>
    private readonly HRMSDbContext _dbContext;
    private readonly IAttendanceRepository _attendanceRepository;

    public EmployeeLedgerAppService(
        IEmployeeLedgerRepository employeeLedgerRepository,
        HRMSDbContext dbContext,
        IEmployeeRepository employeeRepository,
        IAdvancePaymentRepository advancePaymentRepository,
        ILoanInstallmentRepository loanInstallmentRepository,
        ILoanApplicationRepository loanApplicationRepository,
        IFineAmountRepository fineAmountRepository,
        IAllowanceItemRepository allowanceItemRepository,
        IAllowanceTypeRepository allowanceTypeRepository,
        IEmployeeBenifitRepository employeeBenifitRepository,
        IAttendanceRepository attendanceRepository)
        : base(employeeLedgerRepository)
    {
        _employeeLedgerRepository = employeeLedgerRepository;
        _employeeRepository = employeeRepository;
        _advancePaymentRepository = advancePaymentRepository;
        _loanApplicationRepository = loanApplicationRepository;
        _loanInstallmentRepository = loanInstallmentRepository;
        _fineAmountRepository = fineAmountRepository;
        _allowanceItemRepository = allowanceItemRepository;
        _allowanceTypeRepository = allowanceTypeRepository;
        _employeeBenifitRepository = employeeBenifitRepository;
        _attendanceRepository = attendanceRepository;
        _dbContext = dbContext;
        // These policy names are checked by the base CrudAppService on its create, update and
        // delete calls, on top of the class-level policy.
        CreatePolicyName = "HRMS.EmployeeLedger.Create";
        UpdatePolicyName = "HRMS.EmployeeLedger.Edit";
        DeletePolicyName = "HRMS.EmployeeLedger.Delete";
    }

    public override async Task<EmployeeLedgerDto> GetAsync(int id)
    {
        return await base.GetAsync(id);
    }

    public async Task<PagedResultDto<EmployeeLedgerDto>> GetEmployeeLedgerAsync(CreateUpdateEmployeeLedgerDto input)
    {
        if (input == null)
        {
            throw new ArgumentNullException(nameof(input), "Input cannot be null.");
        }

        // Zero or negative ids are all sent to the procedure as 0.
        var employeeId = input.EmployeeId > 0 ? input.EmployeeId : 0;

        DateTime? startDate = input.StartDate;
        DateTime? endDate = input.EndDate;

        try
        {
            if (_dbContext == null)
            {
                throw new InvalidOperationException("DbContext is not initialized.");
            }

            // The connection is opened by hand because the command is built on the raw
            // DbConnection, which needs an open connection to execute.
            await _dbContext.Database.OpenConnectionAsync();

            using var command = _dbContext.Database.GetDbConnection().CreateCommand();
            command.CommandText = "SP_GetEmployeeLedger";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new NpgsqlParameter("EmployeeId", NpgsqlDbType.Integer) { Value = employeeId });
            // Dates go to the procedure as "yyyy-MM-dd" strings, not date values, and a missing
            // date becomes SQL NULL rather than an empty string.
            command.Parameters.Add(new NpgsqlParameter("FromDate", NpgsqlDbType.Varchar) { Value = (object?)startDate?.ToString("yyyy-MM-dd") ?? DBNull.Value });
            command.Parameters.Add(new NpgsqlParameter("ToDate", NpgsqlDbType.Varchar) { Value = (object?)endDate?.ToString("yyyy-MM-dd") ?? DBNull.Value });

            var employeeLedgers = new List<EmployeeLedger>();

            using (var dataReader = await command.ExecuteReaderAsync())
            {
                while (await dataReader.ReadAsync())
                {
                    // Columns are read by name, so the procedure must return Narration, Date,
                    // DebitAmount, CreditAmount and Balance; a NULL column becomes an empty
                    // string, DateTime.MinValue or 0.
                    var ledger = new EmployeeLedger
                    {
                        Narration = dataReader["Narration"] != DBNull.Value ? dataReader["Narration"].ToString() : string.Empty,
                        TransactionDate = dataReader["Date"] != DBNull.Value ? Convert.ToDateTime(dataReader["Date"]) : DateTime.MinValue,
                        Debit = dataReader["DebitAmount"] != DBNull.Value ? Convert.ToDecimal(dataReader["DebitAmount"]) : 0,
                        Credit = dataReader["CreditAmount"] != DBNull.Value ? Convert.ToDecimal(dataReader["CreditAmount"]) : 0,
                        Balance = dataReader["Balance"] != DBNull.Value ? Convert.ToDecimal(dataReader["Balance"]) : 0
                    };
                    employeeLedgers.Add(ledger);
                }
            }

            // EmployeeId, TransactionType and the key are not read from the procedure, so the DTOs
            // carry their default values for these fields.
            var ledgerDtos = employeeLedgers.Select(x => new EmployeeLedgerDto
            {
                Narration = x.Narration,
                TransactionDate = x.TransactionDate,
                Debit = x.Debit,
                Credit = x.Credit,
                Balance = x.Balance
            }).ToList();

            // The whole result set is returned as one page, so the total count equals the number
            // of rows the procedure produced.
            var totalCount = ledgerDtos.Count;
            return new PagedResultDto<EmployeeLedgerDto>(totalCount, ledgerDtos);
        }
        catch (Exception ex)
        {
            // Any failure inside the try, including the DbContext check, is logged and rethrown as
            // a UserFriendlyException that carries the original message.
            Logger.LogError(ex, "Error fetching Employee Ledger data: {Message}", ex.Message);
            throw new UserFriendlyException($"Error fetching employee ledger data: {ex.Message}", innerException: ex);
        }
        finally
        {
            // Closing only when open keeps the finally block from acting on a connection that
            // failed to open.
            if (_dbContext.Database.GetDbConnection().State == ConnectionState.Open)
            {
                await _dbContext.Database.CloseConnectionAsync();
            }
        }
    }

    /// <summary>
    /// Both dates act as inclusive bounds for each query below; the same transactionDate is stamped
    /// on every ledger row this call writes.
    /// </summary>
    public async Task SaveSalaryToLedgerAsync(int employeeId, DateTime startDate, DateTime endDate)
    {
        // Get employee with TenantId
        var employee = await _employeeRepository.GetAsync(employeeId);
        // GetAsync throws if no employee has this id, so nothing is written for an unknown
        // employee.
        var basicSalary = employee.BasicSalary;
        var transactionDate = DateTime.Now;
        // The narration is the month name and year of startDate, reused as the suffix of every
        // entry's narration.
        var narration = $"{startDate:MMMM yyyy}";

        // Attendance:
        var start = DateOnly.FromDateTime(startDate);
        // Attendance rows are filtered on DateOnly, so any time part of the DateTime bounds is
        // dropped here but kept in the later fine, advance and installment filters.
        var end = DateOnly.FromDateTime(endDate);

        var attendances = await _attendanceRepository.GetQueryableAsync();
        int overtimeMinutes = await attendances
            .Where(x => x.Employeeid == employeeId && x.transationDate >= start && x.transationDate <= end)
            .SumAsync(x => x.OverTimeMinutes);

        // The rate assumes a fixed 30-day month of 8-hour days; for example a basic salary of
        // 24000 gives 24000 / 30 / 8 = 100.00 per hour.
        decimal workingDays = 30;
        decimal workingHoursPerDay = 8;
        decimal perHourOverTimeRate = 0;

        if (basicSalary > 0 && workingDays > 0 && workingHoursPerDay > 0)
        {
            perHourOverTimeRate = Math.Round(basicSalary / workingDays / workingHoursPerDay, 2);
        }

        // Minutes are turned into hours rounded to two places; for example 150 minutes gives 2.50
        // hours, and at 100.00 per hour the overtime amount is 250.00.
        decimal overtimeHours = Math.Round((decimal)overtimeMinutes / 60, 2);
        var OverTimeAmount = Math.Round(overtimeHours * perHourOverTimeRate, 2);

        var fineAmounts = await _fineAmountRepository.GetQueryableAsync();
        decimal totalFineAmount = await fineAmounts
    .Where(x => x.EmployeeId == employeeId &&
                x.TransactionDate >= startDate &&
                x.TransactionDate <= endDate)
    .SumAsync(x => x.Amount);

        var advancePayments = await _advancePaymentRepository.GetQueryableAsync();
        var totalAdvancePayment = await advancePayments
    .Where(x => x.EmployeeId == employeeId &&
                x.TransactionDate >= startDate &&
                x.TransactionDate <= endDate)
    .SumAsync(x => x.Amount);

        var installments = await _loanInstallmentRepository.GetQueryableAsync();
        var loanApplications = await _loanApplicationRepository.GetQueryableAsync();
        // Only installments not yet paid, whose loan belongs to this employee and whose date falls
        // in the period, count toward the deduction.
        var totalInstallmentpayment = await installments
            .Join(loanApplications,
                  installment => installment.LoanApplicationId,
                  loan => loan.Id,
                  (installment, loan) => new { installment, loan })
            .Where(x => x.loan.EmployeeId == employeeId &&
                        !x.installment.IsPaid &&
                        x.installment.Date >= startDate &&
                        x.installment.Date <= endDate)
            .SumAsync(x => x.installment.Amount);

        // Allowance items are found through the employee's benefit ids; every item linked to any
        // of those benefits is summed, with no filter on allowance type.
        var employeeBenifits = await _employeeBenifitRepository.GetListAsync(x => x.EmployeeId == employeeId);
        var benefitIds = employeeBenifits.Select(b => b.Id).ToList();
        // Fuel Allowance (check if in benefits)
        var allowanceItems = await _allowanceItemRepository.GetListAsync(x => benefitIds.Contains(x.EmployeeBenifitId));
        decimal totalFuelAmount = allowanceItems.Sum(a => a.Amount);

        // Total paid
        decimal totalPaid = totalInstallmentpayment + totalAdvancePayment + totalFineAmount;

        // Salary = Basic + Fuel + OverTime - TotalPaid
        decimal Salary = basicSalary + totalFuelAmount + OverTimeAmount - totalPaid;
        // A period whose deductions exceed earnings gives a net salary of 0, not a negative
        // amount.
        if (Salary < 0) Salary = 0;

        // Ledger Entries...
        if (totalAdvancePayment > 0)
        {
            // The advance row is written only when the advance total is positive, unlike the loan
            // row below.
            await _employeeLedgerRepository.InsertAsync(new EmployeeLedger
            {
                EmployeeId = employeeId,
                TransactionDate = transactionDate,
                TransactionType = "Advance Deduction",
                Narration = $"Advance deduction for {narration}",
                Debit = 0,
                Credit = totalAdvancePayment,
                TenantId = employee.TenantId
            });
        }

        // This row is written every run, with a credit of 0 when no unpaid installments fell in
        // the period.
        await _employeeLedgerRepository.InsertAsync(new EmployeeLedger
        {
            EmployeeId = employeeId,
            TransactionDate = transactionDate,
            TransactionType = "Loan Credit",
            Narration = $"Loan installment {narration}",
            Debit = 0,
            Credit = totalInstallmentpayment,
            TenantId = employee.TenantId
        });

        // ✅ Mark installments as paid after processing
        var installmentsToUpdate = await installments
            .Where(i => loanApplications.Any(l => l.Id == i.LoanApplicationId && l.EmployeeId == employeeId) &&
                        i.Date >= startDate &&
                        i.Date <= endDate)
            .ToListAsync();

        // Each installment is updated one at a time through the repository; after this, a second
        // run for the same period sums no installments.
        foreach (var installment in installmentsToUpdate)
        {
            installment.IsPaid = true;
            await _loanInstallmentRepository.UpdateAsync(installment);
        }


        // The net salary is posted twice: as a debit on this Salary row and as an equal credit on
        // the Net Salary row below.
        await _employeeLedgerRepository.InsertAsync(new EmployeeLedger
        {
            EmployeeId = employeeId,
            TransactionDate = transactionDate,
            TransactionType = "Salary",
            Narration = $"Net Salary for {narration}",
            Debit = Salary,
            Credit = 0,
            TenantId = employee.TenantId
        });

        // The narration embeds the fuel, fine and overtime figures so the breakdown behind the
        // credited amount can be read from the ledger.
        await _employeeLedgerRepository.InsertAsync(new EmployeeLedger
        {
            EmployeeId = employeeId,
            TransactionDate = transactionDate,
            TransactionType = "Net Salary",
            Narration = $"Net Salary with Fuel Allowance {totalFuelAmount} Fine Amount {totalFineAmount} OverTimeAmount {OverTimeAmount} {narration}",
            Debit = 0,
            Credit = Salary,
            TenantId = employee.TenantId
        });
    }
}
