using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Organization.CompanyTypes
{
    /// <summary>
    /// Shared lookup of company types; the name is held in TypeName.
    /// </summary>
    public class CompanyType : Entity<int>
    {
        [StringLength(50)]
        public string TypeName { get; set; } = string.Empty;
    }
}
