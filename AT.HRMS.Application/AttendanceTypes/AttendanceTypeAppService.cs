/*
 * Serves ABP's generic create, read, update, delete and paged, sorted listing of attendance types,
 * keyed by int and stored through the injected repository.
 */
using AT.HRMS.Permissions;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.AttendanceTypes;

[Authorize("HRMS.AttendanceTypes")]
public class AttendanceTypeAppService : CrudAppService<AttendanceType, AttendanceTypeDto, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateAttendanceTypeDto>
{
    public AttendanceTypeAppService(IAttendanceTypeRepository attendanceTypeRepository)
        : base(attendanceTypeRepository)
    {
        // Writes need these per-action policies on top of the class-level one.
        CreatePolicyName = "HRMS.AttendanceTypes.Create";
        UpdatePolicyName = "HRMS.AttendanceTypes.Edit";
        DeletePolicyName = "HRMS.AttendanceTypes.Delete";
    }

}
