/*
 * Returns a leave type with the same editable fields as its create/update input, plus the int Id
 * from EntityDto.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LeaveSetting.Type
{
    /// <summary>
    /// A leave type.
    /// </summary>
    public class LeaveTypeDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public string? Detail { get; set; }
        public bool AccruedFlag { get; set; }
        public bool CarriedForwed { get; set; }
        public int TotalApprovals { get; set; }
    }
}
