/*
 * Declares the attendance machine repository with only inherited generic CRUD operations.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AttendanceMachine
{
    public interface IMachineRepository : IRepository<Machine, int>
    {
    }
}
