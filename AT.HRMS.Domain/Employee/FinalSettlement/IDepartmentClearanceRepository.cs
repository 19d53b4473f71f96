/*
 * Declares the department clearance repository; no members beyond IRepository.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.FinalSettlement
{
    public interface IDepartmentClearanceRepository : IRepository<DepartmentClearances, int>
    {
    }
}
