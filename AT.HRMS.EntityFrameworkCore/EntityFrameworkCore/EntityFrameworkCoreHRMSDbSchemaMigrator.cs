using System.IO;
using System.Threading.Tasks;
using AT.HRMS.Data;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace AT.HRMS.EntityFrameworkCore;

/// <summary>
/// Creates the tables from the model when the database has none, then runs HRMS.sql: the stored
/// procedures as functions and the seed rows, each written so that running it again changes nothing.
/// </summary>
public class EntityFrameworkCoreHRMSDbSchemaMigrator : IHRMSDbSchemaMigrator, ITransientDependency
{
    private readonly HRMSDbContext _dbContext;

    public EntityFrameworkCoreHRMSDbSchemaMigrator(HRMSDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task MigrateAsync()
    {
        await _dbContext.Database.EnsureCreatedAsync();
        using var reader = new StreamReader(typeof(HRMSDbContext).Assembly.GetManifestResourceStream("HRMS.sql")!);
        await _dbContext.Database.ExecuteSqlRawAsync(await reader.ReadToEndAsync());
    }
}
