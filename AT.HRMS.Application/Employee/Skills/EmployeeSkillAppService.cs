/*
 * Serves employee-skill records through the ABP CRUD base class, overriding only the two read
 * methods so each result also carries the name of its linked qualification skill. Both reads join
 * employee skills to qualification skills on SkillId, map the employee-skill part to a DTO and
 * copy the joined name into SkillName. Create, update and delete run in the base class under the
 * policies set in the constructor.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Qualification.Skills;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Employee.Skills
{
    [Authorize("HRMS.EmployeeSkills")]
    public class EmployeeSkillAppService : CrudAppService<
            EmployeeSkill,
            EmployeeSkillDto,
            int,
            EmployeeIdPagedAndSortedResultRequestDto,
            CreateUpdateEmployeeSkillDto>, IEmployeeSkillService
    {
        private readonly IEmployeeSkillRepository _employeeSkillRepository;
        private readonly IQualificationSkillRepository _qualificationSkillRepository;

        public EmployeeSkillAppService(
            IEmployeeSkillRepository employeeSkillRepository,
            IQualificationSkillRepository qualificationSkillRepository)
            : base(employeeSkillRepository)
        {
            _employeeSkillRepository = employeeSkillRepository;
            _qualificationSkillRepository = qualificationSkillRepository;

            // The base class checks these policies for the matching write actions, in addition to
            // the class-level policy.
            CreatePolicyName = "HRMS.EmployeeSkills.Create";
            UpdatePolicyName = "HRMS.EmployeeSkills.Edit";
            DeletePolicyName = "HRMS.EmployeeSkills.Delete";
        }

        public override async Task<EmployeeSkillDto> GetAsync(int id)
        {
            // This is an inner join, so an employee skill whose SkillId matches no qualification
            // skill is treated as not found, the same as a missing id.
            var query =
                from eSkill in await Repository.GetQueryableAsync()
                join s in await _qualificationSkillRepository.GetQueryableAsync() on eSkill.SkillId equals s.Id
                where eSkill.Id == id
                select new { eSkill, s.Name };

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null) throw new EntityNotFoundException(typeof(EmployeeSkill), id);

            var dto = ObjectMapper.Map<EmployeeSkill, EmployeeSkillDto>(queryResult.eSkill);
            dto.SkillName = queryResult.Name;
            return dto;
        }

        public override async Task<PagedResultDto<EmployeeSkillDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            var query =
                from eSkill in await Repository.GetQueryableAsync()
                join s in await _qualificationSkillRepository.GetQueryableAsync() on eSkill.SkillId equals s.Id
                select new { eSkill, s.Name};

            // An EmployeeId of zero or less skips this filter and lists the skills of all
            // employees.
            if (input.EmployeeId > 0)
            {
                query = query.Where(e => e.eSkill.EmployeeId == input.EmployeeId);
            }

            // The count is taken after the filter but before paging, so TotalCount covers every
            // matching row, not just the current page.
            var totalCount = await AsyncExecuter.CountAsync(query);
            query = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var queryResult = await AsyncExecuter.ToListAsync(query);

            var employeeSkillDtos = queryResult.Select(x =>
            {
                var dto = ObjectMapper.Map<EmployeeSkill, EmployeeSkillDto>(x.eSkill);
                dto.SkillName = x.Name;
                return dto;
            }).ToList();

            return new PagedResultDto<EmployeeSkillDto>(
                totalCount,
                employeeSkillDtos
            );
        }       

        /// <summary>
        /// Dynamic LINQ resolves sort names against the anonymous row, so the entity member needs
        /// the eSkill prefix. For example, "Id desc" becomes "eSkill.Id desc", and a null or empty
        /// value sorts by Id.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
                return "eSkill.Id";

            return $"eSkill.{sorting}";
        }
    }
}
