/*
 * Provides create, read, update, delete and paged, sorted listing of loan statuses through the ABP
 * CRUD base class, backed by the loan status repository.
 */
using AT.HRMS.Loan.Status;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
namespace AT.HRMS.Loan
{
    /// <summary>
    /// Every endpoint, reads included, needs this permission.
    /// </summary>
    [Authorize("HRMS.LoanStatuses")]
    public class LoanStatusAppService : CrudAppService<
        LoanStatus, 
        LoanStatusDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateLoanStatusDto>,
        ILoanStatusService
    {
        public LoanStatusAppService(ILoanStatusRepository loanStatusRepository) : base(loanStatusRepository)
        {
            // The base class also checks these policies before creating, updating or deleting.
            CreatePolicyName = "HRMS.LoanStatuses.Create";
            UpdatePolicyName = "HRMS.LoanStatuses.Edit";
            DeletePolicyName = "HRMS.LoanStatuses.Delete";
        }
    }
}
