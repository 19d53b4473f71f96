/*
 * Maps the HRMS entities to PostgreSQL tables through EF Core, with one DbSet per entity type
 * whose property name serves as that table's default name. When the model is built, ABP's base
 * configuration runs first, then every entity type in the model gets HRMSConsts.DbTablePrefix put
 * before its table name and is placed in HRMSConsts.DbSchema. The options come from the container,
 * where the EF Core module registers this context with Npgsql and the "Default" connection string.
 * Repositories reach rows through this context, either via their generic base or, like the ledger
 * repository's department filter, by querying a set here directly.
 */
using AT.HRMS.AdvanceBulks;
using AT.HRMS.Advance_Amounts.Advance_Payment;
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.Allownce.AllowncesRecords;
using AT.HRMS.Allownce.FuelAllowance;
using AT.HRMS.AssetsManagement.AssetNonConsumables;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsClearance;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.AssetsManagement.OwnerShipTypes;
using AT.HRMS.AssetsManagement.PackSizes;
using AT.HRMS.AssetsManagement.VehicleTypes;
using AT.HRMS.AttendanceMachine;
using AT.HRMS.AttendanceStatusess;
using AT.HRMS.AttendanceTypes;
using AT.HRMS.Attendances;
using AT.HRMS.BankDetails;
using AT.HRMS.Banks;
using AT.HRMS.Cities;
using AT.HRMS.Countries;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.DependentRelations;
using AT.HRMS.Documents;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Employee.BloodGroups;
using AT.HRMS.Employee.CurrentInfo;
using AT.HRMS.Employee.Depandents;
using AT.HRMS.Employee.Educations;
using AT.HRMS.Employee.EmployeeDocuments;
using AT.HRMS.Employee.EmployeeLanguages;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.EmploymentTypes;
using AT.HRMS.Employee.FinalSettlement;
using AT.HRMS.Employee.History;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.Employee.PayGrades;
using AT.HRMS.Employee.Skills;
using AT.HRMS.Employee.States;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Employee.Travel.TravelRecord;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Expenses.ExpenseTransactions;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.FineManagement.FineAmounts;
using AT.HRMS.FineManagement.FineTimes;
using AT.HRMS.Genders;
using AT.HRMS.LanguageSkills;
using AT.HRMS.Languages;
using AT.HRMS.LeaveSetting.Application;
using AT.HRMS.LeaveSetting.Approval;
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.LeaveSetting.Holiday;
using AT.HRMS.LeaveSetting.Period;
using AT.HRMS.LeaveSetting.Policy;
using AT.HRMS.LeaveSetting.Status;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanApprovals;
using AT.HRMS.Loan.LoanApproves;
using AT.HRMS.Loan.LoanGuarantors;
using AT.HRMS.Loan.LoanInstallments;
using AT.HRMS.Loan.LoanReturnDetails;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanTypes;
using AT.HRMS.Loan.SettlementInstallmentDetails;
using AT.HRMS.Loan.SettlementInstallments;
using AT.HRMS.Loan.Status;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Nationalities;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.ChartOfAccounts;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.CompanyTypes;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.DesignationTypes;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.OverTime.OffdayWorks;
using AT.HRMS.OverTime.OverTimeCategories;
using AT.HRMS.OverTime.OvertimeRecords;
using AT.HRMS.PayRoll.SalarySheets;
using AT.HRMS.PayRoll.SalarySheetMasters;
using AT.HRMS.Provinces;
using AT.HRMS.Qualification.Certifications;
using AT.HRMS.Qualification.Educations;
using AT.HRMS.Qualification.Languages;
using AT.HRMS.Qualification.Skills;
using AT.HRMS.Recruitment.Candidates;
using AT.HRMS.Recruitment.Candidates.Educations;
using AT.HRMS.Recruitment.Candidates.Educations.Grades;
using AT.HRMS.Recruitment.Candidates.Experiences;
using AT.HRMS.Recruitment.EducationLevels;
using AT.HRMS.Recruitment.ExperienceLevels;
using AT.HRMS.Recruitment.JobFunctions;
using AT.HRMS.Recruitment.JobPositions;
using AT.HRMS.Recruitment.RecruitmentBenifits;
using AT.HRMS.SalaryTypes;
using AT.HRMS.SalaryTypes.SalaryPaymentTypes;
using AT.HRMS.States;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.VisitorTransaction.VisitorTransactions;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace AT.HRMS.EntityFrameworkCore;

