/*
 * Serves overtime records to callers with the name of each record's employee and department
 * attached. Both read methods join the record queryable with the employee and department
 * queryables on EmployeeId and DepartmentId. They then map the record with the object mapper and
 * copy the two joined names onto the DTO. Create, update and delete come from the base class under
 * the policies set in the constructor. The list path sorts through NormalizeSorting with a dynamic
 * LINQ string, then pages.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.OverTime.OverTimeCategories;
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

namespace AT.HRMS.OverTime.OvertimeRecords
{
    [Authorize(HRMSPermissions.OverTimeRecords.Default)]
    public class OvertimeRecordAppService :
        CrudAppService<OvertimeRecord, OvertimeRecordDto, int, PagedAndSortedResultRequestDto, CreateUpdateOvertimeRecordDto>,
        IOvertimeRecordService
    {
        private readonly IOvertimeRecordRepository _overtimeRecordRepository;
        /// <summary>
        /// Source of the employee names that both read methods join in.
        /// </summary>
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDepartmentRepository _departmentRepository;

        public OvertimeRecordAppService(
            IOvertimeRecordRepository overtimeRepository,
            IEmployeeRepository employeeRepository,
            IDepartmentRepository departmentRepository
        ) : base(overtimeRepository)
        {
            _overtimeRecordRepository = overtimeRepository;
            _employeeRepository = employeeRepository;
            _departmentRepository = departmentRepository;

            // Reads need only the class-level Default permission; these narrower policies gate the
            // write operations inherited from the base class.
            CreatePolicyName = HRMSPermissions.OverTimeRecords.Create;
            UpdatePolicyName = HRMSPermissions.OverTimeRecords.Edit;
            DeletePolicyName = HRMSPermissions.OverTimeRecords.Delete;
        }

        public override async Task<OvertimeRecordDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();

            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            // These are inner joins, so a record whose employee or department row is missing
            // yields no row and is reported as not found below.
            var query =
                from overtimerecord in queryable
                join employee in employeeQueryable on overtimerecord.EmployeeId equals employee.Id
                join department in departmentQueryable on overtimerecord.DepartmentId equals department.Id
                where overtimerecord.Id == id
                select new { overtimerecord, employeeName = employee.Name, departmentName = department.Name };

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(OvertimeRecord), id);
            }
            // The mapper fills only the record's own fields, so the two names from the joined
            // tables are set afterwards.
            var overTimeRecordDto = ObjectMapper.Map<OvertimeRecord, OvertimeRecordDto>(queryResult.overtimerecord);
            overTimeRecordDto.EmployeeName = queryResult.employeeName;
            overTimeRecordDto.DepartmentName = queryResult.departmentName;

            return overTimeRecordDto;
        }

        public override async Task<PagedResultDto<OvertimeRecordDto>> GetListAsync(
            PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();

            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            var query =
                from overtimerecord in queryable
                join employee in employeeQueryable on overtimerecord.EmployeeId equals employee.Id
                join department in departmentQueryable on overtimerecord.DepartmentId equals department.Id
                select new
                {
                    overtimerecord,
                    employeeName = employee.Name,
                    departmentName = department.Name
                };
            // The sort string is applied with dynamic LINQ to the anonymous projection, and it
            // comes before Skip and Take so that paging follows the sort order.
            query = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var queryResult = await AsyncExecuter.ToListAsync(query);
            var overTimeRecordDtos = queryResult.Select(x =>
            {
                var dto = ObjectMapper.Map<OvertimeRecord, OvertimeRecordDto>(x.overtimerecord);
                dto.EmployeeName = x.employeeName;
                dto.DepartmentName = x.departmentName;
                return dto;
            }).ToList();

            // The total is counted over the whole record table, not over the joined query.
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<OvertimeRecordDto>(
                totalCount,
                overTimeRecordDtos
            );
        }

        /// <summary>
        /// Prefixes the caller's sort clause with a member path on the projection. For example,
        /// "Name desc" becomes "overtimeRecord.Name desc", and null or empty input falls back to
        /// "overtimeRecord.Name".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"overtimeRecord.{nameof(OvertimeRecord.Name)}";
            }

            return $"overtimeRecord.{sorting}";
        }
    }
}
