/*
 * Generic ABP repository contract for salary sheet masters, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.PayRoll.SalarySheetMasters
{
    public interface ISalarySheetMasterRepository : IRepository<SalarySheetMaster, int>
    {
    }
}
