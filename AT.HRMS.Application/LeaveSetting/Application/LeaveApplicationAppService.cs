/*
 * Leave applications get create, read, update, delete and approval operations, built on the
 * framework's generic CRUD service. Create maps the input, stamps the next "LAI-" number derived
 * from the highest stored one, and inserts. Update keeps that number unchanged. Single and paged
 * reads inner-join each application to its leave type to fill in the type name and required
 * approval count. Status changes look up the application's approval record and either create it or
 * overwrite its status and date.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AT.HRMS.LeaveSetting.Approval;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using HttpGetAttribute = Microsoft.AspNetCore.Mvc.HttpGetAttribute;

namespace AT.HRMS.LeaveSetting.Application;

[Authorize(HRMSPermissions.LeaveApplications.Default)]
public class LeaveApplicationAppService : CrudAppService<LeaveApplication, LeaveApplicationDto, int,
    PagedAndSortedResultRequestDto, CreateUpdateLeaveApplicationDto>, ILeaveApplicationService
{
    private readonly ILeaveApplicationRepository _leaveApplicationRepository;
    private readonly ILeaveTypeRepository _leaveTypeRepository;
    private readonly IApplicationApprovalRepository _applicationApprovalRepository;

    public LeaveApplicationAppService(ILeaveApplicationRepository leaveApplicationRepository
        , ILeaveTypeRepository leaveTypeRepository, IApplicationApprovalRepository applicationApprovalRepository) :
        base(leaveApplicationRepository)
    {
        _leaveApplicationRepository = leaveApplicationRepository;
        _leaveTypeRepository = leaveTypeRepository;
        _applicationApprovalRepository = applicationApprovalRepository;
        // Creating uses the same Default permission as the class-level attribute, while editing
        // and deleting each need their own stronger permission.
        CreatePolicyName = HRMSPermissions.LeaveApplications.Default;
        UpdatePolicyName = HRMSPermissions.LeaveApplications.Edit;
        DeletePolicyName = HRMSPermissions.LeaveApplications.Delete;
    }

    public override async Task<LeaveApplicationDto> CreateAsync(CreateUpdateLeaveApplicationDto input)
    {
        var leaveApplication = ObjectMapper.Map<CreateUpdateLeaveApplicationDto, LeaveApplication>(input);

        // The number is computed from the rows already stored, just before the insert that saves
        // it.
        leaveApplication.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();

        await Repository.InsertAsync(leaveApplication, autoSave: true);

        return ObjectMapper.Map<LeaveApplication, LeaveApplicationDto>(leaveApplication);
    }

    public override async Task<LeaveApplicationDto> UpdateAsync(int id, CreateUpdateLeaveApplicationDto input)
    {
        var existingLeaveApplication = await Repository.GetAsync(id);

        string originalInvoiceNumber = existingLeaveApplication.InvoiceNumber;

        // Mapping copies the input onto the loaded entity and can overwrite InvoiceNumber, so the
        // value saved just above is put back afterwards.
        ObjectMapper.Map(input, existingLeaveApplication);

        existingLeaveApplication.InvoiceNumber = originalInvoiceNumber;

        await Repository.UpdateAsync(existingLeaveApplication);

        return ObjectMapper.Map<LeaveApplication, LeaveApplicationDto>(existingLeaveApplication);
    }

    private async Task<string> GenerateUniqueInvoiceNumberAsync()
    {
        // Ordering by length first keeps numeric order on the string column: plain string order
        // ranks "LAI-99" above "LAI-100" because '9' sorts after '1', but the longer string wins
        // here.
        var latestInvoice = await (await Repository.GetQueryableAsync())
            .OrderByDescending(x => x.InvoiceNumber.Length)
            .ThenByDescending(x => x.InvoiceNumber)
            .FirstOrDefaultAsync();

        int nextId = 1;

        if (latestInvoice != null)
        {
            // If the latest number is null or is not a whole number once "LAI-" is removed, nextId
            // stays 1.
            if (int.TryParse(latestInvoice.InvoiceNumber?.Replace("LAI-", ""), out int lastId))
            {
                nextId = lastId + 1;
            }
        }

        // D2 pads to at least two digits, so 1 gives "LAI-01" and 100 gives "LAI-100"; longer
        // numbers are why the query sorts by length.
        return $"LAI-{nextId:D2}";
    }

    public override async Task<LeaveApplicationDto> GetAsync(int id)
    {
        var applicationQuery = await Repository.GetQueryableAsync();
        var leaveTypeQuery = await _leaveTypeRepository.GetQueryableAsync();

        // This is an inner join, so an application whose LeaveTypeId matches no leave type returns
        // no row and ends in the not-found exception below.
        var joinResult = from application in applicationQuery
            join leaveType in leaveTypeQuery on application.LeaveTypeId equals leaveType.Id
            where application.Id == id
            select new
            {
                application,
                typeName = leaveType.Name,
                totalApprovals = leaveType.TotalApprovals,
            };

        var result = await AsyncExecuter.FirstOrDefaultAsync(joinResult);

        if (result == null)
            throw new EntityNotFoundException(typeof(LeaveApplication), id);

        var leaveApplicationDto = ObjectMapper.Map<LeaveApplication, LeaveApplicationDto>(result.application);
        leaveApplicationDto.LeaveTypeName = result.typeName;
        leaveApplicationDto.TotalApprovals = result.totalApprovals;


        return leaveApplicationDto;
    }

    public override async Task<PagedResultDto<LeaveApplicationDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var applicationQuery = await Repository.GetQueryableAsync();
        var leaveTypeQuery = await _leaveTypeRepository.GetQueryableAsync();

        var joinResult = from application in applicationQuery
            join leaveType in leaveTypeQuery on application.LeaveTypeId equals leaveType.Id
            select new
            {
                application,
                typeName = leaveType.Name,
                totalApprovals = leaveType.TotalApprovals
            };

        // Dynamic LINQ sorts the anonymous join rows, so the client's sort field must be reached
        // through the application member: "Id desc" becomes "application.Id desc".
        var query = from app in joinResult.OrderBy(NormalizeSorting(input.Sorting))
            select app;

        // Sorting runs before Skip and Take so that each page comes from one stable order.
        var pagedResult = await AsyncExecuter.ToListAsync(query
            .Skip(input.SkipCount)
            .Take(input.MaxResultCount));

        var totalCount = await Repository.GetCountAsync();

        var mappedItems = pagedResult.Select(i =>
            {
                var dto = ObjectMapper.Map<LeaveApplication, LeaveApplicationDto>(i.application);
                dto.LeaveTypeName = i.typeName;
                dto.TotalApprovals = i.totalApprovals;
                return dto;
            })
            .ToList();

        return new PagedResultDto<LeaveApplicationDto>(totalCount, mappedItems);
    }

    /// <summary>
    /// With no sort given, results are ordered by application id.
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "application.Id";
        }

        return $"application.{sorting}";
    }

    /// <summary>
    /// Gives a preview of the next number using the same computation as create. Nothing is
    /// reserved, so the number a later create assigns can differ.
    /// </summary>
    [HttpGet]
    public async Task<string> GetNextInvoiceNumber()
    {
        return await GenerateUniqueInvoiceNumberAsync();
    }

    /// <summary>
    /// On top of the class-level permission, changing status also requires the approval edit
    /// permission.
    /// </summary>
    [Authorize(HRMSPermissions.ApplicationApprovals.Edit)]
    public async Task UpdateStatusAsync(int id, int approvalStatus)
    {
        // GetAsync throws if the application does not exist, so no approval is written for an
        // unknown id.
        var application = await _leaveApplicationRepository.GetAsync(id);

        var leaveApplicationId = application.Id;

        var applicationApproval =
            await _applicationApprovalRepository.FirstOrDefaultAsync(a => a.LeaveApplicationId == id);

        // The first status change creates the approval record. Later changes overwrite the status
        // and date on the first record found for this application.
        if (applicationApproval == null)
        {
            // ApprovedDate is stamped with the server's local time on every status change, not
            // only on approval.
            var newApproval = new ApplicationApproval()
            {
                LeaveApplicationId = leaveApplicationId,
                LeaveStatusId = approvalStatus,
                ApprovedDate = DateTime.Now
            };

            await _applicationApprovalRepository.InsertAsync(newApproval);
        }
        else
        {
            applicationApproval.LeaveStatusId = approvalStatus;
            applicationApproval.ApprovedDate = DateTime.Now;
            await _applicationApprovalRepository.UpdateAsync(applicationApproval);
        }
    }
}
