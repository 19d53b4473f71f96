/*
 * Serves asset allocation items through the ABP CRUD base and overrides both read paths so each
 * result also carries its inventory asset's name. Both reads join items to inventory and to
 * allocations on their foreign keys, map the item entity to its DTO, then set the inventory name
 * by hand. The list path sorts with a dynamic LINQ string from NormalizeSorting, so sort text must
 * name a property of the item.
 */
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsInventories;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsAllocationsItems
{
    public class AssetsAllocationsItemAppService : CrudAppService<AssetsAllocationsItem, AssetsAllocationsItemDto, int, PagedAndSortedResultRequestDto, CreateUpdateAssetsAllocationsItemDto>,
    IAssetsAllocationsItemService
    {
        private readonly IAssetsAllocationRepository _assetsAllocationRepository;
        private readonly IAssetsInventoryRepository _assetsInventoryRepository;
        /// <summary>
        /// Create, edit and delete are guarded by these named permissions; the read overrides below
        /// add no permission check of their own.
        /// </summary>
        public AssetsAllocationsItemAppService(IAssetsAllocationsItemRepository assetsAllocationsItemRepository,
         IAssetsAllocationRepository assetsAllocationRepository, IAssetsInventoryRepository assetsInventoryRepository) : base(assetsAllocationsItemRepository)
        {
            _assetsAllocationRepository = assetsAllocationRepository;
            _assetsInventoryRepository = assetsInventoryRepository;
            CreatePolicyName = "HRMS.AssetsAllocationsItems.Create";
            UpdatePolicyName = "HRMS.AssetsAllocationsItems.Edit";
            DeletePolicyName = "HRMS.AssetsAllocationsItems.Delete";
        }
        public async override Task<AssetsAllocationsItemDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();
            var AssetsAllocationQueryable = await _assetsAllocationRepository.GetQueryableAsync();
            var AssetsInventoryQueryable = await _assetsInventoryRepository.GetQueryableAsync();
            // Both joins are inner joins, so an item lacking a matching inventory or allocation
            // row yields nothing; the allocation join filters rows even though none of its columns
            // is selected.
            var query = from assetsAllocationItem in queryable
                        join assetsInventory in AssetsInventoryQueryable on assetsAllocationItem.AssetsInventoryId equals assetsInventory.Id
                        join assetsAllocation in AssetsAllocationQueryable on assetsAllocationItem.AssetsAllocationId equals assetsAllocation.Id
                        where assetsAllocationItem.Id == id
                        select new { assetsAllocationItem, AssetsInventoryName = assetsInventory.AssetsName };
            //Execute the query
            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            // An unknown id and a missing joined row both end in the standard not-found error
            // rather than a null DTO.
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(AssetsAllocationsItem), id);
            }
            var dto = ObjectMapper.Map<AssetsAllocationsItem, AssetsAllocationsItemDto>(queryResult.assetsAllocationItem);
            // The inventory name comes from the joined row, not from the mapped entity.
            dto.AssetsInventoryName = queryResult.AssetsInventoryName;
            return dto;
        }
        public async override Task<PagedResultDto<AssetsAllocationsItemDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var AssetsAllocationQueryable = await _assetsAllocationRepository.GetQueryableAsync();
            var AssetsInventoryQueryable = await _assetsInventoryRepository.GetQueryableAsync();
            var query = from assetsAllocationItem in queryable
                        join assetsInventory in AssetsInventoryQueryable on assetsAllocationItem.AssetsInventoryId equals assetsInventory.Id
                        join assetsAllocation in AssetsAllocationQueryable on assetsAllocationItem.AssetsAllocationId equals assetsAllocation.Id
                        select new { assetsAllocationItem, AssetsInventoryName = assetsInventory.AssetsName };
            //Paging, Sorting, and Skip
            query = query.OrderBy(NormalizeSorting(input.Sorting)).Skip(input.SkipCount).Take(input.MaxResultCount);
            //Execute the query
            var queryResult = await AsyncExecuter.ToListAsync(query);
            //Convert the query result to a list of AssetsAllocationsItemDto objects
            var dtos = queryResult.Select(x =>
            {
                var dto = ObjectMapper.Map<AssetsAllocationsItem, AssetsAllocationsItemDto>(x.assetsAllocationItem);
                dto.AssetsInventoryName = x.AssetsInventoryName;
                return dto;
            }).ToList();
            //Get the total count with another query
            var totalCount = await Repository.CountAsync();
            // The total comes from the item repository alone, without the joins used for the page
            // rows.
            return new PagedResultDto<AssetsAllocationsItemDto>(
            totalCount,
            dtos
            );
        }
        /// <summary>
        /// Prefixes the sort text with the projected property name so dynamic LINQ can resolve it:
        /// "Id desc" becomes "assetsAllocationItem.Id desc", and null or empty input falls back to
        /// ascending Id.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "assetsAllocationItem.Id";
            }
            return $"assetsAllocationItem.{sorting}";
        }
    }
}
