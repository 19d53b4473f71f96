using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Policy
{
    /// <summary>
    /// Repository of leave policies.
    /// </summary>
    public interface ILeavePolicyRepository : IRepository<LeavePolicy, int>
    {
    }
}
