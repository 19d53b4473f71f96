/*
 * Base for the application services, pointing their localized text at the HRMS resource.
 */
using AT.HRMS.Localization;
using Volo.Abp.Application.Services;

namespace AT.HRMS;

public abstract class HRMSAppService : ApplicationService
{
    protected HRMSAppService()
    {
        LocalizationResource = typeof(HRMSResource);
    }
}
