/*
 * Serves loan returns for employees: CRUD over LoanReturn records, read-only queries that work out
 * how much of each employee loan is still owed, and upkeep of the employee ledger. CreateAsync
 * gives each return an "LRI-" invoice number and posts a credit row to the ledger whose narration
 * ends with that number before the return is saved. DeleteAsync finds that ledger row again by the
 * same narration suffix, so the text built in AddLoanReturnLedgerEntryAsync and the filter in
 * DeleteAsync must stay in step. Updates and deletes remove the LoanReturnDetail rows of a return
 * explicitly before the base CRUD call runs.
 */
using System.Linq.Dynamic.Core;
using Volo.Abp.Application.Dtos;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using AT.HRMS.Loan.LoanInstallments;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanReturnDetails;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using System.Linq.Expressions;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Loan.LoanApplications;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using AT.HRMS.Employee.Ledger;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;
using Volo.Abp.ObjectMapping;

namespace AT.HRMS.Loan.LoanReturns
{
    public class LoanReturnAppService
        : CrudAppService<
            LoanReturn,
            LoanReturnDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateLoanReturnDto>,
        ILoanReturnService
    {
        /// <summary>
        /// Holds the same repository instance that the base class exposes as Repository, so both
        /// names reach the same LoanReturn data.
        /// </summary>
        private readonly ILoanReturnRepository _loanReturnRepository;
        private readonly ILoanReturnDetailRepository _loanReturnDetailRepository;
        private readonly AT.HRMS.Loan.LoanApplications.ILoanApplicationRepository _loanApplicationRepository;
        private readonly AT.HRMS.Loan.LoanInstallments.ILoanInstallmentRepository _loanInstallmentRepository;
        private readonly AT.HRMS.Employee.Employees.IEmployeeRepository _employeeRepository;
        private readonly AT.HRMS.Employee.Ledger.IEmployeeLedgerRepository _employeeLedgerRepository;

        /// <summary>
        /// Besides storing the injected repositories, sets the permission names that the base CRUD
        /// methods check on create, edit and delete.
        /// </summary>
        public LoanReturnAppService(
            ILoanReturnRepository repository
            , LoanApplications.ILoanApplicationRepository loanApplicationRepository
            , LoanInstallments.ILoanInstallmentRepository loanInstallmentRepository
            , IEmployeeRepository employeeRepository,
            LoanReturnDetails.ILoanReturnDetailRepository loanReturnDetailRepository
            , AT.HRMS.Employee.Ledger.IEmployeeLedgerRepository employeeLedgerRepository)
            : base(repository)
        {
            _loanReturnRepository = repository;
            _employeeRepository = employeeRepository;

            CreatePolicyName = "HRMS.LoanReturns.Create";
            UpdatePolicyName = "HRMS.LoanReturns.Edit";
            DeletePolicyName = "HRMS.LoanReturns.Delete";
            _loanApplicationRepository = loanApplicationRepository;
            _loanInstallmentRepository = loanInstallmentRepository;
            _loanReturnDetailRepository = loanReturnDetailRepository;
            _employeeLedgerRepository = employeeLedgerRepository;

        }


        /// <summary>
        /// Ordering by length first and then by text makes "LRI-100" rank above "LRI-99", which
        /// plain text ordering would get wrong. For example, if the top invoice is "LRI-09", it
        /// parses to 9 and "LRI-10" comes back. D2 pads only to two digits, so 1 becomes "LRI-01"
        /// and 123 stays "LRI-123". With no rows, or a number that won't parse once "LRI-" is
        /// stripped, numbering restarts at "LRI-01".
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // Get the max numeric value
            var lastInvoice = await (await Repository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNo.Length)
                .ThenByDescending(x => x.InvoiceNo)
                .FirstOrDefaultAsync();

            int newNumber = 1;
            if (lastInvoice != null)
            {
                var match = int.TryParse(lastInvoice.InvoiceNo?.Replace("LRI-", ""), out var num);
                if (match) newNumber = num + 1;
            }
            return $"LRI-{newNumber:D2}";
        }


        /// <summary>
        /// Only previews the number and reserves nothing. CreateAsync generates the number again,
        /// so if another return is saved in between, the saved invoice can differ from what this
        /// returned.
        /// </summary>
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

