/*
 * Lookup list of language names up to 50 characters, with only an int Id and no audit or tenant
 * fields.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Entities.Auditing;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Languages
{
    public class Language : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
