/*
 * Repository for AllowncesRecord entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Allownce.AllowncesRecords
{
    public interface IAllowncesRecordRepository : IRepository<AllowncesRecord, int>
    {
    }
}
