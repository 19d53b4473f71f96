/*
 * Serves create, read, update and delete for employee benefit records, built on the ABP
 * CrudAppService base class. Reads attach each benefit's allowance items, paired with their
 * allowance type names. Writes also manage the benefit's bank detail row: a create or update that
 * carries any bank field first inserts a fresh BankDetail and stores its id on the benefit. An
 * update also first removes the benefit's allowance items and its existing bank detail.
 */
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.BankDetails;
using AT.HRMS.Employee.Employees;
using AT.HRMS.SalaryTypes;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;


namespace AT.HRMS.Employee.Benifits
{
    [Authorize("HRMS.EmployeeBenifits")]

    public class EmployeeBenifitAppService : CrudAppService<EmployeeBenifit, EmployeeBenifitDto, int, EmployeeIdPagedAndSortedResultRequestDto, CreateUpdateEmployeeBenifitDto>, IEmployeeBenifitService
    {
        /// <summary>
        /// The benefit repository is kept both here and as the base class Repository; the other
        /// four repositories serve the allowance joins and bank detail handling.
        /// </summary>
        private readonly IEmployeeBenifitRepository _employeeBenifitRepository;
        private readonly IAllowanceTypeRepository _allowanceTypeRepository;
        private readonly ISalaryTypeRepository _salaryTypeRepository;
        private readonly IBankDetailRepository _bankDetailRepository;
        private readonly Allownce.AllowanceItems.IAllowanceItemRepository _allowanceItemRepository;



        /// <summary>
        /// The class-level Authorize attribute guards every action with the HRMS.EmployeeBenifits
        /// policy. The policy names set below add the narrower Create, Edit and Delete checks that
        /// the base class applies.
        /// </summary>
        public EmployeeBenifitAppService(IEmployeeBenifitRepository employeeBenifitRepository,
                                         IAllowanceTypeRepository allowanceTypeRepository,
                                        ISalaryTypeRepository salaryTypeRepository,
                                        IBankDetailRepository bankDetailRepository,
                                        Allownce.AllowanceItems.IAllowanceItemRepository allowanceItemRepository) : base(employeeBenifitRepository)
        {

            _allowanceTypeRepository = allowanceTypeRepository;
            _salaryTypeRepository = salaryTypeRepository;
            _bankDetailRepository = bankDetailRepository;
            _allowanceItemRepository = allowanceItemRepository;
            _employeeBenifitRepository = employeeBenifitRepository;
            CreatePolicyName = "HRMS.EmployeeBenifits.Create";
            UpdatePolicyName = "HRMS.EmployeeBenifits.Edit";
            DeletePolicyName = "HRMS.EmployeeBenifits.Delete";

        }


        /// <summary>
        /// Repository.GetAsync throws when the id is missing. The join is an inner join, so an
        /// allowance item whose type row does not exist is left out of AllowanceItemDtos.
        /// </summary>
        public override async Task<EmployeeBenifitDto> GetAsync(int id)
        {
            var employeeBenifit = await Repository.GetAsync(id);
            var dto = ObjectMapper.Map<EmployeeBenifit, EmployeeBenifitDto>(employeeBenifit);
            var allowanceItems = await _allowanceItemRepository.GetQueryableAsync();
            var allowanceTypes = await _allowanceTypeRepository.GetQueryableAsync();
            var allowanceItemDtos = await AsyncExecuter.ToListAsync(
               from ai in allowanceItems
               join al in allowanceTypes on ai.AllowanceTypeId equals al.Id
               where ai.EmployeeBenifitId == id
               select new { allowanceItem = ai, allowanceTypeName = al.Name }
           );

            // Each item is mapped by the object mapper, and then the type name taken from the join
            // is copied onto it.
            dto.AllowanceItemDtos = allowanceItemDtos.Select(x =>
            {
                var itemDto = ObjectMapper.Map<AllowanceItem, AllowanceItemDto>(x.allowanceItem);
                itemDto.AllowanceTypeName = x.allowanceTypeName;
                return itemDto;
            }
            ).ToList();

            return dto;

        }

