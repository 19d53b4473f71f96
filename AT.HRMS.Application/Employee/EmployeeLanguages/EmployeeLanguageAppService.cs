/*
 * Serves create, read, update and delete of an employee's language records through the base CRUD
 * service, overriding both reads so each result also carries display names. Both reads build a
 * single query that left-joins the language table and the language skill table, the latter once
 * for each of the four skill ids, and turn every missing match into an empty name. The single read
 * looks up one record by id. The list read filters by employee, sorts with a dynamic sort string,
 * pages, and reports a separate total.
 */
namespace AT.HRMS.Employee.EmployeeLanguages;

using AT.HRMS.Employee.Employees;
using AT.HRMS.LanguageSkills;
using AT.HRMS.Languages;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

/// <summary>
/// This policy applies to every method of the service, reads included; the create, update and
/// delete methods must also pass the narrower policies set in the constructor.
/// </summary>
[Authorize("HRMS.EmployeeLanguages")]
public class EmployeeLanguageAppService : CrudAppService<
        EmployeeLanguage,
        EmployeeLanguageDto,
        int,
        EmployeeIdPagedAndSortedResultRequestDto,
        CreateUpdateEmployeeLanguageDto>,
        IEmployeeLanguageService
{
    /// <summary>
    /// The same instance is handed to the base class, so base CRUD writes and these custom reads
    /// use one repository.
    /// </summary>
    private readonly IEmployeeLanguageRepository _employeeLanguageRepository;
    private readonly IRepository<Language, int> _languageRepository;
    private readonly IRepository<LanguageSkill, int> _languageSkillRepository;

    public EmployeeLanguageAppService(
        IEmployeeLanguageRepository employeeLanguageRepository,
        IRepository<Language, int> languageRepository,
        IRepository<LanguageSkill, int> languageSkillRepository)
        : base(employeeLanguageRepository)
    {
        _employeeLanguageRepository = employeeLanguageRepository;
        _languageRepository = languageRepository;
        _languageSkillRepository = languageSkillRepository;

        // The base class checks these names on its create, update and delete paths, on top of the
        // class-level policy.
        CreatePolicyName = "HRMS.EmployeeLanguages.Create";
        UpdatePolicyName = "HRMS.EmployeeLanguages.Edit";
        DeletePolicyName = "HRMS.EmployeeLanguages.Delete";
    }

    public override async Task<EmployeeLanguageDto> GetAsync(int id)
    {
        // These calls only get queryables; nothing runs until the composed query is executed
        // through AsyncExecuter.
        var employeeLanguageQueryable = await _employeeLanguageRepository.GetQueryableAsync();
        var languageQueryable = await _languageRepository.GetQueryableAsync();
        var languageSkillQueryable = await _languageSkillRepository.GetQueryableAsync();

        // Each join followed by DefaultIfEmpty is a left outer join, so a record whose language or
        // skill id matches no row is still returned. The skill table is joined four times because
        // reading, writing, understanding and speaking each point at it by their own id.
        var query = from eLanguage in employeeLanguageQueryable
                    join language in languageQueryable on eLanguage.LanguageId equals language.Id into languages
                    from language in languages.DefaultIfEmpty()
                    join readingSkill in languageSkillQueryable on eLanguage.ReadingSkillId equals readingSkill.Id into readingSkills
                    from reading in readingSkills.DefaultIfEmpty()
                    join writingSkill in languageSkillQueryable on eLanguage.WritingSkillId equals writingSkill.Id into writingSkills
                    from writing in writingSkills.DefaultIfEmpty()
                    join understandingSkill in languageSkillQueryable on eLanguage.UnderstandingSkillId equals understandingSkill.Id into understandingSkills
                    from understanding in understandingSkills.DefaultIfEmpty()
                    join speakingSkill in languageSkillQueryable on eLanguage.SpeakingSkillId equals speakingSkill.Id into speakingSkills
                    from speaking in speakingSkills.DefaultIfEmpty()
                    where eLanguage.Id == id
                    select new
                    {
                        e = eLanguage,
                        lName = language == null ? "" : language.Name,
                        readingName = reading == null ? "" : reading.Name,
                        writingName = writing == null ? "" : writing.Name,
                        understandingName = understanding == null ? "" : understanding.Name,
                        speakingName = speaking == null ? "" : speaking.Name
                    };

        // Takes the first matching row; when no record has this id the result is null.
        var row = await AsyncExecuter.FirstOrDefaultAsync(query);
        if (row == null)
        {
            // A missing record ends in this exception rather than a null DTO.
            throw new EntityNotFoundException(typeof(EmployeeLanguage), id);
        }

        // The mapper fills only the entity's fields; the joined names are copied on afterwards
        // because they come from the projection, not the entity.
        var employeeLanguageDto = ObjectMapper.Map<EmployeeLanguage, EmployeeLanguageDto>(row.e);
        employeeLanguageDto.LanguageName = row.lName;
        employeeLanguageDto.ReadingSkillName = row.readingName;
        employeeLanguageDto.WritingSkillName = row.writingName;
        employeeLanguageDto.UnderstandingSkillName = row.understandingName;
        employeeLanguageDto.SpeakingSkillName = row.speakingName;

        return employeeLanguageDto;
    }

    /// <summary>
    /// The list is limited to one employee's records; the joins match those in GetAsync.
    /// </summary>
    public override async Task<PagedResultDto<EmployeeLanguageDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
    {
        var employeeLanguageQueryable = await _employeeLanguageRepository.GetQueryableAsync();

        var languageQueryable = await _languageRepository.GetQueryableAsync();

        var languageSkillQueryable = await _languageSkillRepository.GetQueryableAsync();

        var query = from eLanguage in employeeLanguageQueryable
                    join language in languageQueryable on eLanguage.LanguageId equals language.Id into languages
                    from language in languages.DefaultIfEmpty()
                    join readingSkill in languageSkillQueryable on eLanguage.ReadingSkillId equals readingSkill.Id into readingSkills
                    from reading in readingSkills.DefaultIfEmpty()
                    join writingSkill in languageSkillQueryable on eLanguage.WritingSkillId equals writingSkill.Id into writingSkills
                    from writing in writingSkills.DefaultIfEmpty()
                    join understandingSkill in languageSkillQueryable on eLanguage.UnderstandingSkillId equals understandingSkill.Id into understandingSkills
                    from understanding in understandingSkills.DefaultIfEmpty()
                    join speakingSkill in languageSkillQueryable on eLanguage.SpeakingSkillId equals speakingSkill.Id into speakingSkills
                    from speaking in speakingSkills.DefaultIfEmpty()
                    where eLanguage.EmployeeId == input.EmployeeId
                    select new
                    {
                        e = eLanguage,
                        lName = language == null ? "" : language.Name,
                        readingName = reading == null ? "" : reading.Name,
                        writingName = writing == null ? "" : writing.Name,
                        understandingName = understanding == null ? "" : understanding.Name,
                        speakingName = speaking == null ? "" : speaking.Name
                    };

        //Paging
        query = query
            .OrderBy(NormalizeSorting(input.Sorting))
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount);

        // Sorting comes before Skip and Take, so pages follow the sort order; with SkipCount 20
        // and MaxResultCount 10 this returns sorted rows 21 to 30.
        var rows = await AsyncExecuter.ToListAsync(query);

        // The mapping is deferred and runs only when the result is turned into a list below.
        var res = rows.Select(i =>
        {
            var dto = ObjectMapper.Map<EmployeeLanguage, EmployeeLanguageDto>(i.e);
            dto.LanguageName = i.lName;
            dto.ReadingSkillName = i.readingName;
            dto.WritingSkillName = i.writingName;
            dto.UnderstandingSkillName = i.understandingName;
            dto.SpeakingSkillName = i.speakingName;
            return dto;
        });

        // The total is counted on the employee language table alone, with the same employee filter
        // but no sort or paging. TotalCount is therefore the employee's full record count, while
        // the items hold only one page.
        return new PagedResultDto<EmployeeLanguageDto>(
            await AsyncExecuter.CountAsync(
                from eLanguage in employeeLanguageQueryable
                where eLanguage.EmployeeId == input.EmployeeId
                select eLanguage
            ),
            res.ToList());
    }

    /// <summary>
    /// Turns the request's sort text into a Dynamic LINQ ordering over the projected anonymous
    /// rows, whose members are e, lName and the four skill names.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        // The null-or-empty check covers both a missing and a blank sort value.
        if (sorting.IsNullOrEmpty())
        {
            // This default names a projection member directly, with no prefix, so unsorted
            // requests are ordered by language name.
            return "lName";
        }

        // The caller's text is appended as-is. A value of "Id desc" becomes "e.Id desc", the
        // entity's member in the projection, so callers name members relative to that prefix.
        return $"e.{sorting}";
    }
}
