/*
 * Manages job positions on top of ABP's CrudAppService. It assigns each new position a sequential
 * "JobID-" code and fills detail and list DTOs with names resolved from the department, employment
 * type, education level, experience level, city and job function repositories. The list query
 * joins these tables and applies a client sort string only after it has been checked against the
 * entity's properties. It also lists the candidates who applied to a given position.
 */
using AT.HRMS.Cities;
using AT.HRMS.Employee.EmploymentTypes;
using AT.HRMS.LookUps;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Recruitment.Candidates;
using AT.HRMS.Recruitment.EducationLevels;
using AT.HRMS.Recruitment.ExperienceLevels;
using AT.HRMS.Recruitment.JobFunctions;
using AT.HRMS.Recruitment.RecruitmentBenifits;
using AutoMapper.Internal.Mappers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Validation;
using static System.Collections.Specialized.BitVector32;


namespace AT.HRMS.Recruitment.JobPositions
{
    /// <summary>
    /// Every call needs the class-level policy; create, edit and delete also need the narrower
    /// policies set in the constructor.
    /// </summary>
    [Authorize ("HRMS.JobPositions")]
    public class JobPositionAppService : CrudAppService<JobPosition,
     JobPositionDto,
     int,
     PagedAndSortedResultRequestDto,
     CreateUpdateJobPositionDto>
    {
        /// <summary>
        /// The lookup repositories only supply display names or candidate rows; writes to job
        /// positions go through the base Repository.
        /// </summary>
        private readonly IJobPositionRepository _jobPositionRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IEmploymentTypeRepository _employmentTypeRepository;
        private readonly IRecruitmentBenifitRepository _recruitmentBenifitRepository;
        private readonly IEducationLevelRepository _educationLevelRepository;
        private readonly IExperienceLevelRepository _experienceLevelRepository;
        private readonly ICityRepository _cityRepository;
        private readonly IJobFunctionRepository _jobFunctionRepository;
        private readonly ICandidateRepository _candidateRepository;

        public JobPositionAppService(
            IJobPositionRepository jobPositionRepository,
            IDepartmentRepository departmentRepository,
            IEmploymentTypeRepository employmentTypeRepository,
            IRecruitmentBenifitRepository recruitmentBenifitRepository,
            IEducationLevelRepository educationLevelRepository,
            IExperienceLevelRepository experienceLevelRepository,
            ICityRepository cityRepository,
            IJobFunctionRepository jobFunctionRepository,
            ICandidateRepository candidateRepository)
     : base(jobPositionRepository)
        {
            _jobPositionRepository = jobPositionRepository;
            _departmentRepository = departmentRepository;
            _employmentTypeRepository = employmentTypeRepository;
            _recruitmentBenifitRepository = recruitmentBenifitRepository;
            _educationLevelRepository = educationLevelRepository;
            _experienceLevelRepository = experienceLevelRepository;
            _cityRepository= cityRepository;
            _jobFunctionRepository = jobFunctionRepository;

            // CrudAppService checks these policies before its create, update and delete
            // operations, in addition to the class-level policy.
            CreatePolicyName = "HRMS.JobPositions.Create";
            UpdatePolicyName = "HRMS.JobPositions.Edit";
            DeletePolicyName = "HRMS.JobPositions.Delete";
            _candidateRepository = candidateRepository;
        }

        /// <summary>
        /// Builds the next job code from the largest numeric suffix already stored, so gaps in the
        /// numbering are not refilled.
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // Only the suffix after "JobID-" is fetched, and parsing happens in memory after
            // ToListAsync.
            var existingCodes = await (await Repository.GetQueryableAsync())
                .Where(x => x.JobCode != null && x.JobCode.StartsWith("JobID-"))
                .Select(x => x.JobCode.Substring("JobID-".Length))
                .ToListAsync();

            // Suffixes that are not integers are ignored, and with no usable code the maximum is
            // 0. Example: "07", "12" and "x" give a maximum of 12.
            var maxNumber = existingCodes
                .Where(code => int.TryParse(code, out _))
                .Select(code => int.Parse(code))
                .DefaultIfEmpty(0)
                .Max();

            var newNumber = maxNumber + 1;

            // D2 pads to at least two digits: 1 becomes "JobID-01", 13 becomes "JobID-13", and 100
            // stays "JobID-100".
            return $"JobID-{newNumber:D2}";
        }

