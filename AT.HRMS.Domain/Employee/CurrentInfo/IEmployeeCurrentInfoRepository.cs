/*
 * Declares the employee current info repository; no members are added.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.CurrentInfo
{
    public interface IEmployeeCurrentInfoRepository : IRepository<EmployeeCurrentInfo, int>
    {
    }
}
