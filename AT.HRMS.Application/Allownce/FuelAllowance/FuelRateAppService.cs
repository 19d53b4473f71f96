/*
 * Exposes create, read, update, delete and paged listing of fuel rates keyed by int through the
 * ABP CRUD base, guarding create, edit and delete with named permissions.
 */
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Application.Services;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;

namespace AT.HRMS.Allownce.FuelAllowance
{
    public class FuelRateAppService : CrudAppService<FuelRate, FuelRateDto, int, PagedAndSortedResultRequestDto, CreateUpdateFuelRateDto>,
    IFuelRateService
    {
        public FuelRateAppService(IFuelRateRepository fuelrateRepository) : base(fuelrateRepository)
        {
            CreatePolicyName = "HRMS.FuelRates.Create";
            UpdatePolicyName = "HRMS.FuelRates.Edit";
            DeletePolicyName = "HRMS.FuelRates.Delete";
        }
    }
}
