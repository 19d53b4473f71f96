using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.SalaryTypes.SalaryPaymentTypes
{
    /// <summary>
    /// Shared lookup of the ways a salary is paid, not split by tenant.
    /// </summary>
    public class SalaryPaymentType : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