        /// <summary>
        /// Overrides the base create so that the server, not the caller, sets the job code.
        /// </summary>
        public override async Task<JobPositionDto> CreateAsync(CreateUpdateJobPositionDto input)
        {
            var entity = ObjectMapper.Map<CreateUpdateJobPositionDto, JobPosition>(input);
            // Set after mapping so that any JobCode carried in from the input is replaced.
            entity.JobCode = await GenerateUniqueInvoiceNumberAsync();

            // autoSave writes the row immediately, so the DTO mapped from the entity includes the
            // store-assigned Id.
            await Repository.InsertAsync(entity, autoSave: true);
            return ObjectMapper.Map<JobPosition, JobPositionDto>(entity);
        }

        /// <summary>
        /// Maps the position, then resolves each related name with a separate repository call.
        /// </summary>
        public async override Task<JobPositionDto> GetAsync(int id)
        {
            var jobPosition = await _jobPositionRepository.GetAsync(id);
            var jobPositionDto = ObjectMapper.Map<JobPosition, JobPositionDto>(jobPosition);
            // Department and employment type use GetAsync, which in ABP throws when the row is
            // missing, so both must exist for this call to succeed.
            var department = await _departmentRepository.GetAsync(jobPosition.DepartmentId);
            var employmentType = await _employmentTypeRepository.GetAsync(jobPosition.EmploymentTypeId);
            // The optional links use FindAsync, which returns null when nothing matches. A null id
            // is looked up as 0, and the name stays unset when nothing is found.
            var educationLevel = await _educationLevelRepository.FindAsync(jobPosition.EducationLevelId ?? 0);
            var experienceLevel = await _experienceLevelRepository.FindAsync(jobPosition.ExperienceLevelId ?? 0);
            var city = await _cityRepository.FindAsync(jobPosition.CityId ?? 0);
            var jobfunction = await _jobFunctionRepository.FindAsync(jobPosition.JobFunctionId ?? 0);
            if (department is not null)
            {
                jobPositionDto.DepartmentName = department.Title;
            }
            if (employmentType is not null)
            {
                jobPositionDto.EmploymentTypeName = employmentType.Name;
            }
            if (educationLevel is not null)
            {
                jobPositionDto.EducationLevelName = educationLevel.Title;
            }
            if (experienceLevel is not null)
            {
                jobPositionDto.ExperienceLevelName = experienceLevel.Title;
            }
            if (city is not null)
            {
                jobPositionDto.CityName = city.Name;
            }
            if (jobfunction is not null)
            {
                jobPositionDto.JobFunctionName = jobfunction.Name;
            }

            return jobPositionDto;
        }
        /// <summary>
        /// Builds one joined query so that the names come back with each page of positions instead
        /// of one lookup per row.
        /// </summary>
        public async override Task<PagedResultDto<JobPositionDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var query = await _jobPositionRepository.GetQueryableAsync();

            // Sorting is applied to the anonymous projection below, so every key must be a path
            // through its jobPosition member.
            var sortKey = string.IsNullOrWhiteSpace(input.Sorting)
               ? "jobPosition.Name"
               : NormalizeSorting(input.Sorting);

            // Department and employment type are inner joins, so a position without a matching row
            // in either table is left out of both the count and the page. The other four are left
            // joins whose names may be null.
            var joinedQuery = from jobPosition in query
                                       join department in await _departmentRepository.GetQueryableAsync()
                                           on jobPosition.DepartmentId equals department.Id
                                       join employmentType in await _employmentTypeRepository.GetQueryableAsync()
                                           on jobPosition.EmploymentTypeId equals employmentType.Id
                                       join educationLevel in await _educationLevelRepository.GetQueryableAsync()
                                           on jobPosition.EducationLevelId equals educationLevel.Id into educationLevels
                                       from educationLevel in educationLevels.DefaultIfEmpty()
                                       join experienceLevel in await _experienceLevelRepository.GetQueryableAsync()
                                           on jobPosition.ExperienceLevelId equals experienceLevel.Id  into experienceLevels
                                       from experienceLevel in experienceLevels.DefaultIfEmpty()
                                       join city in await _cityRepository.GetQueryableAsync()
                                           on jobPosition.CityId equals city.Id into cities
                                       from city in cities.DefaultIfEmpty()
                                       join jobFunction in await _jobFunctionRepository.GetQueryableAsync()
                                           on jobPosition.JobFunctionId equals jobFunction.Id into jobfunctions
                                       from jobFunction in jobfunctions.DefaultIfEmpty()
                                       select new
                                       {
                                           // The whole entity is kept so that it can be mapped
                                           // with ObjectMapper after the query runs.
                                           jobPosition,
                                           departmentName = department.Title,
                                           employmentTypeName = employmentType.Name,
                                           educationName= educationLevel.Title,
                                           experienceName= experienceLevel.Title,
                                           cityName= city.Name,
                                           jobFunctionName= jobFunction.Name
                                           
                                       };
            // Counts the full filtered join before paging, giving the total for the pager.
            var totalCount = await AsyncExecuter.CountAsync(joinedQuery);
            // Sorts and pages in the database, then maps each returned row in memory and copies
            // the joined names onto the DTO.
            var items = (await AsyncExecuter.ToListAsync(joinedQuery
     .OrderBy(sortKey)
     .PageBy(input.SkipCount, input.MaxResultCount)))
     .Select(j =>
     {
         var dto = ObjectMapper.Map<JobPosition, JobPositionDto>(j.jobPosition);
         dto.DepartmentName = j.departmentName;
         dto.EmploymentTypeName = j.employmentTypeName;
         dto.EducationLevelName = j.educationName; 
         dto.ExperienceLevelName = j.experienceName; 
         dto.CityName = j.cityName; 
         dto.JobFunctionName = j.jobFunctionName; 
         return dto;
     })
     .ToList();

