/*
 * Exposes the standard create, read, list, update and delete operations for expense categories
 * through the framework's CRUD base, guarded by the category permission.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.Expenses.ExpenseCategories;

[Authorize("HRMS.ExpenseCategories")]
public class ExpenseCategoryAppService :
    CrudAppService<
        ExpenseCategory,
        ExpenseCategoryDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateExpenseCategoryDto>,
    IExpenseCategoryService
{
    public ExpenseCategoryAppService(IExpenseCategoryRepository expensecategoryRepository)
        : base(expensecategoryRepository)
    {
        // Each write operation also needs its own sub-permission, on top of the class-level one.
        CreatePolicyName = "HRMS.ExpenseCategories.Create";
        UpdatePolicyName = "HRMS.ExpenseCategories.Edit";
        DeletePolicyName = "HRMS.ExpenseCategories.Delete";
    }
}
