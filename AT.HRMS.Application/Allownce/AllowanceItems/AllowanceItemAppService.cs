/*
 * Serves allowance items through ABP's generic CRUD service, overriding both reads so each item
 * comes back with the name of its allowance type. Both reads build the same query: items
 * inner-joined to allowance types and to employee benefits, projected to the item plus the type
 * name. Each read then maps the item to its DTO with the object mapper and copies the type name
 * onto it.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Repositories;
using System.Linq.Dynamic.Core;
using Volo.Abp.DependencyInjection;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.Employee.Benifits;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Allownce.AllowanceItems
{
    /// <summary>
    /// This policy guards every endpoint of the service; the constructor adds separate policies for
    /// create, update and delete on top of it.
    /// </summary>
    [Authorize("HRMS.AllowanceItems")]
    public class AllowanceItemAppService : Volo.Abp.Application.Services.CrudAppService<
    AllowanceItem,
    AllowanceItemDto,
    int,
    PagedAndSortedResultRequestDto,
    CreateUpdateAllowanceItem>, IAllowanceItemService
    {
        private readonly IAllowanceTypeRepository _allowanceTypeRepository;
        private readonly IEmployeeBenifitRepository _employeeBenifitRepository;
        public AllowanceItemAppService(IAllowanceItemRepository allowanceItemRepository
            , IAllowanceTypeRepository allowanceTypeRepository
            , IEmployeeBenifitRepository employeeBenifitRepository) : base(allowanceItemRepository)
        {
            _allowanceTypeRepository = allowanceTypeRepository;
            _employeeBenifitRepository = employeeBenifitRepository;
            // These policy names are checked by the base class before its create, update and
            // delete operations run.
            CreatePolicyName = "HRMS.AllowanceItems.Create";
            UpdatePolicyName = "HRMS.AllowanceItems.Edit";
            DeletePolicyName = "HRMS.AllowanceItems.Delete";
        }
        public override async Task<AllowanceItemDto> GetAsync(int id)
        {
            var allowanceItems = await Repository.GetQueryableAsync();
            var allowanceTypes = await _allowanceTypeRepository.GetQueryableAsync();
            var employeeBenifit = await _employeeBenifitRepository.GetQueryableAsync();

            // Both joins are inner joins, so an item with no matching allowance type or employee
            // benefit drops out of the results.
            var query = from allowanceItem in allowanceItems
                        join allowanceType in allowanceTypes on allowanceItem.AllowanceTypeId equals allowanceType.Id
                        join employeeBenifits in employeeBenifit on allowanceItem.EmployeeBenifitId equals employeeBenifits.Id
                        select new { allowanceItem, AllowanceTypeName = allowanceType.Name };

            // The id filter is added to the joined query, so an item that exists but fails either
            // join also ends in the not-found exception below.
            var allowncesItem = await AsyncExecuter.FirstOrDefaultAsync(query.Where(a => a.allowanceItem.Id == id));
            if (allowncesItem == null)
            {
                throw new EntityNotFoundException(typeof(AllowanceItem), id);
            }

            var result = ObjectMapper.Map<AllowanceItem, AllowanceItemDto>(allowncesItem.allowanceItem);
            // The mapper fills the item's own fields; the type name comes only from the joined
            // row.
            result.AllowanceTypeName = allowncesItem.AllowanceTypeName;
            return result;
        }
        public override async Task<PagedResultDto<AllowanceItemDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var allowanceItems = await Repository.GetQueryableAsync();
            var allowanceTypes = await _allowanceTypeRepository.GetQueryableAsync();
            var employeeBenifit = await _employeeBenifitRepository.GetQueryableAsync();

            var query = from allowanceItem in allowanceItems
                        join allowanceType in allowanceTypes on allowanceItem.AllowanceTypeId equals allowanceType.Id
                        join employeeBenifits in employeeBenifit on allowanceItem.EmployeeBenifitId equals employeeBenifits.Id
                        select new { allowanceItem, AllowanceTypeName = allowanceType.Name };

            // Sorting, skip and take are composed into the query before it runs, so paging happens
            // in the data store.
            var allowncesItems = await AsyncExecuter.ToListAsync(query
                .OrderBy(NormalizeSorting(input.Sorting)).Skip(input.SkipCount).Take(input.MaxResultCount));

            // The total is a count of all stored items, taken without the joins.
            return new PagedResultDto<AllowanceItemDto>(
                await Repository.CountAsync(),
                allowncesItems.Select(allowncesItem =>
                {
                    var allowncesItemDto = ObjectMapper.Map<AllowanceItem, AllowanceItemDto>(allowncesItem.allowanceItem);
                    allowncesItemDto.AllowanceTypeName = allowncesItem.AllowanceTypeName;
                    return allowncesItemDto;
                }).ToList());
        }
        /// <summary>
        /// Builds a dynamic sort expression prefixed with the joined row's member name; a null or
        /// empty value falls back to sorting by Id (an item has no Name).
        /// </summary>
        static string NormalizeSorting(string? sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "allowanceItem.Id";
            }
            // The rows are anonymous objects, so item members must be reached through this prefix;
            // for example "Id desc" becomes "allowanceItem.Id desc".
            return $"allowanceItem.{sorting}";
        }
    }
}
