using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.EmployeeDocuments
{
    /// <summary>
    /// An employee document as returned to callers, with the expiry as "yyyy-MM-dd" text and the document type's name.
    /// </summary>
    public class EmployeeDocumentDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int DocumentTypeId { get; set; }
        public string DocumentTypeName { get; set; } = string.Empty;
        public string ValidUntill { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string? NTN { get; set; }
        public string? Details { get; set; }
        public string? Attachment { get; set; }
    }
}
