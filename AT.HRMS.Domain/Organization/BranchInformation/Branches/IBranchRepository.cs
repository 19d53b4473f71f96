using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Organization.BranchInformation.Branches
{
    /// <summary>
    /// Repository of branches.
    /// </summary>
    public interface IBranchRepository : IRepository<Branch, int>
    {
    }
}
