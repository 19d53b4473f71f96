/*
 * Provides branch CRUD on CrudAppService and adds automatic branch codes made of a fixed prefix
 * and a four-digit number. CreateAsync discards any client code and assigns the lowest unused
 * number from GenerateUniqueBranchCode. UpdateAsync copies the stored code back into the input so
 * the code never changes. GetNextBranchCode lets callers preview that number.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Cities;
using AT.HRMS.Countries;
using AT.HRMS.States;
using AT.HRMS.Organization.BranchInformation.Branches;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using Microsoft.AspNetCore.Authorization;

namespace AT.HRMS.Organization.BranchInformation.Branches
{
  [Authorize("HRMS.Branches")] // 👉 Class-level default policy
  public class BranchAppService : CrudAppService<
      Branch,
      BranchDto,
      int,
      Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto,
      CreateUpdateBranchDto>, IBranchService
  {
    private readonly IBranchRepository _branchRepository;
    private readonly IRepository<Country, int> _countryRepository;
    private readonly IRepository<State, int> _stateRepository;
    private readonly IRepository<City, int> _cityRepository;


    public BranchAppService(
        IBranchRepository branchRepository,
        IRepository<Country, int> countryRepository,
        IRepository<State, int> stateRepository,
        IRepository<City, int> cityRepository)
        : base(branchRepository)
    {
      _branchRepository = branchRepository;
      _countryRepository = countryRepository;
      _stateRepository = stateRepository;
      _cityRepository = cityRepository;

      // ✅ Resource-based policies for each method
      CreatePolicyName = "HRMS.Branches.Create";
      UpdatePolicyName = "HRMS.Branches.Edit";
      DeletePolicyName = "HRMS.Branches.Delete";
    }

    public override async Task<BranchDto> GetAsync(int id)
    {
      // Loads the branch with its related details before mapping it to the DTO.
      var entity = await Repository.GetAsync(id, includeDetails: true);

      return ObjectMapper.Map<Branch, BranchDto>(entity);
    }

    public override async Task<BranchDto> CreateAsync(CreateUpdateBranchDto input)
    {
      var code = await GenerateUniqueBranchCode();
      var branch = ObjectMapper.Map<CreateUpdateBranchDto, Branch>(input);
      // Set after mapping so any BranchCode sent in the input is replaced by the generated one.
      branch.BranchCode = code;

      await Repository.InsertAsync(branch, autoSave: true);
      return ObjectMapper.Map<Branch, BranchDto>(branch);
    }

    public override async Task<BranchDto> UpdateAsync(int id, CreateUpdateBranchDto input)
    {
      var entity = await Repository.GetAsync(id, includeDetails: true);
      if (entity == null)
        throw new EntityNotFoundException(typeof(Branch), id);

      // The base update maps the input onto the entity, so overwriting the input with the stored
      // code first keeps the code unchanged whatever the client sends.
      input.BranchCode = entity.BranchCode; // BranchCode prevented for code update

      return await base.UpdateAsync(id, input);
    }


    // Auto-generate BranchCode: "BRC - XXXX"
    private async Task<string> GenerateUniqueBranchCode()
    {
      const string prefix = "BRC - ";
      int nextNumber = 1;

      var queryable = await _branchRepository.GetQueryableAsync();
      // All existing codes are read into memory once, and each candidate is checked against this
      // list.
      var existingCodes = queryable
          .Select(x => x.BranchCode)
          .ToList();

      while (true)
      {
        // D4 pads to four digits, so 7 gives "BRC - 0007". With 0001 and 0002 taken and 0003 free,
        // 0003 is returned, so gaps are filled first.
        var candidate = $"{prefix}{nextNumber:D4}"; // 4-digit format
        if (!existingCodes.Contains(candidate))
        {
          return candidate;
        }

        nextNumber++;
      }
    }
    /// <summary>
    /// The returned code is not reserved, and CreateAsync generates a code again when it inserts.
    /// </summary>
    [System.Web.Mvc.HttpGet]
    public async Task<string> GetNextBranchCode()
    {
      return await GenerateUniqueBranchCode();
    }
  }
}
