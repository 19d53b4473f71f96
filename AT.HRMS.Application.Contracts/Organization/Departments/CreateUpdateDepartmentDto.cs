/*
 * Holds department input whose strings start empty, not null, and whose counts and ids default to
 * 0 when a client omits them.
 */
namespace AT.HRMS.Organization.Departments
{
    /// <summary>
    /// Input for creating or editing a department; the service sets Code itself.
    /// </summary>
    public class CreateUpdateDepartmentDto
    {
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public string Extension { get; set; } = string.Empty;
        public int MinStrenght { get; set; }
        public int MaxStrenght { get; set; }
        /// <summary>
        /// HeadId is a plain int, so it arrives as 0 when unset, while ParentDepartmentId below is
        /// nullable and can be left null.
        /// </summary>
        public int HeadId { get; set; }
        public int? ParentDepartmentId { get; set; }
        public bool IsActive { get; set; }
    }
}
