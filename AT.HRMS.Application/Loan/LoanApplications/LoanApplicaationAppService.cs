/*
 * Handles loan applications as CRUD endpoints and adds bookkeeping around the standard create,
 * read, update and delete paths. Creating a loan does three things after assigning the next
 * sequential LAI- invoice number and saving the loan. It writes a disbursement debit to the
 * employee's ledger, and when a repayment start date and a positive installment count are set, it
 * adds one unpaid monthly installment per period. Reads add joined employee names to the mapped
 * DTOs: guarantor names for a single loan, and the borrower name for paged lists sorted through a
 * checked dynamic sort string. Deleting a loan first removes the ledger rows whose narration
 * carries its invoice number, so that link depends on the narration format written at creation.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanGuarantors;
using AT.HRMS.Loan.LoanInstallments;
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

namespace AT.HRMS.Loan.LoanApplications
{
    /// <summary>
    /// Every caller needs this policy. The constructor sets stricter policies that the base class
    /// checks for create, edit and delete.
    /// </summary>
    [Authorize("HRMS.LoanApplications")]
    public class LoanApplicaationAppService :
        CrudAppService<
            LoanApplication,
            LoanApplicationDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateLoanApplicationDto>,
        ILoanApplicationService
    {

        readonly IEmployeeRepository _employeeRepository;
        /// <summary>
        /// This is the same repository instance the base class holds as Repository, kept here with
        /// its loan-specific type for GetLastLoanByEmployeeAsync.
        /// </summary>
        readonly ILoanApplicationRepository _loanApplicationRepository;

        readonly ILoanGuarantorRepository _loanGuarantorRepository;
        readonly ILoanInstallmentRepository _loanInstallmentRepository;
        readonly IEmployeeLedgerRepository _employeeLedgerRepository;
        

        public LoanApplicaationAppService(ILoanApplicationRepository loanApplicationRepository, IEmployeeRepository employeeRepository, ILoanGuarantorRepository loanGuarantorRepository, ILoanInstallmentRepository loanInstallmentRepository, IEmployeeLedgerRepository employeeLedgerRepository)
            : base(loanApplicationRepository)
        {
            _employeeRepository = employeeRepository;
            _loanApplicationRepository = loanApplicationRepository;
            _loanGuarantorRepository = loanGuarantorRepository;
            _loanInstallmentRepository = loanInstallmentRepository;

            _employeeLedgerRepository = employeeLedgerRepository;
            CreatePolicyName = "HRMS.LoanApplications.Create";
            UpdatePolicyName = "HRMS.LoanApplications.Edit";
            DeletePolicyName = "HRMS.LoanApplications.Delete";
        }
        /// <summary>
        /// The order matters. The invoice number must exist before the ledger narration is built,
        /// and the insert is saved at once so the loan's generated Id is set before the installment
        /// rows reference it.
        /// </summary>
        public override async Task<LoanApplicationDto> CreateAsync(CreateUpdateLoanApplicationDto input)
        {
            var loanApplication = ObjectMapper.Map<CreateUpdateLoanApplicationDto, LoanApplication>(input);
            loanApplication.InvoiceNumber = await GenerateUniqueInvoiceNumberAsync();
            await Repository.InsertAsync(loanApplication, autoSave: true);
            await AddLoanDisbursementLedgerEntryAsync(loanApplication);

            // Without a start date, or with a count of zero or less, no schedule is created, but
            // the loan is still saved and the ledger still debited.
            if (loanApplication.RepaymentStartDate.HasValue && loanApplication.NumberOfInstallments > 0)
            {
                var installments = new List<LoanInstallment>();

                var baseDate = loanApplication.RepaymentStartDate.Value;

                // Each installment gets the same InstallmentAmount, and dates step by calendar
                // month. AddMonths clamps to month end, so a start of 31 January with three
                // installments gives 31 January, the last day of February and 31 March.
                for (int i = 0; i < loanApplication.NumberOfInstallments; i++)
                {
                    installments.Add(new LoanInstallment
                    {
                        LoanApplicationId = loanApplication.Id,
                        Amount = loanApplication.InstallmentAmount,
                        IsPaid = false,
                        Date = baseDate.AddMonths(i),
                        TenantId = loanApplication.TenantId
                    });
                }

                await _loanInstallmentRepository.InsertManyAsync(installments, autoSave: true);
            }

            return ObjectMapper.Map<LoanApplication, LoanApplicationDto>(loanApplication);
        }

        private async Task AddLoanDisbursementLedgerEntryAsync(LoanApplication loanApplication)
        {
            // Zero or negative amounts write no ledger row.
            if (loanApplication == null ||  loanApplication.LoanAmount <= 0)
            {
                return;
            }

            // The balance is read before the new row is inserted, so it covers earlier rows only.
            // For example, prior debits of 5000 and credits of 2000 give 3000, so a 1000 loan is
            // posted as debit 1000 with balance 4000.
            var currentBalance = await CalculateEmployeeLedgerBalanceAsync(loanApplication.EmployeeId);
            // DeleteAsync finds this row again by its transaction type and the narration's invoice
            // suffix, so both strings must keep this exact form. Without a disbursement date, the
            // row is dated with the server's local current time.
            var ledgerEntry = new EmployeeLedger
            {
                EmployeeId = loanApplication.EmployeeId,
                TransactionType = "Loan disbursed",
                Narration = $"Loan disbursed: {loanApplication.LoanPurpose} (Invoice: {loanApplication.InvoiceNumber})",
                TransactionDate = loanApplication.DisbursementDate ?? DateTime.Now,
                Debit = loanApplication.LoanAmount,
                Credit = 0,
                Balance = currentBalance + loanApplication.LoanAmount,
                TenantId = loanApplication.TenantId
            };

            await _employeeLedgerRepository.InsertAsync(ledgerEntry, autoSave: true);
        }

        /// <summary>
        /// Loads all of the employee's ledger rows and sums them in memory. Debits raise the result
        /// and credits lower it, and an employee with no rows yields 0.
        /// </summary>
        private async Task<decimal> CalculateEmployeeLedgerBalanceAsync(int employeeId)
        {
            var entries = await (await _employeeLedgerRepository.GetQueryableAsync())
                .Where(x => x.EmployeeId == employeeId)
                .ToListAsync();
            return entries.Sum(x => x.Debit) - entries.Sum(x => x.Credit);
        }

        /// <summary>
        /// Finds the highest existing number by ordering on length first and then on text, so
        /// LAI-100 ranks above LAI-99 even though it sorts lower as plain text.
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            var lastInvoice = await (await Repository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNumber.Length)
                .ThenByDescending(x => x.InvoiceNumber)
                .FirstOrDefaultAsync();

            int nextNumber = 1;

            if (lastInvoice != null)
            {
                // Strips the prefix and parses the rest. An empty table, a null invoice number or
                // a non-numeric suffix all leave the next number at 1.
                if (int.TryParse(lastInvoice.InvoiceNumber?.Replace("LAI-", ""), out var num))
                {
                    nextNumber = num + 1;
                }
            }

            // D2 pads to at least two digits. For example, a last invoice of LAI-09 parses to 9
            // and yields LAI-10, an empty table yields LAI-01, and numbers above 99 simply grow
            // longer.
            return $"LAI-{nextNumber:D2}";
        }



        /// <summary>
        /// Only the loan row changes here. The installments and ledger entry written at creation
        /// are not regenerated, even when the amount or installment fields change.
        /// </summary>
        public override async Task<LoanApplicationDto> UpdateAsync(int id, CreateUpdateLoanApplicationDto input)
        {
            // Retrieve the existing entity from the database
            var existingLoanApplication = await Repository.GetAsync(id);

            // Retain the existing InvoiceNumber
            var existingInvoiceNumber = existingLoanApplication.InvoiceNumber;

            // Map the DTO to the existing entity
            ObjectMapper.Map(input, existingLoanApplication);

            // Restore the InvoiceNumber
            existingLoanApplication.InvoiceNumber = existingInvoiceNumber;

            // Save the updated entity
            await Repository.UpdateAsync(existingLoanApplication, autoSave: true);

            // Map the updated entity to the DTO and return it
            return ObjectMapper.Map<LoanApplication, LoanApplicationDto>(existingLoanApplication);
        }

        /// <summary>
        /// Repository.GetAsync throws when the id does not exist, so no null result reaches the
        /// mapping.
        /// </summary>
        public override async Task<LoanApplicationDto> GetAsync(int id)
        {
            var loanApplication = await Repository.GetAsync(id);
            var result = ObjectMapper.Map<LoanApplication, LoanApplicationDto>(loanApplication);

            // Fetch related guarantor employee names
            var guarantors = await _loanGuarantorRepository.GetQueryableAsync();
            var employees = await _employeeRepository.GetQueryableAsync();
            // This is an inner join, so a guarantor whose employee row is missing is left out of
            // the list instead of being returned without a name.
            var guarantorQuery = from g in guarantors
                                 join e in employees on g.GuarantorEmployeeId equals e.Id
                                 where g.LoanApplicationId == id
                                 select new { g, GuarantorEmployeeName = e.Name };
            var guarantorDetails = await AsyncExecuter.ToListAsync(guarantorQuery);

            // Assign the guarantor details to the result
            result.LoanGuarantorDtos = guarantorDetails
                .Select(x =>
                {
                    var guarantorDto = ObjectMapper.Map<LoanGuarantor, LoanGuarantorDto>(x.g);
                    guarantorDto.GuarantorEmployeeName = x.GuarantorEmployeeName;
                    return guarantorDto;
                })
                .ToList();

            return result;
        }

        public override async Task<PagedResultDto<LoanApplicationDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var query = await Repository.GetQueryableAsync();
            var employeeQuery = await _employeeRepository.GetQueryableAsync();


            var guarantorQuery = await _loanGuarantorRepository.GetQueryableAsync();
            // The left join keeps loans whose employee is missing and gives them a null
            // EmployeeName. The anonymous member names loanApplication and employeeName are what
            // the dynamic sort strings refer to.
            var joinedQuery = from loanApplication in query
                              join employee in employeeQuery on loanApplication.EmployeeId equals employee.Id into empGroup
                              from employee in empGroup.DefaultIfEmpty() // Perform left join

                              select new { loanApplication, employeeName = employee != null ? employee.Name : null };

            // The count runs before paging, so the total covers all loans and not just the current
            // page.
            var totalCount = await AsyncExecuter.CountAsync(joinedQuery);

            // Apply sorting
            var sorting = NormalizeSorting(input.Sorting);
            joinedQuery = joinedQuery.OrderBy(sorting);

            // Paging applies after sorting. For example, SkipCount 20 with MaxResultCount 10
            // returns the third page of ten.
            var pagedQuery = joinedQuery.Skip(input.SkipCount).Take(input.MaxResultCount);
            var pagedResults = await AsyncExecuter.ToListAsync(pagedQuery);

            // Map the results to LoanApplicationDto
            var items = pagedResults.Select(x =>
            {
                var dto = ObjectMapper.Map<LoanApplication, LoanApplicationDto>(x.loanApplication);
                dto.EmployeeName = x.employeeName; // Assign the employee name
                return dto;
            }).ToList();

            return new PagedResultDto<LoanApplicationDto>(
                totalCount,
                items
            );
        }


        /// <summary>
        /// Returns the employee's most recent loan by creation time, or null when the employee has
        /// none.
        /// </summary>
        public async Task<LoanApplicationDto> GetLastLoanByEmployeeAsync(int employeeId)
        {
            var query = await _loanApplicationRepository.GetQueryableAsync();
            var lastLoan = await query.Where(x => x.EmployeeId == employeeId).OrderByDescending(x => x.CreationTime).FirstOrDefaultAsync();

            if (lastLoan == null)
            {
                return null;
            }


            return ObjectMapper.Map<LoanApplication, LoanApplicationDto>(lastLoan);
        }
        /// <summary>
        /// Turns the client's sort text into a dynamic LINQ expression over the joined projection.
        /// Blank input sorts newest first, and EmployeeName and Amount are exact, case-sensitive
        /// aliases with no direction.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (string.IsNullOrWhiteSpace(sorting))
            {
                return "loanApplication.CreationTime descending";
            }

            return sorting switch
            {
                "EmployeeName" => "employeeName", // Sort by employee name if needed
                "Amount" => "loanApplication.LoanAmount",
                _ => BuildLoanApplicationSorting(sorting)
            };
        }

        /// <summary>
        /// Accepts only "Property" or "Property direction". The property is matched
        /// case-insensitively against LoanApplication's properties, and the direction must be asc,
        /// desc, ascending or descending. Anything else falls back to newest first, so only known
        /// names and keywords reach the dynamic OrderBy. The caller has already rejected blank
        /// input, so the first part always exists.
        /// </summary>
        private static string BuildLoanApplicationSorting(string sorting)
        {
            var parts = sorting.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var property = typeof(LoanApplication).GetProperties()
                .FirstOrDefault(p => string.Equals(p.Name, parts[0], StringComparison.OrdinalIgnoreCase));
            var directions = new[] { "asc", "desc", "ascending", "descending" };

            if (property == null || parts.Length > 2 ||
                (parts.Length == 2 && !directions.Contains(parts[1], StringComparer.OrdinalIgnoreCase)))
            {
                return "loanApplication.CreationTime descending";
            }

            // Uses the property's declared name, so "loanamount DESC" becomes
            // "loanApplication.LoanAmount DESC".
            return parts.Length == 2
                ? $"loanApplication.{property.Name} {parts[1]}"
                : $"loanApplication.{property.Name}";
        }

        /// <summary>
        /// Returns the number CreateAsync would assign right now without storing or reserving it,
        /// so a later create can still receive a different number.
        /// </summary>
        [HttpGet]
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

        public override async Task DeleteAsync(int id)
        {
            var loanApplication = await Repository.GetAsync(id);

            var ledgerQuery = await _employeeLedgerRepository.GetQueryableAsync();

            // Ledger rows are matched by employee, transaction type and a narration ending with the
            // invoice number; there is no stored link to the loan. For example, "(Invoice: LAI-1)"
            // does not end a narration of "LAI-10".
            var ledgerEntries = await ledgerQuery
                .Where(x => x.EmployeeId == loanApplication.EmployeeId
                           && x.TransactionType == "Loan disbursed"
                           && x.Narration.EndsWith($"(Invoice: {loanApplication.InvoiceNumber})"))
                .ToListAsync();


            // Every matching row is deleted, which can be more than one. If none match, the loan
            // is still deleted.
            foreach (var ledger in ledgerEntries)
            {
                await _employeeLedgerRepository.DeleteAsync(ledger);
            }

            // The loan itself is removed only after its ledger rows, through the base class's
            // delete path.
            await base.DeleteAsync(id);
        }
    }
}
