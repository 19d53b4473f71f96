/*
 * Generic ABP repository contract for salary sheet lines, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.PayRoll.SalarySheets
{
    public interface ISalarySheetRepository : IRepository<SalarySheet, int>
    {
    }
}