        /// <summary>
        /// Builds one row per installment across all of the employee's loans, ordered by date. An
        /// employee with no loan applications gets an empty list.
        /// </summary>
        public async Task<List<LoanInstallmentDto>> GetLoanInstallmentByEmployeeIdAsync(int employeeId)
        {
            var loanApplications = await (await _loanApplicationRepository.GetQueryableAsync())
                .Where(x => x.EmployeeId == employeeId)
                .ToListAsync();

            var loanAppIds = loanApplications.Select(x => x.Id).ToList();
            if (!loanAppIds.Any())
            {
                return new List<LoanInstallmentDto>();
            }

            var loanInstallments = await (await _loanInstallmentRepository.GetQueryableAsync())
                .Where(x => loanAppIds.Contains(x.LoanApplicationId))
                .ToListAsync();

            // Paid totals are summed per loan application, so every installment row of a loan
            // shows the same outstanding figure.
            var paidSumsByLoanAppId = loanInstallments
                .GroupBy(x => x.LoanApplicationId)
                .ToDictionary(g => g.Key, g => g.Sum(x => x.PaidInstallment));

            // Every row carries this total across all of the employee's loans, not the amount of
            // its own loan. For loans of 1000 and 500, each row shows 1500. If the 1000 loan has
            // installments paid 200 and 100, its rows show an outstanding amount of 700.
            var totalLoanAmountSum = loanApplications.Sum(x => x.LoanAmount);

            // This is an inner join, so a loan that has no installment rows doesn't appear in the
            // result. Each joined loan has at least one installment, so the TryGetValue fallback
            // of 0 isn't reached through this path.
            return loanInstallments
                .Join(
                    loanApplications,
                    inst => inst.LoanApplicationId,
                    app => app.Id,
                    (inst, app) => new LoanInstallmentDto
                    {
                        InvoiceNo = app.InvoiceNumber,
                        Amount = inst.Amount,
                        Date = inst.Date,
                        PaidInstallment = inst.PaidInstallment,
                        IsPaid = inst.IsPaid,
                        LoanApplicationId = app.Id,
                        TotalLoanAmount = totalLoanAmountSum,
                        OutstandingLoanAmount = app.LoanAmount -
                            (paidSumsByLoanAppId.TryGetValue(app.Id, out var paid) ? paid : 0)
                    })
                .OrderBy(x => x.Date)
                .ToList();
        }

        /// <summary>
        /// Unlike GetLoanInstallmentByEmployeeIdAsync, this returns one row per loan application,
        /// including loans with no installments. Those loans count as nothing paid and show the
        /// full LoanAmount as outstanding.
        /// </summary>
        public async Task<List<LoanReturnDetailDto>> GetLoanByEmployeeIdAsync(int employeeId)
        {
            // Get all loan applications for given employeeId
            var loanApplications = await (await _loanApplicationRepository.GetQueryableAsync())
                .Where(x => x.EmployeeId == employeeId)
                .ToListAsync();

            if (!loanApplications.Any())
            {
                return new List<LoanReturnDetailDto>();
            }

            // Get all related loan installments for loan applications
            var loanApplicationIds = loanApplications.Select(x => x.Id).ToList();
            var loanInstallments = await (await _loanInstallmentRepository.GetQueryableAsync())
                .Where(x => loanApplicationIds.Contains(x.LoanApplicationId))
                .ToListAsync();

            // For each loan application, calculate outstanding amount and return object
            return loanApplications.Select(app =>
            {
                // For example, a loan of 1200 with paid installments of 300 and 300 gives an
                // outstanding amount of 600.
                var paidSum = loanInstallments
                    .Where(i => i.LoanApplicationId == app.Id)
                    .Sum(i => i.PaidInstallment);

                var outstanding = app.LoanAmount - paidSum;

                return new LoanReturnDetailDto
                {
                    LoanApplicationId = app.Id,
                    InvoiceNo = app.InvoiceNumber,
                    InstallmentAmount = app.InstallmentAmount,
                    NumberOfInstallments = app.NumberOfInstallments,
                    LoanPurpose = app.LoanPurpose,
                    TotalLoanAmount = app.LoanAmount,
                    OutstandingAmount = outstanding,
                    ReturnAmount = 0, // default, caller can update as needed
                };
            }).ToList();
        }


