/*
 * Ledger repository that adds a query filtered by optional department, employee and date range on
 * top of the standard repository operations.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Ledger
{
    public interface IEmployeeLedgerRepository : IRepository<EmployeeLedger, int>
    {
        Task<List<EmployeeLedger>> GetEmployeeLedgersAsync
        (int? departmentId,
            int? employeeId,
            DateTime? startDate,
            DateTime? endDate);

    }
}
