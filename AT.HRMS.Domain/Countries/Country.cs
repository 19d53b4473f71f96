using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Countries
{
    /// <summary>
    /// Shared lookup of countries.
    /// </summary>
    public class Country : Entity<int>
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
