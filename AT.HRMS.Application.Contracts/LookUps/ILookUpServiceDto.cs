/*
 * Declares a wider set of fifty-seven parameterless asynchronous lookups, each returning a
 * ListResultDto. That type carries only an Items list and no total count, so every call yields a
 * complete, unpaged list. Most ILookUpService signatures are repeated here with identical names
 * and return types. It adds loan, asset, expense, recruitment, location, attendance, payroll and
 * accounting lookups. The interface extends only IApplicationService, not ILookUpService, so the
 * shared signatures are independent declarations and changing one does not change the other.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.LookUps
{
    /// <summary>
    /// Implementers must provide all fifty-seven members. The job position, IP address, port and
    /// machine name lookups of ILookUpService are absent, so a class implementing only this
    /// interface need not supply them.
    /// </summary>
    public interface ILookUpServiceDto : IApplicationService
    {
        Task<ListResultDto<CompanyTypeLookupDto>> GetCompanyTypeLookupAsync();
        Task<ListResultDto<DesignationTypeLookupDto>> GetDesignationTypeLookupAsync();
        Task<ListResultDto<ShiftTypeLookupDto>> GetShiftLookupAsync();
        Task<ListResultDto<DesignationLookupDto>> GetDesignationLookupAsync();
        Task<ListResultDto<DepartmentLookupDto>> GetDepartmentLookupAsync();
        Task<ListResultDto<QualificationCertificationLookupDto>> GetQualificationCertificationLookupAsync();
        Task<ListResultDto<QualificationEducationLookupDto>> GetQualificationEducationLookupAsync();
        Task<ListResultDto<QualificationLanguageLookupDto>> GetQualificationLanguageLookupAsync();
        Task<ListResultDto<QualificationSkillLookupDto>> GetQualificationSkillLookupAsync();
        Task<ListResultDto<LeaveStatusLookupDto>> GetLeaveStatusLookupAsync();
        Task<ListResultDto<LeaveDayStatusLookupDto>> GetLeaveDayStatusLookupAsync();
        Task<ListResultDto<LeaveTypeLookupDto>> GetLeaveTypeLookupAsync();
        Task<ListResultDto<LeavePeriodLookupDto>> GetLeavePeriodLookupAsync();
        Task<ListResultDto<GenderLookupDto>> GetGenderLookupAsync();
        Task<ListResultDto<MaritalStatusLookupDto>> GetMaritalStatusLookupAsync();
        Task<ListResultDto<CountryLookupDto>> GetCountryLookupAsync();
        Task<ListResultDto<EmployeeLookupDto>> GetEmployeeLookupAsync();
        Task<ListResultDto<LanguageLookupDto>> GetLanguageLookupAsync();
        Task<ListResultDto<LanguageSkillLookupDto>> GetLanguageSkillLookupAsync();
        Task<ListResultDto<DepandentRelationLookupDto>> GetDepandentRelationLookupAsync();
        Task<ListResultDto<EmploymentTypeLookupDto>> GetEmploymentTypeLookupAsync();
        Task<ListResultDto<EmployeePayGradeLookupDto>> GetEmployeePayGradeLookupAsync();
        Task<ListResultDto<EmployeeStatusLookupDto>> GetEmployeeStatusLookupAsync();
        Task<ListResultDto<DocumentTypeLookupDto>> GetDocumentTypeLookupAsync();
        Task<ListResultDto<AllowanceTypeLookupDto>> GetAllowanceTypeLookupAsync();
        Task<ListResultDto<SalaryTypeLookupDto>> GetSalaryTypeLookupAsync();
        /// <summary>
        /// From here on, the signatures go beyond ILookUpService, except the travel way, branch and
        /// bank lookups further down, which both interfaces declare identically.
        /// </summary>
        Task<ListResultDto<LoanTypeLookupDto>> GetLoanTypeLookupAsync();
        Task<ListResultDto<AssetsTypeLookUpDto>> GetAssetsTypeLookupAsync();
        Task<ListResultDto<CurrencyTypeLookUpDto>> GetCurrencyTypeLookupAsync();
        /// <summary>
        /// The method name uses Expense while the element type is ExpensesCategoryLookUpDto, so the
        /// plural sits on the type, not the method.
        /// </summary>
        Task<ListResultDto<ExpensesCategoryLookUpDto>> GetExpenseCategoryLookupAsync();
        Task<ListResultDto<PaymentMethodLookUpDto>> GetPaymentMethodLookupAsync();
        Task<ListResultDto<RecruitmentBenifitLookUpDto>> GetRecruitmentBenifitLookupAsync();
        /// <summary>
        /// The method name has the plural Levels but the element type is EducationLevelLookUpDto;
        /// the experience level lookup below follows the same pattern.
        /// </summary>
        Task<ListResultDto<EducationLevelLookUpDto>> GetEducationLevelsLookupAsync();
        Task<ListResultDto<ExperienceLevelLookUpDto>> GetExperienceLevelsLookupAsync();
        Task<ListResultDto<JobFunctionLookUpDto>> GetJobFunctionLookupAsync();
        Task<ListResultDto<CityLookUpDto>> GetCityLookupAsync();
        Task<ListResultDto<EmployeeTravelWayLookupDto>> GetEmployeeTravelWayLookupAsync();
        Task<ListResultDto<LeaveWorkingDayLookupDto>> GetLeaveWorkingDayLookupAsync();
        Task<ListResultDto<AttendanceStatusLookupDto>> GetAttendanceStatusLookupAsync();
        Task<ListResultDto<AttendanceTypeLookupDto>> GetAttendanceTypeLookupAsync();
        Task<ListResultDto<EmployeeBloodGroupLookupDto>> GetEmployeeBloodGroupLookupAsync();
        Task<ListResultDto<NationalityLookupDto>> GetNationalityLookupAsync();
        Task<ListResultDto<ProvinceLookupDto>> GetProvinceLookupAsync();
        /// <summary>
        /// The returned type is CompanyLookupDto, distinct from the CompanyTypeLookupDto that
        /// GetCompanyTypeLookupAsync returns.
        /// </summary>
        Task<ListResultDto<CompanyLookupDto>> GetCompanyLookupAsync();
        Task<ListResultDto<BranchLookupDto>> GetBranchLookupAsync();
        Task<ListResultDto<StateLookUpDto>> GetStateLookupAsync();
        /// <summary>
        /// The element type is spelled BankLookupDTO with an upper-case DTO, unlike the other
        /// element types here, and must be referenced with that exact casing.
        /// </summary>
        Task<ListResultDto<BankLookupDTO>> GetBankLookupAsync();
        Task<ListResultDto<SalaryPaymentTypeLookupDto>> GetSalaryPaymentTypeLookupAsync();
        Task<ListResultDto<LoanStatusLookupDto>> GetLoanStatusLookupAsync();
        Task<ListResultDto<VehicleTypeLookupDto>> GetVehicleTypeLookupAsync();
        Task<ListResultDto<OwnerShipTypeLookupDto>> GetOwnerShipTypeLookupAsync();
        Task<ListResultDto<AssetNonConsumableLookupDto>> GetAssetNonConsumableLookupAsync();
        Task<ListResultDto<PackSizeLookupDto>> GetPackSizeLookupAsync();
        Task<ListResultDto<AssetsInventoryLookupDto>> GetAssetsInventoryLookupAsync();
        Task<ListResultDto<GradeLookupDto>> GetGradeLookupAsync();
        Task<ListResultDto<AccountTypeLookupDto>> GetAccountTypeLookupAsync();
        /// <summary>
        /// Like every member here it takes no arguments, so narrowing the chart of accounts, for
        /// example by an account type from GetAccountTypeLookupAsync, has to happen on the caller's
        /// side.
        /// </summary>
        Task<ListResultDto<ChartOfAccountLookupDto>> GetChartOfAccountLookupAsync();
    }
}
