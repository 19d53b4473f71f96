/*
 * Serves create, read, update, delete and lookup calls for final settlement records, behind the
 * HRMS.FinalSettlement permission plus separate create, edit and delete policies. Reads join
 * settlement rows with employee names from the employee repository, and department names from the
 * department repository, before mapping them to DTOs. Creation rejects a second settlement for the
 * same employee and assigns the next "FSI-" invoice number, derived from the highest existing one.
 * Updates first delete the employee's department clearance rows, then run the base update. A
 * separate method calls a PostgreSQL stored procedure over the shared HRMSDbContext connection to
 * read an employee's outstanding loan and month salary for a date.
 */
using AT.HRMS.EntityFrameworkCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using System.Linq.Dynamic.Core;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.DepartmentClearance;
using AT.HRMS.Organization.Departments;
using Npgsql;
using NpgsqlTypes;


namespace AT.HRMS.Employee.FinalSettlement
{
    /// <summary>
    /// This class-level policy applies to every endpoint; the constructor adds the per-operation
    /// policies that CrudAppService checks on top of it for create, update and delete.
    /// </summary>
    [Authorize("HRMS.FinalSettlement")]
    public class FinalSettlementAppService : CrudAppService<FinalSettlements, FinalSettlementDto, int, PagedAndSortedResultRequestDto, CreateUpdateFinalSettlementDto>, IFinalSettlementService
    {
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IDepartmentClearanceRepository _departmentClearanceRepository;
        /// <summary>
        /// Used only for raw ADO.NET access in GetEmployeeAccountSettlementAsync, where the command
        /// runs on the context's own connection.
        /// </summary>
        private readonly HRMSDbContext _dbContext;

        public FinalSettlementAppService(IFinalSettlementsRepository repository, HRMSDbContext dbContext, IEmployeeRepository employeeRepository, IDepartmentRepository departmentRepository, IDepartmentClearanceRepository departmentClearanceRepository) : base(repository)
        {
            _dbContext = dbContext;
            _employeeRepository = employeeRepository;
            _departmentRepository = departmentRepository;
            _departmentClearanceRepository = departmentClearanceRepository;

            CreatePolicyName = "HRMS.FinalSettlement.Create";
            UpdatePolicyName = "HRMS.FinalSettlement.Edit";
            DeletePolicyName = "HRMS.FinalSettlement.Delete";
        }

        public override async Task<FinalSettlementDto> GetAsync(int id)
        {
            var query = await Repository.GetQueryableAsync();
            var employeesQuery = await _employeeRepository.GetQueryableAsync();
            var departmentsQuery = await _departmentRepository.GetQueryableAsync();

            // The employee-name lookup is nested inside the projection, so the name comes back in
            // the same query and is null when no employee matches.
            var settlementData = await AsyncExecuter.FirstOrDefaultAsync(query
                .Where(settlement => settlement.Id == id)
                .Select(settlement => new
                {
                    Settlement = settlement,
                    EmployeeName = employeesQuery
                        .Where(e => e.Id == settlement.EmployeeId)
                        .Select(e => e.Name)
                        .FirstOrDefault(),
                    settlement.DepartmentClearances
                }));

            if (settlementData == null)
                throw new EntityNotFoundException(typeof(FinalSettlements), id);

            var finalSettlementDto = ObjectMapper.Map<FinalSettlements, FinalSettlementDto>(settlementData.Settlement);
            finalSettlementDto.EmployeeName = settlementData.EmployeeName;

            // Loads every department id and name pair into memory on each call, so a clearance can
            // find its name without a further query; an unknown department yields an empty string.
            var departmentDict = await departmentsQuery
                   .ToDictionaryAsync(d => d.Id, d => d.Name);

            // DepartmentClearances was selected in the projection above, so the clearances come
            // back with the settlement without a separate Include.
            finalSettlementDto.DepartmentClearances = settlementData.DepartmentClearances.Select(dc => new DepartmentClearanceDto
            {
                Id = dc.Id,
                EmployeeId = dc.EmployeeId,
                DepartmentId = dc.DepartmentId,
                DepartmentName = departmentDict.ContainsKey(dc.DepartmentId) ? departmentDict[dc.DepartmentId] : "",
                ClearanceDate = dc.ClearanceDate,
                Remarks = dc.Remarks,
                ClearanceDetail = dc.ClearanceDetail,
                IsCleared = dc.IsCleared,
                CreationTime = dc.CreationTime
            }).ToList();

            return finalSettlementDto;
        }



        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // Ordering by length before text makes the string sort behave numerically: "FSI-100"
            // (length 7) ranks above "FSI-99" (length 6), whereas descending text order alone
            // would put "FSI-99" first.
            var lastSettlement = await (await Repository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNo.Length)
                .ThenByDescending(x => x.InvoiceNo)
                .FirstOrDefaultAsync();
            int nextNumber = 1;

            // With no rows, or a top InvoiceNo that is null or has a non-numeric suffix, numbering
            // starts again at 1, giving "FSI-01".
            if (lastSettlement != null)
            {
                // Extract the numeric part from the InvoiceNo (e.g., "FSI-05" --> 5)
                if (int.TryParse(lastSettlement.InvoiceNo?.Replace("FSI-", ""), out int lastNumber))
                {
                    // For example, "FSI-09" parses to 9 and becomes 10, giving "FSI-10"; D2 only
                    // sets a minimum width, so 100 gives "FSI-100".
                    nextNumber = lastNumber + 1;
                }
            }

            // Pad with leading zero if needed (e.g., "FSI-" + 1 --> "FSI-01")
            return $"FSI-{nextNumber:D2}";
        }


        /// <summary>
        /// Returns the number that would be assigned next; CreateAsync computes it again at save
        /// time, so the shown value can differ if another settlement is created in between.
        /// </summary>
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

