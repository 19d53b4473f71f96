namespace AT.HRMS.Allownce.AllowanceItems
{
    /// <summary>
    /// Input for creating or updating an allowance item of an employee benefit.
    /// </summary>
    public class CreateUpdateAllowanceItem
    {
        public int EmployeeBenifitId { get; set; }
        public int AllowanceTypeId { get; set; }
        public decimal Amount { get; set; }
    }
}
