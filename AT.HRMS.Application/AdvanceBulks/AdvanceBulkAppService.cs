/*
 * Serves create, read, update and delete for advance bulk batches on top of the ABP CRUD base,
 * with separate permission policies for create, edit and delete. The list joins each batch to its
 * department to add the department name, then pages and sorts it with dynamic LINQ. Creating a
 * batch stamps it with the lowest unused "BADV-" invoice number. Reading one batch attaches its
 * detail rows, while update and delete first remove that batch's detail rows and then hand off to
 * the base implementation.
 */
using AT.HRMS.Organization.Departments;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AdvanceBulks
{
    public class AdvanceBulkAppService
        : CrudAppService<
            AdvanceBulk,
            AdvanceBulkDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateAdvanceBulkDto>,
   IAdvanceBulkService
    {
        private readonly IDepartmentRepository _departmentRepository;
        /// <summary>
        /// The same repository instance the base class exposes as Repository, kept here typed as
        /// IAdvanceBulkRepository.
        /// </summary>
        private readonly IAdvanceBulkRepository _advancebulkRepo;
        private readonly IRepository<BulkDetail, int> _bulkdetailRepo;

        public AdvanceBulkAppService(IAdvanceBulkRepository advancebulkRepository,
            IDepartmentRepository departmentRepository, IRepository<BulkDetail, int> bulkdetailRepository)
            : base(advancebulkRepository)
        {
            _advancebulkRepo = advancebulkRepository;
            _bulkdetailRepo = bulkdetailRepository;


            // Only create, edit and delete get policies here, so reading and listing are not gated
            // by these.
            CreatePolicyName = "HRMS.AdvanceBulks.Create";
            UpdatePolicyName = "HRMS.AdvanceBulks.Edit";
            DeletePolicyName = "HRMS.AdvanceBulks.Delete";
            _departmentRepository = departmentRepository;
        }


        public override async Task<PagedResultDto<AdvanceBulkDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var query = await _advancebulkRepo.GetQueryableAsync();
            var queryable = await _departmentRepository.GetQueryableAsync();
            // Inner join, so a batch whose DepartmentId matches no department does not appear in
            // the page.
            var joinedQuery = (from advanceBulk in query
                          join department in queryable on advanceBulk.DepartmentId equals department.Id
                          select new { advanceBulk, departmentName = department.Name });

            // Sorting is applied before paging so Skip and Take slice an ordered sequence.
            var orderedQuery = joinedQuery.OrderBy(NormalizeSorting(input.Sorting))
                            .Skip(input.SkipCount)
                            .Take(input.MaxResultCount);

            var rows = await AsyncExecuter.ToListAsync(orderedQuery);
            var advanceBulkListDto = rows
    .Select(x =>
    {
        var advanceBulkDto = ObjectMapper.Map<AdvanceBulk, AdvanceBulkDto>(x.advanceBulk);
        advanceBulkDto.DepartmentName = x.departmentName;
        return advanceBulkDto;
    })
    .ToList();
            // The total comes from a plain count of all batch rows and is not filtered by the join
            // above.
            var totalCount = await _advancebulkRepo.CountAsync();

            return new PagedResultDto<AdvanceBulkDto>(
                totalCount,
                advanceBulkListDto
            );
        }

        /// <summary>
        /// An empty or null sort falls back to Id (a batch has no Name). Any other value is
        /// prefixed with "advanceBulk." as given.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "advanceBulk.Id";
            }

            // The anonymous join rows wrap the entity as "advanceBulk", so a request such as
            // "InvoiceNo desc" becomes "advanceBulk.InvoiceNo desc".
            return $"advanceBulk.{sorting}";
        }

        public override async Task<AdvanceBulkDto> CreateAsync(CreateUpdateAdvanceBulkDto input)
        {
            // The number is computed right before insert and is not reserved, so a value shown
            // earlier by GetNextBulkInvoiceCode may differ from the one assigned here.
            string newInvoiceNo = await GenerateUniqueBulkInvoiceCode();
            var advanceMaster = ObjectMapper.Map<CreateUpdateAdvanceBulkDto, AdvanceBulk>(input);
            advanceMaster.InvoiceNo = newInvoiceNo;
            await Repository.InsertAsync(advanceMaster, autoSave: true);
            return ObjectMapper.Map<AdvanceBulk, AdvanceBulkDto>(advanceMaster);
        }

        /// <summary>
        /// Loads every existing invoice number into memory, then counts up from 1 and returns the
        /// first free code, so gaps are reused. With BADV-0001 and BADV-0003 taken, it returns
        /// BADV-0002. Past 9999, "D4" yields five digits, e.g. BADV-10000.
        /// </summary>
        private async Task<string> GenerateUniqueBulkInvoiceCode()
        {
            int nextNumber = 1;

            var invoiceNos = (await Repository.GetQueryableAsync()).Select(b => b.InvoiceNo).ToList();

            while (true)
            {
                string number = nextNumber.ToString("D4");
                string newCode = "BADV-" + number;

                if (!invoiceNos.Contains(newCode))
                {
                    return newCode;
                }
                nextNumber++;
            }
        }

        /// <summary>
        /// Returns the code that would be assigned now, without storing anything.
        /// </summary>
        public async Task<string> GetNextBulkInvoiceCode()
        {
            return await GenerateUniqueBulkInvoiceCode();
        }

        public override async Task<AdvanceBulkDto> GetAsync(int id)
        {
            var advanceBulk = await _advancebulkRepo.FirstOrDefaultAsync(x => x.Id == id);
            if (advanceBulk == null)
            {
                throw new EntityNotFoundException(typeof(AdvanceBulk), id);
            }

            var advanceBulkDto = ObjectMapper.Map<AdvanceBulk, AdvanceBulkDto>(advanceBulk);

            // Details are loaded by their AdvanceBulkId and mapped onto the DTO, which the entity
            // mapping alone does not fill.
            var bulkDetails = await _bulkdetailRepo.GetListAsync(x => x.AdvanceBulkId == id);
            advanceBulkDto.BulkDetails = ObjectMapper.Map<List<BulkDetail>, List<BulkDetailDto>>(bulkDetails);

            return advanceBulkDto;
        }

        public async override Task<AdvanceBulkDto> UpdateAsync(int id, CreateUpdateAdvanceBulkDto input)
        {
            var data = await _bulkdetailRepo.GetQueryableAsync();
            var rec = data.Where(ab => ab.AdvanceBulkId == id);

            // Every detail row of the batch is deleted before the base update applies the input to
            // the batch itself.
            foreach (var item in rec)
            {
                await _bulkdetailRepo.DeleteAsync(item);
            }

            return await base.UpdateAsync(id, input);
        }

        public override async Task DeleteAsync(int id)
        {
            // GetAsync throws when the id does not exist, so no detail rows are touched for a
            // missing batch.
            var advanceBulk = await Repository.GetAsync(id);
            var data = await _bulkdetailRepo.GetQueryableAsync();
            var rec = await data.Where(x => x.AdvanceBulkId == advanceBulk.Id).ToListAsync();

            foreach (var item in rec)
            {
                await _bulkdetailRepo.DeleteAsync(item);
            }

            // The batch is removed only after all of its detail rows have been deleted.
            await base.DeleteAsync(id);
        }
    }
}
