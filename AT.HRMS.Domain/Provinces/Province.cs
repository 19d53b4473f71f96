using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Provinces
{
    /// <summary>
    /// Shared lookup of provinces.
    /// </summary>
    public class Province : Entity<int>
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
