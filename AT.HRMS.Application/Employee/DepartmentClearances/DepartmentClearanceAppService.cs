/*
 * Exposes department clearance records as DepartmentClearanceDto through ABP's generic CRUD
 * service, keyed by int, with paged and sorted listing inherited from the base class; every call
 * requires the class-level policy.
 */
using AT.HRMS.Employee.DepartmentClearance;
using AT.HRMS.Employee.FinalSettlement;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.DepartmentClearances
{
    [Authorize("HRMS.DepartmentClearances")]
    public class DepartmentClearanceAppService :
        CrudAppService<
            Employee.FinalSettlement.DepartmentClearances, // The entity
            DepartmentClearanceDto, // DTO for get single
            int, // Primary key type
            PagedAndSortedResultRequestDto, // For paging/sorting
            CreateUpdateLoanInstallmentDto>, // DTO for create/update
        ILoanInstallmentsService // Custom interface for your methods
    {
        private readonly IFinalSettlementsRepository _finalSettlementsRepository;

        public DepartmentClearanceAppService(
            IDepartmentClearanceRepository repository,
            IFinalSettlementsRepository finalSettlementsRepository)
            : base(repository)
        {
            _finalSettlementsRepository = finalSettlementsRepository;

            // The base class checks these policies before create, update and delete, while reads
            // are gated only by the class-level policy.
            CreatePolicyName = "HRMS.DepartmentClearances.Create";
            UpdatePolicyName = "HRMS.DepartmentClearances.Edit";
            DeletePolicyName = "HRMS.DepartmentClearances.Delete";
        }

        public override async Task<DepartmentClearanceDto> GetAsync(int id)
        {
            // Repository.GetAsync throws when no row has this id, so a caller gets a not-found
            // error rather than a null DTO.
            var entity = await Repository.GetAsync(id);

            return ObjectMapper.Map<Employee.FinalSettlement.DepartmentClearances, DepartmentClearanceDto>(entity);
        }
    }
}