        /// <summary>
        /// Left-joins employees so that a loan return whose employee is missing still appears, with
        /// a null EmployeeName. Paging and sorting run in the database through a dynamic LINQ sort
        /// string.
        /// </summary>
        public override async Task<PagedResultDto<LoanReturnDto>> GetListAsync(
        PagedAndSortedResultRequestDto input)
        {
            var employees = await _employeeRepository.GetQueryableAsync();

            var query = from loan in await Repository.GetQueryableAsync()
                        join employee in employees
                        on loan.EmployeeId equals employee.Id into employeeGroup
                        from employee in employeeGroup.DefaultIfEmpty()
                        select new
                        {
                            // The projection wraps the entity in a member named "loan", which is
                            // why NormalizeSorting prefixes sort fields with "loan.".
                            loan,
                            employeeName = employee.Name,
                        };

            var data = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            var loanReturns = await AsyncExecuter.ToListAsync(data);
            var loanReturnDtos = loanReturns.Select(i =>
            {
                var dto = ObjectMapper.Map<LoanReturn, LoanReturnDto>(i.loan);
                dto.EmployeeName = i.employeeName;
                return dto;
            }).ToList();

            // Counts every loan return. The query applies no filter, so this matches the number of
            // rows that can be paged through.
            var totalCount = await Repository.CountAsync();
            return new PagedResultDto<LoanReturnDto>(totalCount, loanReturnDtos);
        }
        /// <summary>
        /// Turns a client sort such as "ReturnDate desc" into "loan.ReturnDate desc". A null or
        /// empty sort falls back to ordering by Id.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "loan.Id";
            }
            return $"loan.{sorting}";
        }

        /// <summary>
        /// The invoice number must be set before the ledger entry is written, because the ledger
        /// narration embeds it.
        /// </summary>
        public override async Task<LoanReturnDto> CreateAsync(CreateUpdateLoanReturnDto input)
        {
            // Map input to entity (Master)
            var loanReturnMaster = ObjectMapper.Map<CreateUpdateLoanReturnDto, LoanReturn>(input);

            // Generate invoice number
            loanReturnMaster.InvoiceNo = await GenerateUniqueInvoiceNumberAsync();

            // The ledger row is saved on its own with autoSave, before the loan return itself is
            // inserted.
            await AddLoanReturnLedgerEntryAsync(loanReturnMaster);

            // Save this master (its details mapped with it) so the generated number is kept
            await CheckCreatePolicyAsync();
            // autoSave writes the row straight away, so the return's generated Id is filled in
            // before it is mapped to the result.
            await Repository.InsertAsync(loanReturnMaster, autoSave: true);
            return ObjectMapper.Map<LoanReturn, LoanReturnDto>(loanReturnMaster);
        }

        /// <summary>
        /// Returns are posted as credits that lower the employee's running balance. A null return,
        /// or one with a total of zero or less, writes no entry.
        /// </summary>
        private async Task AddLoanReturnLedgerEntryAsync(LoanReturn loanReturn)
        {
            if (loanReturn == null || loanReturn.TotalReturnAmount <= 0)
                return;

            // For example, with earlier debits of 5000 and credits of 1000, the balance is 4000. A
            // return of 1500 then gives a stored Balance of 2500.
            var balance = await CalculateEmployeeLedgerBalanceAsync(loanReturn.EmployeeId);

            var ledgerEntry = new EmployeeLedger()
            {
                EmployeeId = loanReturn.EmployeeId,
                TransactionType = "Loan Return",
                Narration = "Loan Return: Loan Amount Returned Against Invoice: " + loanReturn.InvoiceNo,
                TransactionDate = loanReturn.ReturnDate,
                Debit = 0,
                Credit = loanReturn.TotalReturnAmount,
                Balance = balance - loanReturn.TotalReturnAmount
            };

            await _employeeLedgerRepository.InsertAsync(ledgerEntry, autoSave: true);
        }
        /// <summary>
        /// Loads all of the employee's ledger rows into memory and computes debits minus credits.
        /// An employee with no rows has a balance of 0.
        /// </summary>
        private async Task<decimal> CalculateEmployeeLedgerBalanceAsync(int employeeId)
        {
            // Retrieve all ledger entries for the employee (debit & credit)
            var ledgerEntries = await (await _employeeLedgerRepository.GetQueryableAsync())
                .Where(x => x.EmployeeId == employeeId)
                .ToListAsync();

            var totalDebit = ledgerEntries.Sum(x => x.Debit);
            var totalCredit = ledgerEntries.Sum(x => x.Credit);

            return totalDebit - totalCredit;
        }



        /// <summary>
        /// Throws EntityNotFoundException when the id doesn't exist. Otherwise it fills
        /// LoanReturnDetail with the stored detail rows, enriched with data from their loan
        /// applications.
        /// </summary>
        public override async Task<LoanReturnDto> GetAsync(int id)
        {
            var loanReturnMaster = await _loanReturnRepository.FirstOrDefaultAsync(loan => loan.Id == id);

            if (loanReturnMaster == null)
                throw new EntityNotFoundException(typeof(LoanReturnDto), id);

            var loanReturnDto = ObjectMapper.Map<LoanReturn, LoanReturnDto>(loanReturnMaster);

            // Load LoanReturnDetail for this LoanReturnId
            var detailEntities = await (await _loanReturnDetailRepository.GetQueryableAsync())
                .Where(d => d.LoanReturnId == id)
                .ToListAsync();

            // Collect all loanApplicationIds for that detail
            var loanApplicationIds = detailEntities.Select(d => d.LoanApplicationId).Distinct().ToList();

            // Fetch all relevant LoanApplications for invoice info
            var loanApplications = await (await _loanApplicationRepository.GetQueryableAsync())
                .Where(app => loanApplicationIds.Contains(app.Id))
                .ToListAsync();

            // Fill the DTO's LoanReturnDetail list
            loanReturnDto.LoanReturnDetail = detailEntities.Select(detail =>
            {
                // When the loan application can't be found, the text fields fall back to empty and
                // the amounts to 0. OutstandingAmount and ReturnAmount always come from the stored
                // detail, not from a fresh calculation.
                var loanApp = loanApplications.FirstOrDefault(app => app.Id == detail.LoanApplicationId);
                return new LoanReturnDetailDto
                {
                    Id = detail.Id,
                    LoanReturnId = detail.LoanReturnId,
                    LoanApplicationId = detail.LoanApplicationId,
                    InvoiceNo = loanApp?.InvoiceNumber ?? string.Empty,
                    LoanPurpose = loanApp?.LoanPurpose ?? string.Empty,
                    NumberOfInstallments = loanApp?.NumberOfInstallments ?? 0,
                    TotalLoanAmount = loanApp?.LoanAmount ?? 0,
                    OutstandingAmount = detail.OutstandingAmount,
                    InstallmentAmount = loanApp?.InstallmentAmount ?? 0,
                    ReturnAmount = detail.ReturnAmount,
                };
            }).ToList();

            return loanReturnDto;
        }

        /// <summary>
        /// All existing detail rows of this return are deleted one at a time before the base update
        /// maps the input onto the master. Neither step changes the ledger row written on create.
        /// </summary>
        public override async Task<LoanReturnDto> UpdateAsync(int id, CreateUpdateLoanReturnDto input)
        {
            // Delete existing child items
            // Get all existing detail items for this master
            var detailsQueryable = await _loanReturnDetailRepository.GetQueryableAsync();
            var detailsList = detailsQueryable.Where(ld => ld.LoanReturnId == id).ToList();


            // Delete each child explicitly
            foreach (var detail in detailsList)
            {
                await _loanReturnDetailRepository.DeleteAsync(detail.Id);
            }

            // Call base UpdateAsync
            return await base.UpdateAsync(id, input);
        }

        /// <summary>
        /// Removes the ledger entry first, then the detail rows, then the master.
        /// Repository.GetAsync throws if the id doesn't exist, so nothing is deleted for an unknown
        /// id.
        /// </summary>
        public override async Task DeleteAsync(int id)
        {
            var loanReturnMaster = await Repository.GetAsync(id);

            var ledgerQueryable = await _employeeLedgerRepository.GetQueryableAsync();
            // Matches on employee, transaction type and the narration suffix that
            // AddLoanReturnLedgerEntryAsync writes. Any other ledger row for this employee whose
            // narration ends with the same invoice text would match as well.
            var ledgerList = await ledgerQueryable
                .Where(x => x.EmployeeId == loanReturnMaster.EmployeeId &&
                            x.TransactionType == "Loan Return" &&
                            x.Narration.EndsWith("Against Invoice: " + loanReturnMaster.InvoiceNo))
                .ToListAsync();

            foreach (var ledgerEntry in ledgerList)
            {
                await _employeeLedgerRepository.DeleteAsync(ledgerEntry);
            }

            var detailsQueryable = await _loanReturnDetailRepository.GetQueryableAsync();
            var detailsList = await detailsQueryable.Where(x => x.LoanReturnId == loanReturnMaster.Id).ToListAsync();

            foreach (var detail in detailsList)
            {
                await _loanReturnDetailRepository.DeleteAsync(detail);
            }

            // Call the main delete method to remove the master
            await base.DeleteAsync(id);
        }


    }
}
