/*
 * Manages fine records through the framework's CRUD service, adding a generated invoice number and
 * the employee and department names. Creating a record assigns the next "FTI-" number, computed
 * from the records already stored, and updating always keeps the stored number whatever the input
 * holds. Reads join each fine to its employee and department by id and copy their names onto the
 * returned DTO. List reads sort with a dynamic sort string built by NormalizeSorting, then page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using System.Web.Mvc;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.FineManagement.FineTimes
{
    /// <summary>
    /// The class-level policy gates every endpoint, and the policy names set in the constructor add
    /// a further check on create, update and delete.
    /// </summary>
    [Authorize("HRMS.FineTimes")]
    public class FineTimeAppService :
        CrudAppService<FineTime, FineTimeDto, int, PagedAndSortedResultRequestDto, CreateUpdateFineTimeDto>,
        IFineTimeService
    {
        /// <summary>
        /// This is the same repository passed to the base class as Repository; it is kept typed for
        /// the join queries.
        /// </summary>
        private readonly IFineTimeRepository _fineTimeRepository;
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDepartmentRepository _departmentRepository;

        public FineTimeAppService(IFineTimeRepository fineTimeRepository,
                                  IEmployeeRepository employeeRepository,
                                  IDepartmentRepository departmentRepository)
            : base(fineTimeRepository)
        {
            _fineTimeRepository = fineTimeRepository;
            _employeeRepository = employeeRepository;
            _departmentRepository = departmentRepository;
            // The base CRUD service checks these policies before each matching operation runs.
            CreatePolicyName = "HRMS.FineTimes.Create";
            UpdatePolicyName = "HRMS.FineTimes.Edit";
            DeletePolicyName = "HRMS.FineTimes.Delete";
        }

        public override async Task<FineTimeDto> CreateAsync(CreateUpdateFineTimeDto input)
        {
            var fineTime = ObjectMapper.Map<CreateUpdateFineTimeDto, FineTime>(input);
            // Any invoice number mapped from the input is overwritten here, so clients cannot
            // choose it.
            fineTime.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync(); // Set unique InvoiceNumber
            await Repository.InsertAsync(fineTime, autoSave: true);
            return ObjectMapper.Map<FineTime, FineTimeDto>(fineTime);
        }

        public override async Task<FineTimeDto> UpdateAsync(int id, CreateUpdateFineTimeDto input)
        {
            var existingFineTime = await Repository.GetAsync(id);  // Fetch the existing FineTime entity
            var savedInvoiceNumber = existingFineTime.InvoiceNumber; // Save the InvoiceNumber to avoid null

            ObjectMapper.Map(input, existingFineTime); // Map the input DTO to the existing FineTime entity
            existingFineTime.InvoiceNumber = savedInvoiceNumber; // Restore InvoiceNumber

            // autoSave writes the change at once, so the DTO returned below reflects what was
            // saved.
            await Repository.UpdateAsync(existingFineTime, autoSave: true);
            return ObjectMapper.Map<FineTime, FineTimeDto>(existingFineTime);
        }

        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // This takes the record with the highest InvoiceNumber: the longest, then the highest
            // as text, so FTI-100 comes above FTI-99.
            var lastFineTime = await (await Repository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNumber.Length)
                .ThenByDescending(x => x.InvoiceNumber)
                .FirstOrDefaultAsync();

            // The default of 1 covers an empty table and a top number that does not parse after
            // the prefix is removed, so either case yields FTI-01.
            int nextNumber = 1;

            if (lastFineTime != null)
            {
                // Assuming the InvoiceNumber format is like 'FTI-01'
                var lastInvoiceNumber = lastFineTime.InvoiceNumber?.Replace("FTI-", ""); // Remove prefix
                if (int.TryParse(lastInvoiceNumber, out int lastNumber))
                {
                    // Example: a top number of FTI-09 becomes "09", parses to 9, and gives 10,
                    // which is formatted as FTI-10.
                    nextNumber = lastNumber + 1; // Increment the number
                }
            }

            // D2 pads only to two digits, so 5 gives FTI-05 while 100 gives FTI-100; this is why
            // the query above orders by length first.
            return $"FTI-{nextNumber:D2}"; // Format as FTI-01, FTI-02, etc.
        }

        // Fetching a single FineTime entity with employee and department details
        public override async Task<FineTimeDto> GetAsync(int id)
        {
            var queryable = await _fineTimeRepository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            // Both joins are inner joins, so a fine whose employee or department id matches no row
            // is left out of the result.
            var fineTimeWithNavigationProperties = queryable
                .Where(finetime => finetime.Id == id)
                .Join(employeeQueryable, finetime => finetime.EmployeeId, employee => employee.Id, (finetime, employee) => new { finetime, employee })
                .Join(departmentQueryable, h => h.finetime.DepartmentId, department => department.Id, (h, department) => new
                {
                    finetime = h.finetime,
                    employeeName = h.employee.Name,
                    departmentName = department.Name
                });

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(fineTimeWithNavigationProperties);
            if (queryResult == null)
            {
                // This is also reached when the fine exists but one of its joins finds no match.
                throw new EntityNotFoundException(typeof(FineTime), id);
            }

            var fineTimeWithNavigationPropertiesDto = ObjectMapper.Map<FineTime, FineTimeDto>(queryResult.finetime);
            fineTimeWithNavigationPropertiesDto.EmployeeName = queryResult.employeeName;
            fineTimeWithNavigationPropertiesDto.DepartmentName = queryResult.departmentName;

            return fineTimeWithNavigationPropertiesDto;
        }

        // Fetching a paginated list of FineTime entities with employee and department details
        public override async Task<PagedResultDto<FineTimeDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await _fineTimeRepository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            var query = queryable
                .Join(employeeQueryable, finetime => finetime.EmployeeId, employee => employee.Id, (finetime, employee) => new { finetime, employee })
                .Join(departmentQueryable, h => h.finetime.DepartmentId, department => department.Id, (h, department) => new
                {
                    finetime = h.finetime,
                    employeeName = h.employee.Name,
                    departmentName = department.Name
                });

            // The sort string is applied by System.Linq.Dynamic.Core against the anonymous join
            // rows, so it must name a path on them; paging happens in the query, after sorting.
            var pagedQuery = query.OrderBy(NormalizeSorting(input.Sorting))
                              .Skip(input.SkipCount)
                              .Take(input.MaxResultCount);

            var queryResult = await AsyncExecuter.ToListAsync(pagedQuery);
            var fineTimeDtos = queryResult.Select(j =>
            {
                var dto = ObjectMapper.Map<FineTime, FineTimeDto>(j.finetime);
                dto.EmployeeName = j.employeeName;
                dto.DepartmentName = j.departmentName;
                return dto;
            }).ToList();

            // The total counts every fine in the table, without the joins, so rows dropped by the
            // joins are still counted here.
            var totalCount = await _fineTimeRepository.CountAsync();
            return new PagedResultDto<FineTimeDto>(totalCount, fineTimeDtos);
        }

        private static string NormalizeSorting(string sorting)
        {
            // A null or empty sort falls back to the Name property; any other value is prefixed as
            // given, so "Amount desc" becomes "fineTime.Amount desc".
            if (sorting.IsNullOrEmpty())
            {
                return $"fineTime.{nameof(FineTime.Name)}";
            }

            return $"fineTime.{sorting}";
        }

        /// <summary>
        /// Returns a preview only: nothing is reserved, and CreateAsync generates its own number
        /// when it saves, which may differ if another record was saved in between.
        /// </summary>
        [HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }
    }
}
