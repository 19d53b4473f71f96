/*
 * Repository for AllowanceType entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Allownce.AllowanceTypes
{
    public interface IAllowanceTypeRepository : IRepository<AllowanceType, int>
    {
    }
}