        /// <summary>
        /// Sorting is applied before the id filter and paging. For example, SkipCount 10 with
        /// MaxResultCount 10 returns the 11th to 20th benefits in that order.
        /// </summary>
        public override async Task<PagedResultDto<EmployeeBenifitDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            // EmployeeId holds a comma-separated list of benefit ids, not an employee id; "3,7"
            // becomes [3, 7]. Every piece must parse as an int. Without it every benefit is listed.
            var benifitIds = input.EmployeeId?.Split(",").Select(int.Parse).ToList();
            IQueryable<EmployeeBenifit> employeeBenifits =
                 from benifit in (await _employeeBenifitRepository.GetQueryableAsync()).OrderBy(NormalizeSorting(input.Sorting))
                 where benifitIds == null || benifitIds.Contains(benifit.Id)
                 select benifit;

            // Every allowance type and allowance item is loaded into memory once per call. The
            // page's items are then matched below without further queries.
            var allAllowanceTypes = await AsyncExecuter.ToListAsync(await _allowanceTypeRepository.GetQueryableAsync());
            var allAllowanceItems = await AsyncExecuter.ToListAsync(await _allowanceItemRepository.GetQueryableAsync());

            // Only the requested page is fetched and mapped.
            var employeeBenifitsDtos = (from i in await AsyncExecuter.ToListAsync(employeeBenifits.Skip(input.SkipCount).Take(input.MaxResultCount))
                                        select ObjectMapper.Map<EmployeeBenifit, EmployeeBenifitDto>(i)).ToList();

            // Items are matched to each benefit by EmployeeBenifitId and joined in memory to their
            // type. Unlike in GetAsync, the item DTO is built by hand, so it carries only these
            // five fields.
            employeeBenifitsDtos.ForEach(eBenifitDto =>
            {
                eBenifitDto.AllowanceItemDtos = allAllowanceItems
                    .Join(allAllowanceTypes,
                        ai => ai.AllowanceTypeId,
                        at => at.Id,
                        (ai, at) => new { ai, at })
                    .Where(a => a.ai.EmployeeBenifitId == eBenifitDto.Id)
                    .Select(a => new AllowanceItemDto
                    {
                        Id = a.ai.Id,
                        EmployeeBenifitId = a.ai.EmployeeBenifitId,
                        AllowanceTypeId = a.ai.AllowanceTypeId,
                        Amount = a.ai.Amount,
                        AllowanceTypeName = a.at.Name
                    })
                    .ToList();
            });

            // The total is counted on the filtered query without paging, so it is the number of
            // all matching benefits rather than the size of the page.
            return new PagedResultDto<EmployeeBenifitDto>(employeeBenifits.Count(), employeeBenifitsDtos);



        }


