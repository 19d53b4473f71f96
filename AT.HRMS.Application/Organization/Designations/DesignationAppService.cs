/*
 * Serves designations as DTOs that also carry the names of their designation type and parent
 * designation, building on ABP's generic CRUD service. Both read methods run the same query:
 * designations left-joined to designation types and again to designations for the parent,
 * projected into an anonymous row holding the entity and both names. Each row's entity is mapped
 * to a DTO, and the two names are then copied onto it. Create, update and delete come from the
 * base class and are checked against the policy names set in the constructor.
 */
using AT.HRMS.Organization.DesignationTypes;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.Designations;

/// <summary>
/// Every method of this service, reads included, requires this policy; the write policies below are
/// checked on top of it.
/// </summary>
[Authorize("HRMS.Designations")]
public class DesignationAppService : CrudAppService<Designation, DesignationDto, int, PagedAndSortedResultRequestDto,
    CreateUpdateDesignationDto>, IDesignationService
{
    private readonly IDesgnationRepository _desgnationRepository;
    private readonly IRepository<DesignationType, int> _designationTypeRepository;
    public DesignationAppService(IDesgnationRepository desgnationRepository,
        IRepository<DesignationType, int> designationTypeRepository) :
        base(desgnationRepository)
    {
        _desgnationRepository = desgnationRepository;
        _designationTypeRepository = designationTypeRepository;
        // The base CRUD service checks these policy names before its create, update and delete
        // operations.
        CreatePolicyName = "HRMS.Designations.Create";
        UpdatePolicyName = "HRMS.Designations.Edit";
        DeletePolicyName = "HRMS.Designations.Delete";
    }
    public override async Task<DesignationDto> GetAsync(int id)
    {
        // The DefaultIfEmpty joins are left joins, so a designation with no type or no parent is
        // still returned and the missing name becomes an empty string.
        var query =
            from des in await _desgnationRepository.GetQueryableAsync()
            join dest in await _designationTypeRepository.GetQueryableAsync() on des.DesignationTypeId equals dest.Id
            into designationGroup
            from dest in designationGroup.DefaultIfEmpty()
            join parent in await _desgnationRepository.GetQueryableAsync() on des.ParentDesignationId equals parent.Id
            into parentGroup
            from parent in parentGroup.DefaultIfEmpty()
            where des.Id == id
            select new
            {
                designation = des,
                designationTypeName = dest != null ? dest.Name : string.Empty,
                parentDesignationName = parent != null ? parent.Name : string.Empty
            };
        // Only the single matching row is read; since the joins are on ids, at most one row is
        // expected per designation.
        var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
        if (queryResult == null)
        {
            // A missing id yields null rather than an exception.
            return null;
        }
        // The mapper fills the entity's own fields; the joined names are not on the entity, so
        // they are assigned after mapping.
        var dto = ObjectMapper.Map<Designation, DesignationDto>(queryResult.designation);
        dto.DesignationTypeName = queryResult.designationTypeName;
        dto.ParentDesignationName = queryResult.parentDesignationName;
        return dto;
    }

    public override async Task<PagedResultDto<DesignationDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // The same self-join resolves the parent's name inside the database instead of loading
        // each parent separately.
        var query = (from des in await _desgnationRepository.GetQueryableAsync()
                     join dest in await _designationTypeRepository.GetQueryableAsync() on des.DesignationTypeId equals dest.Id
                     into designationGroup
                     from dest in designationGroup.DefaultIfEmpty()
                     join parent in await _desgnationRepository.GetQueryableAsync() on des.ParentDesignationId equals parent.Id
                     into parentGroup
                     from parent in parentGroup.DefaultIfEmpty()
                     select new
                     {
                         designation = des,
                         designationTypeName = dest!=null? dest.Name:string.Empty,
                         parentDesignationName = parent!=null? parent.Name : string.Empty
                     
                     });
        // The total is counted before sorting and paging, so it reports every designation; for
        // example, 57 rows with SkipCount 20 and MaxResultCount 10 return rows 21 to 30 and a
        // total of 57.
        var totalCount = await AsyncExecuter.LongCountAsync(query);
        // The dynamic OrderBy sorts on a member path of the anonymous row, so a sort field must
        // name a Designation property, and an empty sort falls back to designation name.
        query = query
            .OrderBy(input.Sorting.IsNullOrEmpty() ? "designation.Name" : NormalizeSorting(input.Sorting))
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount);
        var list = await AsyncExecuter.ToListAsync(query);
        // Mapping runs in memory after ToListAsync, because the object mapper cannot be translated
        // into the database query.
        var reports = list.Select(i =>
        {
            var dto = ObjectMapper.Map<Designation, DesignationDto>(i.designation);
            dto.DesignationTypeName = i.designationTypeName;
            dto.ParentDesignationName = i.parentDesignationName;
            return dto;
        }).ToList();
        return new PagedResultDto<DesignationDto>(totalCount, reports);
    }

    /// <summary>
    /// Sorting text is prefixed with the anonymous row's entity member, so a client field such as
    /// "Name desc" becomes "designation.Name desc" for the dynamic OrderBy; the empty branch falls
    /// back to name order.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        return sorting.IsNullOrEmpty()
            ? "designation.Name"
            : $"designation.{sorting}";
    }
}
