/*
 * Provides ABP's standard create, read, update, delete and paged listing of loan types, keyed by
 * int, over the injected repository, with every call requiring the class-level policy.
 */
using AT.HRMS.Loan.LoanTypes;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Microsoft.AspNetCore.Authorization;

namespace CALRIVAN.HRMS.Loan.LoanTypes
{
    [Authorize("HRMS.LoanTypes")]
    public class LoanTypeAppService :
        CrudAppService<
            LoanType,
            LoanTypeDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateLoanTypeDto>,
        ILoanTypeService
    {


        public LoanTypeAppService(ILoanTypeRepository loanRepository)
            : base(loanRepository)
        {
            // Each write operation also checks its own policy; get and list set no policy of their
            // own.
            CreatePolicyName = "HRMS.LoanTypes.Create";
            UpdatePolicyName = "HRMS.LoanTypes.Edit";
            DeletePolicyName = "HRMS.LoanTypes.Delete";
        }

    }
}
