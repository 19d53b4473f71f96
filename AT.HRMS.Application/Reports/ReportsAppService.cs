/*
 * Builds downloadable report files for qualification skills, certifications, languages and
 * departments. Each report method loads every row of one entity through its repository, together
 * with every company. It puts both lists into a name-keyed dictionary and passes that dictionary,
 * the path of an RDLC template under wwwroot/RdlcReports and the requested render type to
 * CreateReportFileService.CreateReportFileFunction. The stream that comes back is wrapped in a
 * RemoteStreamContent with a name and a MIME type picked from the render type. The department
 * report first adds each department's parent name through an in-memory self-join. Any exception is
 * rethrown as a UserFriendlyException carrying the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using System.IO;
using AT.HRMS.Organization.Departments;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Organization.ChartOfAccounts;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Qualification.Skills;
using AT.HRMS.Qualification.Certifications;
using AT.HRMS.Qualification.Languages;
using AT.HRMS.Qualification.Educations;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Organization.DesignationTypes;
using AT.HRMS.LeaveSetting.Application;
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.LeaveSetting.Policy;
using AT.HRMS.LeaveSetting.Period;
using AT.HRMS.Employee.Travel.TravelRecord;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Loan.LoanTypes;
using AT.HRMS.Employee;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Advance_Amounts.Advance_Payment;
using AT.HRMS.FineManagement.FineAmounts;
using AT.HRMS.FineManagement.FineTimes;
using AT.HRMS.OverTime.OffdayWorks;
using AT.HRMS.OverTime.OvertimeRecords;
using AT.HRMS.Allownce.AllowncesRecords;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.Allownce.FuelAllowance;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.Expenses.ExpenseTransactions;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Recruitment.JobPositions;
using AT.HRMS.Recruitment.Candidates;
using AT.HRMS.Cities;
using AT.HRMS.Genders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Volo.Abp;
using AspNetCore.Reporting;
using AT.HRMS.Attendances;
using AT.HRMS.AttendanceTypes;
using AT.HRMS.AttendanceStatusess;
using AT.HRMS.VisitorTransaction.VisitorTransactions;

using AT.HRMS.VisitorTransaction.VisitorTypes;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.AdvanceBulks;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using Volo.Abp.Validation;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.AssetsManagement.AssetsClearance;
using AT.HRMS.Employee.FinalSettlement;
using AT.HRMS.EntityFrameworkCore;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanReturnDetails;
using AT.HRMS.Loan.SettlementInstallments;
using AT.HRMS.Loan.SettlementInstallmentDetails;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.PayRoll.SalarySheetMasters;
using AT.HRMS.PayRoll.SalarySheets;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.BankDetails;
using AT.HRMS.Banks;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Countries;
using AT.HRMS.States;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// The fields hold injected repositories, some typed by custom interfaces and some as
        /// generic IRepository&lt;TEntity, int&gt;. They are readonly and set only in the
        /// constructor, so nothing here changes between calls.
        /// </summary>
        private readonly IRepository<QualificationSkill, int> _qualificationSkillRepository;
        private readonly ICompanyRepository _companyRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IQualificationEducationRepository _qualificationEducationRepository;
        private readonly IDesgnationRepository _desgnationRepository;
        private readonly IRepository<DesignationType,int> _designationTypeRepository;
        private readonly IQualificationCertificationRepository _qualificationCertificationRepository;
        private readonly IQualificationLanguageRepository _qualificationLanguageRepository;
        private readonly ILeaveTypeRepository _leaveTypeRepository;
        private readonly ILeavePeriodRepository _leavePeriodRepository;
        private readonly ILeaveWorkingDayRepository _leaveWorkingDayRepository;
        private readonly ILeaveDayStatusRepository _leaveDayStatusRepository;
        private readonly ILeavePolicyRepository _leavePolicyRepository;
        private readonly ILeaveApplicationRepository _leaveApplicationRepository;
        private readonly IEmployeeTravelRecordRepository _employeeTravelRecordRepository;
        private readonly IRepository<EmployeeTravelWay, int> _employeeTravelWayRepository;
        private readonly IShiftRepository _shiftRepository;
        private readonly ILoanTypeRepository _loanTypeRepository;
        private readonly ILoanApplicationRepository _loanApplicationRepository;
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IAdvancePaymentRepository _advancePaymentRepository;
        private readonly IFineAmountRepository _fineAmountRepository;
        private readonly IFineTimeRepository _fineTimeRepository;
        private readonly IOvertimeRecordRepository _overtimeRecordRepository;
        private readonly IOffdayWorkRepository _offdayWorkRepository;
        private readonly IAllowncesRecordRepository _allowncesRecordRepository;
        private readonly IFuelRateRepository _fuelRateRepository;
        private readonly IAssetsInventoryRepository _assetsInventoryRepository;
        private readonly IAssetsTypeRepository _assetsTypeRepository;
        private readonly IRepository<AssetsAllocation,int> _assetsAllocationRepository;
        private readonly IExpenseTransactionRepository _expenseTransactionRepository;
        private readonly IPaymentMethodRepository _paymentMethodRepository;
        private readonly ICurrencyTypeRepository _currencyTypeRepository;
        private readonly IExpenseCategoryRepository _expenseCategoryRepository;
        private readonly IJobPositionRepository _jobPositionRepository;
        private readonly ICandidateRepository _candidateRepository;
        private readonly ICityRepository _cityRepository;
        private readonly IRepository<Gender,int> _genderRepository;
        private readonly IAttendanceRepository _attendanceRepository;
        private readonly IAttendanceTypeRepository _attendanceTypeRepository;
        private readonly IAttendanceStatusRepository _attendanceStatusRepository;
        private readonly IVisitorTransactionRepository _visitorTransactionRepository;
        private readonly IVisitorTypeRepository _visitorTypeRepository;
        private readonly IVisitorItemRepository _visitorItemRepository;
        private readonly IAdvanceBulkRepository _advanceBulkRepository;
        private readonly IRepository<BulkDetail,int> _bulkDetailRepository;
        private readonly IAssetsAllocationsItemRepository _assetsAllocationsItemRepository;
        private readonly IBranchRepository _branchRepository;
        private readonly IAssetsClearanceRepository _assetsClearanceRepository;
        private readonly IFinalSettlementsRepository _finalSettlementsRepository;
        private readonly IDepartmentClearanceRepository _departmentClearanceRepository;
        /// <summary>
        /// The HRMSDbContext is injected directly rather than behind a repository interface, so
        /// anything done through it works on the context's own sets.
        /// </summary>
        private readonly HRMSDbContext _dbContext;
        private readonly ILoanReturnRepository _loanReturnRepository;
        private readonly ILoanReturnDetailRepository _loanReturnDetailRepository;
        private readonly ISettlementInstallmentRepository _settlementInstallmentRepository;
        private readonly ISettlementInstallmentDetailsRepository _settlementInstallmentDetailsRepository;
        private readonly IChartOfAccountRepository _chartOfAccountRepository;
        private readonly IAccountTypeRepository _accountTypeRepository;
        private readonly IEmployeeLedgerRepository _employeeLedgerRepository;
        private readonly ISalarySheetMasterRepository _salarySheetMasterRepository;
        private readonly ISalarySheetRepository _salarySheetRepository;
        private readonly IEmployeeBenifitRepository _employeeBenifitRepository;
        private readonly IAllowanceItemRepository _allowanceItemRepository;
        private readonly IAllowanceTypeRepository _allowanceTypeRepository;
        private readonly IBankDetailRepository _bankDetailRepository;
        private readonly IRepository<Bank,int> _bankRepository;

        /// <summary>
        /// The type is written as MaritalStatus.MaritalStatus because, inside AT.HRMS, the bare
        /// name MaritalStatus resolves to the AT.HRMS.MaritalStatus namespace and not to the class.
        /// States.State and Cities.City on the next lines are qualified in the same form.
        /// </summary>
        private readonly IRepository<MaritalStatus.MaritalStatus,int> _maritalStatusRepository;
        private readonly IRepository<Country,int>  _countriesRepository;
        private readonly IRepository<States.State,int> _statesRepository;
        /// <summary>
        /// This generic repository is separate from _cityRepository, which is typed by the custom
        /// ICityRepository interface. The two are independent constructor parameters and
        /// independent objects.
        /// </summary>
        private readonly IRepository<Cities.City, int> _citiesRepository;
        /// <summary>
        /// The dependency-injection container matches parameters by type, so their order matters
        /// only to code that builds the service by hand. The order already differs from the field
        /// order in places, such as the attendance and fuel rate repositories, and each assignment
        /// below is paired by name. None of the parameters has a default, so every one must resolve
        /// or the service cannot be constructed.
        /// </summary>
        public ReportsAppService(IRepository<QualificationSkill, int> qualificationSkillRepository, ICompanyRepository companyRepository, IDepartmentRepository departmentRepository, IQualificationEducationRepository qualificationEducationRepository, IDesgnationRepository desgnationRepository, IRepository<DesignationType,int> designationTypeRepository, IQualificationCertificationRepository qualificationCertificationRepository, IQualificationLanguageRepository qualificationLanguageRepository, ILeaveTypeRepository leaveTypeRepository, ILeavePeriodRepository leavePeriodRepository, ILeaveWorkingDayRepository leaveWorkingDayRepository, ILeaveDayStatusRepository leaveDayStatusRepository, ILeavePolicyRepository leavePolicyRepository, ILeaveApplicationRepository leaveApplicationRepository, IEmployeeTravelRecordRepository employeeTravelRecordRepository, IRepository<EmployeeTravelWay, int> employeeTravelWayRepository, IShiftRepository shiftRepository, ILoanTypeRepository loanTypeRepository, ILoanApplicationRepository loanApplicationRepository, IEmployeeRepository employeeRepository, IAdvancePaymentRepository advancePaymentRepository, IFineAmountRepository fineAmountRepository, IFineTimeRepository fineTimeRepository, IOvertimeRecordRepository overtimeRecordRepository, IOffdayWorkRepository offdayWorkRepository, IAllowncesRecordRepository allowncesRecordRepository, IAssetsInventoryRepository assetsInventoryRepository, IAssetsTypeRepository assetsTypeRepository, IFuelRateRepository fuelRateRepository, IRepository<AssetsAllocation, int> assetsAllocationRepository, IExpenseTransactionRepository expenseTransactionRepository, IPaymentMethodRepository paymentMethodRepository, ICurrencyTypeRepository currencyTypeRepository, IExpenseCategoryRepository expenseCategoryRepository, IJobPositionRepository jobPositionRepository, ICandidateRepository candidateRepository, ICityRepository cityRepository, IRepository<Gender, int> genderRepository, IAttendanceStatusRepository attendanceStatusRepository, IAttendanceTypeRepository attendanceTypeRepository, IAttendanceRepository attendanceRepository, IVisitorTransactionRepository visitorTransactionRepository, IVisitorTypeRepository visitorTypeRepository, IVisitorItemRepository visitorItemRepository, IAdvanceBulkRepository advanceBulkRepository, IRepository<BulkDetail, int> bulkDetailRepository, IAssetsAllocationsItemRepository assetsAllocationsItemRepository, IBranchRepository branchRepository, IAssetsClearanceRepository assetsClearanceRepository, IFinalSettlementsRepository finalSettlementsRepository, IDepartmentClearanceRepository departmentClearanceRepository, HRMSDbContext dbContext, ILoanReturnRepository loanReturnRepository, ILoanReturnDetailRepository loanReturnDetailRepository, ISettlementInstallmentRepository settlementInstallmentRepository, ISettlementInstallmentDetailsRepository settlementInstallmentDetailsRepository, IChartOfAccountRepository chartOfAccountRepository, IAccountTypeRepository accountTypeRepository, IEmployeeLedgerRepository employeeLedgerRepository, ISalarySheetMasterRepository salarySheetMasterRepository, ISalarySheetRepository salarySheetRepository, IEmployeeBenifitRepository employeeBenifitRepository, IAllowanceItemRepository allowanceItemRepository, IAllowanceTypeRepository allowanceTypeRepository, IBankDetailRepository bankDetailRepository, IRepository<Bank, int> bankRepository, IRepository<MaritalStatus.MaritalStatus,int> maritalStatusRepository, IRepository<Country,int> countriesRepository, IRepository<States.State,int> statesRepository, IRepository<Cities.City,int> citiesRepository)
        {
            _qualificationSkillRepository = qualificationSkillRepository;
            _companyRepository = companyRepository;
            _departmentRepository = departmentRepository;
            _qualificationEducationRepository = qualificationEducationRepository;
            _desgnationRepository = desgnationRepository;
            _designationTypeRepository = designationTypeRepository;
            _qualificationCertificationRepository = qualificationCertificationRepository;
            _qualificationLanguageRepository = qualificationLanguageRepository;
            _leaveTypeRepository = leaveTypeRepository;
            _leavePeriodRepository = leavePeriodRepository;
            _leaveWorkingDayRepository = leaveWorkingDayRepository;
            _leaveDayStatusRepository = leaveDayStatusRepository;
            _leavePolicyRepository = leavePolicyRepository;
            _leaveApplicationRepository = leaveApplicationRepository;
            _employeeTravelRecordRepository = employeeTravelRecordRepository;
            _employeeTravelWayRepository = employeeTravelWayRepository;
            _shiftRepository = shiftRepository;
            _loanTypeRepository = loanTypeRepository;
            _loanApplicationRepository = loanApplicationRepository;
            _employeeRepository = employeeRepository;
            _advancePaymentRepository = advancePaymentRepository;
            _fineAmountRepository = fineAmountRepository;
            _fineTimeRepository = fineTimeRepository;
            _overtimeRecordRepository = overtimeRecordRepository;
            _offdayWorkRepository = offdayWorkRepository;
            _allowncesRecordRepository = allowncesRecordRepository;
            _fuelRateRepository = fuelRateRepository;
            _assetsInventoryRepository = assetsInventoryRepository;
            _assetsTypeRepository = assetsTypeRepository;
            _assetsAllocationRepository = assetsAllocationRepository;
            _expenseTransactionRepository = expenseTransactionRepository;
            _paymentMethodRepository = paymentMethodRepository;
            _currencyTypeRepository = currencyTypeRepository;
            _expenseCategoryRepository = expenseCategoryRepository;
            _jobPositionRepository = jobPositionRepository;
            _candidateRepository = candidateRepository;
            _cityRepository = cityRepository;
            _genderRepository = genderRepository;
            _attendanceRepository = attendanceRepository;
            _attendanceStatusRepository = attendanceStatusRepository;
            _attendanceTypeRepository = attendanceTypeRepository;
            _visitorTransactionRepository = visitorTransactionRepository;
            _visitorTypeRepository = visitorTypeRepository;
            _visitorItemRepository = visitorItemRepository;
            _advanceBulkRepository = advanceBulkRepository;
            _bulkDetailRepository = bulkDetailRepository;
            _assetsAllocationsItemRepository = assetsAllocationsItemRepository;
            _branchRepository = branchRepository;
            _assetsClearanceRepository = assetsClearanceRepository;
            _finalSettlementsRepository = finalSettlementsRepository;
            _departmentClearanceRepository = departmentClearanceRepository;
            _dbContext = dbContext;
            _loanReturnRepository = loanReturnRepository;
            _loanReturnDetailRepository = loanReturnDetailRepository;
            _settlementInstallmentRepository = settlementInstallmentRepository;
            _settlementInstallmentDetailsRepository = settlementInstallmentDetailsRepository;
            _chartOfAccountRepository = chartOfAccountRepository;
            _accountTypeRepository = accountTypeRepository;
            _employeeLedgerRepository = employeeLedgerRepository;
            _salarySheetMasterRepository = salarySheetMasterRepository;
            _salarySheetRepository = salarySheetRepository;
            _employeeBenifitRepository = employeeBenifitRepository;
            _allowanceItemRepository = allowanceItemRepository;
            _allowanceTypeRepository = allowanceTypeRepository;
            _bankDetailRepository = bankDetailRepository;
            _bankRepository = bankRepository;
            _maritalStatusRepository = maritalStatusRepository;
            _countriesRepository = countriesRepository;
            _statesRepository = statesRepository;
            _citiesRepository = citiesRepository;
        }
        /// <summary>
        /// Type defaults to RenderType.Pdf. The same value goes to the renderer and also picks the
        /// MIME type, where only Excel gets its own entry.
        /// </summary>
        public async Task<IRemoteStreamContent> GetQualificationSkillsReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The template path is built from the process's current working directory, not the
                // application's base directory, so the host has to start with the folder holding
                // wwwroot as its working directory.
                var LocalPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // Path.Combine only joins the segments. Nothing checks that the file exists, so a
                // missing template shows up only through whatever the renderer throws, which the
                // catch below rewraps.
                string reportPath = Path.Combine(LocalPath, "RdlcReports", "RptQualificationSkills.rdlc");

                // GetListAsync with no predicate loads the whole table into memory. The next line
                // loads the whole company table as well. Nothing is filtered or paged, so report
                // size grows with the row count.
                var skills = await _qualificationSkillRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                // The keys name the two lists handed to CreateReportFileFunction. When renaming a
                // key, keep it in step with the names the template uses.
                var parameters = new Dictionary<string, object>
                {
                    { "QualificationSkills", skills },
                    { "Companies", companies }
                };

                // The MIME type is looked up for ".xls" when Type is Excel and ".pdf" otherwise.
                // The stream's name is fixed at "QualificationSkill".
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type),
                    "QualificationSkill",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {

                // Only ex.Message is passed on, with no inner exception, so the original exception
                // type and stack trace are not attached to what the caller receives. ABP treats
                // UserFriendlyException as a message to show the client.
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// This is the same pipeline as the skills report, reading certifications instead. The
        /// stream name "QualificationCertifications" has no file extension, unlike the department
        /// report's name.
        /// </summary>
        public async Task<IRemoteStreamContent> GetQualificationCertificateReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                var LocalPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // The template name must match the file on disk exactly, including letter case
                // where the file system is case-sensitive.
                string reportPath = Path.Combine(LocalPath, "RdlcReports", "RptQualificationCertificate.rdlc");

                // The whole certification table and the whole company table are loaded one after
                // the other, with no filter.
                var qCertificate = await _qualificationCertificationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var parameters = new Dictionary<string, object>
                {
                    { "QualificationCertifications", qCertificate },
                    { "Companies", companies }
                };

                // The MIME type comes from the ".xls" entry for Excel and the ".pdf" entry otherwise.
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type),
                    "QualificationCertifications",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {

                // As in the other report methods, the original exception survives only as its
                // message.
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// The method name has no "Qualification" in it, but it reads the qualification language
        /// repository and uses the dataset key "QualificationLanguages".
        /// </summary>
        public async Task<IRemoteStreamContent> GetLanguageReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                var LocalPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // The template name "RptQualificatonLanguage.rdlc" must match the file in
                // RdlcReports character for character. Renaming either the string or the file
                // alone breaks the lookup.
                string reportPath = Path.Combine(LocalPath, "RdlcReports", "RptQualificatonLanguage.rdlc");

                // An empty table comes back from GetListAsync as an empty list, not null, and is
                // passed to the renderer that way.
                var qLanguage = await _qualificationLanguageRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var parameters = new Dictionary<string, object>
                {
                    { "QualificationLanguages", qLanguage },
                    { "Companies", companies }
                };

                // Uses the ".xls" MIME entry for Excel and the ".pdf" one otherwise. The stream name
                // is "QualificationLanguages".
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type),
                    "QualificationLanguages",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {

                // The message is rethrown without a prefix here, unlike in the department report.
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the three qualification reports, this method reshapes rows to add each
        /// department's parent name. It picks the extension and MIME type with an explicit switch,
        /// names the stream with an extension, and prefixes its error message.
        /// </summary>
        public async Task<IRemoteStreamContent> GetDeparmentReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                var LocalPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(LocalPath, "RdlcReports", "RptDepartment.rdlc");

                // departments is an in-memory list, so the GroupJoin below runs as LINQ to
                // Objects, not as SQL.
                var departments = await _departmentRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                // This is a left self-join from ParentDepartmentId to Id. The (int?) cast gives
                // both key selectors the same nullable type. Take A with Id 1 and a null parent,
                // and B with Id 2 and parent 1. A's null key matches nothing, so DefaultIfEmpty
                // yields null and dParentName becomes an empty string. B matches A and gets A's
                // name. A parent id that points to no loaded department also gives an empty name.
                // Because Id is the key, each department yields one row.
                var departmentsWithParentName = departments.GroupJoin(
                     departments,
                     department => department.ParentDepartmentId,
                     dParent => (int?)dParent.Id,
                     (department, dPGroup) => new { department, dPGroup })
                     .SelectMany(
                         a => a.dPGroup.DefaultIfEmpty(),
                         (a, parentDepartment) => new
                         {
                             a.department.Id,
                             a.department.Name,
                             a.department.Details,
                             a.department.ParentDepartmentId,
                             dParentName = parentDepartment != null ? parentDepartment.Name : string.Empty,
                             a.department.Phone,
                             a.department.Extension,
                             a.department.MinStrenght,
                             a.department.MaxStrenght,
                             a.department.HeadId
                         });

                // ToList runs the deferred join once here, so the renderer receives a materialized
                // list of anonymous objects. Their property names, including the added
                // dParentName, are the field names passed along.
                var parameters = new Dictionary<string, object>
                {
                    { "Departments", departmentsWithParentName.ToList()},
                    { "Companies", companies }
                };

                // Both locals are assigned on every switch path, which the compiler requires
                // before they are read below.
                string ext;
                string mimeType;

                // Excel maps to .xls and the legacy Excel MIME type. Pdf and any other RenderType
                // value fall to the default branch and get .pdf and application/pdf. Type itself
                // is still passed unchanged to the renderer.
                switch (Type)
                {
                    case RenderType.Excel:
                        ext = ".xls";
                        mimeType = "application/vnd.ms-excel";
                        break;
                    case RenderType.Pdf:
                    default:
                        ext = ".pdf";
                        mimeType = "application/pdf";
                        break;
                }

                // This gives "Departments.xls" for Excel and "Departments.pdf" for every other
                // type.
                var fileName = "Departments" + ext;
                 // The MIME type here is a hard-coded string, not a lookup in
                 // CreateReportFileService.GetMimeTypes as in the other methods. The two can drift
                 // apart if that table changes.
                 return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type),
                  fileName,
                   mimeType
                  );
            }
            catch (Exception ex)
            {

                // The prefix goes in front of the original message. For example, a failure message
                // "File not found" reaches the caller as "❌ Report Generation Error: File not
                // found".
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }
    }
}
