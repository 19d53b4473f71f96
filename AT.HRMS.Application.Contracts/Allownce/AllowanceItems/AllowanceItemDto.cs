using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Allownce.AllowanceItems
{
    /// <summary>
    /// An allowance amount of an employee benefit, with its allowance type's name.
    /// </summary>
    public class AllowanceItemDto : EntityDto<int>
    {
        public int EmployeeBenifitId { get; set; }
        public int AllowanceTypeId { get; set; }
        public decimal Amount { get; set; }
        public string AllowanceTypeName { get; set; } = string.Empty;
    }
}
