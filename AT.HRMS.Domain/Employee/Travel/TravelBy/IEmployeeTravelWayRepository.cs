/*
 * Declares the travel way repository; all members come from IRepository.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Travel.TravelBy
{
    public interface IEmployeeTravelWayRepository : IRepository<EmployeeTravelWay, int>
    {
    }
}
