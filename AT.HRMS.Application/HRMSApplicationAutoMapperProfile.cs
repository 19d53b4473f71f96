/*
 * Configures AutoMapper conversions between the HRMS domain entities and the DTOs the application
 * layer sends and receives. Every map is registered in one constructor. Most entities follow a
 * three-way pattern: entity to a full Dto for reads, CreateUpdate Dto to entity for writes, and
 * entity to a Lookup Dto for selection lists. Members with matching names are copied by
 * AutoMapper's naming convention. ForMember overrides appear only where a name differs, a date
 * becomes text, or a comma-separated id string must become a list and back. The profile keeps no
 * state; its maps are only read once it is loaded into a mapper configuration.
 */
using AutoMapper;
using AT.HRMS.AdvanceBulks;
using AT.HRMS.Advance_Amounts.Advance_Payment;
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.Allownce.AllowncesRecords;
using AT.HRMS.Allownce.FuelAllowance;
using AT.HRMS.Attendances;
using AT.HRMS.AttendanceStatusess;
using AT.HRMS.AttendanceMachine;
using AT.HRMS.AttendanceTypes;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsClearance;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetNonConsumables;
using AT.HRMS.AssetsManagement.OwnerShipTypes;
using AT.HRMS.AssetsManagement.VehicleTypes;
using AT.HRMS.BankDetails;
using AT.HRMS.Cities;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.Documents;
using AT.HRMS.DependentRelations;
using AT.HRMS.Banks;
using AT.HRMS.Countries;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Employee.BloodGroups;
using AT.HRMS.Employee.CurrentInfo;
using AT.HRMS.Employee.Depandents;
using AT.HRMS.Employee.DepartmentClearance;
using AT.HRMS.Employee.Educations;
using AT.HRMS.Employee.EmployeeDocuments;
using AT.HRMS.Employee.EmployeeLanguages;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.EmploymentTypes;
using AT.HRMS.Employee.FinalSettlement;
using AT.HRMS.Employee.History;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Employee.Travel.TravelRecord;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.Employee.PayGrade;
using AT.HRMS.Employee.PayGrades;
using AT.HRMS.Employee.Skills;
using AT.HRMS.Employee.States;
using AT.HRMS.Employee.Travel.TravelWay;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Expenses.ExpenseTransactions;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.FineManagement.FineAmounts;
using AT.HRMS.Fine_Management.FineAmounts;
using AT.HRMS.FineManagement.FineTimes;
using AT.HRMS.Genders;
using AT.HRMS.Languages;
using AT.HRMS.LanguageSkills;
using AT.HRMS.LookUps;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanApprovals;
using AT.HRMS.Loan.LoanApproves;
using AT.HRMS.Loan.LoanGuarantors;
using AT.HRMS.Loan.LoanReturnDetails;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanTypes;
using AT.HRMS.Loan.Status;
using AT.HRMS.Loan.SettlementInstallmentDetails;
using AT.HRMS.Loan.SettlementInstallments;
using AT.HRMS.LeaveSetting.Application;
using AT.HRMS.LeaveSetting.Approval;
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.LeaveSetting.Holiday;
using AT.HRMS.LeaveSetting.Period;
using AT.HRMS.LeaveSetting.Policy;
using AT.HRMS.LeaveSetting.Status;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Nationalities;
using AT.HRMS.OverTime.OverTimeCategories;
using AT.HRMS.OverTime.OffdayWorks;
using AT.HRMS.OverTime.OvertimeRecords;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.CompanyTypes;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.DesignationTypes;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Organization.ChartOfAccounts;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;
using AT.HRMS.PayRoll.SalarySheetMasters;
using AT.HRMS.PayRoll.SalarySheets;
using AT.HRMS.Provinces;
using AT.HRMS.Qualification.Certifications;
using AT.HRMS.Qualification.Educations;
using AT.HRMS.Qualification.Languages;
using AT.HRMS.Qualification.Skills;
using AT.HRMS.Recruitment.Candidates;
using AT.HRMS.Recruitment.Candidates.Educations;
using AT.HRMS.Recruitment.Candidates.Experiences;
using AT.HRMS.Recruitment.EducationLevels;
using AT.HRMS.Recruitment.ExperienceLevels;
using AT.HRMS.Recruitment.JobFunctions;
using AT.HRMS.Recruitment.JobPositions;
using AT.HRMS.Recruitment.RecruitmentBenifits;
using AT.HRMS.States;
using AT.HRMS.SalaryTypes;
using AT.HRMS.SalaryTypes.SalaryPaymentTypes;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.VisitorTransaction.VisitorTransactions;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using Volo.Abp.PermissionManagement;

