/*
 * Returns an allowance type's name and optional details to clients.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Allownce.AllowanceTypes
{
    /// <summary>
    /// An allowance type.
    /// </summary>
    public class AllowanceTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Unlike Name, this has no initializer, so it stays null when unset.
        /// </summary>
        public string Details { get; set; }
    }
}
