using System;
using System.Collections.Generic;
using AT.HRMS.PayRoll.SalarySheets;

namespace AT.HRMS.PayRoll.SalarySheetMasters
{
    /// <summary>
    /// Input for saving a department's salary sheet for a date range, with its lines.
    /// </summary>
    public class CreateUpdateSalarySheetMasterDto
    {
        public int DepartmentId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int SalaryMonth { get; set; }
        public int SalaryYear { get; set; }
        public List<CreateUpdateSalarySheetDto> SalarySheets { get; set; } = new List<CreateUpdateSalarySheetDto>();
    }
}
