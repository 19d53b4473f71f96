/*
 * Serves paged, sortable lists of employee history records and permission-checked create, edit and
 * delete through the ABP CRUD base class. The constructor sets the per-operation policy names the
 * base class checks, and GetListAsync replaces the base listing to filter by employee, count,
 * sort, page and map the results to DTOs.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Employee.Employees;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.History
{
    /// <summary>
    /// This policy applies to every public call, and the policy names set in the constructor add a
    /// further check for create, edit and delete.
    /// </summary>
    [Authorize("HRMS.EmployeeHistories")]
    public class EmployeeHistoryAppService : CrudAppService<EmployeeHistory, EmployeeHistoryDto,int,EmployeeIdPagedAndSortedResultRequestDto,CreateUpdateEmployeeHistoryDto>,IEmployeeHistoryService
    {
        private readonly IEmployeeHistoryRepository _employeeHistoryRepository;
        public EmployeeHistoryAppService(IEmployeeHistoryRepository employeeHistoryRepository) : base(employeeHistoryRepository
        )
        {
            _employeeHistoryRepository = employeeHistoryRepository;
            CreatePolicyName = "HRMS.EmployeeHistories.Create";
            UpdatePolicyName = "HRMS.EmployeeHistories.Edit";
            DeletePolicyName = "HRMS.EmployeeHistories.Delete";
        }

        public override async Task<PagedResultDto<EmployeeHistoryDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            // An EmployeeId of zero or below applies no filter, so history for all employees is
            // listed.
            if (input.EmployeeId > 0)
            {
                queryable = queryable.Where(e => e.EmployeeId == input.EmployeeId);
            }

            // Counting after the filter but before paging makes TotalCount cover every match: 45
            // matches with MaxResultCount 10 return 45 and ten items.
            var totalCount = await AsyncExecuter.CountAsync(queryable);

            // The string OrderBy comes from System.Linq.Dynamic.Core and parses the text as a
            // member name; sorting before Skip keeps the pages in a fixed order.
            queryable = queryable
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);
            
            var entities = await AsyncExecuter.ToListAsync(queryable);
            
            var entityDtos =entities.Select(i => ObjectMapper.Map<EmployeeHistory, EmployeeHistoryDto>(i)).ToList();

            return new PagedResultDto<EmployeeHistoryDto>(totalCount, entityDtos);
        }
        /// <summary>
        /// A null or empty sorting falls back to Name. Otherwise the text names a member of the
        /// entity as given, so "Name desc" stays "Name desc".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return nameof(EmployeeHistory.Name);
            }
            return sorting;
        }
    }
}
