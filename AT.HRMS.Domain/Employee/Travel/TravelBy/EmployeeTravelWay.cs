/*
 * Lookup list of travel way names with an int Id; travel records hold a TravelWayId.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Employee.Travel.TravelBy
{
    public class EmployeeTravelWay : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
