/*
 * Defines the plain data shapes returned to callers that fill pick-lists. Each class carries the
 * integer Id from EntityDto<int> and one or two display strings. The lookup service fills most of
 * them by mapping entity lists through ObjectMapper, so a property gets a value only when the
 * mapping profile supplies one. The employee, shift, job position and branch lists are instead
 * projected by hand with composed labels. The Reference classes repeat the same shapes under
 * separate names, and no class holds behaviour or shared state.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;

namespace AT.HRMS.LookUps
{
    /// <summary>
    /// Every lookup DTO derives from EntityDto&lt;int&gt;, which supplies Id as the value the form
    /// submits. Name is the text shown, and it is nullable because it is filled from entity data.
    /// </summary>
    public class CompanyTypeLookupDto: EntityDto<int>
    {
        /// <summary>
        /// GetCompanyTypeLookupAsync fills this from CompanyType rows through ObjectMapper, so its
        /// value is whatever the mapping profile takes from each row.
        /// </summary>
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetDesignationTypeLookupAsync returns this, mapped from DesignationType rows. It is a
    /// separate list from DesignationLookupDto, and the two do not reference each other.
    /// </summary>
    public class DesignationTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetDesignationLookupAsync fills this from Designation entities read through the designation
    /// repository, with no filter by department or type.
    /// </summary>
    public class DesignationLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetDepartmentLookupAsync returns this. GetEmployeeFromDepartmentLookupAsync takes a
    /// department id and compares it with each employee's DepartmentId.
    /// </summary>
    public class DepartmentLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class QualificationSkillLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// This is mapped from QualificationLanguage rows, a different repository from the one behind
    /// LanguageLookupDto.
    /// </summary>
    public class QualificationLanguageLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class QualificationEducationLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class QualificationCertificationLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LeaveStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LeaveDayStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LeaveTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LeavePeriodLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class GenderLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class MaritalStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class CountryLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetLanguageLookupAsync maps Language entities into this, independent of the qualification
    /// language list.
    /// </summary>
    public class LanguageLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LanguageSkillLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetDepandentRelationLookupAsync maps DepandentRelation rows into this class.
    /// </summary>
    public class DepandentRelationLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class EmploymentTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetEmployeePayGradeLookupAsync fills this from EmployeePayGrade rows through the mapping
    /// profile.
    /// </summary>
    public class EmployeePayGradeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class EmployeeStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class DocumentTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class EmployeeTravelWayLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetEmployeeBloodGroupLookupAsync fills this from EmployeeBloodGroup rows.
    /// </summary>
    public class EmployeeBloodGroupLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetStateLookupAsync maps State rows into this class without filtering by country or
    /// province.
    /// </summary>
    public class StateLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class SalaryPaymentTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class VehicleTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class OwnerShipTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AssetNonConsumableLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    /// <summary>
    /// AutoMapper matches properties by name, so AssetsNumber is filled only when the mapped entity
    /// has a member it can map to it.
    /// </summary>
    public class AssetsInventoryLookupDto : EntityDto<int>
    {
        /// <summary>
        /// GetAssetsInventoryLookupAsync fills this through ObjectMapper from AssetsInventory rows.
        /// </summary>
        public string? Name { get; set; }
        public string? AssetsNumber { get; set; }
    }

    public class PackSizeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AllowanceTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class VisitorTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class SalaryTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class LoanTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AssetsTypeLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class CurrencyTypeLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class ExpensesCategoryLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class PaymentMethodLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class RecruitmentBenifitLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class EducationLevelLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class ExperienceLevelLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class JobFunctionLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    
    /// <summary>
    /// GetCityLookupAsync maps City rows into this, with no filter by state or province.
    /// </summary>
    public class CityLookUpDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }


    public class LeaveWorkingDayLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// Name here holds the composite "name - check-in - check-out" label built by
    /// GetShiftLookupAsync, not the bare shift name.
    /// </summary>
    public class ShiftTypeLookupDto : EntityDto<int>
    {
        /// <summary>
        /// The check-in and check-out times exist only as text inside this label, so a caller that
        /// needs them as values must read the shift itself.
        /// </summary>
        public string? Name { get; set; }
    }

    /// <summary>
    /// This DTO exposes only the machine's IP address, so the pick-list shows addresses while Id
    /// identifies the machine.
    /// </summary>
    public class IpAddressLookUpDto : EntityDto<int>
    {
        /// <summary>
        /// GetIpAddressDayLookupAsync fills this from Machine rows, and the same Id also appears in
        /// the port and machine-name lists.
        /// </summary>
        public string? IpAddress { get; set; }
    }

    public class AttendanceStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AttendanceTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// JobTitle holds "code title" as built by GetJobPositionLookupAsync, not the raw title.
    /// </summary>
    public class JobPositionLookUpDto : EntityDto<int>
    {
        /// <summary>
        /// Only this property and Id are set by the service's hand-made projection.
        /// </summary>
        public string? JobTitle { get; set; }
    }
        
    public class PortLookUpDto : EntityDto<int>
    {
        /// <summary>
        /// PortNo comes from the same machine rows as the IP address list, so Id links a port to
        /// its address.
        /// </summary>
        public string? PortNo { get; set; }
    }

    public class MachineNameTypeLookupDto : EntityDto<int>
    {
        /// <summary>
        /// MachineName is mapped from those same machine rows, so its Id matches the IP and port
        /// lists.
        /// </summary>
        public string? MachineName { get; set; }
    }
    
    public class NationalityLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class ProvinceLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// CompanyCode and Name are both filled through the mapping profile, unlike the branch list,
    /// which is projected by hand.
    /// </summary>
    public class CompanyLookupDto : EntityDto<int>
    {
        /// <summary>
        /// GetCompanyLookupAsync fills this from Company rows, and it stays null if the profile
        /// maps nothing to it.
        /// </summary>
        public string? CompanyCode { get; set; }
        public string? Name { get; set; }
    }

    /// <summary>
    /// In the shown branch lookup only Id and Name are set. Name already contains the branch code
    /// as its prefix.
    /// </summary>
    public class BranchLookupDto : EntityDto<int>
    {
        public string? BranchCode { get; set; }
        public string? Name { get; set; }
    }

    public class BankLookupDTO : EntityDto<int>
    {
        /// <summary>
        /// BankCode is set only if the Bank mapping profile supplies a value for it.
        /// </summary>
        public string? BankCode { get; set; }
        public string? Name { get; set; }
    }

    public class LoanStatusLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AccountTypeLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// Three service methods return this same class (all accounts, Transectional accounts of one
    /// type, and Header accounts), so an item does not show which filter produced it.
    /// </summary>
    public class ChartOfAccountLookupDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// The Reference DTOs below carry the same id/name shape as the lookup DTOs. They are declared
    /// separately from the Lookup DTOs, so changing one does not change the other.
    /// </summary>
    public class CountryReferenceDto : EntityDto<int>
    {
        /// <summary>
        /// This property is non-nullable but has no initializer, so a constructed instance holds
        /// null until it is assigned.
        /// </summary>
        public string Name { get; set; }
    }

    public class DepartmentReferenceDto : EntityDto<int>
    {
        /// <summary>
        /// The text here lives in DepartmentName, not Name, so consumers must read that member.
        /// </summary>
        public string DepartmentName { get; set; }
    }

    /// <summary>
    /// The field is named DVName, not Name, so any mapping to it must target that member
    /// explicitly.
    /// </summary>
    public class DesignationReferenceDto : EntityDto<int>
    {
        public string DVName { get; set; }
    }

    public class GenderReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class QualificationCertificationReferenceDto : EntityDto<int>
    {
        public string Name { get; set; }
    }

    public class QualificationEducationReferenceDto : EntityDto<int>
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// This has the same shape as QualificationEducationReferenceDto and is kept as its own type.
    /// </summary>
    public class QualificationEducationByIdReferenceDto : EntityDto<int>
    {
        public string Name { get; set; }
    }

    public class QualificationLanguageReferenceDto : EntityDto<int>
    {
        public string Name { get; set; }
    }

    public class LanguageReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class MaritalStatusReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class NationalityReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class BloodGroupReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class VehicleTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class LoanTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class AssetsTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class CurrencyTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class ExpensesCategoryReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class PaymentMethodReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class RecruitmentBenifitReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class EducationLevelReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class ExperienceLevelReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class JobFunctionReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }
    public class CityReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

        public class LeaveWorkingDayReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// GetShiftLookupAsync builds ShiftTypeLookupDto, not this class, so the composed time label
    /// does not apply here.
    /// </summary>
    public class ShiftTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

  

  
    public class AttendanceStatusReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class AttendanceTypeReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class JobPositionReferenceDto : EntityDto<int>
    {
        /// <summary>
        /// GetJobPositionLookupAsync builds JobPositionLookUpDto, so the "code title" join does not
        /// apply to this property.
        /// </summary>
        public string? JobTitle { get; set; }
    }
    /// <summary>
    /// This has the same Id and Name shape as NationalityReferenceDto under a different name.
    /// </summary>
    public class NationalityReferenceGetListBasicDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class ProvinceReferenceDto : EntityDto<int>
    {
        public string? Name { get; set; }
    }

    public class CompanyReferenceDto : EntityDto<int>
    {
        public string? CompanyCode { get; set; }
        public string? Name { get; set; }
    }

    public class BranchReferenceDto : EntityDto<int>
    {
        /// <summary>
        /// Here the branch code has its own property, unlike the composed Name that
        /// GetBranchLookupAsync produces for BranchLookupDto.
        /// </summary>
        public string? BranchCode { get; set; }
        public string? Name { get; set; }
    }

    public class BankReferenceDto : EntityDto<int>
    {
        public string? BankCode { get; set; }
        public string? Name { get; set; }
    }

    public class EmployeeLookupDto : EntityDto<int>
    {
        /// <summary>
        /// Both employee lookups set this to "name - (code)". For example, name "Sara" with code
        /// "E07" gives "Sara - (E07)".
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// GetEmployeeLookupAsync sets this to an empty string, never null, when the code is
        /// missing. GetEmployeeFromDepartmentLookupAsync leaves it null.
        /// </summary>
        public string? EmployeeCode { get; set; }
    }

    public class GradeLookupDto : EntityDto<int>
    {
        /// <summary>
        /// GetGradeLookupAsync fills this from Grade rows through the mapping profile.
        /// </summary>
        public string? Name { get; set; }
    }
}
