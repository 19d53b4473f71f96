using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.MaritalStatus
{
    /// <summary>
    /// Shared marital status lookup, not split by tenant.
    /// </summary>
    public class MaritalStatus : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
