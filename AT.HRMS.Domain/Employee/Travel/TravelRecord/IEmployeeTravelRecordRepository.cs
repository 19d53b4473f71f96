/*
 * Declares the travel record repository with only ABP's generic CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Travel.TravelRecord
{
    public interface IEmployeeTravelRecordRepository : IRepository<EmployeeTravelRecord, int>
    {
    }
}
