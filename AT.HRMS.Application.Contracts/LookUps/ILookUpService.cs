/*
 * Declares a contract of parameterless asynchronous lookups, each returning one ListResultDto of a
 * single lookup DTO type, so callers get whole option lists without passing filters or paging. It
 * extends ABP's IApplicationService, so ABP's conventions treat implementations as application
 * services. It shares many signatures with ILookUpServiceDto, but neither interface inherits the
 * other, so a member added here is not required there.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace AT.HRMS.LookUps
{
    /// <summary>
    /// Any implementing class must supply all thirty-three methods; a method whose name and return
    /// type match one in ILookUpServiceDto lets a single public method satisfy both interfaces.
    /// </summary>
    public interface ILookUpService : IApplicationService
    {
        Task<ListResultDto<CompanyTypeLookupDto>> GetCompanyTypeLookupAsync();
        Task<ListResultDto<DesignationTypeLookupDto>> GetDesignationTypeLookupAsync();
        /// <summary>
        /// The method name says Shift but the element type is ShiftTypeLookupDto, so callers must
        /// bind to that type rather than expect a ShiftLookupDto.
        /// </summary>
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
        Task<ListResultDto<EmployeeTravelWayLookupDto>> GetEmployeeTravelWayLookupAsync();
        /// <summary>
        /// This lookup and the next three (IP address, port and machine name) are declared only
        /// here and not in ILookUpServiceDto, so code typed against that interface cannot reach
        /// them.
        /// </summary>
        Task<ListResultDto<JobPositionLookUpDto>> GetJobPositionLookupAsync();
        Task<ListResultDto<IpAddressLookUpDto>> GetIpAddressLookupAsync();
        Task<ListResultDto<PortLookUpDto>> GetPortLookupAsync();
        /// <summary>
        /// The method name drops the Type that the element type MachineNameTypeLookupDto carries.
        /// </summary>
        Task<ListResultDto<MachineNameTypeLookupDto>> GetMachineNameLookupAsync();
        Task<ListResultDto<BranchLookupDto>> GetBranchLookupAsync();
        Task<ListResultDto<BankLookupDTO>> GetBankLookupAsync();
    }
}