/// <summary>
/// The HRMS database. Each table is named HRMSConsts.DbTablePrefix and the plural of its entity,
/// as the DbSet names give it.
/// </summary>
[ConnectionStringName("Default")]
public class HRMSDbContext : AbpDbContext<HRMSDbContext>
{
    /// <summary>
    /// The property name of each set is the default table name the prefix is added to, so renaming
    /// a property renames the table it maps to; for example, this set maps to the prefix followed
    /// by AccountTypes.
    /// </summary>
    public DbSet<AccountType> AccountTypes { get; set; }
    public DbSet<AdvanceBulk> AdvanceBulks { get; set; }
    public DbSet<AdvancePayment> AdvancePayments { get; set; }
    public DbSet<AllowanceItem> AllowanceItems { get; set; }
    public DbSet<AllowanceType> AllowanceTypes { get; set; }
    public DbSet<AllowncesRecord> AllowncesRecords { get; set; }
    public DbSet<ApplicationApproval> ApplicationApprovals { get; set; }
    public DbSet<AssetNonConsumable> AssetNonConsumables { get; set; }
    public DbSet<AssetsAllocation> AssetsAllocations { get; set; }
    public DbSet<AssetsAllocationsItem> AssetsAllocationsItems { get; set; }
    /// <summary>
    /// Written with its namespace path, the entity type sharing its name with the namespace that
    /// holds it.
    /// </summary>
    public DbSet<AssetsManagement.AssetsClearance.AssetsClearance> AssetsClearances { get; set; }
    public DbSet<AssetsInventory> AssetsInventories { get; set; }
    public DbSet<AssetsType> AssetsTypes { get; set; }
    public DbSet<Attendance> Attendances { get; set; }
    public DbSet<AttendanceStatus> AttendanceStatuses { get; set; }
    public DbSet<AttendanceType> AttendanceTypes { get; set; }
    public DbSet<Bank> Banks { get; set; }
    public DbSet<BankDetail> BankDetails { get; set; }
    public DbSet<Branch> Branches { get; set; }
    public DbSet<BulkDetail> BulkDetails { get; set; }
    public DbSet<Candidate> Candidates { get; set; }
    public DbSet<ChartOfAccount> ChartOfAccounts { get; set; }
    public DbSet<City> Cities { get; set; }
    public DbSet<Company> Companies { get; set; }
    public DbSet<CompanyType> CompanyTypes { get; set; }
    public DbSet<Country> Countries { get; set; }
    public DbSet<CurrencyType> CurrencyTypes { get; set; }
    public DbSet<DepandentRelation> DepandentRelations { get; set; }
    public DbSet<Department> Departments { get; set; }
    /// <summary>
    /// The entity type name is already plural, so the table keeps the property's text,
    /// DepartmentClearances, after the prefix.
    /// </summary>
    public DbSet<DepartmentClearances> DepartmentClearances { get; set; }
    public DbSet<Designation> Designations { get; set; }
    public DbSet<DesignationType> DesignationTypes { get; set; }
    public DbSet<DocumentType> DocumentTypes { get; set; }
    public DbSet<Education> Educations { get; set; }
    public DbSet<EducationLevel> EducationLevels { get; set; }
    /// <summary>
    /// Inside namespace AT.HRMS.EntityFrameworkCore a bare Employee binds to the namespace
    /// AT.HRMS.Employee, not the entity, so the full path is needed here; the ledger repository
    /// queries this set directly to match ledger lines to an employee's DepartmentId.
    /// </summary>
    public DbSet<Employee.Employees.Employee> Employees { get; set; }
    public DbSet<EmployeeBenifit> EmployeeBenifits { get; set; }
    public DbSet<EmployeeBloodGroup> EmployeeBloodGroups { get; set; }
    public DbSet<EmployeeCurrentInfo> EmployeeCurrentInfos { get; set; }
    public DbSet<EmployeeDepandent> EmployeeDepandents { get; set; }
    public DbSet<EmployeeDocument> EmployeeDocuments { get; set; }
    public DbSet<EmployeeEducation> EmployeeEducations { get; set; }
    public DbSet<EmployeeHistory> EmployeeHistories { get; set; }
    public DbSet<EmployeeLanguage> EmployeeLanguages { get; set; }
    /// <summary>
    /// Generic repositories get their rows through the set of their entity type, so a type dropped
    /// from this model stops its repository from working unless the type is still reached through
    /// another mapped type.
    /// </summary>
    public DbSet<EmployeeLedger> EmployeeLedgers { get; set; }
    public DbSet<EmployeePayGrade> EmployeePayGrades { get; set; }
    public DbSet<EmployeeSkill> EmployeeSkills { get; set; }
    public DbSet<EmployeeStatus> EmployeeStatuses { get; set; }
    public DbSet<EmployeeTravelRecord> EmployeeTravelRecords { get; set; }
    public DbSet<EmployeeTravelWay> EmployeeTravelWays { get; set; }
    public DbSet<EmploymentType> EmploymentTypes { get; set; }
    public DbSet<ExpenseCategory> ExpenseCategories { get; set; }
    public DbSet<ExpenseTransaction> ExpenseTransactions { get; set; }
    public DbSet<Experience> Experiences { get; set; }
    public DbSet<ExperienceLevel> ExperienceLevels { get; set; }
    /// <summary>
    /// As with DepartmentClearances, the entity name is already plural and the table is the prefix
    /// followed by FinalSettlements.
    /// </summary>
    public DbSet<FinalSettlements> FinalSettlements { get; set; }
    public DbSet<FineAmount> FineAmounts { get; set; }
    public DbSet<FineTime> FineTimes { get; set; }
    public DbSet<FuelRate> FuelRates { get; set; }
    public DbSet<Gender> Genders { get; set; }
    public DbSet<Grade> Grades { get; set; }
    public DbSet<JobFunction> JobFunctions { get; set; }
    public DbSet<JobPosition> JobPositions { get; set; }
    public DbSet<Language> Languages { get; set; }
    public DbSet<LanguageSkill> LanguageSkills { get; set; }
    public DbSet<LeaveApplication> LeaveApplications { get; set; }
    public DbSet<LeaveDayStatus> LeaveDayStatuses { get; set; }
    public DbSet<LeaveHoliday> LeaveHolidays { get; set; }
    public DbSet<LeavePeriod> LeavePeriods { get; set; }
    public DbSet<LeavePolicy> LeavePolicies { get; set; }
    public DbSet<LeaveStatus> LeaveStatuses { get; set; }
    public DbSet<LeaveType> LeaveTypes { get; set; }
    public DbSet<LeaveWorkingDay> LeaveWorkingDays { get; set; }
    public DbSet<LoanApplication> LoanApplications { get; set; }
    public DbSet<LoanApproval> LoanApprovals { get; set; }
    /// <summary>
    /// The property name, not the type name, gives the table, so this one is the prefix followed by
    /// LoanApproveds.
    /// </summary>
    public DbSet<LoanApproved> LoanApproveds { get; set; }
    public DbSet<LoanGuarantor> LoanGuarantors { get; set; }
    public DbSet<LoanInstallment> LoanInstallments { get; set; }
    public DbSet<LoanReturn> LoanReturns { get; set; }
    public DbSet<LoanReturnDetail> LoanReturnDetails { get; set; }
    public DbSet<LoanStatus> LoanStatuses { get; set; }
    public DbSet<LoanType> LoanTypes { get; set; }
    public DbSet<Machine> Machines { get; set; }
    /// <summary>
    /// A bare MaritalStatus here would bind to the namespace AT.HRMS.MaritalStatus, so the entity
    /// is named by its full path.
    /// </summary>
    public DbSet<MaritalStatus.MaritalStatus> MaritalStatuses { get; set; }
    public DbSet<Nationality> Nationalities { get; set; }
    public DbSet<OffdayWork> OffdayWorks { get; set; }
    public DbSet<OvertimeCategory> OvertimeCategories { get; set; }
    public DbSet<OvertimeRecord> OvertimeRecords { get; set; }
    public DbSet<OwnerShipType> OwnerShipTypes { get; set; }
    public DbSet<PackSize> PackSizes { get; set; }
    public DbSet<PaymentMethod> PaymentMethods { get; set; }
    public DbSet<Province> Provinces { get; set; }
    public DbSet<QualificationCertification> QualificationCertifications { get; set; }
    public DbSet<QualificationEducation> QualificationEducations { get; set; }
    public DbSet<QualificationLanguage> QualificationLanguages { get; set; }
    public DbSet<QualificationSkill> QualificationSkills { get; set; }
    public DbSet<RecruitmentBenifit> RecruitmentBenifits { get; set; }
    public DbSet<SalaryPaymentType> SalaryPaymentTypes { get; set; }
    public DbSet<SalarySheet> SalarySheets { get; set; }
    public DbSet<SalarySheetMaster> SalarySheetMasters { get; set; }
    public DbSet<SalaryType> SalaryTypes { get; set; }
    public DbSet<SettlementInstallment> SettlementInstallments { get; set; }
    public DbSet<SettlementInstallmentDetail> SettlementInstallmentDetails { get; set; }
    public DbSet<Shift> Shifts { get; set; }
    public DbSet<State> States { get; set; }
    public DbSet<VehicleType> VehicleTypes { get; set; }
    public DbSet<VisitorItem> VisitorItems { get; set; }
    /// <summary>
    /// A bare VisitorTransaction would bind to the namespace AT.HRMS.VisitorTransaction, hence the
    /// qualified entity type.
    /// </summary>
    public DbSet<VisitorTransaction.VisitorTransactions.VisitorTransaction> VisitorTransactions { get; set; }
    public DbSet<VisitorType> VisitorTypes { get; set; }

    /// <summary>
    /// Options arrive from the container; HRMSEntityFrameworkCoreModule registers them with
    /// UseNpgsql and the "Default" connection string, the same name the ConnectionStringName
    /// attribute gives.
    /// </summary>
    public HRMSDbContext(DbContextOptions<HRMSDbContext> options) : base(options)
    {
    }

    /// <summary>
    /// EF Core builds this model once per context type and reuses it, so the renaming below happens
    /// once per process, not once per context instance.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The base class configures the model first, so the loop below works on the entities as
        // ABP has set them up.
        base.OnModelCreating(builder);
        // GetEntityTypes holds every type in the model, the sets above and any type EF reached
        // through their navigations, so each of them gets the prefix and the schema.
        foreach (var entityType in builder.Model.GetEntityTypes())
        {
            // GetTableName returns the name configured so far, or the set's property name by
            // default, and the prefix goes in front of it; the Employees set thus maps to
            // DbTablePrefix followed by Employees.
            entityType.SetTableName(HRMSConsts.DbTablePrefix + entityType.GetTableName());
            // Every table goes into the same PostgreSQL schema, whatever its entity's namespace.
            entityType.SetSchema(HRMSConsts.DbSchema);
        }
    }
}
