/*
 * Serves department records through a CRUD application service that adds parent-department names
 * to reads and assigns generated codes on create. Reads find the parent in the same repository
 * queryable, one row at a time for a single record or through a left self-join for pages. Create
 * and the GetNextDepartmentCode endpoint share one code generator, which scans all stored codes.
 * Update writes the stored code back, so a department's code does not change after creation.
 */
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq.Dynamic.Core;
using Volo.Abp.Account;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Identity;
using Volo.Abp.ObjectMapping;

namespace AT.HRMS.Organization.Departments
{
    [Authorize(HRMSPermissions.Departments.Default)]
    public class DepartmentAppService : CrudAppService<Department, DepartmentDto, int, PagedAndSortedResultRequestDto, CreateUpdateDepartmentDto>
    {
        public DepartmentAppService(IDepartmentRepository departmentRepository)
            : base(departmentRepository)
        {
            // Each write operation needs its own permission, in addition to the class-level
            // Departments.Default requirement.
            CreatePolicyName = HRMSPermissions.Departments.Create;
            UpdatePolicyName = HRMSPermissions.Departments.Edit;
            DeletePolicyName = HRMSPermissions.Departments.Delete;
        }

        public override async Task<DepartmentDto> GetAsync(int id)
        {
            var department = await Repository.GetAsync(id);

            // A department with no parent has a null ParentDepartmentId, which matches no row, so
            // ParentDepartmentName comes back null.
            var dqry = await Repository.GetQueryableAsync();
            var parentDepartment = dqry.Where(x => x.Id == department.ParentDepartmentId).FirstOrDefault();


            return new DepartmentDto
            {
                Id = department.Id,
                Name = department.Name,
                Code = department.Code,
                ParentDepartmentId = department.ParentDepartmentId,
                ParentDepartmentName = parentDepartment?.Name,
                IsActive = department.IsActive
            };
        }


        public override async Task<PagedResultDto<DepartmentDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var qry = await Repository.GetQueryableAsync();



            // Left self-join: a department without a matching parent still appears, and its parent
            // name is an empty string rather than null.
            var departmentsWithParent = from department in qry
                            join parent in qry
                 on department.ParentDepartmentId equals parent.Id  into parentGroup
                            from parent in parentGroup.DefaultIfEmpty()
                            select new
                            {
                                department,
                                parentdepartmentName = parent.Name ?? "",
                            };


            // The dynamic LINQ overload parses the sort string against the joined row; when no
            // sorting is given, the order is by department name.
            var query = departmentsWithParent
                                   .OrderBy(NormalizeSorting(input.Sorting));



            // Sorting is applied before Skip and Take so that each page follows the requested
            // order.
            var result = await AsyncExecuter.ToListAsync(
                query
             .Skip(input.SkipCount)
            .Take(input.MaxResultCount));

            var dtos = result.Select((i) =>
            {
                var dto = ObjectMapper.Map<Department, DepartmentDto>(
                  i.department);
                dto.ParentDepartmentName = i.parentdepartmentName;
                return dto;
            }).ToList();


            // The total counts all departments and is taken separately from the paged query.
            var totalCount = await Repository.GetCountAsync();
            return new PagedResultDto<DepartmentDto>(
     totalCount,
     dtos
   );
        }


        /// <summary>
        /// Maps a client sort string onto the anonymous join row, where the Department fields sit
        /// under the department member; for example, "Code desc" becomes "department.Code desc".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "department.Name";
            }

            // The client's sort text goes straight into the dynamic expression after the
            // "department." prefix.
            return $"department.{sorting}";
        }

        public override async Task<DepartmentDto> CreateAsync(CreateUpdateDepartmentDto input)
        {

            string newCode = await GenerateUniqueDepartmentCode();

            var department = ObjectMapper.Map<CreateUpdateDepartmentDto, Department>(input);
            // The generated code replaces whatever code the mapped input carried.
            department.Code = newCode;

            await Repository.InsertAsync(department, autoSave: true);

            return ObjectMapper.Map<Department, DepartmentDto>(department);
        }


        public override async Task<DepartmentDto> UpdateAsync(int id, CreateUpdateDepartmentDto input)
        {
            var department = await Repository.GetAsync(id);
            if (department == null)
                throw new EntityNotFoundException(typeof(Department), id);

            // Copying the stored code into the input makes the base update write the existing code
            // back, so any code the client sends is ignored.
            input.Code = department.Code;

            return await base.UpdateAsync(id, input);
        }


        /// <summary>
        /// Lets a client preview the code the next create would get; nothing is reserved, and a
        /// later create works the code out again.
        /// </summary>
        [System.Web.Mvc.HttpGet]
        public async Task<string> GetNextDepartmentCode()
        {
            return await GenerateUniqueDepartmentCode();
        }

        /// <summary>
        /// Returns the first prefix-plus-number code not yet stored, counting up from 1 and so
        /// filling gaps: with Prefix+"01" and Prefix+"03" stored, it returns Prefix+"02". The D2
        /// format pads to at least two digits, so 100 gives three.
        /// </summary>
        private async Task<string> GenerateUniqueDepartmentCode()
        {
            int nextNumber = 1; // always start from 1

            var existingCodes = (await Repository.GetQueryableAsync())
                                .Select(d => d.Code)
                                .ToList();

            while (true)
            {
                string candidate = $"{DepartmentCodeGenerator.Prefix}{nextNumber:D2}";
                if (!existingCodes.Contains(candidate))
                    return candidate;

                nextNumber++;
            }
        }
    }
}
