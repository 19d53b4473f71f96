using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AT.HRMS.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.Ledger;

public class EfCoreEmployeeLedgerRepository : EfCoreRepository<HRMSDbContext, EmployeeLedger, int>, IEmployeeLedgerRepository
{
    public EfCoreEmployeeLedgerRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// The ledger lines that pass every given filter, oldest first: the department is the
    /// employee's DepartmentId, the dates bound TransactionDate (both inclusive); a null filter is
    /// ignored.
    /// </summary>
    public async Task<List<EmployeeLedger>> GetEmployeeLedgersAsync(int? departmentId, int? employeeId, DateTime? startDate, DateTime? endDate)
    {
        var query = DbSet.AsQueryable();
        if (departmentId.HasValue)
        {
            query = query.Where(l => DbContext.Employees.Any(e => e.Id == l.EmployeeId && e.DepartmentId == departmentId));
        }
        if (employeeId.HasValue)
        {
            query = query.Where(l => l.EmployeeId == employeeId);
        }
        if (startDate.HasValue)
        {
            query = query.Where(l => l.TransactionDate >= startDate);
        }
        if (endDate.HasValue)
        {
            query = query.Where(l => l.TransactionDate <= endDate);
        }
        return await query.OrderBy(l => l.TransactionDate).ThenBy(l => l.Id).ToListAsync();
    }
}
