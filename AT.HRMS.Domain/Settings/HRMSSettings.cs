
/*
 * Holds a private "HRMS" setting-name prefix that only this class can use.
 */
namespace AT.HRMS.Settings;

public static class HRMSSettings
{
    private const string Prefix = "HRMS";
}
