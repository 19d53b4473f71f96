using System.Collections.Generic;
using AT.HRMS.Allownce.AllowanceItems;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Benifits
{
    /// <summary>
    /// An employee benefit as returned to callers, with its allowance items.
    /// </summary>
    public class EmployeeBenifitDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int BankDetailId { get; set; }
        public decimal SocialSecurity { get; set; }
        public decimal ProvidentFund { get; set; }
        public List<AllowanceItemDto> AllowanceItemDtos { get; set; } = new();
    }
}
