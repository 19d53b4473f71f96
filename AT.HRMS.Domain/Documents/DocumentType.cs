using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Documents
{
    /// <summary>
    /// Shared lookup for the kinds of employee documents.
    /// </summary>
    public class DocumentType : Entity<int>
    {
        [StringLength(50)]
        public string Name { get; set; } = string.Empty;
    }
}
