using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Approval
{
    /// <summary>
    /// Repository of leave application approvals.
    /// </summary>
    public interface IApplicationApprovalRepository : IRepository<ApplicationApproval, int>
    {
    }
}
