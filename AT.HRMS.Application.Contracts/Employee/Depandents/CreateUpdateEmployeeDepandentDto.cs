using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.Depandents
{
    /// <summary>
    /// Input for creating or updating a dependent of an employee.
    /// </summary>
    public class CreateUpdateEmployeeDepandentDto
    {
        public int EmployeeId { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
        public int DependentRelationId { get; set; }
    }
}
