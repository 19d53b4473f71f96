/*
 * Gives EmployeeDocument rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.EmployeeDocuments;

public class EfCoreEmployeeDocumentRepository : EfCoreRepository<HRMSDbContext, EmployeeDocument, int>, IEmployeeDocumentRepository
{
    public EfCoreEmployeeDocumentRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
