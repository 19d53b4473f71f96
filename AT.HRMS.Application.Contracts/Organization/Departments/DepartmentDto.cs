/*
 * Returns a department with the same fields as its input. Its strings are nullable here, and
 * ParentDepartmentName is added beside ParentDepartmentId.
 */
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.Departments
{
    /// <summary>
    /// Department as returned to clients, with the name of its parent department.
    /// </summary>
    public class DepartmentDto : EntityDto<int>
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? Title { get; set; }
        public string? Details { get; set; }
        public string? Phone { get; set; }
        public string? Extension { get; set; }
        public int MinStrenght { get; set; }
        public int MaxStrenght { get; set; }
        public int HeadId { get; set; }
        /// <summary>
        /// Nullable, so a department can come back with no parent id; check it before relying on
        /// ParentDepartmentName.
        /// </summary>
        public int? ParentDepartmentId { get; set; }
        public bool IsActive { get; set; }
        public string? ParentDepartmentName { get; set; }
    }
}
