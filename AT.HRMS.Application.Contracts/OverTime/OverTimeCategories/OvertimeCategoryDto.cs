using Volo.Abp.Application.Dtos;

namespace AT.HRMS.OverTime.OverTimeCategories
{
    /// <summary>
    /// An overtime category.
    /// </summary>
    public class OvertimeCategoryDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
    }
}
