/*
 * Serves offday work records through the base CRUD service and overrides the single and paged
 * reads so each returned record also carries its employee and department names. Both reads build
 * the same inner join of records, employees and departments. They map the wrapped entity and then
 * copy the two joined names onto the DTO. Paged sorting goes through a helper that points the sort
 * key at the wrapped entity inside each row.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.OverTime.OffdayWorks;

[Authorize(HRMSPermissions.OffdayWorks.Default)]
public class OffdayWorkAppService : CrudAppService<OffdayWork, OffdayWorkDto, int, PagedAndSortedResultRequestDto,
    CreateUpdateOffdayWorkDto>, IOffdayWorkService
{
    private readonly IOffdayWorkRepository _offdayWorkRepository;
    private readonly IEmployeeRepository _employeeRepository;
    private readonly IDepartmentRepository _departmentRepository;

    public OffdayWorkAppService(IOffdayWorkRepository offdayWorkRepository, IEmployeeRepository employeeRepository, IDepartmentRepository departmentRepository) : base(offdayWorkRepository)
    {
        _offdayWorkRepository = offdayWorkRepository;
        _employeeRepository = employeeRepository;
        _departmentRepository = departmentRepository;
    }

    public override async Task<OffdayWorkDto> GetAsync(int id)
    {
        var q = await Repository.GetQueryableAsync();
        
        var employeeQ = await _employeeRepository.GetQueryableAsync();
        
        var departmentQ = await _departmentRepository.GetQueryableAsync();

        // These are inner joins, so a record whose employee or department row is absent yields no
        // row at all.
        var query = from offdaywork in q
            join employee in employeeQ
                on offdaywork.EmployeeId equals employee.Id
            join department in departmentQ
                on offdaywork.DepartmentId equals department.Id
            where offdaywork.Id == id
            select new
            {
                offdaywork,
                employeeName = employee.Name,
                departmentName = department.Name,
            };

        // This is null when the id does not exist or when either join finds no match, and both
        // cases throw not found below.
        var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
        if (queryResult == null)
        {
            throw new EntityNotFoundException(typeof(OffdayWork), id);
        }

        // The mapping fills only the entity's own fields. The names come from the joined row and
        // are set afterwards.
        var dto = ObjectMapper.Map<OffdayWork, OffdayWorkDto>(queryResult.offdaywork);
        dto.EmployeeName = queryResult.employeeName;
        dto.DepartmentName = queryResult.departmentName;
        return dto;
    }

    public override async Task<PagedResultDto<OffdayWorkDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var q = await Repository.GetQueryableAsync();
        
        var employeeQ = await _employeeRepository.GetQueryableAsync();
        var departmentQ = await _departmentRepository.GetQueryableAsync();

        var query = from offdaywork in q
            join employee in employeeQ
                on offdaywork.EmployeeId equals employee.Id
            join department in departmentQ
                on offdaywork.DepartmentId equals department.Id
            select new
            {
                offdaywork,
                employeeName = employee.Name,
                departmentName = department.Name
            };

        // Dynamic LINQ parses the sort string at run time against the anonymous rows. Paging is
        // applied after sorting, so SkipCount 20 with MaxResultCount 10 returns rows 21 to 30 of
        // the sorted join.
        query = query.OrderBy(NormalizeSorting(input.Sorting))
                     .Skip(input.SkipCount)
                     .Take(input.MaxResultCount);

        var queryResult = await AsyncExecuter.ToListAsync(query);

        var dtos = queryResult.Select(x =>
        {
            var dto = ObjectMapper.Map<OffdayWork, OffdayWorkDto>(x.offdaywork);
            dto.EmployeeName = x.employeeName;
            dto.DepartmentName = x.departmentName;
            return dto;
        }).ToList();

        // The total counts every record in the repository, independent of the joined query and its
        // paging.
        var totalCount = await Repository.CountAsync();

        return new PagedResultDto<OffdayWorkDto>(totalCount, dtos);
    }
    
    /// <summary>
    /// Prefixes the property name because the query rows are anonymous objects that wrap the entity
    /// as "offdaywork". With no sorting given, it sorts by Id (a record has no Name).
    /// </summary>
    private static string NormalizeSorting(string? sorting)
    {
        if (string.IsNullOrEmpty(sorting))
        {
            return "offdaywork.Id";
        }

        // A sorting of "Id desc" becomes "offdaywork.Id desc", and the direction suffix passes
        // through unchanged.
        return $"offdaywork.{sorting}";
    }
}
