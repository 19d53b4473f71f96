using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Loan.LoanGuarantors
{
    /// <summary>
    /// A loan guarantor with the guarantor employee's name.
    /// </summary>
    public class LoanGuarantorDto : EntityDto<int>
    {
        public int LoanApplicationId { get; set; }
        public int GuarantorEmployeeId { get; set; }
        public string GuarantorEmployeeName { get; set; } = string.Empty;
    }
}
