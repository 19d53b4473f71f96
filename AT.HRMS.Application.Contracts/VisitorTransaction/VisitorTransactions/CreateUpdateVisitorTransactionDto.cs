/*
 * Carries a visit as a caller sends it. Name defaults to an empty string, the other text fields
 * and both times may be null, and the three ids are plain ints.
 */
using System;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions
{
    /// <summary>
    /// Input for a visit.
    /// </summary>
    public class CreateUpdateVisitorTransactionDto
    {
        public string Name { get; set; } = string.Empty;
        public string? CNIC { get; set; }
        public string? Contact { get; set; }
        public string? Purpose { get; set; }
        public int VisitorTypeId { get; set; }
        public int VisitToEmployeeId { get; set; }
        public int VisitToDepartmentId { get; set; }
        /// <summary>
        /// Either time may be left null, and nothing here relates one time to the other.
        /// </summary>
        public DateTime? ArrivalTime { get; set; }
        public DateTime? DepartureTime { get; set; }
    }
}
