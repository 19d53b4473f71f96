/*
 * Manages asset clearance records for employees and links each clearance to that employee's
 * existing asset allocation items. It does not create separate item rows. Clearance fields are
 * written onto the allocation items, which also get the clearance Id. Deleting a clearance nulls
 * those fields before removing the header. Invoice numbers come from the highest stored number,
 * and an employee's allocated assets are read through a PostgreSQL stored procedure on the
 * DbContext's own connection. List and detail reads add the employee name and the inventory asset
 * names to the mapped DTOs.
 */
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.Employee.Employees;
using AT.HRMS.EntityFrameworkCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AssetsManagement.AssetsClearance
{
    /// <summary>
    /// The ABP CRUD base supplies the standard get, list, create, update and delete endpoints over
    /// the AssetsClearance repository, and this class overrides all five.
    /// </summary>
    public class AssetsClearanceAppService :
         CrudAppService<
            AssetsClearance,
            AssetsClaranceDto,
            int,
            PagedResultRequestDto,
            CreateUpdateAssetsClearanceDto>
        , IAssetsClearanceService
    {
        /// <summary>
        /// Used only to reach the raw database connection for the stored procedure call in
        /// GetAssetsByEmployeeIdAsync.
        /// </summary>
        private readonly HRMSDbContext _dbContext;
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IAssetsInventoryRepository _assetsInventoryRepository;
        private readonly IAssetsAllocationsItemRepository _assetsAllocationsItemRepository;
        private readonly IAssetsTypeRepository _assetsTypeRepository;

        /// <summary>
        /// The clearance repository goes to the base class and is reached afterwards through its
        /// Repository property.
        /// </summary>
        public AssetsClearanceAppService(HRMSDbContext dbContext,
             IRepository<AssetsClearance, int> repository,
              IEmployeeRepository employeeRepository,
              IAssetsTypeRepository assetsTypeRepository,
            IAssetsInventoryRepository assetsInventoryRepository,
            IAssetsAllocationsItemRepository assetsAllocationsItemRepository) : base(repository)
        {
            _dbContext = dbContext;
            _employeeRepository = employeeRepository;
            _assetsAllocationsItemRepository = assetsAllocationsItemRepository;
            _assetsTypeRepository = assetsTypeRepository;
            _assetsInventoryRepository = assetsInventoryRepository;

            // These are the permission names the CRUD base class associates with create, edit and
            // delete.
            CreatePolicyName = "HRMS.AssetsClearance.Create";
            UpdatePolicyName = "HRMS.AssetsClearance.Edit";
            DeletePolicyName = "HRMS.AssetsClearance.Delete";
        }

        /// <summary>
        /// Sorting by length first and then by text gives the numerically largest suffix for "ACI-"
        /// strings. For example, "ACI-100" (7 characters) ranks above "ACI-99" (6 characters),
        /// which a plain descending string sort would put first.
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            var lastClearance = await (await Repository.GetQueryableAsync())
             .OrderByDescending(x => x.InvoiceNumber.Length)
                .ThenByDescending(x => x.InvoiceNumber)
                .FirstOrDefaultAsync();

            int nextNumber = 1;
            if (lastClearance != null)
            {
                // If the prefix-stripped text is not an integer, TryParse leaves currentNumber at
                // 0, so numbering restarts at 1. For example, "ACI-07" parses to 7 and produces
                // "ACI-08".
                int.TryParse(lastClearance.InvoiceNumber?.Replace("ACI-", ""), out int currentNumber);
                nextNumber = currentNumber + 1;
            }

            // D2 pads only to two digits: 1 becomes "ACI-01", 9 becomes "ACI-10", and 100 becomes
            // "ACI-100".
            return $"ACI-{nextNumber:D2}";
        }
        /// <summary>
        /// The number is computed, not reserved, so it only advances once a clearance carrying it
        /// has been saved.
        /// </summary>
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }
        public async Task<List<AssetsAllocationsItemDto>> GetAssetsByEmployeeIdAsync(int employeeId)
        {
            // Non-positive ids return an empty list without touching the database.
            if (employeeId <= 0)
                return new List<AssetsAllocationsItemDto>();

            try
            {
                // The command runs on the connection EF Core holds for this DbContext and passes
                // the employee id as the procedure's EmployeeId parameter.
                using var command = _dbContext.Database.GetDbConnection().CreateCommand();
                command.CommandText = "SP_GetAllocatedAssetsByEmployee";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new NpgsqlParameter("EmployeeId", NpgsqlDbType.Integer) { Value = employeeId });

                // The connection is opened only when it is not already open. The finally block
                // below closes it again.
                if (command.Connection.State != ConnectionState.Open)
                {
                    await command.Connection.OpenAsync();
                }

                var assets = new List<AssetsAllocationsItemDto>();
                using (var dataReader = await command.ExecuteReaderAsync())
                {
                    while (await dataReader.ReadAsync())
                    {
                        // Each column is null-checked and given a default: 0 for ItemID and
                        // Quantity, "Unknown" for the name, an empty string for Remarks, null for
                        // detail, condition and date, and false for IsAssetClear. The column names
                        // must match the procedure's result set, because the reader's name indexer
                        // throws on an unknown column.
                        var item = new AssetsAllocationsItemDto
                        {
                            AssetsAllocationItemId = dataReader["ItemID"] != DBNull.Value ? Convert.ToInt32(dataReader["ItemID"]) : 0,
                            AssetsInventoryName = dataReader["AssetsName"] != DBNull.Value ? dataReader["AssetsName"].ToString() : "Unknown",
                            Quantity = dataReader["Quantity"] != DBNull.Value ? Convert.ToInt32(dataReader["Quantity"]) : 0,
                            Remarks = dataReader["Remarks"] != DBNull.Value ? dataReader["Remarks"].ToString() : string.Empty,
                            AssetsDetail = dataReader["AssetsDetail"] != DBNull.Value ? dataReader["AssetsDetail"].ToString() : null,
                            AssetsCondition = dataReader["AssetsCondition"] != DBNull.Value ? dataReader["AssetsCondition"].ToString() : null,
                            ClearanceDate = dataReader["ClearanceDate"] != DBNull.Value ? Convert.ToDateTime(dataReader["ClearanceDate"]) : (DateTime?)null,
                            IsAssetClear = dataReader["IsAssetClear"] != DBNull.Value ? Convert.ToBoolean(dataReader["IsAssetClear"]) : false,

                        };
                        assets.Add(item);
                    }
                }
                return assets;
            }
            catch (Exception ex)
            {
                // Any failure, including reader or connection errors, surfaces as a
                // UserFriendlyException logged at warning level, with the original exception kept
                // as its inner exception.
                throw new UserFriendlyException($"Error fetching assets for employee {employeeId}: {ex.Message}", innerException: ex, logLevel: LogLevel.Warning);
            }
            finally
            {
                // Closes the DbContext connection whenever it is open at this point, on success or
                // failure, whether or not this method opened it.
                if (_dbContext.Database.GetDbConnection().State == ConnectionState.Open)
                {
                    await _dbContext.Database.CloseConnectionAsync();
                }
            }
        }

        /// <summary>
        /// Creation inserts the header first and then attaches the submitted allocation items to it
        /// by updating their existing rows.
        /// </summary>
        public override async Task<AssetsClaranceDto> CreateAsync(CreateUpdateAssetsClearanceDto input)
        {
            // Each employee may have only one clearance, so a second create for the same
            // EmployeeId is rejected before anything is written.
            var existingAssetsClearance = await (await Repository.GetQueryableAsync())
                       .FirstOrDefaultAsync(Ac => Ac.EmployeeId == input.EmployeeId);
            if (existingAssetsClearance != null)
            {
                throw new UserFriendlyException("A AssetsClearance already exists for this Employee.", "FinalSettlement:DuplicateRecord");
            }


            var assetsClearance = ObjectMapper.Map<CreateUpdateAssetsClearanceDto, AssetsClearance>(input);

            // Dropping the mapped collection makes the insert write only the clearance row. The
            // items are linked afterwards as updates to rows that already exist.
            assetsClearance.AssetsAllocationsItems = null;
            // Saving immediately assigns the generated Id, which the item updates below store in
            // AssetsClearanceId.
            await Repository.InsertAsync(assetsClearance, autoSave: true);

            if (input.AssetsAllocationsItems != null)
            {
                foreach (var item in input.AssetsAllocationsItems)
                {
                    // Loads the allocation item by the ItemID sent from the client, so the input
                    // must reference existing allocation rows.
                    var existingItem = await _assetsAllocationsItemRepository.GetAsync(item.ItemID, true);
                    if (existingItem != null)
                    {
                        existingItem.AssetsCondition = item.AssetsCondition;
                        existingItem.AssetsDetail = item.AssetsDetail;
                        existingItem.ClearanceDate = item.ClearanceDate;
                        existingItem.IsAssetClear = item.IsAssetClear;
                        // Links the item to the clearance just inserted, which is what GetAsync
                        // and DeleteAsync later query on.
                        existingItem.AssetsClearanceId = assetsClearance.Id;
                        existingItem.ReturnDate = item.ReturnDate;
                        await _assetsAllocationsItemRepository.UpdateAsync(existingItem, true);
                    }

                }
            }
            // Map the entity back to DTO
            return ObjectMapper.Map<AssetsClearance, AssetsClaranceDto>(assetsClearance);

        }

        /// <summary>
        /// Overwrites the header fields, including EmployeeId and InvoiceNumber, without repeating
        /// the one-per-employee check that CreateAsync performs.
        /// </summary>
        public override async Task<AssetsClaranceDto> UpdateAsync(int id, CreateUpdateAssetsClearanceDto input)
        {

            var assetsClearance = await Repository.GetAsync(id, true);
            if (assetsClearance == null)
                throw new EntityNotFoundException(typeof(AssetsClearance), id);

            // Update AssetsClearance properties
            assetsClearance.EmployeeId = input.EmployeeId;
            assetsClearance.Details = input.Details;
            assetsClearance.TransactionDate = input.TransactionDate;
            assetsClearance.InvoiceNumber = input.InvoiceNumber;


            // No autoSave here or on the item updates below, so all changes are committed together
            // when the unit of work completes.
            await Repository.UpdateAsync(assetsClearance);

            // Update request items
            if (input.AssetsAllocationsItems != null && input.AssetsAllocationsItems.Any())
            {
                // Update existing items
                foreach (var item in input.AssetsAllocationsItems)
                {

                    var existingItem = await _assetsAllocationsItemRepository.GetAsync(item.ItemID, true);
                    if (existingItem != null)
                    {
                        existingItem.AssetsCondition = item.AssetsCondition;
                        existingItem.AssetsDetail = item.AssetsDetail;
                        existingItem.ClearanceDate = item.ClearanceDate;
                        existingItem.IsAssetClear = item.IsAssetClear;
                        existingItem.AssetsClearanceId = assetsClearance.Id;
                        existingItem.ReturnDate = item.ReturnDate;
                        await _assetsAllocationsItemRepository.UpdateAsync(existingItem, false);
                    }
                }
            }

            return ObjectMapper.Map<AssetsClearance, AssetsClaranceDto>(assetsClearance);
        }

        public override async Task DeleteAsync(int id)
        {
            // The items are loaded with the clearance so the loop below can reset each one before
            // the header is removed.
            var clearance = await (await Repository.WithDetailsAsync(x => x.AssetsAllocationsItems))
                .FirstOrDefaultAsync(x => x.Id == id);
            if (clearance == null)
                throw new EntityNotFoundException(typeof(AssetsClearance), id);
            if (clearance.AssetsAllocationsItems != null)
            {
                // Clear the allocation items' clearance data and their reference to this clearance
                foreach (var item in clearance.AssetsAllocationsItems)
                {
                    // Resets every clearance field and the link, returning the item to an
                    // uncleared allocation that a later clearance can pick up.
                    item.IsAssetClear = null;
                    item.AssetsCondition = null;
                    item.AssetsDetail = null;
                    item.ClearanceDate = null;
                    item.AssetsClearanceId = null;
                    item.ReturnDate = null;
                    await _assetsAllocationsItemRepository.UpdateAsync(item, false);
                }
            }
            // Without autoSave, the item resets and this delete are committed together at the end
            // of the unit of work.
            await Repository.DeleteAsync(clearance, autoSave: false);
        }

        public override async Task<PagedResultDto<AssetsClaranceDto>> GetListAsync(PagedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();

            // A left join keeps clearances whose employee row is missing, and their employee name
            // comes back null.
            var query = from Clearance in queryable
                        join employee in employeeQueryable on Clearance.EmployeeId equals employee.Id into Groups
                        from employee in Groups.DefaultIfEmpty()
                        select new { Clearance, employeeName = employee.Name };


            // Counting before paging makes the total cover every clearance, not just the returned
            // page.
            var totalCount = await AsyncExecuter.CountAsync(query);
            // Ordered by TransactionDate, then paged. For example, SkipCount 20 with
            // MaxResultCount 10 returns the 21st to 30th clearances.
            query = query.OrderBy(x => x.Clearance.TransactionDate).Skip(input.SkipCount).Take(input.MaxResultCount);

            var results = await AsyncExecuter.ToListAsync(query);

            // Map to DTOs
            var dtos = results.Select(i =>
            {
                var dto = ObjectMapper.Map<AssetsClearance, AssetsClaranceDto>(i.Clearance);
                dto.EmployeeName = i.employeeName;
                return dto;
            }).ToList();

            return new PagedResultDto<AssetsClaranceDto>(
                totalCount,
                dtos
            );
        }

        public override async Task<AssetsClaranceDto> GetAsync(int id)
        {
            // Fetch the AssetsClearance
            var clearance = await Repository.GetAsync(x => x.Id == id, true);
            var dto = ObjectMapper.Map<AssetsClearance, AssetsClaranceDto>(clearance);

            // Fetch and map the associated EmployeeName
            var employee = await _employeeRepository.GetAsync(clearance.EmployeeId, true);
            // Falls back to "N/A" when the employee record has no name.
            dto.EmployeeName = employee.Name ?? "N/A";

            // Fetch all allocation items for this AssetsClearance
            var items = await _assetsAllocationsItemRepository.GetListAsync(
               x => x.AssetsClearanceId == id);

            // Fetch all assetsInventory names for the allocation items
            var inventoryIds = items.Select(i => i.AssetsInventoryId).Distinct().ToList();
            // One query fetches the names for all distinct inventory ids instead of one query per
            // item.
            var assetsInventorys = await _assetsInventoryRepository.GetListAsync(i => inventoryIds.Contains(i.Id));
            // The ids are unique keys here, so ToDictionary will not hit duplicates.
            var inventoryDict = assetsInventorys.ToDictionary(i => i.Id, i => i.AssetsName);

            // Map allocation items to DTOs
            dto.AssetsAllocationsItemDto = items.Select(item =>
            {
                // Id and AssetsAllocationItemId both carry the allocation item's key, and an
                // inventory id without a name lookup shows an empty string.
                return new AssetsAllocationsItemDto
                {
                    Id = item.Id,
                    AssetsAllocationItemId = item.Id,
                    AssetsInventoryName = inventoryDict.ContainsKey(item.AssetsInventoryId) ? inventoryDict[item.AssetsInventoryId] : string.Empty,
                    Quantity = item.Quantity,
                    Remarks = item.Remarks,
                    AssetsDetail = item.AssetsDetail,
                    AssetsCondition = item.AssetsCondition,
                    ClearanceDate = item.ClearanceDate,
                    IsAssetClear = item.IsAssetClear,
                    ReturnDate = item.ReturnDate
                };
            }).ToList();

            return dto;
        }

        /// <summary>
        /// Prefixes a sort expression for the assetsAllocation alias. For example, "Quantity"
        /// becomes "assetsAllocation.Quantity", and a null or empty value becomes
        /// "assetsAllocation.Name".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "assetsAllocation.Name";
            }

            return $"assetsAllocation.{sorting}";
        }

    }
}
