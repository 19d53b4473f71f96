/*
 * Provides create, read, update, delete and paged listing of Nationality records through the
 * inherited CrudAppService. Every call needs the HRMS.Nationalities policy, and create, edit and
 * delete also need their own.
 */
using System.Linq.Dynamic.Core;
using AT.HRMS.Nationalities;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using Microsoft.AspNetCore.Authorization;

namespace AT.HRMS.Nationalities
{
  [Authorize("HRMS.Nationalities")] // 👉 Class-level default policy
  public class NationalityAppService : CrudAppService<
      Nationality,
      NationalityDto,
      int,
      Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto,
      CreateUpdateNationalityDto>, INationalityService
  {
    public NationalityAppService(INationalityRepository nationalityRepository)
        : base(nationalityRepository)
    {
      // ✅ Resource-based policies for each method
      CreatePolicyName = "HRMS.Nationalities.Create";
      // The suffix is Edit, not Update, so permission definitions must use
      // HRMS.Nationalities.Edit.
      UpdatePolicyName = "HRMS.Nationalities.Edit";
      DeletePolicyName = "HRMS.Nationalities.Delete";
    }
  }
}
