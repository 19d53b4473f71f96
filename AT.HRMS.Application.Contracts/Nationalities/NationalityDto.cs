using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Nationalities
{
    /// <summary>
    /// Nationality as returned to clients.
    /// </summary>
    public class NationalityDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
}
