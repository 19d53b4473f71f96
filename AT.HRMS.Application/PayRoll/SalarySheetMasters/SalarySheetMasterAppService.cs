/*
 * Manages salary sheet masters: each one pairs a department and a date range with per-employee
 * salary lines. Standard create, update and delete come from the ABP CRUD base class over the
 * injected repository. SaveSalarySheetAsync inserts a master and its lines together, but only when
 * no master already exists for the same department, dates and tenant. GetAsync returns a single
 * master with its lines, and GetListAsync returns a page of masters, each labelled with its
 * department's name.
 */
using AT.HRMS.Organization.Departments;
using AT.HRMS.PayRoll.SalarySheets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.PayRoll.SalarySheetMasters;

/// <summary>
/// This class-level permission applies to every call, and the constructor adds stricter policies
/// for create, edit and delete.
/// </summary>
[Authorize("HRMS.SalarySheetMasters")]
public class SalarySheetMasterAppService :
    CrudAppService<
        SalarySheetMaster,
        SalarySheetMasterDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateSalarySheetMasterDto>, ISalarySheetmasterService
{
    private readonly ISalarySheetMasterRepository _salarySheetMasterRepository;
    private readonly IDepartmentRepository _departmentRepository;

    public SalarySheetMasterAppService(
        ISalarySheetMasterRepository salarySheetMasterRepository,
        IDepartmentRepository departmentRepository)
        : base(salarySheetMasterRepository)
    {
        _salarySheetMasterRepository = salarySheetMasterRepository;
        _departmentRepository = departmentRepository;

        // Setting these names makes the inherited create, update and delete operations check the
        // matching permissions.
        CreatePolicyName = "HRMS.SalarySheetMasters.Create";
        UpdatePolicyName = "HRMS.SalarySheetMasters.Edit";
        DeletePolicyName = "HRMS.SalarySheetMasters.Delete";
    }

    /// <summary>
    /// This is not the base CreateAsync, so the create permission has to be checked explicitly
    /// before anything is read or written.
    /// </summary>
    public async Task SaveSalarySheetAsync(
        CreateUpdateSalarySheetMasterDto input)
    {
        await CheckCreatePolicyAsync();

        // Only the date parts are compared, so ranges whose bounds differ only in time of day
        // count as duplicates. The tenant is matched against CurrentTenant.Id.
        var alreadyExists = await
            (await _salarySheetMasterRepository.GetQueryableAsync())
            .AnyAsync(x =>
                x.DepartmentId == input.DepartmentId &&
                x.FromDate.Date == input.FromDate.Date &&
                x.ToDate.Date == input.ToDate.Date &&
                x.TenantId == CurrentTenant.Id);

        if (alreadyExists)
        {
            throw new UserFriendlyException(
                "Salary sheet is already saved for this department and date range.");
        }
        // The master and its lines are built as one graph so a single insert writes both. Every
        // line gets the current tenant, and input.SalarySheets must not be null because Select is
        // called on it.
        var salarySheetmaster = new SalarySheetMaster
        {
            DepartmentId = input.DepartmentId,
            FromDate = input.FromDate,
            ToDate = input.ToDate,
            TenantId = CurrentTenant.Id,
            SalarySheets = input.SalarySheets
                .Select(sheet => new SalarySheet
                {
                    EmployeeId = sheet.EmployeeId,
                    Present = sheet.Present,
                    Absent = sheet.Absent,
                    OverTimeRate = sheet.OverTimeRate,
                    OverTime = sheet.OverTime,
                    Fine = sheet.Fine,
                    Advance = sheet.Advance,
                    Installment = sheet.Installment,
                    Payable = sheet.Payable,
                    TenantId = CurrentTenant.Id
                })
                .ToList()
        };

        await _salarySheetMasterRepository.InsertAsync(salarySheetmaster, autoSave: true);
    }

    /// <summary>
    /// Loads SalarySheets together with the master so the mapped DTO includes the employee lines.
    /// </summary>
    public override async Task<SalarySheetMasterDto> GetAsync(int id)
    {
        var salarySheetMaster = await
            (await _salarySheetMasterRepository.WithDetailsAsync(x => x.SalarySheets))
            .FirstOrDefaultAsync(x => x.Id == id);

        if (salarySheetMaster == null)
        {
            // A missing id raises a not-found exception rather than returning null.
            throw new EntityNotFoundException(typeof(SalarySheetMaster), id);
        }

        return ObjectMapper.Map<SalarySheetMaster, SalarySheetMasterDto>(salarySheetMaster);
    }

    public override async Task<PagedResultDto<SalarySheetMasterDto>> GetListAsync(
      PagedAndSortedResultRequestDto input)
    {
        var salarySheetMasterQuery =
            await Repository.GetQueryableAsync();

        var departmentQuery =
            await _departmentRepository.GetQueryableAsync();

        // This is an inner join, so masters whose DepartmentId matches no department are left out
        // of the page.
        var queryWithJoin =
            from salarySheetMaster in salarySheetMasterQuery
            join department
                in departmentQuery
                on salarySheetMaster.DepartmentId equals department.Id
            select new
            {
                salarySheetMaster,
                deppartmentName = department.Name
            };

        // The sort string is applied with dynamic LINQ to the anonymous row, so property names
        // need the salarySheetMaster prefix.
        var salarySheetMasterWithDetails =
            await AsyncExecuter.ToListAsync(
                queryWithJoin
                    .OrderBy(
                            NormalizeSorting(input.Sorting))
                    .Skip(input.SkipCount)
                    .Take(input.MaxResultCount));

        var salarySheetMasterDtos =
            salarySheetMasterWithDetails.Select(i =>
            {
                var dto =
                    ObjectMapper.Map<SalarySheetMaster,
                        SalarySheetMasterDto>(
                            i.salarySheetMaster);

                dto.DepartmentName =
                    i.deppartmentName;

                return dto;
            }).ToList();

        // This counts all masters without the join, so the total can be higher than the number of
        // rows the join can return.
        var totalCount =
            await Repository.CountAsync();

        return new PagedResultDto<SalarySheetMasterDto>(
            totalCount,
            salarySheetMasterDtos
        );
    }

    /// <summary>
    /// For example, "FromDate desc" becomes "salarySheetMaster.FromDate desc", and a null or empty
    /// value sorts by Id.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "salarySheetMaster.Id";
        }

        return $"salarySheetMaster.{sorting}";
    }
}
