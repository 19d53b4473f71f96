using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    /// <summary>
    /// Asset type as shown to clients.
    /// </summary>
    public class AssetsTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
