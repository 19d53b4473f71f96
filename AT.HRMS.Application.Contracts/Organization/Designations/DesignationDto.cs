using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.Designations
{
    /// <summary>
    /// Designation as returned to clients, with its type and parent names.
    /// </summary>
    public class DesignationDto : EntityDto<int>
    {
        public string? Name { get; set; }
        public int DesignationTypeId { get; set; }
        public int ParentDesignationId { get; set; }
        public int ReportingTo { get; set; }
        public string? DesignationTypeName { get; set; }
        public string? ParentDesignationName { get; set; }
    }
}
