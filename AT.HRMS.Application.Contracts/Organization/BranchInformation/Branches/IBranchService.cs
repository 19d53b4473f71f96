using Volo.Abp.Application.Services;

namespace AT.HRMS.Organization.BranchInformation.Branches
{
    /// <summary>
    /// Application service over branches.
    /// </summary>
    public interface IBranchService : IApplicationService
    {
    }
}
