using AT.HRMS.EntityFrameworkCore;
using AT.HRMS.PayRoll.salarysheetmasters;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.PayRoll.Salarysheetmasters;

public class EfCoreSalarySheetMasterRepository : EfCoreRepository<HRMSDbContext, SalarySheetMaster, int>, ISalarySheetMasterRepository
{
    public EfCoreSalarySheetMasterRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
