namespace AT.HRMS.Expenses.PaymentMethods
{
    /// <summary>
    /// Input for creating or renaming a payment method.
    /// </summary>
    public class CreateUpdatePaymentMethodDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
