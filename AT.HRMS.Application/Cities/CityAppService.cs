/*
 * Gives ABP's generic CRUD and paged listing for cities, also exposed as ICityService.
 */
using AT.HRMS.Permissions;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;

namespace AT.HRMS.Cities;

[Authorize("HRMS.Cities")]
public class CityAppService : CrudAppService<City, CityDto, int, Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto, CreateUpdateCityDto>,ICityService
{
    public CityAppService(ICityRepository cityrepository) : base(cityrepository)
    {
        // No get or list policy is set here, so only the class-level policy guards reads.
        CreatePolicyName = "HRMS.Cities.Create";
        UpdatePolicyName = "HRMS.Cities.Edit";
        DeletePolicyName = "HRMS.Cities.Delete";
    }
}
