/*
 * Provides create, read, update, delete and paged listing of employment types as EmploymentTypeDto
 * through ABP's generic CRUD service.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.EmploymentTypes
{
    [Authorize("HRMS.EmploymentTypes")]
    public class EmploymentTypeAppService :
        CrudAppService<
            EmploymentType,
            EmploymentTypeDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateEmploymentTypeDto>, IEmploymentTypeService
    {
        /// <summary>
        /// No per-operation policy names are set here, so the class-level policy alone gates writes
        /// as well as reads.
        /// </summary>
        public EmploymentTypeAppService(IEmploymentTypeRepository employmentTyperepository)
            : base(employmentTyperepository)
        {

        }
    }
}
