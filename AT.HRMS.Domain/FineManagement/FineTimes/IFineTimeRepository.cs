/*
 * Declares the fine time repository with only inherited IRepository members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.FineManagement.FineTimes
{
    public interface IFineTimeRepository : IRepository<FineTime, int>
    {
    }
}
