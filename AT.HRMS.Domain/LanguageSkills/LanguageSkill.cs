/*
 * Lookup list of language skill names, holding only an int Id and a name.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.LanguageSkills
{
    public class LanguageSkill : Entity<int>
    {
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;
    }
}
