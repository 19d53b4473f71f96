/*
 * Provides create, read, list, update and delete for inventory items, each behind permission
 * policies. Create maps the input, gives it a "PN-" product number built from the highest one
 * already stored, and saves it. A separate endpoint returns the next number from the same
 * generator. Get and list join each inventory row to its asset type through a second repository,
 * so the returned DTOs carry the type name. List sorting is a dynamic string that is prefixed to
 * fit the joined anonymous shape.
 */
using AT.HRMS.AssetsManagement.AssetsTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsInventories
{
    /// <summary>
    /// This attribute applies to every public method; the create, edit and delete policies set in
    /// the constructor are checked on top of it for those operations.
    /// </summary>
    [Authorize("HRMS.AssetsInventories")]
    public class AssetsInventoryAppService :
        CrudAppService<
            AssetsInventory, //The inventory entity
            AssetsInventoryDto, //Used to show inventory items
            int, //Primary key of the inventory entity
            PagedAndSortedResultRequestDto, //Used for paging/sorting
            CreateUpdateAssetsInventoryDto>, //Used to create/update an inventory item
        IAssetsInventoryService
    {
        /// <summary>
        /// Used only to join asset type names into the read results.
        /// </summary>
        private readonly IAssetsTypeRepository _assetsTypeRepository;

        public AssetsInventoryAppService(IAssetsInventoryRepository assetsInventoryRepository, IAssetsTypeRepository assetsTypeRepository)
              : base(assetsInventoryRepository)
        {
            _assetsTypeRepository = assetsTypeRepository;
            // CrudAppService checks these policy names before the base create, update and delete
            // run; the overridden CreateAsync below does not call the base.
            CreatePolicyName = "HRMS.AssetsInventories.Create";
            UpdatePolicyName = "HRMS.AssetsInventories.Edit";
            DeletePolicyName = "HRMS.AssetsInventories.Delete";
        }

        public override async Task<AssetsInventoryDto> CreateAsync(CreateUpdateAssetsInventoryDto input)
        {
            var assetsInventory = ObjectMapper.Map<CreateUpdateAssetsInventoryDto, AssetsInventory>(input);


            // Assigned after mapping, so any product number that came from the input is
            // overwritten.
            assetsInventory.ProductNumber = await GenerateUniqueInvoiceNumberAsync();

            // Passing true saves at once, so the database-generated Id is set before the entity is
            // mapped back to the DTO.
            await Repository.InsertAsync(assetsInventory, true);
            return ObjectMapper.Map<AssetsInventory, AssetsInventoryDto>(assetsInventory);
        }

        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // Ordering by length first and then by text gives numeric order for these strings:
            // "PN-100" (length 6) ranks above "PN-99" (length 5), while plain descending text
            // order would pick "PN-99".
            var lastInvoice = await (await Repository
                .GetQueryableAsync())
                .OrderByDescending(x => x.ProductNumber.Length)
                .ThenByDescending(x => x.ProductNumber)
                .FirstOrDefaultAsync();

            // Stays 1 when the table is empty or the top number doesn't parse as an int, which
            // yields "PN-01".
            int nextNumber = 1;
            if (lastInvoice != null)
            {
                // শেষ ইনভয়েস থেকে পরবর্তী নম্বর নির্ধারণ
                if (int.TryParse(lastInvoice.ProductNumber?.Replace("PN-", ""), out int lastNumberInt))
                {
                    // Example: "PN-09" becomes "09", then 9, then 10, giving "PN-10"; D2 pads to
                    // at least two digits, so 100 gives "PN-100".
                    nextNumber = lastNumberInt + 1;
                }
            }

            // উদাহরণস্বরূপ: PN-01, PN-02, PN-03...
            return $"PN-{nextNumber:D2}";
        }

        public override async Task<AssetsInventoryDto> GetAsync(int id)
        {

            var queryable = await Repository.GetQueryableAsync();

            // Perform the join and filter by ID
            var query = from assetsInventory in queryable
                         join assetsType in await _assetsTypeRepository.GetQueryableAsync()
                         on assetsInventory.AssetsTypeId equals assetsType.Id
                         where assetsInventory.Id == id
                         select new { assetsInventory, assetsTypeName = assetsType.Name };

            // Use AsyncExecuter to execute the query
            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);

            // Null also results when the item exists but its AssetsTypeId matches no type, because
            // the join is inner.
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(AssetsInventory), id);
            }

            var assetDto = ObjectMapper.Map<AssetsInventory, AssetsInventoryDto>(queryResult.assetsInventory);
            // The type name is not on the entity, so it is copied from the joined row after
            // mapping.
            assetDto.AssetsTypeName = queryResult.assetsTypeName;

            return assetDto;
        }

        /// <summary>
        /// Items whose AssetsTypeId matches no asset type are dropped by the inner join.
        /// </summary>
        public override async Task<PagedResultDto<AssetsInventoryDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();

            // Perform the join operation
            var query = from assetsInventory in queryable
                        join assetsType in await _assetsTypeRepository.GetQueryableAsync()
                        on assetsInventory.AssetsTypeId equals assetsType.Id
                        select new { assetsInventory, AssetsName = assetsInventory.AssetsName, assetsTypeName = assetsType.Name };

            // Apply sorting and paging parameters
            var sortedAndPagedQuery = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            // Use AsyncExecuter to execute the query asynchronously
            var queryResult = await AsyncExecuter.ToListAsync(sortedAndPagedQuery);

            // Map the result to your DTO and include the asset and type names
            var dtos = queryResult.Select(i =>
            {
                var dto = ObjectMapper.Map<AssetsInventory, AssetsInventoryDto>(i.assetsInventory);
                dto.AssetsName = i.AssetsName;
                dto.AssetsTypeName = i.assetsTypeName;
                return dto;
            }).ToList();

            // Get the total count
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<AssetsInventoryDto>(
                totalCount,
                dtos
            );
        }

        /// <summary>
        /// Builds a sort expression with the "assetsInventory." prefix and falls back to Id when
        /// no sorting is given.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            // The element type is an anonymous wrapper, so a client value such as "AssetsName
            // desc" becomes "assetsInventory.AssetsName desc" and must name an inventory property.
            if (!sorting.IsNullOrEmpty())
                return $"assetsInventory.{sorting}";
            else
                return "assetsInventory.Id";
        }

        /// <summary>
        /// Nothing is stored here; CreateAsync runs the generator again when it saves.
        /// </summary>
        [System.Web.Mvc.HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }


    }
}
