/*
 * Serves candidate records on top of ABP's CrudAppService and replaces its create, single read and
 * paged list. Creating a candidate stamps it with the next "App-" code, worked out from the
 * highest numeric suffix already stored, and GetNextInvoiceNumber returns that same value without
 * saving anything. The single read adds city, job position, gender and marital status names, plus
 * the candidate's educations (with grade names) and experiences. The paged list left-joins the
 * same four lookups in one query. Its sorting text either orders the rows or, when it names no
 * property path, filters them by Code.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Threading.Tasks;
using AT.HRMS.Cities;
using AT.HRMS.Genders;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Recruitment.Candidates.Educations;
using AT.HRMS.Recruitment.Candidates.Educations.Grades;
using AT.HRMS.Recruitment.Candidates.Experiences;
using AT.HRMS.Recruitment.JobPositions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;


namespace AT.HRMS.Recruitment.Candidates
{
    /// <summary>
    /// Every method needs the HRMS.Candidates policy, and the finer policy names set in the
    /// constructor feed the base class's own permission checks.
    /// </summary>
    [Authorize("HRMS.Candidates")]
    public class CandidateAppService : CrudAppService<Candidate, CandidateDto, int, PagedAndSortedResultRequestDto, CreateUpdateCandidateDto>, ICandidateService
    {
        /// <summary>
        /// These lookup and child-record repositories serve only the read-side enrichment; the
        /// candidate repository itself is held by the base class as Repository.
        /// </summary>
        private readonly ICityRepository _cityRepository;
        private readonly IJobPositionRepository _jobPositionRepository;
        private readonly IRepository<Gender, int> _genderRepository;
        private readonly IRepository<MaritalStatus.MaritalStatus, int> _maritalStatusRepository;
        private readonly IRepository<Grade, int> _gradeRepository;
        private readonly IEducationRepository _educationRepository;
        private readonly IExperienceRepository _experienceRepository;
        public CandidateAppService(ICandidateRepository candidaterepository,
            ICityRepository cityRepository,
            IJobPositionRepository jobPositionRepository,
            IRepository<Gender, int> genderRepository,
            IRepository<MaritalStatus.MaritalStatus, int> maritalStatusRepository,
            IEducationRepository educationRepository,
            IExperienceRepository experienceRepository,
            IRepository<Grade, int> gradeRepository)
            : base(candidaterepository)
        {
            _cityRepository = cityRepository;
            _jobPositionRepository = jobPositionRepository;
            _genderRepository = genderRepository;
            _maritalStatusRepository = maritalStatusRepository;
            _educationRepository = educationRepository;
            _experienceRepository = experienceRepository;
            _gradeRepository = gradeRepository;

            CreatePolicyName = "HRMS.Candidates.Create";
            UpdatePolicyName = "HRMS.Candidates.Edit";
            DeletePolicyName = "HRMS.Candidates.Delete";

        }

        /// <summary>
        /// Maps the input and assigns the generated code. The insert uses autoSave so the
        /// database-generated Id is filled in before the entity is mapped back to the returned DTO.
        /// </summary>
        public override async Task<CandidateDto> CreateAsync(CreateUpdateCandidateDto input)
        {
            var candidate = ObjectMapper.Map<CreateUpdateCandidateDto, Candidate>(input);
            candidate.Code = await GenerateUniqueInvoiceNumberAsync();
            await Repository.InsertAsync(candidate, autoSave: true);
            return ObjectMapper.Map<Candidate, CandidateDto>(candidate);
        }
        /// <summary>
        /// Takes the largest integer after the "App-" prefix among stored codes, adds one, and pads
        /// the result to at least two digits. The prefix filter and Substring run in the query, but
        /// parsing runs in memory after ToListAsync, and suffixes that are not integers are
        /// skipped. Example: "App-07", "App-12" and "App-x" give 7 and 12, so the result is
        /// "App-13". With no matching codes, DefaultIfEmpty yields 0 and the result is "App-01". A
        /// maximum of 100 gives "App-101".
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            var maxNumber = (await (await Repository.GetQueryableAsync())
                .Where(x => x.Code != null && x.Code.StartsWith("App-"))
                .Select(x => x.Code.Substring("App-".Length))
                .ToListAsync())
                .Where(code => int.TryParse(code, out _))
                .Select(code => int.Parse(code))
                .DefaultIfEmpty(0)
                .Max();

            int nextNumber = maxNumber + 1;
            return $"App-{nextNumber:D2}";
        }

        public override async Task<CandidateDto> GetAsync(int id)
        {
            // FindAsync gives null for an unknown id, and that null becomes ABP's not-found
            // exception instead of an empty DTO.
            var candidate = await Repository.FindAsync(id);
            if (candidate == null)
            {
                throw new EntityNotFoundException(typeof(Candidate), id);
            }

            var cities = await _cityRepository.GetQueryableAsync();

            var jobpositions = await _jobPositionRepository.GetQueryableAsync();

            var genders = await _genderRepository.GetQueryableAsync();

            var maritalstatus = await _maritalStatusRepository.GetQueryableAsync();

            var dto = ObjectMapper.Map<Candidate, CandidateDto>(candidate);
            // Each name is looked up by the candidate's foreign key, and an id with no matching
            // row leaves that name null instead of failing.
            dto.CityName = cities.FirstOrDefault(c => c.Id == candidate.CityId)?.Name;
            dto.PositionName = jobpositions.FirstOrDefault(j => j.Id == candidate.JobPositionId)?.JobTitle;
            dto.GenderName = genders.FirstOrDefault(g => g.Id == candidate.GenderId)?.Name;
            dto.MaritalStatusName = maritalstatus.FirstOrDefault(m => m.Id == candidate.MaritalStatusId)?.Name;

            var educations = await _educationRepository.GetQueryableAsync();
            var experiences = await _experienceRepository.GetQueryableAsync();
            var grades = await _gradeRepository.GetQueryableAsync();


            // Only this candidate's educations are loaded, because ToList runs the filtered query.
            // Each one is then projected in memory with its grade name looked up by GradeId, which
            // is null when no grade matches.
            var educDtos = educations.Where(x => x.CandidateId == id).ToList()
                .Select(e => new EducationsDto
                {
                    GradeId = e.GradeId,
                    GradeName = grades.FirstOrDefault(g => g.Id == e.GradeId)?.Name,
                    Degree = e.Degree,
                    Institution = e.Institution,
                    StartDate = e.StartDate,
                    EndDate = e.EndDate,
                }).ToList();

            // Experiences are loaded the same way and projected to company, position, dates and
            // responsibilities.
            var expDtos = experiences.Where(x => x.CandidateId == id).ToList()
                       .Select(e => new ExperiencesDto
                       {
                           CompanyName = e.CompanyName,
                           Position = e.Position,
                           StartDate = e.StartDate,
                           EndDate = e.EndDate,
                           Responsibilities = e.Responsibilities
                       }).ToList();


            dto.Experience = expDtos;
            dto.Educations = educDtos;
            return dto;
        }


        /// <summary>
        /// Returns one page of candidates with their lookup names. totalCount is taken after the
        /// Code filter but before Skip/Take, so it counts every matching row and not just the page.
        /// </summary>
        public override async Task<PagedResultDto<CandidateDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var q = await Repository.GetQueryableAsync();
            var cities = await _cityRepository.GetQueryableAsync();

            var jobpositions = await _jobPositionRepository.GetQueryableAsync();

            var genders = await _genderRepository.GetQueryableAsync();
            var maritalstatus = await _maritalStatusRepository.GetQueryableAsync();

            // Each join…into…DefaultIfEmpty pair is a left join, so a candidate with a missing or
            // unmatched lookup id still appears, with that name null. Rows are anonymous objects
            // whose candidate property holds the entity, which is why sort paths start with
            // "candidate.".
            var query =
                    from candidate in q
                    join city in cities on candidate.CityId equals city.Id into joinedCity
                    from city in joinedCity.DefaultIfEmpty()

                    join job in jobpositions on candidate.JobPositionId equals job.Id into joinedJob
                    from job in joinedJob.DefaultIfEmpty()

                    join gender in genders on candidate.GenderId equals gender.Id into joinedGender
                    from gender in joinedGender.DefaultIfEmpty()

                    join marital in maritalstatus on candidate.MaritalStatusId equals marital.Id into joinedMarital
                    from marital in joinedMarital.DefaultIfEmpty()

                    select new { candidate, cityName = city != null ? city.Name : null, jobpositionName = job != null ? job.JobTitle : null, genderName = gender != null ? gender.Name : null, maritalStatusName = marital != null ? marital.Name : null };

            // Sorting text that is no sort path acts as a filter on Code, so such a value narrows
            // the rows before sorting.
            var filter = query.WhereIf(
                    !input.Sorting.IsNullOrWhiteSpace() && !IsSortableBy(query.ElementType, input.Sorting),
                    e => e.candidate.Code.Contains(input.Sorting));
            var totalCount = await AsyncExecuter.CountAsync(filter);

            // Valid sort text goes straight to System.Linq.Dynamic.Core's OrderBy. Any other text,
            // including text just used as a filter, falls back to ordering by candidate name.
            var sorting = !input.Sorting.IsNullOrWhiteSpace() && IsSortableBy(filter.ElementType, input.Sorting)
                ? input.Sorting
                : "candidate.Name";

            var items = await AsyncExecuter.ToListAsync(
                filter
                .OrderBy(sorting)
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
            );
            // The mapper fills the candidate fields, and the joined names are copied in afterwards
            // because they are not on the entity.
            var dtos = items.Select(j =>
            {
                var dto = ObjectMapper.Map<Candidate, CandidateDto>(j.candidate);
                dto.CityName = j.cityName;
                dto.PositionName = j.jobpositionName;
                dto.GenderName = j.genderName;
                dto.MaritalStatusName = j.maritalStatusName;
                return dto;
            }).ToList();

            return new PagedResultDto<CandidateDto>(totalCount, dtos);

        }
        /// <summary>
        /// Accepts comma-separated clauses, each a dotted property path with at most one direction
        /// word after it. Every path segment is checked, ignoring case, against the public instance
        /// properties of the row type. Example: "candidate.Name desc" passes by walking candidate
        /// to Candidate and then to Name, but "Smith" fails because the row type has no Smith
        /// property. An empty clause (as after a trailing comma), more than two words, or an
        /// unknown direction also returns false.
        /// </summary>
        private static bool IsSortableBy(Type type, string sorting)
        {
            var directions = new[] { "asc", "desc", "ascending", "descending" };
            foreach (var clause in sorting.Split(','))
            {
                var parts = clause.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts.Length > 2)
                {
                    return false;
                }
                if (parts.Length == 2 && !directions.Contains(parts[1], StringComparer.OrdinalIgnoreCase))
                {
                    return false;
                }
                var current = type;
                foreach (var name in parts[0].Split('.'))
                {
                    var property = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property == null)
                    {
                        return false;
                    }
                    current = property.PropertyType;
                }
            }
            return true;
        }
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "candidate.Name";
            }
            return "candidate." + sorting;
        }
        /// <summary>
        /// Reports the code the next created candidate would get. Nothing is reserved, so repeated
        /// calls return the same value until a new candidate is inserted.
        /// </summary>
        [System.Web.Mvc.HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

    }
}
