using Volo.Abp.Application.Services;

namespace AT.HRMS.LeaveSetting.Approval
{
    /// <summary>
    /// Approvals of leave applications.
    /// </summary>
    public interface IApplicationApprovalService : IApplicationService
    {
    }
}
