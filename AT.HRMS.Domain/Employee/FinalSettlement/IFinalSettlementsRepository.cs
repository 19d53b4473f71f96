/*
 * Declares the final settlement repository using only ABP's generic CRUD.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.FinalSettlement
{
    public interface IFinalSettlementsRepository : IRepository<FinalSettlements, int>
    {
    }
}
