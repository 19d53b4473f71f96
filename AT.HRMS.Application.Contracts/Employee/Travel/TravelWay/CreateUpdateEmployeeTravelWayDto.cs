using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.Travel.TravelWay
{
    /// <summary>
    /// Input for creating or updating a travel mode.
    /// </summary>
    public class CreateUpdateEmployeeTravelWayDto
    {
        [Required]
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
