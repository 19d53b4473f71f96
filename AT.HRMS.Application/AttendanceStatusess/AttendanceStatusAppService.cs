/*
 * Serves ABP's generated CRUD operations for attendance statuses, keyed by int, with paged and
 * sorted listing.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.AttendanceStatusess
{
    [Authorize("HRMS.AttendanceStatuses")]
    public class AttendanceStatusAppService :
        CrudAppService<AttendanceStatus,AttendanceStatusDto, int, PagedAndSortedResultRequestDto, CreateUpdateAttendenceStatusDto>, IAttendanceStatusService
    {
        public AttendanceStatusAppService(IAttendanceStatusRepository attendanceStatusRepository) : base(attendanceStatusRepository)
        {
            // The class-level policy covers reads, and these names add finer permissions that
            // create, update and delete also require.
            CreatePolicyName = "HRMS.AttendanceStatuses.Create";
            UpdatePolicyName = "HRMS.AttendanceStatuses.Edit";
            DeletePolicyName = "HRMS.AttendanceStatuses.Delete";
        }
    }
}
