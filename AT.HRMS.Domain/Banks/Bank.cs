/*
 * Defines a bank lookup shared across tenants, with no audit fields.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Banks
{
    /// <summary>
    /// Shared lookup of banks.
    /// </summary>
    public class Bank : Entity<int>
    {
        /// <summary>
        /// Up to 50 characters, defaulting to empty.
        /// </summary>
        [StringLength(50)]
        public string BankCode { get; set; } = string.Empty;
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
