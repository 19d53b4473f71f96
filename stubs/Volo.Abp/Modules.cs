// Stand-ins for the ABP modules that HRMSApplicationModule depends on (not served): empty modules,
// as this program calls none of their services.
using Volo.Abp.Modularity;

namespace Volo.Abp.Account
{
    public class AbpAccountApplicationModule : AbpModule
    {
    }
}

namespace Volo.Abp.Identity
{
    public class AbpIdentityApplicationModule : AbpModule
    {
    }
}

namespace Volo.Abp.PermissionManagement
{
    public class AbpPermissionManagementApplicationModule : AbpModule
    {
    }
}

namespace Volo.Abp.TenantManagement
{
    public class AbpTenantManagementApplicationModule : AbpModule
    {
    }
}

namespace Volo.Abp.FeatureManagement
{
    public class AbpFeatureManagementApplicationModule : AbpModule
    {
    }
}

namespace Volo.Abp.SettingManagement
{
    public class AbpSettingManagementApplicationModule : AbpModule
    {
    }
}
