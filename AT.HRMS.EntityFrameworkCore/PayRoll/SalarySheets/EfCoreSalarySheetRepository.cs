/*
 * Serves SalarySheet rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.PayRoll.SalarySheets;

public class EfCoreSalarySheetRepository : EfCoreRepository<HRMSDbContext, SalarySheet, int>, ISalarySheetRepository
{
    public EfCoreSalarySheetRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
