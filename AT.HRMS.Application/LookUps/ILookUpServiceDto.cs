/*
 * Declares an asynchronous contract for fetching lists of lookup entries, with one method per kind
 * of entry. Each method returns a task that completes with an ABP ListResultDto whose Items hold
 * the matching lookup DTO type. Only two methods take an argument: one narrows employees by
 * department and one narrows chart-of-account entries by account type. No shared state or required
 * call order is expressed here, so each method can be awaited on its own.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LookUps
{
    /// <summary>
    /// Every implementer must supply all members. ListResultDto carries only an Items list, with no
    /// total count or paging fields, so a caller gets back just the items the implementation chose
    /// to return and has no way to request another page.
    /// </summary>
    public interface ILookUpServiceDto
    {
        /// <summary>
        /// This and the other parameterless methods take no input from the caller, so any narrowing
        /// or ordering of the returned list has to come from the implementation rather than from
        /// arguments.
        /// </summary>
        Task<ListResultDto<CompanyTypeLookupDto>>GetCompanyTypeLookupAsync();
        Task<ListResultDto<DesignationTypeLookupDto>>GetDesignationTypeLookupAsync();
        Task<ListResultDto<DesignationLookupDto>>GetDesignationLookupAsync();
        Task<ListResultDto<DepartmentLookupDto>>GetDepartmentLookupAsync();
        Task<ListResultDto<QualificationSkillLookupDto>>GetQualificationSkillLookupAsync();
        Task<ListResultDto<QualificationLanguageLookupDto>>GetQualificationLanguageLookupAsync();
        Task<ListResultDto<QualificationEducationLookupDto>>GetQualificationEducationLookupAsync();
        Task<ListResultDto<QualificationCertificationLookupDto>>GetQualificationCertificationLookupAsync();
        Task<ListResultDto<LeaveStatusLookupDto>>GetLeaveStatusLookupAsync();
        Task<ListResultDto<LeaveDayStatusLookupDto>>GetLeaveDayStatusLookupAsync();
        Task<ListResultDto<LeaveTypeLookupDto>>GetLeaveTypeLookupAsync();
        Task<ListResultDto<LeavePeriodLookupDto>>GetLeavePeriodLookupAsync();
        Task<ListResultDto<GenderLookupDto>>GetGenderLookupAsync();
        Task<ListResultDto<MaritalStatusLookupDto>>GetMaritalStatusLookupAsync();
        Task<ListResultDto<CountryLookupDto>>GetCountryLookupAsync();
        Task<ListResultDto<LanguageLookupDto>>GetLanguageLookupAsync();
        Task<ListResultDto<LanguageSkillLookupDto>>GetLanguageSkillLookupAsync();
        Task<ListResultDto<DepandentRelationLookupDto>>GetDepandentRelationLookupAsync();
        Task<ListResultDto<EmploymentTypeLookupDto>>GetEmploymentTypeLookupAsync();
        Task<ListResultDto<EmployeePayGradeLookupDto>>GetEmployeePayGradeLookupAsync();
        Task<ListResultDto<EmployeeStatusLookupDto>>GetEmployeeStatusLookupAsync();
        Task<ListResultDto<DocumentTypeLookupDto>>GetDocumentTypeLookupAsync();
        Task<ListResultDto<EmployeeTravelWayLookupDto>>GetEmployeeTravelWayLookupAsync();
        Task<ListResultDto<EmployeeBloodGroupLookupDto>>GetEmployeeBloodGroupLookupAsync();
        Task<ListResultDto<StateLookUpDto>>GetStateLookupAsync();
        Task<ListResultDto<SalaryPaymentTypeLookupDto>>GetSalaryPaymentTypeLookupAsync();
        Task<ListResultDto<VehicleTypeLookupDto>>GetVehicleTypeLookupAsync();
        Task<ListResultDto<OwnerShipTypeLookupDto>>GetOwnerShipTypeLookupAsync();
        Task<ListResultDto<AssetNonConsumableLookupDto>>GetAssetNonConsumableLookupAsync();
        Task<ListResultDto<PackSizeLookupDto>>GetPackSizeLookupAsync();
        Task<ListResultDto<AssetsInventoryLookupDto>> GetAssetsInventoryLookupAsync();
        Task<ListResultDto<AllowanceTypeLookupDto>>GetAllowanceTypeLookupAsync();
        Task<ListResultDto<VisitorTypeLookupDto>>GetVisitorTypeLookupAsync();
        Task<ListResultDto<SalaryTypeLookupDto>>GetSalaryTypeLookupAsync();
        Task<ListResultDto<LoanTypeLookupDto>>GetLoanTypeLookupAsync();
        Task<ListResultDto<AssetsTypeLookUpDto>> GetAssetsTypeLookupAsync();
        Task<ListResultDto<CurrencyTypeLookUpDto>> GetCurrencyTypeLookupAsync();
        Task<ListResultDto<ExpensesCategoryLookUpDto>> GetExpenseCategoryLookupAsync();
        Task<ListResultDto<PaymentMethodLookUpDto>> GetPaymentMethodLookupAsync();
        Task<ListResultDto<RecruitmentBenifitLookUpDto>> GetRecruitmentBenifitLookupAsync();
        Task<ListResultDto<EducationLevelLookUpDto>> GetEducationLevelsLookupAsync();
        Task<ListResultDto<ExperienceLevelLookUpDto>> GetExperienceLevelsLookupAsync();
        Task<ListResultDto<JobFunctionLookUpDto>> GetJobFunctionLookupAsync();
        Task<ListResultDto<CityLookUpDto>> GetCityLookupAsync();
        /// <summary>
        /// The method name says shift while the item type is ShiftTypeLookupDto, and callers bind
        /// to that return type. A rename of either one has to be mirrored in every implementer and
        /// consumer.
        /// </summary>
        Task<ListResultDto<ShiftTypeLookupDto>> GetShiftLookupAsync();
        Task<ListResultDto<JobPositionLookUpDto>> GetJobPositionLookupAsync();

            Task<ListResultDto<LeaveWorkingDayLookupDto>> GetLeaveWorkingDayLookupAsync();
        /// <summary>
        /// Returns IpAddressLookUpDto items under the name GetIpAddressDayLookupAsync. Renaming the
        /// method changes the contract for every implementer and caller.
        /// </summary>
        Task<ListResultDto<IpAddressLookUpDto>> GetIpAddressDayLookupAsync();
        Task<ListResultDto<AttendanceStatusLookupDto>> GetAttendanceStatusLookupAsync();
        Task<ListResultDto<AttendanceTypeLookupDto>> GetAttendanceTypeLookupAsync();
        Task<ListResultDto<PortLookUpDto>> GetPortLookupAsync();
        Task<ListResultDto<MachineNameTypeLookupDto>> GetMachineNameLookupAsync();
        Task<ListResultDto<NationalityLookupDto>> GetNationalityLookupAsync();
        Task<ListResultDto<ProvinceLookupDto>> GetProvinceLookupAsync();
        Task<ListResultDto<CompanyLookupDto>> GetCompanyLookupAsync();
        Task<ListResultDto<BranchLookupDto>> GetBranchLookupAsync();
        Task<ListResultDto<BankLookupDTO>> GetBankLookupAsync();
        Task<ListResultDto<LoanStatusLookupDto>> GetLoanStatusLookupAsync();
        /// <summary>
        /// departmentId defaults to null, so a call with no argument passes null, and the
        /// implementation decides how null is treated. In C# a default value declared on an
        /// interface applies only when the call is made through the interface type. A call made
        /// through the concrete class uses that class's own declared default, if it has one.
        /// </summary>
        Task<ListResultDto<EmployeeLookupDto>> GetEmployeeFromDepartmentLookupAsync(int? departmentId = null);
        Task<ListResultDto<GradeLookupDto>> GetGradeLookupAsync();
        Task<ListResultDto<AccountTypeLookupDto>> GetAccountTypeLookupAsync();
        /// <summary>
        /// This method and the next both return ChartOfAccountLookupDto, so a consumer can bind
        /// either result with the same code.
        /// </summary>
        Task<ListResultDto<ChartOfAccountLookupDto>> GetChartOfAccountLookupAsync();
        /// <summary>
        /// accountTypeId is a plain int with no default, unlike departmentId above, so every caller
        /// must supply a value. Zero or an unknown id reaches the implementation unchanged.
        /// </summary>
        Task<ListResultDto<ChartOfAccountLookupDto>> GetChartOfAccountsByAccountTypeAsync(int accountTypeId);

    }
}
