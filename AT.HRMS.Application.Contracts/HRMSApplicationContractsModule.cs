/*
 * ABP module for the application contracts layer; it depends on HRMSDomainModule.
 */
using Volo.Abp.Modularity;

namespace AT.HRMS;

[DependsOn(typeof(HRMSDomainModule))]
public class HRMSApplicationContractsModule : AbpModule
{
}
