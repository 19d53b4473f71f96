namespace AT.HRMS.Employee.FinalSettlement
{
    /// <summary>
    /// Outstanding loan and month salary of a leaving employee, read from SP_GetEmployeeAccountFinalSettlement.
    /// </summary>
    public class AccountClearaceDto
    {
        public int EmployeeId { get; set; }
        public decimal OutstandingLoan { get; set; }
        public decimal MonthSalary { get; set; }
    }
}
