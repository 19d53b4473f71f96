/*
 * Serves read-only pick-list data. Each public method loads one kind of reference entity through
 * its injected repository and returns it wrapped in a ListResultDto. Most methods hand the loaded
 * list to ObjectMapper, while the employee, shift, job position and branch lookups build their
 * DTOs by hand to compose display labels. Three methods narrow the data: the department-filtered
 * employee list builds one sorted database query, and two chart-of-account methods filter by
 * account nature. Methods share only the repositories set in the constructor and keep no other
 * state, so they can be called in any order.
 */
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.AssetsManagement.AssetNonConsumables;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.AssetsManagement.OwnerShipTypes;
using AT.HRMS.AssetsManagement.PackSizes;
using AT.HRMS.AssetsManagement.VehicleTypes;
using AT.HRMS.AttendanceMachine;
using AT.HRMS.AttendanceStatusess;
using AT.HRMS.AttendanceTypes;
using AT.HRMS.Banks;
using AT.HRMS.Cities;
using AT.HRMS.Countries;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.DependentRelations;
using AT.HRMS.Documents;
using AT.HRMS.Employee.BloodGroups;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.EmploymentTypes;
using AT.HRMS.Employee.PayGrades;
using AT.HRMS.Employee.States;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.Genders;
using AT.HRMS.LanguageSkills;
using AT.HRMS.Languages;
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.LeaveSetting.Period;
using AT.HRMS.LeaveSetting.Status;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.Loan.LoanTypes;
using AT.HRMS.Loan.Status;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Nationalities;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.ChartOfAccounts;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;
using AT.HRMS.Organization.CompanyTypes;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.DesignationTypes;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Provinces;
using AT.HRMS.Qualification.Certifications;
using AT.HRMS.Qualification.Educations;
using AT.HRMS.Qualification.Languages;
using AT.HRMS.Qualification.Skills;
using AT.HRMS.Recruitment.Candidates.Educations.Grades;
using AT.HRMS.Recruitment.EducationLevels;
using AT.HRMS.Recruitment.ExperienceLevels;
using AT.HRMS.Recruitment.JobFunctions;
using AT.HRMS.Recruitment.JobPositions;
using AT.HRMS.Recruitment.RecruitmentBenifits;
using AT.HRMS.SalaryTypes;
using AT.HRMS.SalaryTypes.SalaryPaymentTypes;
using AT.HRMS.States;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LookUps
{
    /// <summary>
    /// Applies to every method in the class. With no policy or role named, any signed-in user may
    /// call any lookup, and anonymous calls are refused before a repository is touched.
    /// </summary>
    [Authorize]
    public class LookUpAppService : HRMSAppService, ILookUpServiceDto
    {
        #region Snippet Code..[ Constructor ]

        /// <summary>
        /// This is a generic ABP repository keyed by int, and only GetCompanyTypeLookupAsync reads
        /// it.
        /// </summary>
        private readonly IRepository<CompanyType, int> _companyTypeRepository;
        private readonly IRepository<DesignationType, int> _designationTypeRepository;
        /// <summary>
        /// Only GetShiftLookupAsync reads this, and its entities must expose Name, CheckInTime and
        /// CheckOutTime for the composed label.
        /// </summary>
        private readonly IShiftRepository _shiftRepository;
        /// <summary>
        /// The field keeps its interface's spelling, and GetDesignationLookupAsync is its one
        /// reader.
        /// </summary>
        private readonly IDesgnationRepository _desgnationRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IQualificationSkillRepository _qualificationSkillRepository;
        private readonly IQualificationLanguageRepository _qualificationLanguageRepository;
        private readonly IQualificationEducationRepository _qualificationEducationRepository;
        private readonly IQualificationCertificationRepository _qualificationCertificationRepository;
        private readonly ILeaveStatusRepository _leaveStatusRepository;
        private readonly ILeaveDayStatusRepository _leaveDayStatusRepository;
        private readonly ILeaveTypeRepository _leaveTypeRepository;
        private readonly ILeavePeriodRepository _leavePeriodRepository;
        private readonly IRepository<Gender, int> _genderRepository;
        /// <summary>
        /// Inside AT.HRMS.LookUps, a bare MaritalStatus names the AT.HRMS.MaritalStatus namespace,
        /// so the entity type is written MaritalStatus.MaritalStatus here and in the mapping call.
        /// </summary>
        private readonly IRepository<MaritalStatus.MaritalStatus, int> _maritalStatusRepository;
        private readonly IRepository<Country, int> _countryRepository;
        /// <summary>
        /// The two employee lookups share this repository. One loads the full set and projects it
        /// in memory, and the other composes a filtered, sorted database query.
        /// </summary>
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IRepository<Language, int> _languageRepository;
        private readonly IRepository<LanguageSkill, int> _languageSkillRepository;
        private readonly IRepository<DepandentRelation, int> _depandentRelationRepository;
        private readonly IRepository<EmploymentType, int> _employmentTypeRepository;
        private readonly IRepository<EmployeePayGrade, int> _employeePayGradeRepository;
        private readonly IRepository<EmployeeStatus, int> _employeeStatusRepository;
        private readonly IRepository<DocumentType, int> _documentTypeRepository;
        private readonly IRepository<EmployeeTravelWay, int> _employeeTravelWayRepository;
        private readonly IRepository<EmployeeBloodGroup, int> _employeeBloodGroupRepository;
        private readonly IRepository<State, int> _stateRepository;
        private readonly IRepository<SalaryPaymentType, int> _salaryPaymentTypeRepository;
        private readonly IRepository<VehicleType, int> _vehicleTypeRepository;
        private readonly IRepository<OwnerShipType, int> _ownerShipTypeRepository;
        private readonly IRepository<AssetNonConsumable, int> _assetNonConsumableRepository;
        private readonly IRepository<PackSize, int> _packSizeRepository;
        /// <summary>
        /// Grade entities come from the recruitment candidate education namespace, and
        /// GetGradeLookupAsync maps them.
        /// </summary>
        private readonly IRepository<Grade, int> _gradeRepository;
        private readonly IAllowanceTypeRepository _allowanceTypeRepository;
        private readonly IVisitorTypeRepository _visitorTypeRepository;
        private readonly ISalaryTypeRepository _salaryTypeRepository;
        private readonly ILoanTypeRepository _loanTypeRepository;
        private readonly IAssetsTypeRepository _assetsTypeRepository;
        private readonly ICurrencyTypeRepository _currencyTypeRepository;
        private readonly IPaymentMethodRepository _paymentMethodRepository;
        private readonly IExpenseCategoryRepository _expenseCategoryRepository;
        private readonly IRecruitmentBenifitRepository _recruitmentBenifitRepository;
        private readonly IEducationLevelRepository _educationLevelRepository;
        private readonly IExperienceLevelRepository _experienceLevelRepository;
        private readonly IJobFunctionRepository _jobFunctionRepository;
        private readonly ILeaveWorkingDayRepository _leaveWorkingDayRepository;
        private readonly IJobPositionRepository _jobPositionRepository;
        private readonly IAttendanceStatusRepository _attendanceStatusRepository;
        private readonly IAttendanceTypeRepository _attendanceTypeRepository;
        /// <summary>
        /// One repository backs three lookups (IP address, port and machine name), and each of them
        /// runs its own query.
        /// </summary>
        private readonly IMachineRepository _machineRepository;
        private readonly INationalityRepository _nationalityRepository;
        private readonly IRepository<Province, int> _provinceRepository;
        private readonly ICompanyRepository _companyRepository;
        /// <summary>
        /// GetBranchLookupAsync reads this and projects the rows by hand rather than through
        /// ObjectMapper.
        /// </summary>
        private readonly IBranchRepository _branchRepository;
        private readonly IRepository<Bank, int> _bankRepository;
        private readonly ILoanStatusRepository _loanStatusRepository;
        private readonly IAssetsInventoryRepository _assetsInventoryRepository;
        private readonly ICityRepository _cityRepository;
        private readonly IAccountTypeRepository _accountTypeRepository;
        /// <summary>
        /// This backs three methods: the unfiltered chart of accounts, the per-type Transectional
        /// list and the Header-only list.
        /// </summary>
        private readonly IChartOfAccountRepository _chartOfAccountRepository;

        /// <summary>
        /// Every repository is supplied by dependency injection. Each parameter must stay paired
        /// with the field of the same name assigned below. Adding a lookup means adding a field, a
        /// parameter, an assignment and a method.
        /// </summary>
        public LookUpAppService(IRepository<CompanyType, int> _companyTypeRepository,
            IRepository<DesignationType, int> _designationTypeRepository,
            IShiftRepository _shiftRepository,
            IDesgnationRepository _desgnationRepository,
            IDepartmentRepository _departmentRepository,
            IQualificationSkillRepository _qualificationSkillRepository,
            IQualificationLanguageRepository _qualificationLanguageRepository,
            IQualificationEducationRepository _qualificationEducationRepository,
            IQualificationCertificationRepository _qualificationCertificationRepository,
            ILeaveStatusRepository _leaveStatusRepository,
            ILeaveDayStatusRepository _leaveDayStatusRepository,
            ILeaveTypeRepository _leaveTypeRepository,
            ILeavePeriodRepository _leavePeriodRepository,
            IRepository<Gender, int> _genderRepository,
            IRepository<MaritalStatus.MaritalStatus, int> _maritalStatusRepository,
            IRepository<Country, int> _countryRepository,
            IEmployeeRepository _employeeRepository,
            IRepository<Language, int> _languageRepository,
            IRepository<LanguageSkill, int> _languageSkillRepository,
            IRepository<DepandentRelation, int> _depandentRelationRepository,
            IRepository<EmploymentType, int> _employmentTypeRepository,
            IRepository<EmployeePayGrade, int> _employeePayGradeRepository,
            IRepository<EmployeeStatus, int> _employeeStatusRepository,
            IRepository<DocumentType, int> _documentTypeRepository,
            IRepository<EmployeeTravelWay, int> _employeeTravelWayRepository,
            IRepository<EmployeeBloodGroup, int> _employeeBloodGroupRepository,
            IRepository<State, int> _stateRepository,
            IRepository<SalaryPaymentType, int> _salaryPaymentTypeRepository,
            IRepository<VehicleType, int> _vehicleTypeRepository,
            IRepository<OwnerShipType, int> _ownerShipTypeRepository,
            IRepository<AssetNonConsumable, int> _assetNonConsumableRepository,
            IRepository<PackSize, int> _packSizeRepository,
            IRepository<Grade, int> _gradeRepository,
            IAllowanceTypeRepository _allowanceTypeRepository,
            IVisitorTypeRepository _visitorTypeRepository,
            ISalaryTypeRepository _salaryTypeRepository,
            ILoanTypeRepository _loanTypeRepository,
            IAssetsTypeRepository _assetsTypeRepository,
            ICurrencyTypeRepository _currencyTypeRepository,
            IPaymentMethodRepository _paymentMethodRepository,
            IExpenseCategoryRepository _expenseCategoryRepository,
            IRecruitmentBenifitRepository _recruitmentBenifitRepository,
            IEducationLevelRepository _educationLevelRepository,
            IExperienceLevelRepository _experienceLevelRepository,
            IJobFunctionRepository _jobFunctionRepository,
            ILeaveWorkingDayRepository _leaveWorkingDayRepository,
            IJobPositionRepository _jobPositionRepository,
            IAttendanceStatusRepository _attendanceStatusRepository,
            IAttendanceTypeRepository _attendanceTypeRepository,
            IMachineRepository _machineRepository,
            INationalityRepository _nationalityRepository,
            IRepository<Province, int> _provinceRepository,
            ICompanyRepository _companyRepository,
            IBranchRepository _branchRepository,
            IRepository<Bank, int> _bankRepository,
            ILoanStatusRepository _loanStatusRepository,
            IAssetsInventoryRepository _assetsInventoryRepository,
            ICityRepository _cityRepository,
            IAccountTypeRepository _accountTypeRepository,
            IChartOfAccountRepository _chartOfAccountRepository)
        {
            // The this. prefix picks the field because the parameter has the same name and hides
            // it. Without the prefix the parameter would be assigned to itself and the field would
            // stay null.
            this._companyTypeRepository = _companyTypeRepository;
            this._designationTypeRepository = _designationTypeRepository;
            this._shiftRepository = _shiftRepository;
            this._desgnationRepository = _desgnationRepository;
            this._departmentRepository = _departmentRepository;
            this._qualificationSkillRepository = _qualificationSkillRepository;
            this._qualificationLanguageRepository = _qualificationLanguageRepository;
            this._qualificationEducationRepository = _qualificationEducationRepository;
            this._qualificationCertificationRepository = _qualificationCertificationRepository;
            this._leaveStatusRepository = _leaveStatusRepository;
            this._leaveDayStatusRepository = _leaveDayStatusRepository;
            this._leaveTypeRepository = _leaveTypeRepository;
            this._leavePeriodRepository = _leavePeriodRepository;
            this._genderRepository = _genderRepository;
            this._maritalStatusRepository = _maritalStatusRepository;
            this._countryRepository = _countryRepository;
            this._employeeRepository = _employeeRepository;
            this._languageRepository = _languageRepository;
            this._languageSkillRepository = _languageSkillRepository;
            this._depandentRelationRepository = _depandentRelationRepository;
            this._employmentTypeRepository = _employmentTypeRepository;
            this._employeePayGradeRepository = _employeePayGradeRepository;
            this._employeeStatusRepository = _employeeStatusRepository;
            this._documentTypeRepository = _documentTypeRepository;
            this._employeeTravelWayRepository = _employeeTravelWayRepository;
            this._employeeBloodGroupRepository = _employeeBloodGroupRepository;
            this._stateRepository = _stateRepository;
            this._salaryPaymentTypeRepository = _salaryPaymentTypeRepository;
            this._vehicleTypeRepository = _vehicleTypeRepository;
            this._ownerShipTypeRepository = _ownerShipTypeRepository;
            this._assetNonConsumableRepository = _assetNonConsumableRepository;
            this._packSizeRepository = _packSizeRepository;
            this._gradeRepository = _gradeRepository;
            this._allowanceTypeRepository = _allowanceTypeRepository;
            this._visitorTypeRepository = _visitorTypeRepository;
            this._salaryTypeRepository = _salaryTypeRepository;
            this._loanTypeRepository = _loanTypeRepository;
            this._assetsTypeRepository = _assetsTypeRepository;
            this._currencyTypeRepository = _currencyTypeRepository;
            this._paymentMethodRepository = _paymentMethodRepository;
            this._expenseCategoryRepository = _expenseCategoryRepository;
            this._recruitmentBenifitRepository = _recruitmentBenifitRepository;
            this._educationLevelRepository = _educationLevelRepository;
            this._experienceLevelRepository = _experienceLevelRepository;
            this._jobFunctionRepository = _jobFunctionRepository;
            this._leaveWorkingDayRepository = _leaveWorkingDayRepository;
            this._jobPositionRepository = _jobPositionRepository;
            this._attendanceStatusRepository = _attendanceStatusRepository;
            this._attendanceTypeRepository = _attendanceTypeRepository;
            this._machineRepository = _machineRepository;
            this._nationalityRepository = _nationalityRepository;
            this._provinceRepository = _provinceRepository;
            this._companyRepository = _companyRepository;
            this._branchRepository = _branchRepository;
            this._bankRepository = _bankRepository;
            this._loanStatusRepository = _loanStatusRepository;
            this._assetsInventoryRepository = _assetsInventoryRepository;
            this._cityRepository = _cityRepository;
            this._accountTypeRepository = _accountTypeRepository;
            this._chartOfAccountRepository = _chartOfAccountRepository;



        }
        #endregion

        /// <summary>
        /// Nothing here catches errors, so a failing query or a missing map reaches the caller as
        /// an exception.
        /// </summary>
        public async Task<ListResultDto<AllowanceTypeLookupDto>> GetAllowanceTypeLookupAsync()
        {
            // Each GetListAsync call below reads every row of its table on every request.
            // ListResultDto carries no total count, so callers cannot tell whether the list is
            // partial.
            var list = await _allowanceTypeRepository.GetListAsync();
            // ObjectMapper uses the AutoMapper profiles. Every entity-to-DTO pair mapped in this
            // class needs a configured map. Without it the call fails at run time, not at compile
            // time.
            return new ListResultDto<AllowanceTypeLookupDto>(
                ObjectMapper.Map<List<Allownce.AllowanceTypes.AllowanceType>, List<AllowanceTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<CompanyTypeLookupDto>> GetCompanyTypeLookupAsync()
        {
            // An empty table gives a ListResultDto whose Items is an empty list, not null.
            var list = await _companyTypeRepository.GetListAsync();

            return new ListResultDto<CompanyTypeLookupDto>(
                ObjectMapper.Map<List<CompanyType>, List<CompanyTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<CountryLookupDto>> GetCountryLookupAsync()
        {
            // There is no OrderBy, so countries come back in whatever order the database returns
            // them. A sorted drop-down must sort them after this call.
            var list = await _countryRepository.GetListAsync();

            return new ListResultDto<CountryLookupDto>(
                ObjectMapper.Map<List<Country>, List<CountryLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<DepandentRelationLookupDto>> GetDepandentRelationLookupAsync()
        {
            // Dependent relations are loaded through the generic repository and mapped without any
            // filter.
            var list = await _depandentRelationRepository.GetListAsync();

            return new ListResultDto<DepandentRelationLookupDto>(
                ObjectMapper.Map<List<DepandentRelation>, List<DepandentRelationLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<DepartmentLookupDto>> GetDepartmentLookupAsync()
        {
            // All departments are returned regardless of company or branch, because no predicate
            // is passed.
            var list = await _departmentRepository.GetListAsync();

            return new ListResultDto<DepartmentLookupDto>(
                ObjectMapper.Map<List<Department>, List<DepartmentLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<DesignationLookupDto>> GetDesignationLookupAsync()
        {
            // Designations are mapped with no filter by department or designation type.
            var list = await _desgnationRepository.GetListAsync();

            return new ListResultDto<DesignationLookupDto>(
                ObjectMapper.Map<List<Designation>, List<DesignationLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<DesignationTypeLookupDto>> GetDesignationTypeLookupAsync()
        {
            // Designation types come from the generic repository, in a separate list from
            // designations.
            var list = await _designationTypeRepository.GetListAsync();

            return new ListResultDto<DesignationTypeLookupDto>(
                ObjectMapper.Map<List<DesignationType>, List<DesignationTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<DocumentTypeLookupDto>> GetDocumentTypeLookupAsync()
        {
            // Document types are returned unfiltered and in repository order.
            var list = await _documentTypeRepository.GetListAsync();

            return new ListResultDto<DocumentTypeLookupDto>(
                ObjectMapper.Map<List<DocumentType>, List<DocumentTypeLookupDto>>(list)
            );
        }

        /// <summary>
        /// Unlike the department variant, this returns every employee, unsorted, and also fills
        /// EmployeeCode.
        /// </summary>
        public async Task<ListResultDto<EmployeeLookupDto>> GetEmployeeLookupAsync()
        {
            // This list is projected by hand instead of through ObjectMapper, so no mapping
            // profile is involved. The whole employee set is loaded before projecting.
            var list = await _employeeRepository.GetListAsync(false);

            // C# string concatenation treats a null Code as empty. Name "Ali" with Code "E01"
            // gives "Ali - (E01)", and with no code it gives "Ali - ()".
            var mappedList = list.Select(e => new EmployeeLookupDto
            {
                Id = e.Id,
                Name = e.Name + " - (" + e.Code + ")",
                EmployeeCode = string.IsNullOrEmpty(e.Code) ? string.Empty : e.Code
            }).ToList();

            // Items keep the order in which the repository returned the employees.
            return new ListResultDto<EmployeeLookupDto>(mappedList);
        }

        public async Task<ListResultDto<EmployeePayGradeLookupDto>> GetEmployeePayGradeLookupAsync()
        {
            // Pay grades come from the generic EmployeePayGrade repository without a filter.
            var list = await _employeePayGradeRepository.GetListAsync();

            return new ListResultDto<EmployeePayGradeLookupDto>(
                ObjectMapper.Map<List<EmployeePayGrade>, List<EmployeePayGradeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<EmployeeStatusLookupDto>> GetEmployeeStatusLookupAsync()
        {
            // Employee statuses are mapped as loaded, and no status is excluded.
            var list = await _employeeStatusRepository.GetListAsync();

            return new ListResultDto<EmployeeStatusLookupDto>(
                ObjectMapper.Map<List<EmployeeStatus>, List<EmployeeStatusLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<EmployeeTravelWayLookupDto>> GetEmployeeTravelWayLookupAsync()
        {
            // Travel ways are read through the generic repository and mapped one to one.
            var list = await _employeeTravelWayRepository.GetListAsync();

            return new ListResultDto<EmployeeTravelWayLookupDto>(
                ObjectMapper.Map<List<EmployeeTravelWay>, List<EmployeeTravelWayLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<EmploymentTypeLookupDto>> GetEmploymentTypeLookupAsync()
        {
            // Employment types come back unfiltered, one DTO per entity.
            var list = await _employmentTypeRepository.GetListAsync();

            return new ListResultDto<EmploymentTypeLookupDto>(
                ObjectMapper.Map<List<EmploymentType>, List<EmploymentTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<GenderLookupDto>> GetGenderLookupAsync()
        {
            // Genders are mapped from the generic repository in database order.
            var list = await _genderRepository.GetListAsync();

            return new ListResultDto<GenderLookupDto>(
                ObjectMapper.Map<List<Gender>, List<GenderLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LanguageLookupDto>> GetLanguageLookupAsync()
        {
            // These Language rows are separate from the qualification languages returned by
            // GetQualificationLanguageLookupAsync.
            var list = await _languageRepository.GetListAsync();

            return new ListResultDto<LanguageLookupDto>(
                ObjectMapper.Map<List<Language>, List<LanguageLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LanguageSkillLookupDto>> GetLanguageSkillLookupAsync()
        {
            // Language skills are mapped without any link to a particular language.
            var list = await _languageSkillRepository.GetListAsync();

            return new ListResultDto<LanguageSkillLookupDto>(
                ObjectMapper.Map<List<LanguageSkill>, List<LanguageSkillLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LeaveDayStatusLookupDto>> GetLeaveDayStatusLookupAsync()
        {
            // LeaveDayStatus, LeavePeriod, LeaveStatus and LeaveType each have their own
            // repository and method, and none of them filters by employee or date.
            var list = await _leaveDayStatusRepository.GetListAsync();

            return new ListResultDto<LeaveDayStatusLookupDto>(
                ObjectMapper.Map<List<LeaveDayStatus>, List<LeaveDayStatusLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LeavePeriodLookupDto>> GetLeavePeriodLookupAsync()
        {
            var list = await _leavePeriodRepository.GetListAsync();

            return new ListResultDto<LeavePeriodLookupDto>(
                ObjectMapper.Map<List<LeavePeriod>, List<LeavePeriodLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LeaveStatusLookupDto>> GetLeaveStatusLookupAsync()
        {
            var list = await _leaveStatusRepository.GetListAsync();

            return new ListResultDto<LeaveStatusLookupDto>(
                ObjectMapper.Map<List<LeaveStatus>, List<LeaveStatusLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LeaveTypeLookupDto>> GetLeaveTypeLookupAsync()
        {
            var list = await _leaveTypeRepository.GetListAsync();

            return new ListResultDto<LeaveTypeLookupDto>(
                ObjectMapper.Map<List<LeaveType>, List<LeaveTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<MaritalStatusLookupDto>> GetMaritalStatusLookupAsync()
        {
            var list = await _maritalStatusRepository.GetListAsync();

            // The doubled name is the namespace followed by the type, as in the field declaration.
            return new ListResultDto<MaritalStatusLookupDto>(
                ObjectMapper.Map<List<MaritalStatus.MaritalStatus>, List<MaritalStatusLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<QualificationCertificationLookupDto>> GetQualificationCertificationLookupAsync()
        {
            // Qualification lists load from four separate repositories (certification, education,
            // language and skill), and each is mapped independently.
            var list = await _qualificationCertificationRepository.GetListAsync();

            return new ListResultDto<QualificationCertificationLookupDto>(
                ObjectMapper.Map<List<QualificationCertification>,
                List<QualificationCertificationLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<QualificationEducationLookupDto>> GetQualificationEducationLookupAsync()
        {
            var list = await _qualificationEducationRepository.GetListAsync();

            return new ListResultDto<QualificationEducationLookupDto>(
                ObjectMapper.Map<List<QualificationEducation>, List<QualificationEducationLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<QualificationLanguageLookupDto>> GetQualificationLanguageLookupAsync()
        {
            var list = await _qualificationLanguageRepository.GetListAsync();

            return new ListResultDto<QualificationLanguageLookupDto>(
                ObjectMapper.Map<List<QualificationLanguage>, List<QualificationLanguageLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<QualificationSkillLookupDto>> GetQualificationSkillLookupAsync()
        {
            var list = await _qualificationSkillRepository.GetListAsync();

            return new ListResultDto<QualificationSkillLookupDto>(
                ObjectMapper.Map<List<QualificationSkill>, List<QualificationSkillLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<SalaryTypeLookupDto>> GetSalaryTypeLookupAsync()
        {
            // SalaryType and SalaryPaymentType are separate lists, and this one reads
            // ISalaryTypeRepository.
            var list = await _salaryTypeRepository.GetListAsync();

            return new ListResultDto<SalaryTypeLookupDto>(
                ObjectMapper.Map<List<SalaryType>, List<SalaryTypeLookupDto>>(list)
            );
        }

        /// <summary>
        /// Builds one composite label per shift instead of mapping, so this method uses no shift
        /// mapping profile.
        /// </summary>
        public async Task<ListResultDto<ShiftTypeLookupDto>> GetShiftLookupAsync()
        {
            var list = await _shiftRepository.GetListAsync();


            // The label packs the shift name and both times into Name, since the DTO has no
            // separate time fields. For example, "Morning - 09:00 - 17:00".
            var dtolist = list.Select(item =>
            {
                // Only hours and minutes are printed, so any seconds stored in either time are
                // left out of the label.
                return new ShiftTypeLookupDto
                {
                    Id = item.Id,
                    Name = $"{item.Name} - {item.CheckInTime:hh\\:mm} - {item.CheckOutTime:hh\\:mm}"
                };
            }).ToList();


            // Shifts are not sorted, so they keep repository order.
            return new ListResultDto<ShiftTypeLookupDto>(dtolist);
        }

        public async Task<ListResultDto<LoanTypeLookupDto>> GetLoanTypeLookupAsync()
        {
            // Loan types load unfiltered, and loan statuses come from GetLoanStatusLookupAsync
            // instead.
            var list = await _loanTypeRepository.GetListAsync();
            return new ListResultDto<LoanTypeLookupDto>(ObjectMapper.Map<List<LoanType>, List<LoanTypeLookupDto>>(list));
        }


        public async Task<ListResultDto<AssetsTypeLookUpDto>> GetAssetsTypeLookupAsync()
        {
            // Asset types are mapped directly, with no filter by ownership or inventory.
            var list = await _assetsTypeRepository.GetListAsync();
            return new ListResultDto<AssetsTypeLookUpDto>(ObjectMapper.Map<List<AssetsType>, List<AssetsTypeLookUpDto>>(list));
        }

        public async Task<ListResultDto<CurrencyTypeLookUpDto>> GetCurrencyTypeLookupAsync()
        {
            // Currency types are returned as loaded, and no default currency is marked.
            var list = await _currencyTypeRepository.GetListAsync();
            return new ListResultDto<CurrencyTypeLookUpDto>(ObjectMapper.Map<List<CurrencyType>, List<CurrencyTypeLookUpDto>>(list));
        }

        public async Task<ListResultDto<ExpensesCategoryLookUpDto>> GetExpenseCategoryLookupAsync()
        {
            var list = await _expenseCategoryRepository.GetListAsync();
            // The ExpenseCategory entity maps to ExpensesCategoryLookUpDto, so the profile must
            // declare that exact pair.
            return new ListResultDto<ExpensesCategoryLookUpDto>(ObjectMapper.Map<List<ExpenseCategory>, List<ExpensesCategoryLookUpDto>>(list));
        }

        public async Task<ListResultDto<PaymentMethodLookUpDto>> GetPaymentMethodLookupAsync()
        {
            var list = await _paymentMethodRepository.GetListAsync();
            // Payment methods come back unfiltered and in repository order.
            return new ListResultDto<PaymentMethodLookUpDto>(ObjectMapper.Map<List<PaymentMethod>, List<PaymentMethodLookUpDto>>(list));
        }

        public async Task<ListResultDto<RecruitmentBenifitLookUpDto>> GetRecruitmentBenifitLookupAsync()
        {
            var list = await _recruitmentBenifitRepository.GetListAsync();
            // Recruitment benefits are mapped one DTO per row.
            return new ListResultDto<RecruitmentBenifitLookUpDto>(ObjectMapper.Map<List<RecruitmentBenifit>, List<RecruitmentBenifitLookUpDto>>(list));
        }

        public async Task<ListResultDto<EducationLevelLookUpDto>> GetEducationLevelsLookupAsync()
        {
            var list = await _educationLevelRepository.GetListAsync();
            // Education levels are read through their own repository and mapped without sorting.
            return new ListResultDto<EducationLevelLookUpDto>(ObjectMapper.Map<List<EducationLevel>, List<EducationLevelLookUpDto>>(list));
        }

        public async Task<ListResultDto<ExperienceLevelLookUpDto>> GetExperienceLevelsLookupAsync()
        {
            var list = await _experienceLevelRepository.GetListAsync();
            // Experience levels are returned unsorted, as the database yields them.
            return new ListResultDto<ExperienceLevelLookUpDto>(ObjectMapper.Map<List<ExperienceLevel>, List<ExperienceLevelLookUpDto>>(list));
        }

        public async Task<ListResultDto<JobFunctionLookUpDto>> GetJobFunctionLookupAsync()
        {
            var list = await _jobFunctionRepository.GetListAsync();
            // Job functions are mapped with no filter by department or position.
            return new ListResultDto<JobFunctionLookUpDto>(ObjectMapper.Map<List<JobFunction>, List<JobFunctionLookUpDto>>(list));
        }

        public async Task<ListResultDto<CityLookUpDto>> GetCityLookupAsync()
        {
            // Cities come back without filtering by state or province, so a dependent drop-down
            // must do its own narrowing.
            var list = await _cityRepository.GetListAsync();
            return new ListResultDto<CityLookUpDto>(ObjectMapper.Map<List<Cities.City>, List<CityLookUpDto>>(list));
        }

        public async Task<ListResultDto<VisitorTypeLookupDto>> GetVisitorTypeLookupAsync()
        {
            // Visitor types are mapped directly from the custom repository.
            var list = await _visitorTypeRepository.GetListAsync();

            return new ListResultDto<VisitorTypeLookupDto>(
                ObjectMapper.Map<List<VisitorType>, List<VisitorTypeLookupDto>>(list)
            );
        }

        /// <summary>
        /// The result is built by hand, so only Id and the joined JobTitle are set on each item.
        /// </summary>
        public async Task<ListResultDto<JobPositionLookUpDto>> GetJobPositionLookupAsync()
        {
            var list = await _jobPositionRepository.GetListAsync();

            // The code and title are joined into the single JobTitle field. Code "JP01" with title
            // "Clerk" gives "JP01 Clerk". A null code leaves a leading space.
            var dtolist = list.Select(b =>
            {
                return new JobPositionLookUpDto
                {
                    Id = b.Id,
                    JobTitle = b.JobCode + " " + b.JobTitle
                };

            }).ToList();

            // Job positions keep repository order, and no sort by code is applied.
            return new ListResultDto<JobPositionLookUpDto>(dtolist);
        }

        public async Task<ListResultDto<LeaveWorkingDayLookupDto>> GetLeaveWorkingDayLookupAsync()
        {
            // Leave working days come from their own repository, unfiltered.
            var list = await _leaveWorkingDayRepository.GetListAsync();
            return new ListResultDto<LeaveWorkingDayLookupDto>(
                ObjectMapper.Map<List<LeaveWorkingDay>, List<LeaveWorkingDayLookupDto>>(list)
            );
        }

        /// <summary>
        /// This method, GetPortLookupAsync and GetMachineNameLookupAsync all read the same machine
        /// table. Each one runs its own query and differs only in the DTO, so the three lists come
        /// back with matching Ids.
        /// </summary>
        public async Task<ListResultDto<IpAddressLookUpDto>> GetIpAddressDayLookupAsync()
        {
            var list = await _machineRepository.GetListAsync();
            // Each machine becomes one IpAddressLookUpDto whose Id is the machine's Id.
            return new ListResultDto<IpAddressLookUpDto>(ObjectMapper.Map<List<Machine>, List<IpAddressLookUpDto>>(list));
        }

        public async Task<ListResultDto<AttendanceStatusLookupDto>> GetAttendanceStatusLookupAsync()
        {
            // Attendance statuses are mapped as loaded.
            var list = await _attendanceStatusRepository.GetListAsync();
            return new ListResultDto<AttendanceStatusLookupDto>(ObjectMapper.Map<List<AttendanceStatus>, List<AttendanceStatusLookupDto>>(list));
        }

        public async Task<ListResultDto<AttendanceTypeLookupDto>> GetAttendanceTypeLookupAsync()
        {
            // Attendance types are returned in repository order, with no filter.
            var list = await _attendanceTypeRepository.GetListAsync();
            return new ListResultDto<AttendanceTypeLookupDto>(ObjectMapper.Map<List<AttendanceType>, List<AttendanceTypeLookupDto>>(list));
        }

        /// <summary>
        /// Calling all three machine lookups costs three separate reads of the same table.
        /// </summary>
        public async Task<ListResultDto<PortLookUpDto>> GetPortLookupAsync()
        {
            // This is the same machine rows as the IP list, mapped to PortLookUpDto, which exposes
            // only PortNo.
            var list = await _machineRepository.GetListAsync();
            return new ListResultDto<PortLookUpDto>(ObjectMapper.Map<List<Machine>, List<PortLookUpDto>>(list));
        }

        /// <summary>
        /// As with the other machine lookups, Ids line up with the IP address and port lists.
        /// </summary>
        public async Task<ListResultDto<MachineNameTypeLookupDto>> GetMachineNameLookupAsync()
        {
            // This is the same machine rows again, mapped to expose only MachineName.
            var list = await _machineRepository.GetListAsync();
            return new ListResultDto<MachineNameTypeLookupDto>(ObjectMapper.Map<List<Machine>, List<MachineNameTypeLookupDto>>(list));
        }

        public async Task<ListResultDto<EmployeeBloodGroupLookupDto>> GetEmployeeBloodGroupLookupAsync()
        {
            // Blood groups are mapped from the generic EmployeeBloodGroup repository.
            var list = await _employeeBloodGroupRepository.GetListAsync();

            return new ListResultDto<EmployeeBloodGroupLookupDto>(
                ObjectMapper.Map<List<EmployeeBloodGroup>, List<EmployeeBloodGroupLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<NationalityLookupDto>> GetNationalityLookupAsync()
        {
            // Nationalities are read through INationalityRepository, and each gets Id and Name
            // from the map.
            var list = await _nationalityRepository.GetListAsync();

            return new ListResultDto<NationalityLookupDto>(
                ObjectMapper.Map<List<Nationality>, List<NationalityLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<ProvinceLookupDto>> GetProvinceLookupAsync()
        {
            // All provinces are returned, not narrowed by country.
            var list = await _provinceRepository.GetListAsync();

            return new ListResultDto<ProvinceLookupDto>(
                ObjectMapper.Map<List<Province>, List<ProvinceLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<CompanyLookupDto>> GetCompanyLookupAsync()
        {
            // CompanyLookupDto gets both code and name from the map, while branches compose their
            // label by hand.
            var list = await _companyRepository.GetListAsync();

            return new ListResultDto<CompanyLookupDto>(
                ObjectMapper.Map<List<Company>, List<CompanyLookupDto>>(list)
            );
        }

        /// <summary>
        /// When the branch code is null the string join treats it as empty, so Name starts with a
        /// space, for example " Main".
        /// </summary>
        public async Task<ListResultDto<BranchLookupDto>> GetBranchLookupAsync()
        {
            var list = await _branchRepository.GetListAsync();

            // The code and name are joined into Name, for example "BR1 Head Office". BranchCode in
            // the DTO is not set by this projection, so it stays null.
            var mappedList = list.Select(b => new BranchLookupDto
            {
                Id = b.Id,
                Name = b.BranchCode + " " + b.Name
            }).ToList();

            // Branches are not sorted, so they keep repository order.
            return new ListResultDto<BranchLookupDto>(mappedList);
        }

        public async Task<ListResultDto<StateLookUpDto>> GetStateLookupAsync()
        {
            // States come back unfiltered through the generic repository.
            var list = await _stateRepository.GetListAsync();

            return new ListResultDto<StateLookUpDto>(
                ObjectMapper.Map<List<State>, List<StateLookUpDto>>(list)
            );
        }

        public async Task<ListResultDto<BankLookupDTO>> GetBankLookupAsync()
        {
            // Banks are mapped to BankLookupDTO, whose BankCode depends on the profile.
            var list = await _bankRepository.GetListAsync();

            return new ListResultDto<BankLookupDTO>(
                ObjectMapper.Map<List<Bank>, List<BankLookupDTO>>(list)
            );
        }

        public async Task<ListResultDto<SalaryPaymentTypeLookupDto>> GetSalaryPaymentTypeLookupAsync()
        {
            // Salary payment types are read from their own generic repository.
            var list = await _salaryPaymentTypeRepository.GetListAsync();

            return new ListResultDto<SalaryPaymentTypeLookupDto>(
                ObjectMapper.Map<List<SalaryPaymentType>, List<SalaryPaymentTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<LoanStatusLookupDto>> GetLoanStatusLookupAsync()
        {
            // Loan statuses are mapped one per row, in repository order.
            var list = await _loanStatusRepository.GetListAsync();

            return new ListResultDto<LoanStatusLookupDto>(
                ObjectMapper.Map<List<LoanStatus>, List<LoanStatusLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<VehicleTypeLookupDto>> GetVehicleTypeLookupAsync()
        {
            // Vehicle types are returned without any filter.
            var list = await _vehicleTypeRepository.GetListAsync();

            return new ListResultDto<VehicleTypeLookupDto>(
                ObjectMapper.Map<List<VehicleType>, List<VehicleTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<OwnerShipTypeLookupDto>> GetOwnerShipTypeLookupAsync()
        {
            // Ownership types are mapped directly from the generic repository.
            var list = await _ownerShipTypeRepository.GetListAsync();

            return new ListResultDto<OwnerShipTypeLookupDto>(
                ObjectMapper.Map<List<OwnerShipType>, List<OwnerShipTypeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<AssetNonConsumableLookupDto>> GetAssetNonConsumableLookupAsync()
        {
            // Non-consumable assets are returned unfiltered by type or owner.
            var list = await _assetNonConsumableRepository.GetListAsync();

            return new ListResultDto<AssetNonConsumableLookupDto>(
                ObjectMapper.Map<List<AssetNonConsumable>, List<AssetNonConsumableLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<PackSizeLookupDto>> GetPackSizeLookupAsync()
        {
            // Pack sizes are mapped one DTO per entity.
            var list = await _packSizeRepository.GetListAsync();

            return new ListResultDto<PackSizeLookupDto>(
                ObjectMapper.Map<List<PackSize>, List<PackSizeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<AssetsInventoryLookupDto>> GetAssetsInventoryLookupAsync()
        {
            // Inventory items are mapped through the profile that decides whether AssetsNumber is
            // filled.
            var list = await _assetsInventoryRepository.GetListAsync();

            return new ListResultDto<AssetsInventoryLookupDto>(
                ObjectMapper.Map<List<AssetsInventory>, List<AssetsInventoryLookupDto>>(list)
            );
        }

        /// <summary>
        /// A null or 0 departmentId returns an empty list. The queryable is built but never run, so
        /// no database query happens for that case. Callers use 0 or null to mean "no department
        /// chosen".
        /// </summary>
        public async Task<ListResultDto<EmployeeLookupDto>> GetEmployeeFromDepartmentLookupAsync(int? departmentId = default)
        {
            // This queryable is composed with the filter, projection and ordering below. All of
            // that runs as a single database query at ToListAsync.
            var queryable = await _employeeRepository.GetQueryableAsync();

            // Zero is treated the same as absent, so no department can be looked up by id 0.
            if (departmentId is not null && departmentId != 0)
                queryable = queryable.Where(e => e.DepartmentId == departmentId.Value);
            else
                return new ListResultDto<EmployeeLookupDto> { Items = [] };


            // The projection runs in the database. Only Id and the composed Name are read, and
            // EmployeeCode is left unset here, unlike GetEmployeeLookupAsync.
            var mappedList = await queryable.Select(e => new EmployeeLookupDto
            {
                Id = e.Id,
                Name = e.Name + " - (" + e.Code + ")",
            })
            .OrderBy(e => e.Name)
            .ToListAsync();


            // Sorting happens on the composed label, so employees with the same name are ordered
            // by code. For example, "Ali - (E01)" comes before "Ali - (E02)".
            return new ListResultDto<EmployeeLookupDto>(mappedList);
        }


        public async Task<ListResultDto<GradeLookupDto>> GetGradeLookupAsync()
        {
            // Grades are mapped from the generic repository without filtering.
            var list = await _gradeRepository.GetListAsync();

            return new ListResultDto<GradeLookupDto>(
                ObjectMapper.Map<List<Grade>, List<GradeLookupDto>>(list)
            );
        }

        public async Task<ListResultDto<AccountTypeLookupDto>> GetAccountTypeLookupAsync()
        {
            // The ids in this list are what GetChartOfAccountsByAccountTypeAsync compares against
            // each account's AccountTypeId.
            var list = await _accountTypeRepository.GetListAsync();

            return new ListResultDto<AccountTypeLookupDto>(
                ObjectMapper.Map<List<AccountType>, List<AccountTypeLookupDto>>(list)
            );
        }
        /// <summary>
        /// Returns chart-of-account entries of every nature, while the two methods below narrow the
        /// list.
        /// </summary>
        public async Task<ListResultDto<ChartOfAccountLookupDto>> GetChartOfAccountLookupAsync()
        {
            var list = await _chartOfAccountRepository.GetListAsync();

            return new ListResultDto<ChartOfAccountLookupDto>(
                ObjectMapper.Map<List<ChartOfAccount>, List<ChartOfAccountLookupDto>>(list)
            );
        }

        /// <summary>
        /// Both conditions must hold. For accountTypeId 3, a type-3 Header account is left out and
        /// only type-3 Transectional accounts are returned.
        /// </summary>
        public async Task<ListResultDto<ChartOfAccountLookupDto>> GetChartOfAccountsByAccountTypeAsync(int accountTypeId)
        {
            // Only accounts of the given type whose nature is Transectional are returned. An
            // unknown accountTypeId gives an empty list, not an error.
            var list = await _chartOfAccountRepository.GetListAsync(x => x.AccountTypeId == accountTypeId && x.AccountNature == AccountNature.Transectional);

            // This uses the same DTO as the unfiltered list, so an item does not carry its nature
            // or type.
            return new ListResultDto<ChartOfAccountLookupDto>(
                ObjectMapper.Map<List<ChartOfAccount>, List<ChartOfAccountLookupDto>>(list)
            );
        }

        /// <summary>
        /// Despite the method name, the filter below selects entries whose AccountNature is Header.
        /// </summary>
        public async Task<ListResultDto<ChartOfAccountLookupDto>> GetCOAccountTransectionalLookupAsync()
        {
            // The filter is applied in the repository query, so only matching rows are loaded.
            var list = await _chartOfAccountRepository.GetListAsync(x => x.AccountNature == AccountNature.Header);

            // The DTO has no nature field, so callers depend on this method's filter to know which
            // entries they received.
            return new ListResultDto<ChartOfAccountLookupDto>(
                ObjectMapper.Map<List<ChartOfAccount>, List<ChartOfAccountLookupDto>>(list)
            );
        }
    }
}
