/*
 * The host's ABP module: it only lists the application, EF Core and MVC modules it depends on.
 */
using AT.HRMS.EntityFrameworkCore;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;

namespace AT.HRMS;

[DependsOn(
    typeof(HRMSApplicationModule),
    typeof(HRMSEntityFrameworkCoreModule),
    typeof(AbpAspNetCoreMvcModule))]
public class HRMSHttpApiHostModule : AbpModule
{
}
