/*
 * Serves loan approval records through ABP's CRUD application service. Reads are enriched by left
 * joins onto the loan status, loan application and employee queries, so each DTO also carries a
 * status name and an employee name. GetAsync and GetListAsync build the same joined projection.
 * The list path adds dynamic sorting through NormalizeSorting, paging and a separate total count.
 * Create, update and delete come from the base class under the policy names set in the
 * constructor. UpdateStatusAsync works on a loan application rather than an approval, stamping its
 * disbursement date and status.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanApprovals;
using AT.HRMS.Loan.Status;
using AT.HRMS.LookUps;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanApprovals
{
    /// <summary>
    /// Every method on this service needs the Default permission, and methods with their own
    /// Authorize attribute need that permission as well.
    /// </summary>
    [Authorize(HRMSPermissions.LoanApprovals.Default)]
    public class LoanApprovalAppService
    : CrudAppService<LoanApproval, LoanApprovalDto, int, PagedAndSortedResultRequestDto, CreateUpdateLoanApprovalDto>,
      ILoanApprovalService
    {
        private readonly ILoanApprovalRepository _loanApprovalRepository;
        private readonly ILoanApplicationRepository _loanApplicationRepository; 
        private readonly ILoanStatusRepository _loanStatusRepository;
        private readonly IEmployeeRepository _employeeRepository;
        public LoanApprovalAppService(
            ILoanApprovalRepository loanApprovalRepository,
            ILoanApplicationRepository loanApplicationRepository,  
            ILoanStatusRepository loanStatusRepository,
            IEmployeeRepository employeeRepository
            )
        : base(loanApprovalRepository)
        {
            _loanApprovalRepository = loanApprovalRepository;
            _loanApplicationRepository = loanApplicationRepository;
            _loanStatusRepository = loanStatusRepository;
            _employeeRepository = employeeRepository;

            // The base class checks these policies before its create, update and delete operations
            // run, while reads rely only on the class-level Default policy.
            CreatePolicyName = HRMSPermissions.LoanApprovals.Create;
            UpdatePolicyName = HRMSPermissions.LoanApprovals.Edit;
            DeletePolicyName = HRMSPermissions.LoanApprovals.Delete;
        }

        public override async Task<LoanApprovalDto> GetAsync(int id)
        {

            var queryable = await _loanApprovalRepository.GetQueryableAsync();
            var loanStatusQueryable = await _loanStatusRepository.GetQueryableAsync();
            var loanApplicationQueryable = await _loanApplicationRepository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();

            // Each join with into plus DefaultIfEmpty is a left join, so an approval is still
            // returned when its status or employee row is missing, and the matching name then
            // comes back null.
            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(
                from approval in queryable

                    join     loanStatus in loanStatusQueryable on approval.LoanStatusId equals loanStatus.Id  into loanStatusGroup
                    from     loanStatus in loanStatusGroup.DefaultIfEmpty()

                    join     loanApplication in loanApplicationQueryable on approval.LoanApplicationId equals loanApplication.Id into applicationGroup
                    from     loanApplication in applicationGroup.DefaultIfEmpty()

                    join     employee in employeeQueryable on approval.EmployeeId equals employee.Id into employeeGroup
                    from     employee in employeeGroup.DefaultIfEmpty()

                where approval.Id == id
                select new
                {
                    approval,
                    statusName = loanStatus.Name,
                    employeeName = employee.Name,
                });
            // The result is null only when no approval has this id, because a missing related row
            // only leaves a name empty.
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(LoanApproval), id);
            }

            // The mapper fills only the approval's own fields, so the two names from the joined
            // rows are copied onto the DTO afterwards.
            var dto = ObjectMapper.Map<LoanApproval, LoanApprovalDto>(queryResult.approval);
            dto.LoanStatusName = queryResult.statusName;
            dto.EmployeeName = queryResult.employeeName;

            return dto;
        }

        public override async Task<PagedResultDto<LoanApprovalDto>> GetListAsync(PagedAndSortedResultRequestDto input)

        {

            var queryable = await _loanApprovalRepository.GetQueryableAsync();
            var loanStatusQueryable = await _loanStatusRepository.GetQueryableAsync();
            var loanApplicationQueryable = await _loanApplicationRepository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();

            // Only the asked page is loaded, in the asked order.
            var queryResult = await AsyncExecuter.ToListAsync(
                (from approval in queryable

                    join     loanStatus in loanStatusQueryable on approval.LoanStatusId equals loanStatus.Id  into loanStatusGroup
                    from     loanStatus in loanStatusGroup.DefaultIfEmpty()
                    
                    join     loanApplication in loanApplicationQueryable on approval.LoanApplicationId equals loanApplication.Id into applicationGroup
                    from     loanApplication in applicationGroup.DefaultIfEmpty()


                    join     employee in employeeQueryable on approval.EmployeeId equals employee.Id into employeeGroup
                    from     employee in employeeGroup.DefaultIfEmpty() 


                select new
                {
                    // The sort string is applied to this anonymous row, so the member name
                    // approval must match the prefix NormalizeSorting adds; renaming it breaks
                    // every sort.
                    approval,
                    statusName = loanStatus.Name,
                    employeeName = employee.Name,


                })
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
                                   );

            // Runs in memory over the page already loaded, turning each joined row into a DTO with
            // its names attached.
            var dtos = queryResult.Select(i =>
                                            {
                                                var dto = ObjectMapper.Map<LoanApproval, LoanApprovalDto>(i.approval);
                                                dto.LoanStatusName = i.statusName;
                                                dto.EmployeeName = i.employeeName;
                                                return dto;
                                            }).ToList();
            // Counts all approvals, ignoring paging, so the client can size its pager; with 45
            // approvals, SkipCount 40 and MaxResultCount 10, the page holds 5 items and totalCount
            // is 45.
            var totalCount = await AsyncExecuter.LongCountAsync(queryable);

            return new PagedResultDto<LoanApprovalDto>(
                totalCount,
                dtos
            );

        }

        public async Task<ListResultDto<LoanStatusLookupDto>> GetLoanStatusLookupAsync()
        {
            // Loads every loan status without paging and reduces each to an id and name pair for
            // selection lists.
            var items = await _loanStatusRepository.GetListAsync();
            return new ListResultDto<LoanStatusLookupDto>(
                items.Select(s => new LoanStatusLookupDto { Id = s.Id, Name = s.Name }).ToList()
                );

        }
        private static string NormalizeSorting(string sorting)
        {
            // An empty or null sort falls back to the Id column. A value like "Details desc"
            // becomes "approval.Details desc", the approval in the joined row.
            if (sorting.IsNullOrEmpty())
            {
                return $"approval.{nameof(LoanApproval.Id)}";
            }
            return $"approval.{sorting}";
        }
        /// <summary>
        /// Needs the Edit permission in addition to the class-level Default permission.
        /// </summary>
        [Authorize(HRMSPermissions.LoanApprovals.Edit)]
        public async Task UpdateStatusAsync(int id,int approvalStatus)
        {
            // The id here refers to a loan application, not a loan approval; ABP's repository
            // GetAsync throws EntityNotFoundException when no application has it.
            var loanApplication = await _loanApplicationRepository.GetAsync(id);

            // Stamped with the server's local time on every call, so calling again overwrites an
            // earlier disbursement date.
            loanApplication.DisbursementDate = DateTime.Now;

            // The integer is stored as given, with no lookup against the loan status table.
            loanApplication.ApprovalStatus = approvalStatus;
            await _loanApplicationRepository.UpdateAsync(loanApplication);
        }
    }
}
