/*
 * Serves create, read, update and delete operations for employee document records through the
 * framework's generic CRUD base. Single and paged reads are overridden to join each document with
 * its document type row so the returned DTO carries the type's name. Paged reads can be narrowed
 * to one employee and sorted by a caller-supplied expression. Writes use the base class behaviour.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Documents;
using AT.HRMS.Employee.Employees;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.EmployeeDocuments;

/// <summary>
/// Any caller must satisfy this policy first; the create, edit and delete policies set in the
/// constructor are checked on top of it by the base class.
/// </summary>
[Authorize("HRMS.EmployeeDocuments")]
public class EmployeeDocumentAppService : CrudAppService<
    EmployeeDocument, EmployeeDocumentDto, int,
    EmployeeIdPagedAndSortedResultRequestDto,
    CreateUpdateEmployeeDocumentDto>,
    IEmployeeDocumentService
{
    private readonly IEmployeeDocumentRepository _employeeDocumentRepository;
    private readonly IRepository<DocumentType, int> _documentTypeRepository;

    public EmployeeDocumentAppService(
        IEmployeeDocumentRepository employeeDocumentRepository,
        IRepository<DocumentType, int> documentTypeRepository)
        : base(employeeDocumentRepository)
    {
        _employeeDocumentRepository = employeeDocumentRepository;
        _documentTypeRepository = documentTypeRepository;
        CreatePolicyName = "HRMS.EmployeeDocuments.Create";
        UpdatePolicyName = "HRMS.EmployeeDocuments.Edit";
        DeletePolicyName = "HRMS.EmployeeDocuments.Delete";
    }

    public override async Task<EmployeeDocumentDto> GetAsync(int id)
    {
        var docQueryable = await Repository.GetQueryableAsync();
        // The inner join means a document whose DocumentTypeId matches no type row yields no
        // result, so it is reported as not found.
        var query = from e in docQueryable
                    join d in await _documentTypeRepository.GetQueryableAsync() on e.DocumentTypeId equals d.Id
                    where e.Id == id
                    select new { e, d.Name };

        var result = await AsyncExecuter.FirstOrDefaultAsync(query);
        if (result == null)
        {
            throw new EntityNotFoundException(typeof(EmployeeDocument), id);
        }

        var dto = ObjectMapper.Map<EmployeeDocument, EmployeeDocumentDto>(result.e);
        dto.DocumentTypeName = result.Name;
        return dto;
    }

    public override async Task<PagedResultDto<EmployeeDocumentDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
    {
        var docQueryable = await Repository.GetQueryableAsync();
        var query = from e in docQueryable
                    join d in await _documentTypeRepository.GetQueryableAsync() on e.DocumentTypeId equals d.Id
                    select new { e, d.Name };

        // An EmployeeId of zero or less applies no filter, returning documents for every employee.
        if (input.EmployeeId > 0)
        {
            query = query.Where(x => x.e.EmployeeId == input.EmployeeId);
        }

        // The count runs before paging so the total covers the whole filtered set, not just one
        // page.
        var totalCount = await AsyncExecuter.CountAsync(query);

        // System.Linq.Dynamic.Core parses the sort string against the joined anonymous shape,
        // which is why the entity's properties need the "e." prefix.
        query = query
            .OrderBy(NormalizeSorting(input.Sorting))
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount);

        var items = await AsyncExecuter.ToListAsync(query);

        var dtos = items.Select(i =>
        {
            var dto = ObjectMapper.Map<EmployeeDocument, EmployeeDocumentDto>(i.e);
            dto.DocumentTypeName = i.Name;
            return dto;
        }).ToList();

        return new PagedResultDto<EmployeeDocumentDto>(
            totalCount,
            dtos);
    }

    /// <summary>
    /// For example, "CreationTime desc" becomes "e.CreationTime desc", while null or empty falls
    /// back to "e.Id" so paging keeps a defined order.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "e.Id";
        }

        return $"e.{sorting}";
    }
}
