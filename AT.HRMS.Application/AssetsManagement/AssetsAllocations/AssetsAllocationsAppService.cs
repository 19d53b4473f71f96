/*
 * Exposes create, read, update, delete and paged listing of asset allocations, with each
 * allocation carrying line items that point to inventory assets. Creating an allocation assigns
 * the next "AAI-" invoice number from the highest stored one. The same generator also serves an
 * HTTP GET preview. Updating reconciles the stored line items against the incoming list. Reads
 * join items to inventory names and allocations to employee names through the injected
 * repositories.
 */
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.Employee.Employees;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using System.Web.Mvc;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsAllocations
{
    /// <summary>
    /// Every action needs this base policy, and the constructor adds separate policies for create,
    /// edit and delete on top of it.
    /// </summary>
    [Authorize("HRMS.AssetsAllocations")]
    public class AssetsAllocationsAppService : CrudAppService<AssetsAllocation, AssetsAllocationDto, int, PagedAndSortedResultRequestDto, CreateUpdateAssetsAllocationDto>, IAssetsAllocationService
    {
        /// <summary>
        /// These repositories are used only as query sources for joins and item reconciliation; the
        /// allocation itself goes through the base Repository.
        /// </summary>
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IAssetsTypeRepository _assetsTypeRepository;
        private readonly IAssetsInventoryRepository _assetsInventoryRepository;
        private readonly IAssetsAllocationsItemRepository _assetsAllocationsItemRepository;
        public AssetsAllocationsAppService(
            IRepository<AssetsAllocation, int> repository,
            IEmployeeRepository employeeRepository,
            IAssetsTypeRepository assetsTypeRepository,
            IAssetsInventoryRepository assetsInventoryRepository,
            IAssetsAllocationsItemRepository assetsAllocationsItemRepository) : base(repository)
        {
            _employeeRepository = employeeRepository;
            _assetsTypeRepository = assetsTypeRepository;
            _assetsInventoryRepository = assetsInventoryRepository;
            _assetsAllocationsItemRepository = assetsAllocationsItemRepository;

            // These names are checked by the Check*PolicyAsync calls, including the explicit ones
            // in the overridden CreateAsync and UpdateAsync.
            CreatePolicyName = "HRMS.AssetsAllocations.Create";
            UpdatePolicyName = "HRMS.AssetsAllocations.Edit";
            DeletePolicyName = "HRMS.AssetsAllocations.Delete";

        }

        public override async Task<AssetsAllocationDto> CreateAsync(CreateUpdateAssetsAllocationDto input)
        {
            await CheckCreatePolicyAsync();

            var assetsAllocation = ObjectMapper.Map<CreateUpdateAssetsAllocationDto, AssetsAllocation>(input);

            // The invoice number is set on the server after mapping, so any value sent in the
            // input is overwritten.
            assetsAllocation.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();

            // The second argument saves changes at once, so the generated invoice number is stored
            // before the DTO is returned.
            await Repository.InsertAsync(assetsAllocation, true);

            return ObjectMapper.Map<AssetsAllocation, AssetsAllocationDto>(assetsAllocation);
        }

        /// <summary>
        /// The number is read from the highest existing invoice rather than held in a counter, so
        /// two creates running at the same time can compute the same value.
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // Ordering by length first makes the text order follow numeric order: "AAI-100" (7
            // chars) ranks above "AAI-99" (6 chars), which plain string ordering would reverse.
            var lastInvoice = await (await Repository.GetQueryableAsync())
                                        .OrderByDescending(x => x.InvoiceNumber.Length)
                                        .ThenByDescending(x => x.InvoiceNumber)
                                        .FirstOrDefaultAsync();

            int nextNumber = 1;

            if (lastInvoice != null)
            {
                string lastNumber = lastInvoice.InvoiceNumber?.Replace("AAI-", "");
                // If the newest number does not parse, or no allocation exists yet, the sequence
                // starts again at 1.
                if (int.TryParse(lastNumber, out int lastInvoiceNumber))
                {
                    nextNumber = lastInvoiceNumber + 1;
                }
            }

            // D2 only sets a minimum width: 9 becomes "AAI-09", while 123 stays "AAI-123". For
            // example, a latest "AAI-09" parses to 9, and the next number is "AAI-10".
            return $"AAI-{nextNumber:D2}"; // Format as AAI-01, AAI-02, etc.
        }

        public override async Task<AssetsAllocationDto> UpdateAsync(int id, CreateUpdateAssetsAllocationDto input)
        {
            await CheckUpdatePolicyAsync();

            var assetsAllocation = await Repository.GetAsync(id);

            ObjectMapper.Map(input, assetsAllocation);
            // The mapped child collection is cleared before the parent update, and the items are
            // reconciled one by one below.
            assetsAllocation.AssetsAllocationsItems = null;

            await Repository.UpdateAsync(assetsAllocation);

            var AssetsAllocationsItems = await _assetsAllocationsItemRepository.GetQueryableAsync();

            var relatedItems = AssetsAllocationsItems.Where(item => item.AssetsAllocationId == id).ToList();

            var incomingItems = input.AssetsAllocationsItems ?? new List<CreateUpdateAssetsAllocationsItemDto>();

            // Any stored item whose Id matches no incoming ItemID is deleted, so an empty or null
            // incoming list removes every item.
            var itemsToDelete = relatedItems.Where(x => incomingItems.All(i => i.ItemID != x.Id)).ToList();

            foreach (var item in itemsToDelete)
            {
                await _assetsAllocationsItemRepository.DeleteAsync(item.Id);
            }

            // Only items already linked to this allocation are changed here, and only their
            // Quantity and Remarks. A null Remarks value is stored as an empty string.
            foreach (var itemDto in incomingItems)
            {
                var existingItem = relatedItems.FirstOrDefault(x => x.Id == itemDto.ItemID);

                if (existingItem != null)
                {
                    existingItem.Quantity = itemDto.Quantity;
                    existingItem.Remarks = itemDto.Remarks ?? "";
                    await _assetsAllocationsItemRepository.UpdateAsync(existingItem);
                }
            }
            return ObjectMapper.Map<AssetsAllocation, AssetsAllocationDto>(assetsAllocation);
        }
        public override async Task<AssetsAllocationDto> GetAsync(int id)
        {
            var assetsAllocation = await Repository.GetAsync(id);
            var dto = ObjectMapper.Map<AssetsAllocation, AssetsAllocationDto>(assetsAllocation);


            var AssetsAllocationsItems = await _assetsAllocationsItemRepository.GetQueryableAsync();

            var AssetsInventories = await _assetsInventoryRepository.GetQueryableAsync();

            // This is an inner join, so an item whose AssetsInventoryId has no inventory row is
            // left out of the returned list.
            var results = await AsyncExecuter.ToListAsync(AssetsAllocationsItems
               .Join(AssetsInventories,
                     item => item.AssetsInventoryId,
                     inv => inv.Id,
                     (item, inv) => new { item, inv })
               .Where(x => x.item.AssetsAllocationId == id)
               .Select(x => new
               {
                   Item = x.item,
                   InventoryName = x.inv.AssetsName
               }));

            // Each item DTO gets the inventory's AssetsName, which the item entity does not hold
            // itself.
            dto.AssetsAllocationsItemDto = results.Select(x =>
            {
                var itemDto = ObjectMapper.Map<AssetsAllocationsItem, AssetsAllocationsItemDto>(x.Item);
                itemDto.AssetsInventoryName = x.InventoryName;
                return itemDto;
            }).ToList();

            return dto;
        }

        public override async Task<PagedResultDto<AssetsAllocationDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var assetsTypeQueryable = await _assetsTypeRepository.GetQueryableAsync();

            var EmployeeQueryable = await _employeeRepository.GetQueryableAsync();

            var assetsInventoryQueryable = await _assetsInventoryRepository.GetQueryableAsync();

            // The left join keeps allocations that have no matching employee, and employeeName is
            // then null.
            var query = from assetsAllocation in queryable
                        join employee in EmployeeQueryable on assetsAllocation.EmployeeId equals employee.Id into Groups
                        from employee in Groups.DefaultIfEmpty()
                        select new { assetsAllocation, employeeName = employee.Name };

            // Sorting uses a Dynamic LINQ string, and NormalizeSorting prefixes it because the
            // rows are anonymous objects wrapping the allocation.
            var pagedAndFiltered = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var result = await AsyncExecuter.ToListAsync(pagedAndFiltered);
            var assetsAllocationDtos = result.Select(i =>
            {
                var dto = ObjectMapper.Map<AssetsAllocation, AssetsAllocationDto>(i.assetsAllocation);
                dto.EmployeeName = i.employeeName;
                return dto;
            }).ToList();

            // The total counts every allocation, independent of the page taken above.
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<AssetsAllocationDto>(totalCount, assetsAllocationDtos);
        }
        private static string NormalizeSorting(string sorting)
        {
            // An empty or null sorting value falls back to the allocation's Id. Any other value
            // is prefixed so it names a member of the projected allocation.
            if (sorting.IsNullOrEmpty())
            {
                return "assetsAllocation.Id";
            }
            return $"assetsAllocation.{sorting}";
        }

        /// <summary>
        /// This returns the number the next create would receive without reserving it, so a later
        /// create may still get a different value.
        /// </summary>
        [HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

    }
}
