/*
 * Lookup list of gender names with an int Id; employees refer to it through GenderId.
 */
using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Genders
{
    public class Gender : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
