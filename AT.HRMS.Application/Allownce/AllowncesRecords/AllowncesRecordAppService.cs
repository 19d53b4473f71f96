/*
 * Serves allowance records as DTOs that also carry the employee's and department's names. Both
 * read methods build the same inner join of records, employees and departments, then map each
 * record with ObjectMapper and copy the two names onto the DTO. Create, update and delete come
 * from the CRUD base unchanged, guarded by the policies set in the constructor, and every method
 * also needs the class-level policy.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Allownce.AllowncesRecords;
using Microsoft.EntityFrameworkCore;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    [Authorize("HRMS.AllowanceRecords")]
    public class AllowncesRecordAppService : CrudAppService<AllowncesRecord, AllowncesRecordDto, int, PagedAndSortedResultRequestDto, CreateUpdateAllowncesRecordDto>, IAllowncesRecordService
    {
        /// <summary>
        /// The record repository also goes to the base and is read there as Repository, while the
        /// employee and department repositories serve only as join sources.
        /// </summary>
        private readonly IAllowncesRecordRepository _allowncesRecordRepository;
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDepartmentRepository _departmentRepository;
        public AllowncesRecordAppService
           (IAllowncesRecordRepository allowncesRecordRepository,
            IEmployeeRepository employeeRepository,
            IDepartmentRepository departmentRepository)
            : base(allowncesRecordRepository)
        {
            _allowncesRecordRepository = allowncesRecordRepository;
            _employeeRepository = employeeRepository;
            _departmentRepository = departmentRepository;
            CreatePolicyName = "HRMS.AllowanceRecords.Create";
            UpdatePolicyName = "HRMS.AllowanceRecords.Edit";
            DeletePolicyName = "HRMS.AllowanceRecords.Delete";
        }

        public override async Task<AllowncesRecordDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            // These are inner joins, so a record whose EmployeeId or DepartmentId matches no row
            // drops out, and GetAsync then throws not-found for it.
            var query = from allowncesRecord in queryable
                        join employee in employeeQueryable on allowncesRecord.EmployeeId equals employee.Id
                        join department in departmentQueryable on allowncesRecord.DepartmentId equals department.Id
                        select new { allowncesRecord, employeeName = employee.Name, departmentName = department.Name };
            // Filtering the joined query by id lets the database return at most one row instead of
            // loading the whole join.
            query = query.Where(x => x.allowncesRecord.Id == id);

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            // A missing match raises the framework's not-found exception with the entity type and
            // the requested id.
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(AllowncesRecord), id);
            }
                        
            // Only the record's own fields are mapped; the two names are filled from the joined
            // columns afterwards.
            var dto = ObjectMapper.Map<AllowncesRecord, AllowncesRecordDto>(queryResult.allowncesRecord);
            dto.EmployeeName = queryResult.employeeName;
            dto.DepartmentName = queryResult.departmentName;
            return dto;
        }

        public override async Task<PagedResultDto<AllowncesRecordDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            var query = from allowncesRecord in queryable
                        join employee in employeeQueryable on allowncesRecord.EmployeeId equals employee.Id
                        join department in departmentQueryable on allowncesRecord.DepartmentId equals department.Id
                        select new { allowncesRecord, employeeName = employee.Name, departmentName = department.Name };

            // Sorting is a Dynamic LINQ string applied to the anonymous row, so NormalizeSorting
            // prefixes it, turning "EmployeeId desc" into "allowncesRecord.EmployeeId desc".
            // Ordering comes before Skip and Take so each page is cut from a fixed order.
            query = query
                    .OrderBy(NormalizeSorting(input.Sorting))
                    .Skip(input.SkipCount)
                    .Take(input.MaxResultCount);

            // The page is loaded first, so mapping runs in memory over at most MaxResultCount
            // rows.
            var queryResult = await AsyncExecuter.ToListAsync(query);
            var afterMapping = queryResult.Select(x => {
                var dto = ObjectMapper.Map<AllowncesRecord, AllowncesRecordDto>(x.allowncesRecord);
                dto.EmployeeName = x.employeeName;
                dto.DepartmentName = x.departmentName;
                return dto;
            }).ToList();

            // This counts every record in the table, with no joins or paging, and that number is
            // returned as the total across all pages.
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<AllowncesRecordDto>(
                totalCount,
                afterMapping
            );
        }

        /// <summary>
        /// Sort fields are prefixed with the anonymous-type member name; an empty value falls back
        /// to sorting by Id (a record has no Name).
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "allowncesRecord.Id";
            }

            return $"allowncesRecord.{sorting}";
        }
    }
}
