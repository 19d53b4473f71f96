/*
 * Serves expense transactions over the framework's CRUD base and replaces create, single read,
 * paged list and update with versions that add expense categories, employee names and generated
 * invoice numbers. Categories point back to their transaction through ExpenseTransactionId. Reads
 * gather them with joins, and updates remove them by that key. Invoice numbers follow the highest
 * number already stored, both on create and in GetNextInvoiceNumber. Status changes go through a
 * separate method that sets only the approver and the status.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Expenses.PaymentMethods;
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

namespace AT.HRMS.Expenses.ExpenseTransactions;

[Authorize("HRMS.ExpenseTransactions")]
public class ExpenseTransactionAppService :
    CrudAppService<
        ExpenseTransaction,
        ExpenseTransactionDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateExpenseTransactionDto>,
    IExpenseTransactionService
{
    /// <summary>
    /// Kept alongside the base Repository so the custom queries can reach the transaction, category
    /// and employee tables directly.
    /// </summary>
    private readonly IExpenseTransactionRepository _expenseTransactionRepository;
    private readonly IPaymentMethodRepository _paymentMethodRepository;
    private readonly ICurrencyTypeRepository _currencyTypeRepository;
    private readonly IEmployeeRepository _employeeRepository;
    private readonly IExpenseCategoryRepository _expenseCategoryRepository;

    public ExpenseTransactionAppService(
        IExpenseTransactionRepository expenseTransactionRepository,
        IPaymentMethodRepository paymentMethodRepository,
        ICurrencyTypeRepository currencyTypeRepository,
        IEmployeeRepository employeeRepository,
        IExpenseCategoryRepository expenseCategoryRepository)
        : base(expenseTransactionRepository)
    {
        _expenseTransactionRepository = expenseTransactionRepository;
        _paymentMethodRepository = paymentMethodRepository;
        _currencyTypeRepository = currencyTypeRepository;
        _employeeRepository = employeeRepository;
        _expenseCategoryRepository = expenseCategoryRepository;
        // The base operations check these sub-permissions, and so do the explicit Check calls in
        // the overrides.
        CreatePolicyName = "HRMS.ExpenseTransactions.Create";
        UpdatePolicyName = "HRMS.ExpenseTransactions.Edit";
        DeletePolicyName = "HRMS.ExpenseTransactions.Delete";
    }

    public override async Task<ExpenseTransactionDto> CreateAsync(CreateUpdateExpenseTransactionDto input)
    {
        // The override bypasses the base create, so the policy check has to be repeated here
        // before anything is written.
        await CheckCreatePolicyAsync();
        var expenseTransaction = ObjectMapper.Map<CreateUpdateExpenseTransactionDto, ExpenseTransaction>(input);

        // The invoice number is set on the server and overwrites whatever the mapping took from
        // the input.
        expenseTransaction.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();

        // autoSave flushes the insert, so the returned DTO carries the generated Id.
        await Repository.InsertAsync(expenseTransaction, autoSave: true);

        return ObjectMapper.Map<ExpenseTransaction, ExpenseTransactionDto>(expenseTransaction);
    }

    private async Task<string> GenerateUniqueInvoiceNumberAsync()
    {
        var queryable = await Repository.GetQueryableAsync();

        // Ordering by length first makes string ordering follow numeric order: "ETI-100" (7
        // characters) ranks above "ETI-99" (6), though a plain string sort would put it below.
        var latestInvoice = await queryable
            .OrderByDescending(x => x.InvoiceNumber.Length)
            .ThenByDescending(x => x.InvoiceNumber)
            .FirstOrDefaultAsync();

        int nextNumber = 1;

        if (latestInvoice != null)
        {
            // Removing the prefix leaves the digits. If the stored value is null or not numeric,
            // nextNumber stays 1.
            if (int.TryParse(latestInvoice.InvoiceNumber?.Replace("ETI-", ""), out int lastNumber))
            {
                nextNumber = lastNumber + 1;
            }
        }
        // D2 pads to at least two digits: 1 gives "ETI-01", 10 gives "ETI-10", and 123 gives
        // "ETI-123" with no padding.
        return $"ETI-{nextNumber.ToString("D2")}";
    }

    public override async Task<ExpenseTransactionDto> GetAsync(int id)
    {
        var queryable = await _expenseTransactionRepository.GetQueryableAsync();
        var expenseCategoryQueryable = await _expenseCategoryRepository.GetQueryableAsync();

        // The left join yields one row per linked category, or a single row with a null category
        // when the transaction has none.
        var query = from expenseTransaction in queryable
                    join expenseCategory in expenseCategoryQueryable
                        on expenseTransaction.Id equals expenseCategory.ExpenseTransactionId into expenseCategories
                    from expenseCategory in expenseCategories.DefaultIfEmpty()
                    where expenseTransaction.Id == id
                    select new
                    {
                        expenseTransaction,
                        expenseCategory
                    };

        var items = await query.ToListAsync();

        // Every row carries the same transaction, so the first one is used. No rows at all means
        // the id does not exist.
        var firstItem = items.Select(x => x.expenseTransaction).FirstOrDefault() ?? throw new EntityNotFoundException(typeof(ExpenseTransaction), id);
        
        var dto = ObjectMapper.Map<ExpenseTransaction, ExpenseTransactionDto>(firstItem);
        
        // Entries that map to null, such as the empty side of the left join, are dropped, so a
        // transaction without categories gets an empty list.
        dto.ExpenseCategoryDto = items
            .Select(x => ObjectMapper.Map<ExpenseCategory, ExpenseCategoryDto>(x.expenseCategory))
            .Where(x => x != null)
            .ToList();

        return dto;
    }

    public override async Task<PagedResultDto<ExpenseTransactionDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var queryable = await Repository.GetQueryableAsync();
        var paymentMethodQueryable = await _paymentMethodRepository.GetQueryableAsync();
        var currencyTypeQueryable = await _currencyTypeRepository.GetQueryableAsync();
        var employeeQueryable = await _employeeRepository.GetQueryableAsync();
        var expenseCategoryQueryable = await _expenseCategoryRepository.GetQueryableAsync();

        // The inner join drops any transaction whose EmployeeId has no matching employee, from
        // both the count and the page. Each transaction's categories are gathered by a sub-query
        // inside the projection.
        var query =
            from expenseTransaction in queryable
            join employee in employeeQueryable
                on expenseTransaction.EmployeeId equals employee.Id
            select new
            {
                expenseTransaction,
                expenseCategories = expenseCategoryQueryable.Where(c => c.ExpenseTransactionId == expenseTransaction.Id).ToList(),
                employeeName = employee.Name
            };

        // The count is taken before Skip and Take, so the total covers every matching row and not
        // just the page.
        var totalCount = await AsyncExecuter.CountAsync(query);

        // Sorting is a dynamic LINQ string resolved against the anonymous projection, so field
        // names need the expenseTransaction prefix that NormalizeSorting adds.
        query = query
            .OrderBy(NormalizeSorting(input.Sorting))
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount);

        var items = await AsyncExecuter.ToListAsync(query);

        var dtos = items
            .Select(item =>
            {
                var dto = ObjectMapper.Map<ExpenseTransaction, ExpenseTransactionDto>(item.expenseTransaction);

                dto.EmployeeName = item.employeeName;

                dto.ExpenseCategoryDto = item.expenseCategories
                    .Select(c => ObjectMapper.Map<ExpenseCategory, ExpenseCategoryDto>(c))
                    .ToList();

                return dto;
            })
            .ToList();

        return new PagedResultDto<ExpenseTransactionDto>(totalCount, dtos);
    }

    /// <summary>
    /// An empty or null sort falls back to Name. "Amount desc" becomes "expenseTransaction.Amount
    /// desc".
    /// </summary>
    private static string NormalizeSorting(string sorting) =>
        sorting.IsNullOrEmpty() ? $"expenseTransaction.{nameof(ExpenseTransaction.Name)}" : $"expenseTransaction.{sorting}";

    /// <summary>
    /// Returns the number the next create would produce, without reserving it.
    /// </summary>
    public async Task<string> GetNextInvoiceNumber()
    {
        return await GenerateUniqueInvoiceNumberAsync();
    }

    /// <summary>
    /// Changing the status needs the edit permission, the same as a full update.
    /// </summary>
    [Authorize("HRMS.ExpenseTransactions.Edit")]
    public async Task UpdateStatusAsync(int id, int approvalStatus, Guid user)
    {
        var currentTransaction = await _expenseTransactionRepository.GetAsync(id);
        currentTransaction.ApprovalUser = user;
        currentTransaction.ApprovalStatus = approvalStatus;
        await _expenseTransactionRepository.UpdateAsync(currentTransaction);
    }
    public override async Task<ExpenseTransactionDto> UpdateAsync(int id, CreateUpdateExpenseTransactionDto input)
    {
        await CheckUpdatePolicyAsync();
        // Existing category rows for this transaction are removed before the input is mapped onto
        // it.
        await DeleteChildEntriesAsync(id);

        var currentTransaction = await _expenseTransactionRepository.GetAsync(id)
                    ?? throw new EntityNotFoundException(typeof(ExpenseTransaction), id);

        // Copies the input fields onto the loaded entity in place instead of creating a new one.
        ObjectMapper.Map(input, currentTransaction);

        // Fetches the transaction again by id to build the returned DTO.
        var updatedExpenseTransaction = await _expenseTransactionRepository.GetAsync(id);

        return ObjectMapper.Map<ExpenseTransaction, ExpenseTransactionDto>(updatedExpenseTransaction);
    }

    private async Task DeleteChildEntriesAsync(int expenseTransactionId)
    {
        // Deletes every category whose ExpenseTransactionId matches, so all of the transaction's
        // categories are removed.
        await _expenseCategoryRepository.DeleteAsync(x => x.ExpenseTransactionId == expenseTransactionId);
    }
}
