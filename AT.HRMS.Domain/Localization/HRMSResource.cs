namespace AT.HRMS.Localization;

/// <summary>
/// Marks the texts of this program; permission names and service messages are looked up under it.
/// </summary>
public class HRMSResource
{
}
