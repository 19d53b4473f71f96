/*
 * Serves visitor items through ABP's generic CRUD base but overrides the single and paged reads so
 * that each returned DTO also carries its visitor transaction's name. Both reads inner-join items
 * to transactions on VisitorTransactionId and project an anonymous pair of the item and the name.
 * They then map the item to a DTO and copy the name onto it. Writes are left to the base class
 * under per-action permissions.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS;
using AT.HRMS.Permissions;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.VisitorTransaction.VisitorTransactions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.VisitorTransaction.VisitorItems
{
    [Authorize(HRMSPermissions.VisitorItems.Default)]
    public class VisitorItemAppService 
        : CrudAppService<VisitorItem, VisitorItemDto, int, PagedAndSortedResultRequestDto, CreateUpdateVisitorItemDto>, IVisitorItemService
    {
        private readonly IVisitorItemRepository _visitorItemRepository;
        /// <summary>
        /// Used only for its queryable in the joins; the base Repository supplies the item side.
        /// </summary>
        private readonly IVisitorTransactionRepository _visitorTransactionRepository;

        public VisitorItemAppService(IVisitorItemRepository visitorItemRepository,
            IVisitorTransactionRepository visitorTransactionRepository) : base(visitorItemRepository)
        {
            _visitorItemRepository = visitorItemRepository;
            _visitorTransactionRepository = visitorTransactionRepository;

            CreatePolicyName = HRMSPermissions.VisitorItems.Create;
            UpdatePolicyName = HRMSPermissions.VisitorItems.Edit;
            DeletePolicyName = HRMSPermissions.VisitorItems.Delete;
        }

        public override async Task<VisitorItemDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();

            // With an inner join, an item whose VisitorTransactionId matches no transaction yields
            // no row, so GetAsync throws not found even when the item itself exists.
            var query = from item in queryable
                        join transaction in await _visitorTransactionRepository.GetQueryableAsync() on item.VisitorTransactionId equals transaction.Id
                        where item.Id == id
                        select new { item, TransactionName = transaction.Name };

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(VisitorItem), id);
            }

            var visitorItemDto = ObjectMapper.Map<VisitorItem, VisitorItemDto>(queryResult.item);
            visitorItemDto.VisitorTransactionName = queryResult.TransactionName;
            return visitorItemDto;
        }

        public override async Task<PagedResultDto<VisitorItemDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var transactionQueryable = await _visitorTransactionRepository.GetQueryableAsync();

            var query = from item in queryable
                        join transaction in transactionQueryable on item.VisitorTransactionId equals transaction.Id
                        select new { item, TransactionName = transaction.Name };

            // Sorting runs on the anonymous projection, so the dynamic LINQ string must address
            // the item member, and NormalizeSorting adds that prefix. Skip and Take follow the
            // ordering, so each page is a slice of the sorted sequence.
            query = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var queryResult = await AsyncExecuter.ToListAsync(query);

            var visitorItemDtos = queryResult.Select(i =>
            {
                var dto = ObjectMapper.Map<VisitorItem, VisitorItemDto>(i.item);
                dto.VisitorTransactionName = i.TransactionName;
                return dto;
            }).ToList();

            // The total comes from a plain count of the item repository, not from the joined
            // query.
            var totalCount = await Repository.CountAsync();
            return new PagedResultDto<VisitorItemDto>(totalCount, visitorItemDtos);
        }

        /// <summary>
        /// Turns a client sort expression into one that is valid against the projection, e.g. "Name
        /// desc" becomes "item.Name desc". A null or empty value falls back to "item.Name", which
        /// sorts ascending.
        /// </summary>
        private static string NormalizeSorting(string? sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"item.{nameof(VisitorItem.Name)}";
            }

            return $"item.{sorting}";
        }
    }
}
