/*
 * Offers create, read, update, delete and paged listing of int-keyed payment methods through the
 * base CRUD service over the payment method repository.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Expenses.PaymentMethods;

[Authorize("HRMS.PaymentMethods")]
public class PaymentMethodAppService : CrudAppService<PaymentMethod, PaymentMethodDto, int, PagedAndSortedResultRequestDto, CreateUpdatePaymentMethodDto>, IPaymentMethodService
{
    public PaymentMethodAppService(IPaymentMethodRepository paymentMethodRepository) : base(paymentMethodRepository)
    {
        // Each write operation needs its own permission in addition to the class-level policy.
        CreatePolicyName = "HRMS.PaymentMethods.Create";
        UpdatePolicyName = "HRMS.PaymentMethods.Edit";
        DeletePolicyName = "HRMS.PaymentMethods.Delete";
    }
}
