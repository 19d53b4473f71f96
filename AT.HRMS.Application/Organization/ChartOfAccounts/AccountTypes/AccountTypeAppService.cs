/*
 * Provides CRUD for account types through CrudAppService. The class-level attribute names no
 * policy, so any authenticated user can read and list account types. Create, edit and delete each
 * check their own HRMS.AccountType permission.
 */
using System;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using Microsoft.AspNetCore.Authorization;

namespace AT.HRMS.Organization.ChartOfAccounts.AccountTypes
{
  [Authorize]
  public class AccountTypeAppService : CrudAppService<
      AccountType,
      AccountTypeDto,
      int,
      Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto,
      CreateUpdateAccountTypeDto>, IAccountTypeService
  {
    public AccountTypeAppService(IAccountTypeRepository accountTypeRepository)
        : base(accountTypeRepository)
    {
      CreatePolicyName = "HRMS.AccountType.Create";
      UpdatePolicyName = "HRMS.AccountType.Edit";
      DeletePolicyName = "HRMS.AccountType.Delete";
    }

    public override async Task<AccountTypeDto> GetAsync(int id)
    {
      // Loads the entity by id without requesting related details and maps it to AccountTypeDto.
      var entity = await Repository.GetAsync(id);

      return ObjectMapper.Map<AccountType, AccountTypeDto>(entity);
    }
  }
}