        /// <summary>
        /// An empty or null sort string becomes "Id", because the dynamic OrderBy needs an
        /// expression. Any other string, such as "Id desc", is passed through unchanged.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "Id";
            }
            return sorting;
        }


        public override async Task<EmployeeBenifitDto> CreateAsync(CreateUpdateEmployeeBenifitDto input)
        {
            // Any single non-empty bank field is enough to create a new bank detail. In that case
            // a BankDetailId sent in the input is overwritten.
            if (!string.IsNullOrEmpty(input.AccountNumber) || !string.IsNullOrEmpty(input.AccountName) || input.BankId > 0 || !string.IsNullOrEmpty(input.BranchName))
            {
                var bankDetailDTO = new CreateUpdateBankDetailDTO
                {
                    AccountNumber = input.AccountNumber,
                    AccountName = input.AccountName,
                    BankId = Convert.ToInt32(input.BankId),
                    BranchName = input.BranchName,
                    EmployeeId = input.EmployeeId
                };
                var bankDetail = ObjectMapper.Map<CreateUpdateBankDetailDTO, BankDetail>(bankDetailDTO);
                // autoSave makes the insert happen now, so the generated Id is available for the
                // benefit.
                bankDetail = await _bankDetailRepository.InsertAsync(bankDetail, autoSave: true);
                input.BankDetailId = bankDetail.Id;
            }
            else if (input.BankDetailId.HasValue && input.BankDetailId > 0)
            {
                // With no bank fields, a given BankDetailId is only checked for existence and is
                // then kept as sent.
                var bankDetail = await _bankDetailRepository.FindAsync((int)input.BankDetailId);
                if (bankDetail == null)
                {
                    throw new UserFriendlyException($"Bank detail with ID {input.BankDetailId} not found.");
                }
            }
            else
            {
                // With neither bank fields nor a positive id, the link is stored as 0.
                input.BankDetailId = 0;
            }
            // The base method maps the input, including the BankDetailId chosen above, and inserts
            // the benefit.
            return await base.CreateAsync(input);
        }
        public override async Task<EmployeeBenifitDto> UpdateAsync(int id, CreateUpdateEmployeeBenifitDto input)
        {
            // The base UpdateAsync is never called, so the Edit policy is checked here before
            // anything is deleted.
            await CheckUpdatePolicyAsync();
            // The allowance items of this benefit are removed before the benefit is loaded.
            await DeleteChildEntriesAsync(id);
            var employeeBenifit = await _employeeBenifitRepository.GetAsync(id);
            if (employeeBenifit == null) { throw new EntityNotFoundException(typeof(EmployeeBenifit), id); }
            // The current bank detail is deleted, not edited. An update therefore always replaces
            // it with a new row or with none.
            if (employeeBenifit.BankDetailId > 0)
            {
                var bankDetail = await _bankDetailRepository.FindAsync(employeeBenifit.BankDetailId);
                if (bankDetail != null)
                {
                    await _bankDetailRepository.DeleteAsync(bankDetail);
                }
            }
            // The input's own BankDetailId is ignored here. Only a bank detail created in this
            // call is linked.
            var bankDetailId = 0;
            if (!string.IsNullOrEmpty(input.AccountNumber) || !string.IsNullOrEmpty(input.AccountName) || input.BankId > 0 || !string.IsNullOrEmpty(input.BranchName))
            {
                var bankDetailDTO = new CreateUpdateBankDetailDTO
                {
                    AccountNumber = input.AccountNumber,
                    AccountName = input.AccountName,
                    BankId = Convert.ToInt32(input.BankId),
                    BranchName = input.BranchName,
                    EmployeeId = input.EmployeeId
                };
                var bankDetail = ObjectMapper.Map<CreateUpdateBankDetailDTO, BankDetail>(bankDetailDTO);
                bankDetail = await _bankDetailRepository.InsertAsync(bankDetail, autoSave: true);
                bankDetailId = bankDetail.Id;
            }
            // Without bank fields the link becomes null, whereas CreateAsync stores 0 in the same
            // case.
            input.BankDetailId = bankDetailId > 0 ? bankDetailId : null;
            // The input is copied onto the loaded entity in place, and the method issues no
            // explicit repository update call.
            ObjectMapper.Map(input, employeeBenifit);
            // The benefit is read again by id, and that result is mapped for the response.
            employeeBenifit = await _employeeBenifitRepository.GetAsync(id);
            return ObjectMapper.Map<EmployeeBenifit, EmployeeBenifitDto>(employeeBenifit);
        }

        /// <summary>
        /// Removes every allowance item whose EmployeeBenifitId matches, using a predicate delete
        /// on the repository.
        /// </summary>
        private async Task DeleteChildEntriesAsync(int employeeBenifitId)
        {
            await _allowanceItemRepository.DeleteAsync(x => x.EmployeeBenifitId == employeeBenifitId);
        }



    }


}
