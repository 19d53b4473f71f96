using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.States
{
    /// <summary>
    /// Shared lookup of states.
    /// </summary>
    public class State : Entity<int>
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
