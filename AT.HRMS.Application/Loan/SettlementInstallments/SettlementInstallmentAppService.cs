/*
 * Manages settlement installment records on top of the framework's CRUD service, with invoice
 * numbering and loan details added. On create, the record gets the next "ISI-" invoice number,
 * worked out from the stored rows. The list read joins each record to its employee to fill in the
 * name, then pages the rows. The single read builds the master DTO, then adds one detail row per
 * stored detail, filling in the loan fields from the linked loan application. On update, the
 * record's stored details are deleted before the base update runs, and a helper turns an
 * employee's loan applications into detail rows whose settlement amount is zero.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.SettlementInstallmentDetails;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.SettlementInstallments
{
    /// <summary>
    /// Every action needs this base policy; create, edit and delete each also need their own
    /// policy, set in the constructor.
    /// </summary>
    [Authorize("HRMS.SettlementInstallments")]
    public class SettlementInstallmentAppService
        : CrudAppService<
            SettlementInstallment,
            SettlementInstallmentDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateSettlementInstallmentDto>,
          ISettlementInstallmentService
    {
        /// <summary>
        /// The same repository is handed to the base class, so Repository and this field reach the
        /// same data.
        /// </summary>
        private readonly ISettlementInstallmentRepository _settlementInstallmentRepository;
        private readonly ILoanApplicationRepository _loanApplicationRepository;
        private readonly IEmployeeRepository _employeeRepository;
        /// <summary>
        /// Holds the detail rows that link a settlement to loan applications; GetAsync reads them
        /// and UpdateAsync deletes them.
        /// </summary>
        private readonly ISettlementInstallmentDetailsRepository _settlementInstallmentDetailsRepository;


        public SettlementInstallmentAppService(ISettlementInstallmentRepository settlementInstallmentRepository, ILoanApplicationRepository loanApplicationRepository, IEmployeeRepository employeeRepository, ISettlementInstallmentDetailsRepository settlementInstallmentDetailsRepository)
            : base(settlementInstallmentRepository)
        {
            _settlementInstallmentRepository = settlementInstallmentRepository; // Store the repository
            _loanApplicationRepository = loanApplicationRepository; // Store the loanapplication
            _employeeRepository = employeeRepository; // Store the employeeapplication
            _settlementInstallmentDetailsRepository = settlementInstallmentDetailsRepository;


            // Base CRUD methods check these policies. The overrides below go through the base only
            // on update; the create override checks its policy itself.
            CreatePolicyName = "HRMS.SettlementInstallments.Create";
            UpdatePolicyName = "HRMS.SettlementInstallments.Edit";
            DeletePolicyName = "HRMS.SettlementInstallments.Delete";
        }
        /// <summary>
        /// The invoice number is set after mapping, so any InvoiceNo in the input is replaced. The
        /// insert uses autoSave, so the row is written before it is mapped back to the DTO.
        /// </summary>
        public override async Task<SettlementInstallmentDto> CreateAsync(CreateUpdateSettlementInstallmentDto input)
        {
            await CheckCreatePolicyAsync();
            // Map DTO to Entity
            var entity = ObjectMapper.Map<CreateUpdateSettlementInstallmentDto, SettlementInstallment>(input);
            entity.InvoiceNo = await GenerateUniqueInvoiceNumberAsync();

            // Insert into DB
            await _settlementInstallmentRepository.InsertAsync(entity, autoSave: true);

            // Map back to DTO and return
            return ObjectMapper.Map<SettlementInstallment, SettlementInstallmentDto>(entity);
        }
        /// <summary>
        /// An inner join drops any settlement whose EmployeeId matches no employee. For example,
        /// SkipCount 20 with MaxResultCount 10 returns sorted rows 21 to 30.
        /// </summary>
        public override async Task<PagedResultDto<SettlementInstallmentDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            // Get raw queryables
            var settlementQueryable = await Repository.GetQueryableAsync();
            var employeeQueryable = await _employeeRepository.GetQueryableAsync();

            // Join SettlementInstallment with Employee
            var queryResult = from settlement in settlementQueryable
                              join employee in employeeQueryable
                              on settlement.EmployeeId equals employee.Id
                              select new
                              {
                                  // The dynamic sort string from NormalizeSorting names a path
                                  // through this anonymous member.
                                  settlementInstallment = settlement,
                                  employeeName = employee.Name
                              };

            // Apply Sorting
            var sortedQuery = queryResult
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            // Fetch data
            var queryResultList = await AsyncExecuter.ToListAsync(sortedQuery);

            // Map SettlementInstallment + EmployeeName to DTO
            var dtos = queryResultList.Select(i =>
            {
                var dto = ObjectMapper.Map<SettlementInstallment, SettlementInstallmentDto>(i.settlementInstallment);
                dto.EmployeeName = i.employeeName;
                return dto;
            }).ToList();

            // Total count
            var totalCount = await Repository.CountAsync();

            return new PagedResultDto<SettlementInstallmentDto>(totalCount, dtos);
        }
        /// <summary>
        /// The not-found exception names the DTO type instead of the entity type.
        /// </summary>
        public override async Task<SettlementInstallmentDto> GetAsync(int id)
        {
            // Fetch master record by filtering queryable
            var entity = await _settlementInstallmentRepository.FirstOrDefaultAsync(loan => loan.Id == id);

            if (entity == null)
            {
                throw new EntityNotFoundException(typeof(SettlementInstallmentDto), id);
            }

            // Map master to DTO
            var settlementInstalmentDto = ObjectMapper.Map<SettlementInstallment, SettlementInstallmentDto>(entity);

            // The query runs at once, so the detail rows can be used in memory below.
            var detailEntities = await (await _settlementInstallmentDetailsRepository.GetQueryableAsync())
                                        .Where(d => d.SettlementInstallmentId == id)
                                        .ToListAsync();


            // Fetch all related LoanApplications
            var loanApplicationIds = detailEntities.Select(d => d.LoanApplicationId).Distinct().ToList();

            // Distinct IDs mean each loan application is fetched once, even when several details
            // point to it. With no details, the list is empty and no loan applications match.
            var loanApplications = await (await _loanApplicationRepository.GetQueryableAsync())
                                        .Where(app => loanApplicationIds.Contains(app.Id))
                                        .ToListAsync();

            settlementInstalmentDto.SettlementInstallmentDetailDtos = detailEntities.Select(detail =>
            {
                // The lookup is done in memory over the fetched applications. If a detail points
                // to an application that no longer exists, it still appears, with empty strings
                // and zeros.
                var loanApp = loanApplications.FirstOrDefault(app => app.Id == detail.LoanApplicationId);

                return new SettlementInstallmentDetailDto
                {
                    Id = detail.Id,
                    SettlementInstallmentId = detail.SettlementInstallmentId,
                    LoanApplicationId = detail.LoanApplicationId,
                    InvoiceNumber = loanApp?.InvoiceNumber ?? string.Empty,
                    LoanPurpose = loanApp?.LoanPurpose ?? string.Empty,
                    NumberOfInstallments = loanApp?.NumberOfInstallments ?? 0,
                    LoanAmount = loanApp?.LoanAmount ?? 0,
                    InstallmentAmount = loanApp?.InstallmentAmount ?? 0,
                    SettlementAmount = detail.SettlementAmount
                };
            }).ToList();

            return settlementInstalmentDto;
        }

        /// <summary>
        /// The stored details are deleted one at a time before base.UpdateAsync runs, and
        /// base.UpdateAsync checks the edit policy.
        /// </summary>
        public override async Task<SettlementInstallmentDto> UpdateAsync(int id, CreateUpdateSettlementInstallmentDto input)
        {
            var detailQueryable = await _settlementInstallmentDetailsRepository.GetQueryableAsync();

            var details = detailQueryable
                .Where(ld => ld.SettlementInstallmentId == id)
                .ToList();

            foreach (var detail in details)
            {
                await _settlementInstallmentDetailsRepository.DeleteAsync(detail.Id);
            }

            // Update master record
            return await base.UpdateAsync(id, input);
        }
        /// <summary>
        /// Example: if the newest InvoiceNo is "ISI-09", it yields "ISI-10", and "ISI-99" yields
        /// "ISI-100".
        /// </summary>
        private async Task<string> GenerateUniqueInvoiceNumberAsync()
        {
            // The newest number is the longest InvoiceNo, then the highest as text. A null
            // or non-matching InvoiceNo on that row makes the sequence restart at 1.
            SettlementInstallment? lastSettlement = await (await _settlementInstallmentRepository.GetQueryableAsync())
                .OrderByDescending(x => x.InvoiceNo.Length)
                .ThenByDescending(x => x.InvoiceNo)
                .FirstOrDefaultAsync();

            // The sequence starts here when the table is empty or the last number can't be parsed.
            int nextNumber = 1;

            if (lastSettlement != null)
            {
                // Assuming invoice format is "ISI-01", "ISI-02", etc.
                var numericPart = lastSettlement.InvoiceNo?.Replace("ISI-", "");
                if (int.TryParse(numericPart, out int lastNumber))
                {
                    nextNumber = lastNumber + 1;
                }
            }

            // D2 pads to at least two digits, so 1 becomes "ISI-01", while 100 keeps all three
            // digits.
            return $"ISI-{nextNumber:D2}";
        }
        /// <summary>
        /// Returns one detail row per loan application of the employee, with SettlementAmount set
        /// to zero. Id and SettlementInstallmentId are left at their defaults, since no settlement
        /// exists yet.
        /// </summary>
        public async Task<List<SettlementInstallmentDetailDto>> GetLoanByEmployeeIdAsync(int employeeId)
        {
            // Fetch loan applications for the employee
            var loanApplications = await (await _loanApplicationRepository.GetQueryableAsync())
                                        .Where(x => x.EmployeeId == employeeId)
                                        .ToListAsync();

            // An employee with no loan applications gets an empty list, never null.
            if (!loanApplications.Any())
            {
                return new List<SettlementInstallmentDetailDto>();
            }

            // Map loan applications to settlement installment details
            return loanApplications.Select(app => new SettlementInstallmentDetailDto
            {
                LoanApplicationId = app.Id,
                InvoiceNumber = app.InvoiceNumber,
                InstallmentAmount = app.InstallmentAmount,
                NumberOfInstallments = app.NumberOfInstallments,
                LoanPurpose = app.LoanPurpose,
                LoanAmount = app.LoanAmount,
                SettlementAmount = 0
            }).ToList();

        }

        /// <summary>
        /// Only reads the stored rows and saves nothing. If another row is inserted first,
        /// CreateAsync may later assign a different number.
        /// </summary>
        public async Task<string> GetNextInvoiceNumber()
        {
            return await GenerateUniqueInvoiceNumberAsync();
        }

        /// <summary>
        /// A null or empty sort sorts by Id. Any other value is used as a member name under the
        /// joined settlement, such as "InvoiceNo desc" becoming "settlementinstallment.InvoiceNo
        /// desc".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "settlementinstallment.Id";
            }

            return $"settlementinstallment.{sorting}";
        }
    }
}
