/*
 * Serves create, read, update and delete operations for employee education records, and enriches
 * reads with the name of the matching qualification education entry. Create, update and delete
 * come from the inherited CrudAppService under policies set in the constructor. GetAsync and
 * GetListAsync are overridden to inner join each record to the qualification repository on
 * EducationId and copy the joined Name into EducationName. Because the query projects an anonymous
 * type holding the entity as e, sort strings pass through NormalizeSorting to gain the e. prefix.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Qualification.Educations;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Educations
{
    /// <summary>
    /// The class-level policy applies to every method, and the constructor adds separate policies
    /// for create, edit and delete on top of it.
    /// </summary>
    [Authorize("HRMS.EmployeeEducations")]
    public class EmployeeEducationAppService : CrudAppService < EmployeeEducation, EmployeeEducationDto, int, EmployeeIdPagedAndSortedResultRequestDto, CreateUpdateEmployeeEducationDto>, IEmployeeEducationService
    {
        private readonly IEmployeeEducationRepository _employeeEducationRepository;
        private readonly IQualificationEducationRepository _qualificationEducationRepository;
        public EmployeeEducationAppService
        (IEmployeeEducationRepository employeeEducationRepository, IQualificationEducationRepository qualificationEducationRepository) : base(employeeEducationRepository)
        {
            _employeeEducationRepository = employeeEducationRepository;
            _qualificationEducationRepository = qualificationEducationRepository;
            CreatePolicyName = "HRMS.EmployeeEducations.Create";
            UpdatePolicyName = "HRMS.EmployeeEducations.Edit";
            DeletePolicyName = "HRMS.EmployeeEducations.Delete";
        }

        public override async Task<EmployeeEducationDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();           
            var qualificationqueryable = await _qualificationEducationRepository.GetQueryableAsync();           
            var query = from e in queryable
                        join q in qualificationqueryable on e.EducationId equals q.Id
                        where e.Id == id
                        select new { e, Name = q.Name };
            // The result is null when no row has this id or when the inner join finds no
            // qualification with its EducationId, and either case throws EntityNotFoundException
            // for the id.
            var entity = await AsyncExecuter.FirstOrDefaultAsync(query) ?? throw new EntityNotFoundException(typeof(EmployeeEducation), id);
            EmployeeEducationDto dto = ObjectMapper.Map<EmployeeEducation, EmployeeEducationDto>(entity.e);
            dto.EducationName = entity.Name;
            return dto;           
        }

        public override async Task<PagedResultDto<EmployeeEducationDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var qualificationqueryable = await _qualificationEducationRepository.GetQueryableAsync();
            var query = from e in queryable
                        join q in qualificationqueryable on e.EducationId equals q.Id
                        select new { e, Name = q.Name };                        

            // An EmployeeId of zero or less applies no filter, so records for all employees are
            // returned.
            if (input.EmployeeId > 0) {
                query = query.Where(e => e.e.EmployeeId == input.EmployeeId);
            }
            // This is a Dynamic LINQ string sort, applied before paging so pages come from a fixed
            // order; SkipCount 20 with MaxResultCount 10 returns the 21st to 30th matches.
            var pagedQuery = query.OrderBy(NormalizeSorting(input.Sorting))
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount);

            var entities = await AsyncExecuter.ToListAsync(pagedQuery);

            // Mapping runs in memory on the loaded rows, with each DTO's EducationName taken from
            // its joined row.
            var dtos = entities.Select(i =>
            {
                var dto = ObjectMapper.Map<EmployeeEducation, EmployeeEducationDto>(i.e);
                dto.EducationName = i.Name;
                return dto;
            }).ToList();

            // The count runs on the filtered but unpaged query, so the total covers all matches,
            // not just this page.
            return new PagedResultDto<EmployeeEducationDto>(await AsyncExecuter.CountAsync(query), dtos);
        }

        /// <summary>
        /// An empty or null value becomes "e.Id" (a record has no Name). Any other value gets the
        /// "e." prefix, so "Id desc" becomes "e.Id desc".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "e.Id";
            }
            else { return "e." + sorting; }
        }
    }
}
