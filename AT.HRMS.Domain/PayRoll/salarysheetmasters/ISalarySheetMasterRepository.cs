using AT.HRMS.PayRoll.salarysheetmasters;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.PayRoll.Salarysheetmasters
{
    public interface ISalarySheetMasterRepository : IRepository<SalarySheetMaster, int>
    {
    }
}
