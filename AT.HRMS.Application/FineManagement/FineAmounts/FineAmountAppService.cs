/*
 * Manages fine amount records through the framework's create, read, update, delete and list
 * operations, adding server-generated invoice numbers and employee and department names. Create
 * assigns the next "FAI-" number from the highest stored one, and update puts the stored invoice
 * number back after mapping the input. The single-record and list reads inner-join the employee
 * and department tables so each DTO carries both names. Sorting strings for the list are prefixed,
 * then checked property by property through reflection before Dynamic LINQ applies them.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Threading.Tasks;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.FineManagement.FineAmounts
    {
        [Authorize("HRMS.FineAmounts")]
    public class FineAmountAppService :
        CrudAppService<
            FineAmount,
            Fine_Management.FineAmounts.FineAmountDto,
            int,
            PagedAndSortedResultRequestDto,
            Fine_Management.FineAmounts.CreateUpdateFineAmountDto>,
        Fine_Management.FineAmounts.IFineAmountService
    {

        /// <summary>
        /// Used only in the single-record and list reads, as join sources that supply the employee
        /// and department names.
        /// </summary>
        private readonly IFineAmountRepository _fineAmountRepository;
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDepartmentRepository _departmentRepository;

        public FineAmountAppService(
            IFineAmountRepository fineAmountRepository,
            IEmployeeRepository employeeRepository,
            IDepartmentRepository departmentRepository) : base(fineAmountRepository)
        {
            _fineAmountRepository = fineAmountRepository;
            _employeeRepository = employeeRepository;
            _departmentRepository = departmentRepository;

            // The base class checks these permissions per operation, on top of the class-wide
            // policy above.
            CreatePolicyName = "HRMS.FineAmounts.Create";
            UpdatePolicyName = "HRMS.FineAmounts.Edit";
            DeletePolicyName = "HRMS.FineAmounts.Delete";

 
        }

        public override async Task<Fine_Management.FineAmounts.FineAmountDto> CreateAsync(Fine_Management.FineAmounts.CreateUpdateFineAmountDto input)
        {
            var fineAmount = ObjectMapper.Map<Fine_Management.FineAmounts.CreateUpdateFineAmountDto, FineAmount>(input);
            // The generated number replaces whatever value the mapping left, so a client cannot
            // choose it; autoSave writes the row at once so its generated Id is in the returned
            // DTO.
            fineAmount.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();
            await Repository.InsertAsync(fineAmount, autoSave: true);
            return ObjectMapper.Map<FineAmount, Fine_Management.FineAmounts.FineAmountDto>(fineAmount);
        }

        public override async Task<Fine_Management.FineAmounts.FineAmountDto> UpdateAsync(int id, Fine_Management.FineAmounts.CreateUpdateFineAmountDto input)
        {
            var existingFineAmount = await Repository.GetAsync(id);
            // Saved before mapping and restored afterwards, so an update never changes the invoice
            // number, whatever the input holds.
            var originalInvoiceNo = existingFineAmount.InvoiceNumber;
            ObjectMapper.Map(input,existingFineAmount);
            existingFineAmount.InvoiceNumber = originalInvoiceNo;
            await Repository.UpdateAsync(existingFineAmount);
            return ObjectMapper.Map<FineAmount,Fine_Management.FineAmounts.FineAmountDto>(existingFineAmount);
        }



        /// <summary>
        /// Finds the highest stored number by sorting on length first and then on text, because
        /// text order alone ranks "FAI-99" above "FAI-100". It strips the prefix, parses the rest
        /// and adds one.
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            var lastEntry = await (await Repository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNumber.Length)
                .ThenByDescending(x => x.InvoiceNumber)
                .FirstOrDefaultAsync();

            // Used when the table is empty, or when the top entry is null or not numeric after
            // stripping, so such data restarts the count at 1.
            int nextNumber = 1;

            if (lastEntry != null)
            {
                int lastNumber;
                if (int.TryParse(lastEntry.InvoiceNumber?.Replace("FAI-", ""), out lastNumber))
                {
                    nextNumber = lastNumber + 1;
                }

            }

            // D2 pads to at least two digits: 1 gives "FAI-01", 9 gives "FAI-10" and 100 gives
            // "FAI-100", which keeps numbers below 100 at equal length.
            return $"FAI-{nextNumber:D2}";
        }

        public override async Task<Fine_Management.FineAmounts.FineAmountDto> GetAsync(int id)
        {
            // Get the main fine amount entity
            var queryable = await Repository.GetQueryableAsync();
            var fineAmount = queryable.Where(x => x.Id == id).FirstOrDefault();

            // The first lookup separates a missing fine amount from one that the joins below drop.
            if (fineAmount == null)
                throw new EntityNotFoundException(typeof(FineAmount), id);

            // Get related entities
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            // Perform manual joins
            var query =
                from fineAmountRecord in queryable
                join employee in employeeQueryable on fineAmountRecord.EmployeeId equals employee.Id
                join department in departmentQueryable on fineAmountRecord.DepartmentId equals department.Id
                select new
                {
                    fineAmount = fineAmountRecord,
                    employeeName = employee.Name,
                    departmentName = department.Name
                };

            var record = await AsyncExecuter.FirstOrDefaultAsync(query
                .Where(x => x.fineAmount.Id == id));

            if (record == null)
                throw new EntityNotFoundException(typeof(FineAmount), id);

            var result = ObjectMapper.Map<FineAmount, Fine_Management.FineAmounts.FineAmountDto>(record.fineAmount);
            result.EmployeeName = record.employeeName;
            result.DepartmentName = record.departmentName;

            return result;
        }


        public override async Task<PagedResultDto<Fine_Management.FineAmounts.FineAmountDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var queryable = await Repository.GetQueryableAsync();

            // Get all required entities
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentQueryable = await _departmentRepository.GetQueryableAsync();

            // Perform manual joins
            var query =
                from fineAmount in queryable
                join employee in employeeQueryable on fineAmount.EmployeeId equals employee.Id
                join department in departmentQueryable on fineAmount.DepartmentId equals department.Id
                select new
                {
                    fineAmount,
                    employeeName = employee.Name,
                    departmentName = department.Name
                };

            // The sort is applied to the joined anonymous type, so paths start with "fineAmount."
            // or name employeeName or departmentName.
            var innerQuery = query
                .OrderBy(ValidateSorting(NormalizeSorting(input.Sorting), query.ElementType)) // Handle the sorting
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);


            // When the query is ready, you can use the AsyncExecuter to run it as an async query
            var result = await AsyncExecuter.ToListAsync(innerQuery);

            var dtos = result
               .Select(x =>
               {
                   var dto = ObjectMapper.Map<FineAmount, Fine_Management.FineAmounts.FineAmountDto>(x.fineAmount);
                   dto.EmployeeName = x.employeeName;
                   dto.DepartmentName = x.departmentName;
                   return dto;
               })
               .ToList();

            // Get the total count with another query
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<Fine_Management.FineAmounts.FineAmountDto>
            (
                totalCount,
                dtos
            );
        }



        /// <summary>
        /// Only the start of the string gets the prefix. "Amount desc" becomes "fineAmount.Amount
        /// desc", and "Name, employeeName desc" becomes "fineAmount.Name, employeeName desc", so
        /// later clauses must name joined properties directly.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"fineAmount.{nameof(FineAmount.Name)}";
            }
            return $"fineAmount.{sorting}";
        }

        /// <summary>
        /// Matched case-insensitively against the optional second word of each clause.
        /// </summary>
        private static readonly string[] SortDirections = { "asc", "desc", "ascending", "descending" };

        /// <summary>
        /// Returns the string unchanged if every comma-separated clause is a property path with at
        /// most one direction word. Otherwise it throws ArgumentException before Dynamic LINQ
        /// parses the text.
        /// </summary>
        private static string ValidateSorting(string ordering, Type elementType)
        {
            foreach (var clause in ordering.Split(','))
            {
                // A null separator splits on whitespace, and empty entries are dropped. A clause
                // left empty by a trailing comma has zero parts and is rejected.
                var parts = clause.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts.Length > 2 ||
                    (parts.Length == 2 && !SortDirections.Contains(parts[1], StringComparer.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException("Invalid sorting expression.", nameof(ordering));
                }

                var type = elementType;
                // For "fineAmount.Name", the segment "fineAmount" resolves on the anonymous type
                // to FineAmount, then "Name" resolves on FineAmount.
                foreach (var segment in parts[0].Split('.'))
                {
                    var property = type.GetProperty(segment, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property == null)
                    {
                        throw new ArgumentException("Invalid sorting expression.", nameof(ordering));
                    }
                    // Moves to the property's type so the next segment is looked up on it.
                    type = property.PropertyType;
                }
            }

            return ordering;
        }

        [System.Web.Mvc.HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }


    }
}
