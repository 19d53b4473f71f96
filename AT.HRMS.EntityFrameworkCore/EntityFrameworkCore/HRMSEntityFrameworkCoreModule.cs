/*
 * Registers HRMSDbContext for PostgreSQL: the "Default" connection string from configuration goes
 * to Npgsql, and AddAbpDbContext adds ABP's context services on top.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace AT.HRMS.EntityFrameworkCore;

/// <summary>
/// ABP configures HRMSDomainModule before this module.
/// </summary>
[DependsOn(typeof(HRMSDomainModule))]
public class HRMSEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connectionString = context.Services.GetConfiguration().GetConnectionString("Default");
        context.Services.AddDbContext<HRMSDbContext>(options => options.UseNpgsql(connectionString));
        context.Services.AddAbpDbContext<HRMSDbContext>();
    }
}
