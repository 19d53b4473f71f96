/*
 * Declares the application layer's dependencies on the domain and contracts modules and on the
 * framework's account, identity, permission, tenant, feature and setting modules. At startup it
 * registers this assembly's AutoMapper profiles and switches multi-tenancy on.
 */
using Volo.Abp.Account;
using Volo.Abp.AutoMapper;
using Volo.Abp.FeatureManagement;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Volo.Abp.PermissionManagement;
using Volo.Abp.SettingManagement;
using Volo.Abp.TenantManagement;

namespace AT.HRMS;

[DependsOn(
    typeof(HRMSDomainModule),
    typeof(AbpAccountApplicationModule),
    typeof(HRMSApplicationContractsModule),
    typeof(AbpIdentityApplicationModule),
    typeof(AbpPermissionManagementApplicationModule),
    typeof(AbpTenantManagementApplicationModule),
    typeof(AbpFeatureManagementApplicationModule),
    typeof(AbpSettingManagementApplicationModule))]



public class HRMSApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpAutoMapperOptions>(options =>
        {
            // Scans this module's assembly for mapping profiles, which the app services'
            // ObjectMapper calls rely on.
            options.AddMaps<HRMSApplicationModule>();
        });

        Configure<AbpMultiTenancyOptions>(options =>
        {
            options.IsEnabled = true;
        });
    }
}
