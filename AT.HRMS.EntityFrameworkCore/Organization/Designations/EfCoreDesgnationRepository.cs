/*
 * Serves Designation rows by int key through ABP's generic EF Core repository on HRMSDbContext,
 * unextended.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Organization.Designations;

public class EfCoreDesgnationRepository : EfCoreRepository<HRMSDbContext, Designation, int>, IDesgnationRepository
{
    public EfCoreDesgnationRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
