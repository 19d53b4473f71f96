/*
 * Records advance payments to employees, with the standard create, read, update and delete
 * operations plus invoice numbering, ledger posting and name lookups. Create maps the input,
 * assigns the next "ADI-" number, saves the payment, then posts a debit entry to the employee's
 * ledger that carries the running balance forward. Reads join each payment to its employee and
 * department rows to fill in their names. Delete removes the matching ledger entries first and
 * then the payment.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.Organization.Departments;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ExceptionHandling;


namespace AT.HRMS.Advance_Amounts.Advance_Payment
{
  /// <summary>
  /// The class-level policy applies to every method; the policy names set in the constructor are
  /// checked on top of it for create, edit and delete.
  /// </summary>
  [Authorize("HRMS.AdvancePayments")]
  public class AdvancePaymentAppService : CrudAppService<AdvancePayment, AdvancePaymentDto, int, PagedAndSortedResultRequestDto, CreateUpdateAdvancePaymentDto>,
      IAdvancePaymentService

  {
    private readonly IAdvancePaymentRepository _advancePaymentRepository;
    private readonly IEmployeeRepository _employeeRepository;
    private readonly IDepartmentRepository _departmentRepository;
    private readonly IEmployeeLedgerRepository _employeeLedgerRepository;

    public AdvancePaymentAppService(
      IAdvancePaymentRepository advancepaymentRepository,
      IEmployeeRepository employeeRepository, IDepartmentRepository departmentRepository, IEmployeeLedgerRepository employeeLedgerRepository) : base(advancepaymentRepository)
    {
      _advancePaymentRepository = advancepaymentRepository;
      _employeeRepository = employeeRepository;
      _departmentRepository = departmentRepository;
      _employeeLedgerRepository = employeeLedgerRepository;

      CreatePolicyName = "HRMS.AdvancePayments.Create";
      UpdatePolicyName = "HRMS.AdvancePayments.Edit";
      DeletePolicyName = "HRMS.AdvancePayments.Delete";
    }
    public override async Task<AdvancePaymentDto> CreateAsync(CreateUpdateAdvancePaymentDto input)
    {
      // Map the DTO to the entity
      var advancePayment = ObjectMapper.Map<CreateUpdateAdvancePaymentDto, AdvancePayment>(input);

      // Generate an invoice number
      advancePayment.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();

      // With autoSave the payment is stored first, so if this insert throws, no ledger entry is
      // written.
      await Repository.InsertAsync(advancePayment, autoSave: true);

      // Add ledger entry
      await AddAdvanceDisbursementLedgerEntryAsync(advancePayment);

      return ObjectMapper.Map<AdvancePayment, AdvancePaymentDto>(advancePayment);
    }

    private async Task AddAdvanceDisbursementLedgerEntryAsync(AdvancePayment advancePayment)
    {
      // A payment with a zero or negative amount is still saved, but it leaves no ledger entry.
      if (advancePayment == null || advancePayment.Amount <= 0)
      {
        return;
      }

      // The balance is read before the new entry is inserted. For example, if earlier debits total
      // 500 and credits 200, currentBalance is 300, and an advance of 100 stores a Balance of 400.
      var currentBalance = await CalculateEmployeeLedgerBalanceAsync(advancePayment.EmployeeId);

      var ledgerEntry = new EmployeeLedger
      {
        EmployeeId = advancePayment.EmployeeId,
        TransactionType = "Advance disbursed",
        Narration = $"Advance disbursed: {advancePayment.Details} (Invoice: {advancePayment.InvoiceNumber})",
        TransactionDate = advancePayment.TransactionDate,
        Debit = advancePayment.Amount,
        Credit = 0,
        Balance = currentBalance + advancePayment.Amount,
        TenantId = advancePayment.TenantId
      };

      await _employeeLedgerRepository.InsertAsync(ledgerEntry, autoSave: true);
    }

    private async Task<decimal> CalculateEmployeeLedgerBalanceAsync(int employeeId)
    {
      // All of the employee's entries are loaded and summed in memory. With no entries, both sums
      // are 0.
      var ledgerEntries = await (await _employeeLedgerRepository.GetQueryableAsync())
          .Where(x => x.EmployeeId == employeeId)
          .ToListAsync();

      var totalDebit = ledgerEntries.Sum(x => x.Debit);
      var totalCredit = ledgerEntries.Sum(x => x.Credit);

      return totalDebit - totalCredit;
    }


    private async Task<string> GenerateUniqueInvoiceNumberAsync()
    {
      // Sorting by length and then by text puts "ADI-100" above "ADI-99". Text order alone would
      // rank "ADI-99" first.
      var latestInvoice = await (await Repository.GetQueryableAsync())
          .OrderByDescending(x => x.InvoiceNumber.Length)
          .ThenByDescending(x => x.InvoiceNumber)
          .FirstOrDefaultAsync();
      int nextNumber = 1;

      if (latestInvoice != null)
      {
        // A latest number that does not parse leaves nextNumber at 1. For "ADI-09", the text "09"
        // parses to 9, which gives 10.
        if (int.TryParse(latestInvoice.InvoiceNumber?.Replace("ADI-", ""), out int latestNumber))
          nextNumber = latestNumber + 1;
      }

      // D2 pads to at least two digits, so 1 becomes "ADI-01" and 100 stays "ADI-100".
      return $"ADI-{nextNumber:D2}";
    }


    public override async Task<AdvancePaymentDto> GetAsync(int id)
    {
      var advancepayments = await Repository.GetQueryableAsync();
      var employees = await _employeeRepository.GetQueryableAsync();
      var departments = await _departmentRepository.GetQueryableAsync();

      // These are inner joins, so a payment without a matching employee or department row yields
      // no row.
      var row =
          await (from advancepayment in advancepayments
                 join employee in employees on advancepayment.EmployeeId equals
                 employee.Id
                 join department in departments on advancepayment.DepartmentId equals
                 department.Id
                 where advancepayment.Id == id
                 select new { advancepayment, employeeName = employee.Name, departmentName = department.Name })
                         .FirstOrDefaultAsync();

      // This is also thrown when the payment exists but its employee or department row does not.
      if (row == null)
      {
        throw new EntityNotFoundException(typeof(AdvancePayment), id);
      }

      var dto = ObjectMapper.Map<AdvancePayment, AdvancePaymentDto>(row.advancepayment);


      dto.EmployeeName = row.employeeName;
      dto.DepartmentName = row.departmentName;
      return dto;
    }

    public override async Task<PagedResultDto<AdvancePaymentDto>> GetListAsync(
      PagedAndSortedResultRequestDto input)
    {
      var advancepayments = await Repository.GetQueryableAsync();
      var employees = await _employeeRepository.GetQueryableAsync();
      var departments = await _departmentRepository.GetQueryableAsync();

      var query = from advancepayment in advancepayments
                  join employee in employees on advancepayment.EmployeeId equals employee.Id
                  join department in departments on advancepayment.DepartmentId equals department.Id
                  select new { advancepayment, employeeName = employee.Name, departmentName = department.Name };

      // Sorting runs on the joined projection, so NormalizeSorting prefixes the requested field
      // with the payment member. Paging is applied after sorting.
      query = query
          .OrderBy(NormalizeSorting(input.Sorting))
          .Skip(input.SkipCount)
          .Take(input.MaxResultCount);

      var list = await AsyncExecuter.ToListAsync(query);

      var dtos = list.Select(i =>
      {
        var dto = ObjectMapper.Map<AdvancePayment, AdvancePaymentDto>(i.advancepayment);
        dto.EmployeeName = i.employeeName;
        dto.DepartmentName = i.departmentName;
        return dto;
      }).ToList();

      // The total counts every payment row, not just the joined rows on this page.
      var totalCount = await Repository.CountAsync();

      return new PagedResultDto<AdvancePaymentDto>(totalCount, dtos);
    }


    /// <summary>
    /// A sort string that is empty or null falls back to "advancePayment.Id". Any other value
    /// gets the "advancePayment." prefix.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
      if (sorting.IsNullOrEmpty())
        return "advancePayment.Id";

      return $"advancePayment.{sorting}";
    }


    [System.Web.Mvc.HttpGet]
    public async Task<string> GetNextInvoiceNumber()
    {
      // The number is computed from the stored payments and is not reserved. CreateAsync computes
      // it again when a payment is saved.
      return await GenerateUniqueInvoiceNumberAsync();
    }


    public override async Task DeleteAsync(int id)
    {
      // GetAsync throws if the id does not exist, so no ledger entry is touched for an unknown id.
      var advancePayment = await Repository.GetAsync(id, includeDetails: true);

      var ledgerEntries = await _employeeLedgerRepository.GetQueryableAsync();
      // An entry is matched by employee, by the "Advance disbursed" type and by the invoice number
      // that ends its narration. No other key links it to the advance.
      var ledgersToDelete = await ledgerEntries.Where(x =>
                                           x.EmployeeId == advancePayment.EmployeeId &&
                                           x.TransactionType == "Advance disbursed" &&
                                           x.Narration.EndsWith($"(Invoice: {advancePayment.InvoiceNumber})")).ToListAsync();

      // Entries are removed one at a time through the repository, each through its own delete
      // call.
      foreach (var ledger in ledgersToDelete)
      {
        await _employeeLedgerRepository.DeleteAsync(ledger);
      }

      // The payment row goes last, after its ledger entries are gone.
      await base.DeleteAsync(id);
    }
  }

}
