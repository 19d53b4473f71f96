/*
 * Serves Nationality rows by int key through ABP's generic EF Core repository on HRMSDbContext.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.Nationalities;

public class EfCoreNationalityRepository : EfCoreRepository<HRMSDbContext, Nationality, int>, INationalityRepository
{
    public EfCoreNationalityRepository(HRMSDbContext dbContext) : base(dbContext)
    {
    }
}
