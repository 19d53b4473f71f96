using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Cities
{
    /// <summary>
    /// City as returned to clients.
    /// </summary>
    public class CityDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
