/*
 * Serves create, read, update and delete calls for LoanApproved records through ABP's
 * CrudAppService, using the injected repository.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.Loan.LoanApproves
{
    /// <summary>
    /// Every call needs this permission, and reads need nothing more.
    /// </summary>
    [Authorize("HRMS.LoanApproveds")]
    public class LoanApprovedAppService : CrudAppService<LoanApproved, LoanApprovedDto,
               int,
               PagedAndSortedResultRequestDto,
               CreateUpdateLoanApprovedDto>, ILoanApprovedService
    {
        public LoanApprovedAppService(ILoanApprovedRepository loanApprovedRepository)
                 : base(loanApprovedRepository)
        {
            // Writes also need these per-operation policies, which the base class checks before it
            // creates, edits or deletes.
            CreatePolicyName = "HRMS.LoanApproveds.Create";
            UpdatePolicyName = "HRMS.LoanApproveds.Edit";
            DeletePolicyName = "HRMS.LoanApproveds.Delete";
        }
    }
}
