/*
 * Repository for FuelRate entities with int keys; adds no members.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Allownce.FuelAllowance
{
    public interface IFuelRateRepository : IRepository<FuelRate, int>
    {
    }
}
