/*
 * Serves paged listing, lookup, create, update and delete of employee travel ways through ABP's
 * CrudAppService, which maps entities to and from DTOs and stores them via the injected
 * repository.
 */
using Volo.Abp.Application.Services;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Employee.Travel.TravelWay;

namespace AT.HRMS.Employee.TravelWay
{
    [Authorize("HRMS.EmployeeTravelWays")]
    public class EmployeeTravelWayAppService : CrudAppService<
            EmployeeTravelWay,
            EmployeeTravelWayDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateEmployeeTravelWayDto>,
        IEmployeeTravelWayService
    {
        public EmployeeTravelWayAppService(IEmployeeTravelWayRepository employeeTravelWayRepository)
             : base(employeeTravelWayRepository)
        {
            // Writes need these policies in addition to the class-level one, while reads need only
            // the class-level policy.
            CreatePolicyName = "HRMS.EmployeeTravelWays.Create";
            UpdatePolicyName = "HRMS.EmployeeTravelWays.Edit";
            DeletePolicyName = "HRMS.EmployeeTravelWays.Delete";
        }

    }
}