            return new PagedResultDto<JobPositionDto>(totalCount, items);

            

        }
        /// <summary>
        /// Resolves a comma-separated id string, such as "1,3", into benefit lookup DTOs in the
        /// same order, making one repository call per id.
        /// </summary>
        private async Task<List<RecruitmentBenifitLookUpDto>> GetRecruitmentBenifit(string  ids)
        {
            List<RecruitmentBenifitLookUpDto> recruitmentBenifitLookUpDtos = new List<RecruitmentBenifitLookUpDto>();
            string[] RecruitmentBenifitids=ids.Split(",");
            for(int i = 0; i < RecruitmentBenifitids.Length ; i++)
            {
                // Convert.ToInt32 throws on a part that is not a number, including the single
                // empty part produced by an empty string.
                RecruitmentBenifit recruitmentBenifit = await _recruitmentBenifitRepository.GetAsync(Convert.ToInt32(RecruitmentBenifitids[i]));
                if (recruitmentBenifit is not null)
                {
                    recruitmentBenifitLookUpDtos.Add(ObjectMapper.Map<RecruitmentBenifit, RecruitmentBenifitLookUpDto>(recruitmentBenifit));
                }
            }
            return recruitmentBenifitLookUpDtos;
        }
        /// <summary>
        /// Turns a client sort string into a Dynamic LINQ ordering on the projection. A single bad
        /// clause makes the whole sort fall back to ordering by name.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
                return "jobPosition.Name";

            var clauses = new List<string>();
            foreach (var part in sorting.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                // Each clause must be a property, optionally followed by a direction, separated by
                // spaces.
                var tokens = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length < 1 || tokens.Length > 2)
                    return "jobPosition.Name";

                // The case-insensitive match against public instance properties of JobPosition
                // limits the dynamic expression to real member names. property.Name then restores
                // the declared casing.
                var property = typeof(JobPosition).GetProperty(tokens[0],
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property is null)
                    return "jobPosition.Name";

                var direction = string.Empty;
                if (tokens.Length == 2)
                {
                    // Example: "jobcode DESC" passes this check and becomes "jobPosition.JobCode
                    // desc".
                    var dir = tokens[1].ToLowerInvariant();
                    if (dir != "asc" && dir != "desc" && dir != "ascending" && dir != "descending")
                        return "jobPosition.Name";
                    direction = " " + dir;
                }

                clauses.Add($"jobPosition.{property.Name}{direction}");
            }

            // An input made only of commas or spaces produces no clauses and gets the default
            // ordering.
            return clauses.Count == 0 ? "jobPosition.Name" : string.Join(", ", clauses);
        }

        /// <summary>
        /// Returns a preview of the next code. CreateAsync computes the code again, so the code
        /// actually stored is the one current at insert time.
        /// </summary>
        [System.Web.Mvc.HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

        /// <summary>
        /// Projects only first name, last name and applied date for the candidates linked to this
        /// position. The result is empty when no candidate matches.
        /// </summary>
        public async Task<List<CandidateDto>> GetCandidatesAppliedToJobAsync(int jobPositionId)
        {
            var candidates = (await _candidateRepository.GetQueryableAsync())
                                .Where(cand => cand.JobPositionId == jobPositionId)
                                .Select(cand => new CandidateDto
                                {
                                    FirstName = cand.FirstName,
                                    LastName = cand.LastName,
                                    AppliedDate=cand.AppliedDate
                                })
                                .ToList();

            // The list has already been built synchronously by ToList, so this only wraps it in a
            // completed task.
            return await Task.FromResult(candidates);
        }
    }

}
