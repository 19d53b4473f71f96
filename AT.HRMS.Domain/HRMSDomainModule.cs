/*
 * Declares the ABP domain module; it overrides no configuration hooks.
 */
using Volo.Abp.Modularity;

namespace AT.HRMS;

public class HRMSDomainModule : AbpModule
{
}
