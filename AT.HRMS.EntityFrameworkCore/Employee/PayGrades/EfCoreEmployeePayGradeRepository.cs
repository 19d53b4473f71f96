/*
 * Gives EmployeePayGrade rows, keyed by int, the generic EF Core repository operations over
 * HRMSDbContext, adding no queries.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Employee.PayGrades;

public class EfCoreEmployeePayGradeRepository : EfCoreRepository<HRMSDbContext, EmployeePayGrade, int>, IEmployeePayGradeRepository
{
    public EfCoreEmployeePayGradeRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
