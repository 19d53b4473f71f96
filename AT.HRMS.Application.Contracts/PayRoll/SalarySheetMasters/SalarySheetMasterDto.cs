/*
 * Returns a department's salary sheet and its lines to clients; unlike the input DTO, it adds
 * DepartmentName and names the line list SalarySheetDtos, not SalarySheets.
 */
using System;
using System.Collections.Generic;
using AT.HRMS.PayRoll.SalarySheets;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.PayRoll.SalarySheetMasters
{
    /// <summary>
    /// A department's salary sheet for a date range, with its lines.
    /// </summary>
    public class SalarySheetMasterDto : EntityDto<int>
    {
        public int DepartmentId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int SalaryMonth { get; set; }
        public int SalaryYear { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// Starts empty, never null, when no lines are set.
        /// </summary>
        public List<SalarySheetDto> SalarySheetDtos { get; set; } = new List<SalarySheetDto>();
    }
}