namespace AT.HRMS;

/// <summary>
/// A Profile subclass. AutoMapper builds these maps only when the profile is added to a
/// configuration. Mapping a type pair that has no CreateMap call here or in another loaded profile
/// fails at run time with a missing-map error.
/// </summary>
public class HRMSApplicationAutoMapperProfile : Profile
{
    /// <summary>
    /// The order of the CreateMap calls does not matter to AutoMapper, because nested maps are
    /// resolved only after every call has been recorded. The Candidate map below relies on the
    /// Education and Experience element maps registered near the end. The CompanyType lookup above
    /// shows the rename pattern used by several lookups: its TypeName is copied into the DTO's Name
    /// member.
    /// </summary>
    public HRMSApplicationAutoMapperProfile()
    {
        /* You can configure your AutoMapper mapping configuration here.
         * Alternatively, you can split your mapping configurations
         * into multiple profile classes for a better organization. */


        CreateMap<CompanyType, CompanyTypeLookupDto>()
            .ForMember(d => d.Name, opt => opt.MapFrom(e => e.TypeName));
        // Company, Designation, Department and Shift use the plain pattern with no overrides. Each
        // DTO member is filled only if an entity member has the same name. A property renamed on
        // one side stays at its default value, and nothing reports this unless configuration
        // validation is run.
        CreateMap<Company, CompanyDto>();
        CreateMap<CreateUpdateCompanyDto, Company>();
        CreateMap<Company, CompanyLookupDto>();

        CreateMap<DesignationType, DesignationTypeLookupDto>();
        CreateMap<Designation, DesignationDto>();
        CreateMap<CreateUpdateDesignationDto, Designation>();
        CreateMap<Designation, DesignationLookupDto>();

        CreateMap<Department, DepartmentDto>();
        CreateMap<CreateUpdateDepartmentDto, Department>();
        CreateMap<Department, DepartmentLookupDto>();

        CreateMap<Shift, ShiftDto>();
        CreateMap<CreateUpdateShiftDto, Shift>();
        CreateMap<Shift, ShiftTypeLookupDto>();

        CreateMap<QualificationSkill, QualificationSkillDto>();
        CreateMap<CreateUpdateQualificationSkillDto, QualificationSkill>();
        CreateMap<QualificationSkill, QualificationSkillLookupDto>();

        CreateMap<QualificationEducation, QualificationEducationDto>();
        CreateMap<CreateUpdateQualificationEducationDto, QualificationEducation>();
        CreateMap<QualificationEducation, QualificationEducationLookupDto>();

        CreateMap<QualificationLanguage, QualificationLanguageDto>();
        CreateMap<CreateUpdateQualificationLanguageDto, QualificationLanguage>();
        CreateMap<QualificationLanguage, QualificationLanguageLookupDto>();

        CreateMap<QualificationCertification, QualificationCertificationDto>();
        CreateMap<CreateUpdateQualificationCertificationDto, QualificationCertification>();
        CreateMap<QualificationCertification, QualificationCertificationLookupDto>();

        CreateMap<LeaveType, LeaveTypeDto>();
        CreateMap<CreateUpdateLeaveTypeDto, LeaveType>();
        CreateMap<LeaveType, LeaveTypeLookupDto>();

        // Both period bounds are written as "yyyy-MM-dd" text and the time of day is dropped. Two
        // values on the same day at different hours therefore produce identical strings.
        CreateMap<LeavePeriod, LeavePeriodDto>()
             .ForMember(d => d.FromDate, opt => opt.MapFrom(s => s.FromDate.ToString("yyyy-MM-dd")))
             .ForMember(d => d.ToDate, opt => opt.MapFrom(s => s.ToDate.ToString("yyyy-MM-dd")));

        CreateMap<CreateUpdateLeavePeriodDto, LeavePeriod>();
        CreateMap<LeavePeriod, LeavePeriodLookupDto>();

        CreateMap<LeaveDayStatus, LeaveDayStatusDto>();
        CreateMap<CreateUpdateLeaveDayStatusDto, LeaveDayStatus>();
        CreateMap<LeaveDayStatus, LeaveDayStatusLookupDto>();

        CreateMap<LeaveWorkingDay, LeaveWorkingDayDto>();
        CreateMap<CreateUpdateLeaveWorkingDayDto, LeaveWorkingDay>();
        CreateMap<LeaveWorkingDay, LeaveWorkingDayLookupDto>();

        // ToString(format) is called directly on HolidayDate, so it is a plain DateTime. The
        // nullable employee dates below first need GetValueOrDefault.
        CreateMap<LeaveHoliday, LeaveHolidayDto>()
        .ForMember(d => d.HolidayDate, opt => opt.MapFrom(s => s.HolidayDate.ToString("yyyy-MM-dd")));
        CreateMap<CreateUpdateLeaveHolidayDto, LeaveHoliday>();
        // Turns a holiday into a calendar event. Id becomes its string form, Name becomes Title
        // and ColorCode becomes BackgroundColor. Start and End both receive the same holiday date,
        // so each holiday appears as a single-day event.
        CreateMap<LeaveHoliday, EventInputDto>()
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.Id.ToString()))
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.Name))
            .ForMember(d => d.Start, opt => opt.MapFrom(s => s.HolidayDate.ToString("yyyy-MM-dd")))
            .ForMember(d => d.End, opt => opt.MapFrom(s => s.HolidayDate.ToString("yyyy-MM-dd")))
            .ForMember(d => d.BackgroundColor, opt => opt.MapFrom(s => s.ColorCode));

        CreateMap<LeavePolicy, LeavePolicyDto>();
        CreateMap<CreateUpdateLeavePolicyDto, LeavePolicy>();
        CreateMap<LeaveStatus, LeaveStatusDto>();
        CreateMap<CreateUpdateLeaveStatusDto, LeaveStatus>();
        CreateMap<LeaveStatus, LeaveStatusLookupDto>();
        // Leave applications expose FromDate and ToDate in the same "yyyy-MM-dd" text as leave
        // periods. With four-digit years, comparing these strings in text order gives the same
        // result as comparing the dates.
        CreateMap<LeaveApplication, LeaveApplicationDto>()
                    .ForMember(d => d.FromDate, opt => opt.MapFrom(s => s.FromDate.ToString("yyyy-MM-dd")))
            .ForMember(d => d.ToDate, opt => opt.MapFrom(s => s.ToDate.ToString("yyyy-MM-dd")));
        CreateMap<CreateUpdateLeaveApplicationDto, LeaveApplication>();
        CreateMap<ApplicationApproval, ApplicationApprovalDto>();
        CreateMap<CreateUpdateApplicationApprovalDto, ApplicationApproval>();

        CreateMap<Gender, GenderLookupDto>();
        CreateMap<Country, CountryLookupDto>();
        // MaritalStatus, Employee and VisitorTransaction are written with their namespace path
        // because each type shares its name with a namespace under AT.HRMS. Inside this namespace
        // a bare name would resolve to that namespace, not to the class.
        CreateMap<MaritalStatus.MaritalStatus, MaritalStatusLookupDto>();
        // Nullable dates go through GetValueOrDefault before formatting, so a missing value never
        // reaches the DTO as null. It arrives as the text of DateTime.MinValue instead: an
        // employee with no CNICExpiry gets "0001-01-01", and the same holds for Birthday, licence
        // expiry, joining and confirmation dates.
        CreateMap<Employee.Employees.Employee, EmployeeDto>()
    .ForMember(dest => dest.BranchId, opt => opt.MapFrom(src => src.BranchId))
    .ForMember(d => d.Birthday, opt => opt.MapFrom(s => s.Birthday.GetValueOrDefault().ToString("yyyy-MM-dd")))
     .ForMember(d => d.CNICExpiry, opt => opt.MapFrom(s => s.CNICExpiry.GetValueOrDefault().ToString("yyyy-MM-dd")))
     .ForMember(d => d.DrivingLicenseExpiry, opt => opt.MapFrom(s => s.DrivingLicenseExpiry.GetValueOrDefault().ToString("yyyy-MM-dd")))
     .ForMember(d => d.JoiningDate, opt => opt.MapFrom(s => s.JoiningDate.GetValueOrDefault().ToString("yyyy-MM-dd")))
     .ForMember(d => d.ConfirmationDate, opt => opt.MapFrom(s => s.ConfirmationDate.GetValueOrDefault().ToString("yyyy-MM-dd")));

        // Only BranchId is configured explicitly on the write side. Every other employee member is
        // taken from the DTO by matching name.
        CreateMap<CreateUpdateEmployeeDto, Employee.Employees.Employee>()
    .ForMember(dest => dest.BranchId, opt => opt.MapFrom(src => src.BranchId));

        CreateMap<Employee.Employees.Employee, EmployeeLookupDto>();
        CreateMap<Language, LanguageLookupDto>();
        CreateMap<LanguageSkill, LanguageSkillLookupDto>();
        // StartDate and EndDate follow the same null rule, so an education record with no EndDate
        // shows "0001-01-01" rather than an empty value.
        CreateMap<EmployeeEducation, EmployeeEducationDto>()
            .ForMember(d => d.StartDate, opt => opt.MapFrom(s => s.StartDate.GetValueOrDefault().ToString("yyyy-MM-dd")))
            .ForMember(d => d.EndDate, opt => opt.MapFrom(s => s.EndDate.GetValueOrDefault().ToString("yyyy-MM-dd")));
        CreateMap<CreateUpdateEmployeeEducationDto, EmployeeEducation>();
        CreateMap<EmployeeLanguage, EmployeeLanguageDto>();
        CreateMap<CreateUpdateEmployeeLanguageDto, EmployeeLanguage>();
        CreateMap<EmployeeSkill, EmployeeSkillDto>();
        CreateMap<CreateUpdateEmployeeSkillDto, EmployeeSkill>();
        CreateMap<DepandentRelation, DepandentRelationLookupDto>();
        // WorkFrom and WorkTo are formatted directly, so they are required dates. ResignedAt is
        // nullable and becomes "0001-01-01" when no resignation date is stored.
        CreateMap<EmployeeHistory, EmployeeHistoryDto>()
            .ForMember(d => d.WorkFrom, opt => opt.MapFrom(s => s.WorkFrom.ToString("yyyy-MM-dd")))
            .ForMember(d => d.WorkTo, opt => opt.MapFrom(s => s.WorkTo.ToString("yyyy-MM-dd")))
            .ForMember(d => d.ResignedAt, opt => opt.MapFrom(s => s.ResignedAt.GetValueOrDefault().ToString("yyyy-MM-dd")));


        CreateMap<CreateUpdateEmployeeHistoryDto, EmployeeHistory>();
        CreateMap<EmployeeDepandent, EmployeeDepandentDto>();
        CreateMap<CreateUpdateEmployeeDepandentDto, EmployeeDepandent>();
        CreateMap<EmployeePayGrade, EmployeePayGradeDto>();
        CreateMap<CreateUpdateEmployeePayGradeDto, EmployeePayGrade>();
        CreateMap<EmployeePayGrade, EmployeePayGradeLookupDto>();
        CreateMap<EmployeeStatus, EmployeeStatusLookupDto>();
        // On the entity, OffDayId is one comma-separated string of working-day ids; in the DTO it
        // is a list of lookup items. Splitting with RemoveEmptyEntries skips blank pieces, so
        // "1,,3" yields ids 1 and 3 and an empty string yields an empty list. Each piece goes
        // through int.Parse, which throws FormatException on a non-numeric piece and so fails the
        // whole map. Name is set to an empty string; only Id carries data.
        CreateMap<EmployeeCurrentInfo, EmployeeCurrentInfoDto>()
    .ForMember(
        dest => dest.OffDayId,
        opt => opt.MapFrom(
            src => src.OffDayId.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(id => new LeaveWorkingDayLookupDto { Id = int.Parse(id), Name = "" }).ToList()
        )
    );


        // The write side joins the incoming OffDayId items with a bare comma. For example, ids 2,
        // 5 and 6 become "2,5,6", the form the read map above splits back. Both maps must use the
        // same separator, or stored values can no longer be read back.
        CreateMap<CreateUpdateEmployeeCurrentInfoDto, EmployeeCurrentInfo>()
    .ForMember(dest => dest.OffDayId,
               opt => opt.MapFrom(src => string.Join(",", src.OffDayId)));
        CreateMap<DocumentType, DocumentTypeLookupDto>();
        // A document with no ValidUntill value is shown as "0001-01-01", following the same
        // GetValueOrDefault rule.
        CreateMap<EmployeeDocument, EmployeeDocumentDto>().ForMember(d => d.ValidUntill, opt => opt.MapFrom(s => s.ValidUntill.GetValueOrDefault().ToString("yyyy-MM-dd")));
        CreateMap<CreateUpdateEmployeeDocumentDto, EmployeeDocument>();
        CreateMap<AllowanceType, AllowanceTypeDto>();
        CreateMap<CreateUpdateAllowanceTypeDto, AllowanceType>();
        CreateMap<AllowanceType, AllowanceTypeLookupDto>();
        CreateMap<SalaryType, SalaryTypeDto>();
        CreateMap<CreateUpdateSalaryTypeDto, SalaryType>();
        CreateMap<SalaryType, SalaryTypeLookupDto>();
        CreateMap<EmployeeBenifit, EmployeeBenifitDto>();
        CreateMap<CreateUpdateEmployeeBenifitDto, EmployeeBenifit>();
        CreateMap<EmployeeTravelWay, EmployeeTravelWayDto>();
        CreateMap<CreateUpdateEmployeeTravelWayDto, EmployeeTravelWay>();
        CreateMap<EmployeeTravelWay, EmployeeTravelWayLookupDto>();
        // TravelDate and ReturnDate are handled the same way, so a trip with no ReturnDate yields
        // "0001-01-01" rather than null.
        CreateMap<EmployeeTravelRecord, EmployeeTravelRecordDto>()
            .ForMember(t => t.TravelDate, opt => opt.MapFrom(e => e.TravelDate.GetValueOrDefault().ToString("yyyy-MM-dd")))
            .ForMember(t => t.ReturnDate, opt => opt.MapFrom(e => e.ReturnDate.GetValueOrDefault().ToString("yyyy-MM-dd")));
        CreateMap<CreateUpdateEmployeeTravelRecordDto, EmployeeTravelRecord>();

        CreateMap<VisitorType, VisitorTypeDto>();
        CreateMap<CreateUpdateVisitorTypeDto, VisitorType>();
        CreateMap<VisitorType, VisitorTypeLookupDto>();

        CreateMap<VisitorItem, VisitorItemDto>();
        CreateMap<CreateUpdateVisitorItemDto, VisitorItem>();

        CreateMap<VisitorTransaction.VisitorTransactions.VisitorTransaction, VisitorTransactionDto>();
        CreateMap<CreateUpdateVisitorTransactionDto, VisitorTransaction.VisitorTransactions.VisitorTransaction>();
        // Loan types, approvals, applications, advances and fines map purely by name in both
        // directions. Renaming an entity property therefore means renaming it in both of its DTOs.
        CreateMap<LoanType, LoanTypeDto>();
        CreateMap<CreateUpdateLoanTypeDto, LoanType>();
        CreateMap<LoanType, LoanTypeLookupDto>();

        //LOAN MANAGMENT
        CreateMap<LoanApproved, LoanApprovedDto>();
        CreateMap<CreateUpdateLoanApprovedDto, LoanApproved>();
        CreateMap<LoanApplication, LoanApplicationDto>();
        CreateMap<CreateUpdateLoanApplicationDto, LoanApplication>();
        CreateMap<AdvancePayment, AdvancePaymentDto>();
        CreateMap<CreateUpdateAdvancePaymentDto, AdvancePayment>();
        CreateMap<FineAmount, FineAmountDto>();
        CreateMap<CreateUpdateFineAmountDto, FineAmount>();
        CreateMap<FineTime, FineTimeDto>();
        CreateMap<CreateUpdateFineTimeDto, FineTime>();
        //OVERTIME CATEGORY

        CreateMap<OvertimeCategory, OvertimeCategoryDto>();
        // Overtime categories, overtime records, off-day work, allowance records and fuel rates
        // also rely on name matching alone, with no overrides.
        CreateMap<CreateUpdateOvertimeCategoryDto, OvertimeCategory>();

        CreateMap<OvertimeRecord, OvertimeRecordDto>();
        CreateMap<CreateUpdateOvertimeRecordDto, OvertimeRecord>();

        CreateMap<OffdayWork, OffdayWorkDto>();
        CreateMap<CreateUpdateOffdayWorkDto, OffdayWork>();

        CreateMap<AllowncesRecord, AllowncesRecordDto>();
        CreateMap<CreateUpdateAllowncesRecordDto, AllowncesRecord>();

        CreateMap<FuelRate, FuelRateDto>();
        CreateMap<CreateUpdateFuelRateDto, FuelRate>();

        //ASSESTS MANAGEMENT
        CreateMap<AssetsType, AssetsTypeDto>();
        CreateMap<CreateUpdateAssetsTypeDto, AssetsType>();
        CreateMap<AssetsType, AssetsTypeLookUpDto>();

        CreateMap<AssetsInventory, AssetsInventoryDto>();
        CreateMap<CreateUpdateAssetsInventoryDto, AssetsInventory>();
        // Inventory lookups take Name from AssetsName; all other lookup members are still matched
        // by name.
        CreateMap<AssetsInventory, AssetsInventoryLookupDto>().ForMember(d => d.Name, opt => opt.MapFrom(e => e.AssetsName));

        CreateMap<AssetNonConsumable, AssetNonConsumableLookupDto>();

        CreateMap<AssetsAllocation, AssetsAllocationDto>();
        CreateMap<CreateUpdateAssetsAllocationDto, AssetsAllocation>();

        //EXPENSE MANAGEMENT
        CreateMap<ExpenseCategory, ExpenseCategoryDto>();
        CreateMap<CreateUpdateExpenseCategoryDto, ExpenseCategory>();
        CreateMap<ExpenseCategory, ExpensesCategoryLookUpDto>();

        CreateMap<PaymentMethod, PaymentMethodDto>();
        CreateMap<CreateUpdatePaymentMethodDto, PaymentMethod>();
        CreateMap<PaymentMethod, PaymentMethodLookUpDto>();

        CreateMap<CurrencyType, CurrencyTypeDto>();
        CreateMap<CreateUpdateCurrencyTypeDto, CurrencyType>();
        CreateMap<CurrencyType, CurrencyTypeLookUpDto>();

        CreateMap<ExpenseTransaction, ExpenseTransactionDto>();
        CreateMap<CreateUpdateExpenseTransactionDto, ExpenseTransaction>();

        //RECRUITMENT
        CreateMap<ExperienceLevel, ExperienceLevelDto>();
        CreateMap<CreateUpdateExperienceLevelDto, ExperienceLevel>();
        // Experience and education levels store their label as Title, so both of their lookup maps
        // copy Title into Name.
        CreateMap<ExperienceLevel, ExperienceLevelLookUpDto>().ForMember(d => d.Name, opt => opt.MapFrom(e => e.Title));

        CreateMap<EducationLevel, EducationLevelDto>();
        CreateMap<CreateUpdateEducationLevelDto, EducationLevel>();
        CreateMap<EducationLevel, EducationLevelLookUpDto>().ForMember(d => d.Name, opt => opt.MapFrom(e => e.Title));

        CreateMap<JobFunction, JobFunctionDto>();
        CreateMap<CreateUpdateJobFunctionDto, JobFunction>();
        CreateMap<JobFunction, JobFunctionLookUpDto>();

        CreateMap<RecruitmentBenifit, RecruitmentBenifitDto>();
        CreateMap<CreateUpdateRecruitmentBenifitDto, RecruitmentBenifit>();
        CreateMap<RecruitmentBenifit, RecruitmentBenifitLookUpDto>();

        CreateMap<EmploymentType, EmploymentTypeDto>();
        CreateMap<CreateUpdateEmploymentTypeDto, EmploymentType>();
        CreateMap<EmploymentType, EmploymentTypeLookupDto>();

        // BenifitIds uses the same comma-separated encoding as OffDayId. The stored string is
        // split, blank entries are dropped, and each piece is parsed with int.Parse into a lookup
        // item with an empty Name. For example, "4,7" gives two items with Ids 4 and 7, and a
        // non-numeric piece throws.
        CreateMap<JobPosition, JobPositionDto>()
    .ForMember(
        dest => dest.BenifitIds,
        opt => opt.MapFrom(src => src.BenifitIds.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(id => new RecruitmentBenifitLookUpDto { Id = int.Parse(id), Name = "" }).ToList())
    );

        // Incoming benefit ids are joined with "," into the stored string so the read map above
        // can split them. The two sides must change together.
        CreateMap<CreateUpdateJobPositionDto, JobPosition>()
            .ForMember(dest => dest.BenifitIds,
                       opt => opt.MapFrom(src => string.Join(",", src.BenifitIds)));

        CreateMap<JobPosition, JobPositionLookUpDto>();

        CreateMap<City, CityDto>();
        CreateMap<CreateUpdateCityDto, City>();
        CreateMap<City, CityLookUpDto>();

        // The entity's Educations and Experiences collections are copied into EducationsDto and
        // ExperiencesDto. Each element is mapped through an element map such as Education to
        // EducationsDto and Experience to ExperiencesDto, registered near the end. Without those
        // element maps this map fails.
        CreateMap<Candidate, CandidateDto>()
       .ForMember(dest => dest.EducationsDto, opt => opt.MapFrom(src => src.Educations))
       .ForMember(dest => dest.ExperiencesDto, opt => opt.MapFrom(src => src.Experiences));


        // This write map has no overrides, so nested education and experience lists reach the
        // entity only if the DTO uses the entity's member names.
        CreateMap<CreateUpdateCandidateDto, Candidate>();

        CreateMap<AttendanceStatus, AttendanceStatusDto>();
        CreateMap<CreateUpdateAttendenceStatusDto, AttendanceStatus>();
        CreateMap<AttendanceStatus, AttendanceStatusLookupDto>();

        CreateMap<AttendanceType, AttendanceTypeDto>();
        // EmployeeCode is read from the Employee navigation's Code. It can only be filled when
        // that navigation was loaded together with the attendance row.
        CreateMap<Attendance, AttendanceDto>()
            .ForMember(dest => dest.EmployeeCode, opt => opt.MapFrom(src => src.Employee.Code));

        CreateMap<CreateUpdateAttendanceTypeDto, AttendanceType>();
        CreateMap<AttendanceType, AttendanceTypeLookupDto>();

        CreateMap<Machine, MachineDto>();
        CreateMap<CreateUpdateMachineDto, Machine>();

        // The three Machine lookups are different views of one machine record. For PortLookUpDto,
        // the numeric Port is converted to text with ToString, so port 80 becomes "80".
        CreateMap<Machine, IpAddressLookUpDto>();
        CreateMap<Machine, PortLookUpDto>().ForMember(d => d.PortNo, opt => opt.MapFrom(e => e.Port.ToString()));
        CreateMap<Machine, MachineNameTypeLookupDto>();

        CreateMap<Attendance, AttendanceDto>();
        CreateMap<CreateUpdateAttendanceDto, Attendance>();

        CreateMap<EmployeeBloodGroup, EmployeeBloodGroupDto>();
        CreateMap<CreateUpdateEmployeeBloodGroupDto, EmployeeBloodGroup>();
        CreateMap<EmployeeBloodGroup, EmployeeBloodGroupLookupDto>();

        CreateMap<Nationality, NationalityDto>();
        CreateMap<CreateUpdateNationalityDto, Nationality>();
        CreateMap<Nationality, NationalityLookupDto>();

        CreateMap<Province, ProvinceLookupDto>();
        // Branch
        CreateMap<Branch, BranchDto>();
        CreateMap<CreateUpdateBranchDto, Branch>();
        CreateMap<Branch, BranchLookupDto>();

        CreateMap<State, StateLookUpDto>();

        CreateMap<BankDetail, BankDetailDTO>();

        CreateMap<CreateUpdateBankDetailDTO, BankDetail>();
        CreateMap<Bank, BankLookupDTO>();
        CreateMap<LoanGuarantor, LoanGuarantorDto>();
        CreateMap<CreateUpdateLoanGuarantorDto, LoanGuarantor>();
        CreateMap<LoanApproval, LoanApprovalDto>();
        CreateMap<CreateUpdateLoanApprovalDto, LoanApproval>();
        CreateMap<LoanStatus, LoanStatusDto>();
        CreateMap<CreateUpdateLoanStatusDto, LoanStatus>();
        CreateMap<LoanStatus, LoanStatusLookupDto>();
        CreateMap<SalaryPaymentType, SalaryPaymentTypeLookupDto>();
        CreateMap<AdvanceBulk, AdvanceBulkDto>();
        CreateMap<CreateUpdateAdvanceBulkDto, AdvanceBulk>();
        CreateMap<BulkDetail, BulkDetailDto>();
        CreateMap<CreateUpdateBulkDetailDto, BulkDetail>();
        CreateMap<VehicleType, VehicleTypeLookupDto>();

        // OwnerShipType mappings
        CreateMap<OwnerShipType, OwnerShipTypeLookupDto>();
        // PackSize is named through its namespace path because its namespace is not among the
        // using directives above.
        CreateMap<AssetsManagement.PackSizes.PackSize, PackSizeLookupDto>();
        CreateMap<AssetsAllocationsItem, AssetsAllocationsItemDto>();
        CreateMap<CreateUpdateAssetsAllocationsItemDto, AssetsAllocationsItem>();
        CreateMap<AllowanceItem, AllowanceItemDto>();
        CreateMap<CreateUpdateAllowanceItem, AllowanceItem>();
        CreateMap<EmployeeLedger, EmployeeLedgerDto>();
        CreateMap<CreateUpdateEmployeeLedgerDto, EmployeeLedger>();
        CreateMap<AssetsClearance, AssetsClaranceDto>();
        CreateMap<CreateUpdateAssetsClearanceDto, AssetsClearance>();
        CreateMap<FinalSettlements, FinalSettlementDto>();
        CreateMap<CreateUpdateFinalSettlementDto, FinalSettlements>();
        CreateMap<DepartmentClearances, DepartmentClearanceDto>();
        CreateMap<CreateUpdateLoanInstallmentDto, DepartmentClearances>();
        CreateMap<CreateUpdateDepartmentDto, DepartmentClearances>();
        CreateMap<SalarySheet, SalarySheetDto>();
        CreateMap<CreateUpdateSalarySheetDto, SalarySheet>();
        // Master sheets copy their SalarySheets collection into SalarySheetDtos. Each row goes
        // through the SalarySheet to SalarySheetDto map registered just above.
        CreateMap<SalarySheetMaster, SalarySheetMasterDto>()
    .ForMember(dest => dest.SalarySheetDtos, opt => opt.MapFrom(src => src.SalarySheets));
        // On write, the incoming rows are mapped into the entity's SalarySheets collection through
        // the element map whose source is the DTO row type. A master and its rows are therefore
        // built in one mapping call.
        CreateMap<CreateUpdateSalarySheetMasterDto, SalarySheetMaster>()
            .ForMember(dest => dest.SalarySheets, opt => opt.MapFrom(src => src.SalarySheets));
        CreateMap<SettlementInstallment, SettlementInstallmentDto>();
        CreateMap<CreateUpdateSettlementInstallmentDto, SettlementInstallment>();
        CreateMap<LoanReturn, LoanReturnDto>();
        CreateMap<CreateUpdateLoanReturnDto, LoanReturn>();
        CreateMap<SettlementInstallmentDetail, SettlementInstallmentDetailDto>();
        CreateMap<CreateUpdateSettlementInstallmentDetailDto, SettlementInstallmentDetail>();
        CreateMap<LoanReturnDetail, LoanReturnDetailDto>();
        CreateMap<CreateUpdateLoanReturnDetailDto, LoanReturnDetail>();
        CreateMap<Recruitment.Candidates.Educations.Education, EducationsDto>();
        CreateMap<CreateUpdateEducationDto, Education>();
        CreateMap<AccountType, AccountTypeDto>();
        CreateMap<CreateUpdateAccountTypeDto, AccountType>();
        CreateMap<Experience, ExperiencesDto>();
        CreateMap<CreateUpdateExperienceDto, Experience>();
        // Grade is named by its full path because its namespace is not imported. Its lookup DTO is
        // filled by name only.
        CreateMap<Recruitment.Candidates.Educations.Grades.Grade, GradeLookupDto>();
        CreateMap<ChartOfAccount, ChartOfAccountDto>();
        CreateMap<CreateUpdateChartOfAccountDto, ChartOfAccount>();
        // Account types and chart-of-account entries store their labels as AccountTypeName and
        // AccountName, so each lookup map copies that label into Name.
        CreateMap<AccountType, AccountTypeLookupDto>().ForMember(d => d.Name, opt => opt.MapFrom(e => e.AccountTypeName));
        // Other chart-of-account lookup members are still matched by name, so any further renamed
        // label would need its own ForMember.
        CreateMap<ChartOfAccount, ChartOfAccountLookupDto>().ForMember(d => d.Name, opt => opt.MapFrom(e => e.AccountName));


    }
}
