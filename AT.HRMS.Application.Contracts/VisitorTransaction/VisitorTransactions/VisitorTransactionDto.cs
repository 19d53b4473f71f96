/*
 * Returns one visit to clients, pairing the visitor type, host employee and department ids with
 * their display names, and listing the items brought in as VisitorItemDto entries.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.VisitorTransaction.VisitorItems;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions
{
    /// <summary>
    /// Visit as shown to clients, with the names of its type, host and department, and its items.
    /// </summary>
    public class VisitorTransactionDto : EntityDto<int>
    {
        public string Name { get; set; } = string.Empty;
        public string? CNIC { get; set; }
        public string? Contact { get; set; }
        public string? Purpose { get; set; }
        public int VisitorTypeId { get; set; }
        public int VisitToEmployeeId { get; set; }
        public int VisitToDepartmentId { get; set; }
        /// <summary>
        /// Both times are nullable, so either may be absent.
        /// </summary>
        public DateTime? ArrivalTime { get; set; }
        public DateTime? DepartureTime { get; set; }
        public string? VisitorTypeName { get; set; }
        public string? VisitToEmployeeName { get; set; }
        public string? DepartmentName { get; set; }
        /// <summary>
        /// Starts as an empty list, not null, when no items are set.
        /// </summary>
        public List<VisitorItemDto> VisitorItemDtos { get; set; } = new();
    }
}
