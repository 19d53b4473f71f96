/*
 * Gives SalarySheetMaster rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.PayRoll.SalarySheetMasters;

public class EfCoreSalarySheetMasterRepository : EfCoreRepository<HRMSDbContext, SalarySheetMaster, int>, ISalarySheetMasterRepository
{
    public EfCoreSalarySheetMasterRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
