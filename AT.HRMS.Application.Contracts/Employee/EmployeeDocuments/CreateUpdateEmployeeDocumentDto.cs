/*
 * Takes an employee document from clients. Its data annotations let model validation reject text
 * fields longer than their limits.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace AT.HRMS.Employee.EmployeeDocuments
{
    /// <summary>
    /// Input for creating or updating an employee document.
    /// </summary>
    public class CreateUpdateEmployeeDocumentDto
    {
        public int EmployeeId { get; set; }
        public int DocumentTypeId { get; set; }
        public DateTime? ValidUntill { get; set; }
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// When given, NTN must be 7 to 10 characters long; null passes, since StringLength accepts
        /// null.
        /// </summary>
        [StringLength(10, MinimumLength = 7)]
        public string? NTN { get; set; }
        /// <summary>
        /// Details and Attachment are nullable and capped at 800 and 200 characters.
        /// </summary>
        [StringLength(800)]
        public string? Details { get; set; }
        [StringLength(200)]
        public string? Attachment { get; set; }
    }
}