        public override async Task<FinalSettlementDto> CreateAsync(CreateUpdateFinalSettlementDto input)
        {
            // Allows one settlement per employee: any row with the same EmployeeId blocks creation
            // with the code FinalSettlement:DuplicateRecord, logged at Warning level.
            if (await Repository.FirstOrDefaultAsync(fs => fs.EmployeeId == input.EmployeeId) != null)
            {
                throw new UserFriendlyException(
                    message: "A Final Settlement already exists for this Employee.",
                    code: "FinalSettlement:DuplicateRecord",
                    details: null,
                    innerException: null,
                    logLevel: Microsoft.Extensions.Logging.LogLevel.Warning
                );
            }

            var settlement = ObjectMapper.Map<CreateUpdateFinalSettlementDto, FinalSettlements>(input);
            // The generated number replaces any InvoiceNo the caller sent, and base.CreateAsync
            // builds the entity from input, so this assignment has to come before that call.
            input.InvoiceNo = await GenerateUniqueInvoiceNumberAsync();  // Get a unique invoice number
            return await base.CreateAsync(input);
        }

        public override async Task<FinalSettlementDto> UpdateAsync(int id, CreateUpdateFinalSettlementDto input)
        {
            // Fetch existing department clearances
            var existingDepartmentClearances = await _departmentClearanceRepository.GetQueryableAsync();
            // Clearances are selected by the input's EmployeeId, not by the settlement id, so
            // every clearance row for that employee is removed.
            var employeeDepartmentClearances = existingDepartmentClearances.Where(dc => dc.EmployeeId == input.EmployeeId).ToList();

            // Delete existing department clearances for the employee
            foreach (var item in employeeDepartmentClearances)
            {
                await _departmentClearanceRepository.DeleteAsync(item.Id);
            }

            // Continue with the base update logic
            return await base.UpdateAsync(id, input);
        }

        public override async Task<PagedResultDto<FinalSettlementDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var query = await Repository.GetQueryableAsync();
            var employeesQuery = await _employeeRepository.GetQueryableAsync();

            // An inner join, so a settlement whose EmployeeId has no matching employee is left out
            // of the page.
            var queryWithEmployeeName = query
                .Join(employeesQuery,
                      settlement => settlement.EmployeeId,
                      employee => employee.Id,
                      (settlement, employee) => new { Settlement = settlement, EmployeeName = employee.Name });

            // The sort string is applied through System.Linq.Dynamic.Core against the anonymous
            // type, which is why NormalizeSorting prefixes the property path with "Settlement.".
            var items = await AsyncExecuter.ToListAsync(queryWithEmployeeName
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount));

            var settlementDtos = items.Select(i =>
            {
                var settlementDto = ObjectMapper.Map<FinalSettlements, FinalSettlementDto>(i.Settlement);
                settlementDto.EmployeeName = i.EmployeeName;
                return settlementDto;
            }).ToList();

            // Counts all settlement rows, independent of the join and paging above.
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<FinalSettlementDto>(totalCount, settlementDtos);
        }

        private static string NormalizeSorting(string sorting)
        {
            // For example, "InvoiceNo desc" becomes "Settlement.InvoiceNo desc"; a null or empty
            // string sorts by Settlement.Id ascending.
            return sorting.IsNullOrEmpty() ? "Settlement.Id" : $"Settlement.{sorting}";
        }

        public async Task<AccountClearaceDto> GetEmployeeAccountSettlementAsync(int employeeId, DateTime date)
        {
            // This check sits outside the try, so the ArgumentException reaches the caller as is
            // rather than being wrapped.
            if (employeeId <= 0)
            {
                throw new ArgumentException("Invalid employee ID", nameof(employeeId));
            }

            try
            {
                if (_dbContext == null)
                {
                    throw new InvalidOperationException("DbContext is not initialized.");
                }

                // Open connection
                await _dbContext.Database.OpenConnectionAsync();

                // Create and execute command
                using (var command = _dbContext.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = "SP_GetEmployeeAccountFinalSettlement";
                    command.CommandType = CommandType.StoredProcedure;

                    // The parameter names are matched against the procedure's parameters;
                    // NpgsqlDbType.Timestamp sends the date as a timestamp without time zone.
                    command.Parameters.Add(new NpgsqlParameter("EmployeeId", NpgsqlDbType.Integer) { Value = employeeId });
                    command.Parameters.Add(new NpgsqlParameter("SettlementDate", NpgsqlDbType.Timestamp) { Value = date });

                    AccountClearaceDto dto = new AccountClearaceDto();
                    // Execute and read result
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        // Only the first row is read; with no row the DTO comes back with default
                        // values, including EmployeeId.
                        if (await reader.ReadAsync())
                        {
                            dto.EmployeeId = employeeId;

                            // A DBNull column becomes 0 instead of throwing in Convert.ToDecimal.
                            dto.OutstandingLoan = reader["OutstandingLoan"] != DBNull.Value ? Convert.ToDecimal(reader["OutstandingLoan"]) : 0;
                            dto.MonthSalary = reader["MonthSalary"] != DBNull.Value ? Convert.ToDecimal(reader["MonthSalary"]) : 0;
                        }
                    }
                    return dto;
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try, including the DbContext check, is logged with its
                // details and replaced by a generic UserFriendlyException.
                Logger.LogError(ex, "Error fetching employee account settlement: {Message}", ex.Message);
                throw new UserFriendlyException("Failed to retrieve employee account data.");
            }
            finally
            {
                // Closes the connection only when it is still open, whether the call succeeded or
                // threw.
                if (_dbContext.Database.GetDbConnection().State == ConnectionState.Open)
                {
                    await _dbContext.Database.CloseConnectionAsync();
                }
            }
        }
    }


}
