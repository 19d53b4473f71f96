/*
 * Registers the HRMS access rights with ABP's permission system as one group, one parent right per
 * area, and child rights under each parent. ABP calls Define while it builds its permission
 * definitions. Define adds the group first, then each parent followed by that parent's children,
 * and passes every display key through L. L only binds a key to HRMSResource, so no text is
 * resolved during this call. Each parent definition is held in a local just long enough to attach
 * its children, and no state outlives the call.
 */
using AT.HRMS.Localization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;

namespace AT.HRMS.Permissions;

/// <summary>
/// Declares every HRMS access right with its localized display name. ABP finds
/// PermissionDefinitionProvider subclasses itself, so no manual registration is needed. Rights not
/// declared here cannot be granted or checked.
/// </summary>
public class HRMSPermissionDefinitionProvider : PermissionDefinitionProvider
{
    /// <summary>
    /// ABP calls this when it builds the permission definitions, not on each request. It only
    /// declares names. Grants to roles or users live elsewhere and point back to these names by
    /// their exact string. Renaming or removing a name leaves any stored grant under the old name
    /// matching nothing.
    /// </summary>
    public override void Define(IPermissionDefinitionContext context)
    {
        // All rights go into one group named "HRMS", which the permission management screen shows
        // as one section. Within it, rights are listed in the order they are added below. Moving a
        // block changes only that display order, not who may do what.
        var myGroup = context.AddGroup("HRMS");
        // Each area follows one pattern: a parent right to reach the area, plus Create, Edit and
        // Delete children. A child is a separate name with its own grant. Holding the parent does
        // not by itself hold a child, and each child is checked on its own. ABP rejects a name
        // that is defined twice, so a copied block must get a new prefix throughout.
        var companyPermission = myGroup.AddPermission("HRMS.Companies", L("Permission:Companies"));
        // AddChild nests the new right under the HRMS.Companies definition held in
        // companyPermission. ABP does not build the child's name from the parent's. The whole
        // string passed here, including the "HRMS.Companies." prefix, is the name a check must ask
        // for.
        companyPermission.AddChild("HRMS.Companies.Create", L("Permission:Companies.Create"));
        // Edit is granted apart from Create. For example, a role given HRMS.Companies and
        // HRMS.Companies.Create but not HRMS.Companies.Edit passes a check for Create and fails
        // one for Edit, although both sit under the same parent.
        companyPermission.AddChild("HRMS.Companies.Edit", L("Permission:Companies.Edit"));
        // The value AddChild returns is dropped here and on each child line below, because no
        // right in this method gets a further level under it. A grandchild would need this return
        // value kept and AddChild called on it.
        companyPermission.AddChild("HRMS.Companies.Delete", L("Permission:Companies.Delete"));
        // AddPermission on the group returns the new top-level definition. Holding it in a fresh
        // variable lets the next three calls attach Create, Edit and Delete to HRMS.Designations
        // rather than to the companies right above.
        var designationPermission = myGroup.AddPermission("HRMS.Designations", L("Permission:Designations"));
        // A name and its display key differ only in prefix. HRMS.Designations.Create pairs with
        // Permission:Designations.Create. Changing the key alters the label and leaves every grant
        // and check on the name untouched.
        designationPermission.AddChild("HRMS.Designations.Create", L("Permission:Designations.Create"));
        designationPermission.AddChild("HRMS.Designations.Edit", L("Permission:Designations.Edit"));
        designationPermission.AddChild("HRMS.Designations.Delete", L("Permission:Designations.Delete"));
        // HRMS.Departments is an area of its own. It stays apart from HRMS.DepartmentClearances,
        // defined much further down, even though the two names share a stem.
        var departmentPermission = myGroup.AddPermission("HRMS.Departments", L("Permission:Departments"));
        departmentPermission.AddChild("HRMS.Departments.Create", L("Permission:Departments.Create"));
        departmentPermission.AddChild("HRMS.Departments.Edit", L("Permission:Departments.Edit"));
        departmentPermission.AddChild("HRMS.Departments.Delete", L("Permission:Departments.Delete"));
        // No MultiTenancySide or enabled flag is passed to AddPermission or AddChild anywhere in
        // this method. Each right therefore keeps ABP's defaults for those settings: it is enabled
        // and it is available on both the host and tenant side.
        var shiftPermission = myGroup.AddPermission("HRMS.Shifts", L("Permission:Shifts"));
        shiftPermission.AddChild("HRMS.Shifts.Create", L("Permission:Shifts.Create"));
        shiftPermission.AddChild("HRMS.Shifts.Edit", L("Permission:Shifts.Edit"));
        // Delete is a separate name from Edit. A role allowed to change shifts cannot remove one
        // unless HRMS.Shifts.Delete is granted as well.
        shiftPermission.AddChild("HRMS.Shifts.Delete", L("Permission:Shifts.Delete"));
        //Skills
        var skillsPermission = myGroup.AddPermission("HRMS.QualificationsSkills", L("Permission:QualificationsSkills"));
        // The four Qualifications blocks share a name prefix and nothing more. ABP sees
        // HRMS.QualificationsSkills, HRMS.QualificationsEducations,
        // HRMS.QualificationsCertificates and HRMS.QualificationsLanguages as unrelated parents,
        // so each is granted by itself.
        skillsPermission.AddChild("HRMS.QualificationsSkills.Create", L("Permission:QualificationsSkills.Create"));
        skillsPermission.AddChild("HRMS.QualificationsSkills.Edit", L("Permission:QualificationsSkills.Edit"));
        skillsPermission.AddChild("HRMS.QualificationsSkills.Delete", L("Permission:QualificationsSkills.Delete"));
        //Education
        var educationsPermission = myGroup.AddPermission("HRMS.QualificationsEducations", L("Permission:QualificationsEducations"));
        // This variable is educationsPermission, with an s. The similar educationPermission
        // further down holds HRMS.EducationLevels. A child attached to the wrong one of these is
        // listed under the other area.
        educationsPermission.AddChild("HRMS.QualificationsEducations.Create", L("Permission:QualificationsEducations.Create"));
        educationsPermission.AddChild("HRMS.QualificationsEducations.Edit", L("Permission:QualificationsEducations.Edit"));
        educationsPermission.AddChild("HRMS.QualificationsEducations.Delete", L("Permission:QualificationsEducations.Delete"));
        // The certificates right sits between the education and language blocks and follows their
        // pattern, with one parent and three action children named from the same stem.
        var certificatesPermission = myGroup.AddPermission("HRMS.QualificationsCertificates", L("Permission:QualificationsCertificates"));
        certificatesPermission.AddChild("HRMS.QualificationsCertificates.Create", L("Permission:QualificationsCertificates.Create"));
        certificatesPermission.AddChild("HRMS.QualificationsCertificates.Edit", L("Permission:QualificationsCertificates.Edit"));
        certificatesPermission.AddChild("HRMS.QualificationsCertificates.Delete", L("Permission:QualificationsCertificates.Delete"));
        //Language
        var languagesPermission = myGroup.AddPermission("HRMS.QualificationsLanguages", L("Permission:QualificationsLanguages"));
        // HRMS.QualificationsLanguages is separate from HRMS.EmployeeLanguages, which comes with
        // the employee areas. A grant on one does not reach the other.
        languagesPermission.AddChild("HRMS.QualificationsLanguages.Create", L("Permission:QualificationsLanguages.Create"));
        languagesPermission.AddChild("HRMS.QualificationsLanguages.Edit", L("Permission:QualificationsLanguages.Edit"));
        languagesPermission.AddChild("HRMS.QualificationsLanguages.Delete", L("Permission:QualificationsLanguages.Delete"));
        // The leave rights start here and run through HRMS.LeaveStatuses. No shared parent spans
        // them, so a role that should manage all leave data needs each of these parents and the
        // children it uses granted one by one.
        var leaveTypePermission = myGroup.AddPermission("HRMS.LeaveTypes", L("Permission:LeaveTypes"));
        leaveTypePermission.AddChild("HRMS.LeaveTypes.Create", L("Permission:LeaveTypes.Create"));
        leaveTypePermission.AddChild("HRMS.LeaveTypes.Edit", L("Permission:LeaveTypes.Edit"));
        leaveTypePermission.AddChild("HRMS.LeaveTypes.Delete", L("Permission:LeaveTypes.Delete"));
        // HRMS.LeavePeriods and its children stand alone. Holding HRMS.LeaveTypes.Edit, for
        // example, gives no right to edit leave periods.
        var leavePeriodPermission = myGroup.AddPermission("HRMS.LeavePeriods", L("Permission:LeavePeriods"));
        leavePeriodPermission.AddChild("HRMS.LeavePeriods.Create", L("Permission:LeavePeriods.Create"));
        leavePeriodPermission.AddChild("HRMS.LeavePeriods.Edit", L("Permission:LeavePeriods.Edit"));
        leavePeriodPermission.AddChild("HRMS.LeavePeriods.Delete", L("Permission:LeavePeriods.Delete"));
        // HRMS.LeaveDayStatuses is its own right. It is distinct from HRMS.LeaveStatuses further
        // down and from HRMS.AttendanceStatuses later in the method.
        var leaveDayStatusPermission = myGroup.AddPermission("HRMS.LeaveDayStatuses", L("Permission:LeaveDayStatuses"));
        leaveDayStatusPermission.AddChild("HRMS.LeaveDayStatuses.Create", L("Permission:LeaveDayStatuses.Create"));
        leaveDayStatusPermission.AddChild("HRMS.LeaveDayStatuses.Edit", L("Permission:LeaveDayStatuses.Edit"));
        leaveDayStatusPermission.AddChild("HRMS.LeaveDayStatuses.Delete", L("Permission:LeaveDayStatuses.Delete"));
        // This name is singular ("LeaveWorkingDay"), unlike the plural names around it. Any check
        // must use it exactly as written here.
        var leaveWorkingDayPermission = myGroup.AddPermission("HRMS.LeaveWorkingDay", L("Permission:LeaveWorkingDay"));
        // The children keep the singular stem too, which gives HRMS.LeaveWorkingDay.Create,
        // HRMS.LeaveWorkingDay.Edit and HRMS.LeaveWorkingDay.Delete. Their display keys use the
        // same singular form.
        leaveWorkingDayPermission.AddChild("HRMS.LeaveWorkingDay.Create", L("Permission:LeaveWorkingDay.Create"));
        leaveWorkingDayPermission.AddChild("HRMS.LeaveWorkingDay.Edit", L("Permission:LeaveWorkingDay.Edit"));
        leaveWorkingDayPermission.AddChild("HRMS.LeaveWorkingDay.Delete", L("Permission:LeaveWorkingDay.Delete"));
        // HRMS.LeaveHolidays follows the plain pattern, with plural names and keys that match the
        // names apart from their prefix.
        var leaveHolidayPermission = myGroup.AddPermission("HRMS.LeaveHolidays", L("Permission:LeaveHolidays"));
        leaveHolidayPermission.AddChild("HRMS.LeaveHolidays.Create", L("Permission:LeaveHolidays.Create"));
        leaveHolidayPermission.AddChild("HRMS.LeaveHolidays.Edit", L("Permission:LeaveHolidays.Edit"));
        leaveHolidayPermission.AddChild("HRMS.LeaveHolidays.Delete", L("Permission:LeaveHolidays.Delete"));
        // HRMS.LeavePolicies is a standalone right in the leave set. Holding it gives nothing on
        // HRMS.LeaveTypes or HRMS.LeavePeriods.
        var leavePolicyPermission = myGroup.AddPermission("HRMS.LeavePolicies", L("Permission:LeavePolicies"));
        leavePolicyPermission.AddChild("HRMS.LeavePolicies.Create", L("Permission:LeavePolicies.Create"));
        leavePolicyPermission.AddChild("HRMS.LeavePolicies.Edit", L("Permission:LeavePolicies.Edit"));
        leavePolicyPermission.AddChild("HRMS.LeavePolicies.Delete", L("Permission:LeavePolicies.Delete"));
        // HRMS.LeaveApplications and HRMS.LoanApplications, which comes with the loan rights,
        // differ by one word. They are granted and checked separately.
        var leaveApplicationPermission = myGroup.AddPermission("HRMS.LeaveApplications", L("Permission:LeaveApplications"));
        leaveApplicationPermission.AddChild("HRMS.LeaveApplications.Create", L("Permission:LeaveApplications.Create"));
        leaveApplicationPermission.AddChild("HRMS.LeaveApplications.Edit", L("Permission:LeaveApplications.Edit"));
        leaveApplicationPermission.AddChild("HRMS.LeaveApplications.Delete", L("Permission:LeaveApplications.Delete"));
        // HRMS.LeaveStatuses is separate from HRMS.LoanStatuses and HRMS.AttendanceStatuses, which
        // are both defined later in this method.
        var leaveStatusPermission = myGroup.AddPermission("HRMS.LeaveStatuses", L("Permission:LeaveStatuses"));
        leaveStatusPermission.AddChild("HRMS.LeaveStatuses.Create", L("Permission:LeaveStatuses.Create"));
        leaveStatusPermission.AddChild("HRMS.LeaveStatuses.Edit", L("Permission:LeaveStatuses.Edit"));
        leaveStatusPermission.AddChild("HRMS.LeaveStatuses.Delete", L("Permission:LeaveStatuses.Delete"));
        // HRMS.ApplicationApprovals, HRMS.LoanApproveds and HRMS.LoanApprovals are three distinct
        // names. A grant on one does not carry over to the others.
        var applicationApprovalPermission = myGroup.AddPermission("HRMS.ApplicationApprovals", L("Permission:ApplicationApprovals"));
        // The approval right's children follow the Create, Edit and Delete pattern, and each child
        // name repeats the full HRMS.ApplicationApprovals stem.
        applicationApprovalPermission.AddChild("HRMS.ApplicationApprovals.Create", L("Permission:ApplicationApprovals.Create"));
        applicationApprovalPermission.AddChild("HRMS.ApplicationApprovals.Edit", L("Permission:ApplicationApprovals.Edit"));
        applicationApprovalPermission.AddChild("HRMS.ApplicationApprovals.Delete", L("Permission:ApplicationApprovals.Delete"));
        // HRMS.Employees is a sibling of the Employee areas that follow, not their parent. Holding
        // HRMS.Employees or any of its children gives nothing on HRMS.EmployeeEducations,
        // HRMS.EmployeeDocuments or the other employee rights.
        var employeePermission = myGroup.AddPermission("HRMS.Employees", L("Permission:Employees"));
        employeePermission.AddChild("HRMS.Employees.Create", L("Permission:Employees.Create"));
        employeePermission.AddChild("HRMS.Employees.Edit", L("Permission:Employees.Edit"));
        employeePermission.AddChild("HRMS.Employees.Delete", L("Permission:Employees.Delete"));
        // From here on many statements are wrapped over two or three lines. The wrapping changes
        // nothing, and each call still passes one name and one display key.
        var employeeEducationPermission =
            myGroup.AddPermission("HRMS.EmployeeEducations", L("Permission:EmployeeEducations"));
        // The child names use the full HRMS.EmployeeEducations stem. An education check in
        // employee code must ask for these names, not for the Qualifications or Levels education
        // rights.
        employeeEducationPermission.AddChild("HRMS.EmployeeEducations.Create",
            L("Permission:EmployeeEducations.Create"));
        employeeEducationPermission.AddChild("HRMS.EmployeeEducations.Edit",
            L("Permission:EmployeeEducations.Edit"));
        employeeEducationPermission.AddChild("HRMS.EmployeeEducations.Delete",
            L("Permission:EmployeeEducations.Delete"));
        // HRMS.EmployeeLanguages belongs to the employee set and is apart from
        // HRMS.QualificationsLanguages above.
        var employeeLanguagePermission =
            myGroup.AddPermission("HRMS.EmployeeLanguages", L("Permission:EmployeeLanguages"));
        employeeLanguagePermission.AddChild("HRMS.EmployeeLanguages.Create",
            L("Permission:EmployeeLanguages.Create"));
        employeeLanguagePermission.AddChild("HRMS.EmployeeLanguages.Edit",
            L("Permission:EmployeeLanguages.Edit"));
        employeeLanguagePermission.AddChild("HRMS.EmployeeLanguages.Delete",
            L("Permission:EmployeeLanguages.Delete"));
        // HRMS.EmployeeSkills is likewise separate from HRMS.QualificationsSkills. A role may hold
        // either one without the other.
        var employeeSkillPermission =
            myGroup.AddPermission("HRMS.EmployeeSkills", L("Permission:EmployeeSkills"));
        employeeSkillPermission.AddChild("HRMS.EmployeeSkills.Create",
            L("Permission:EmployeeSkills.Create"));
        employeeSkillPermission.AddChild("HRMS.EmployeeSkills.Edit",
            L("Permission:EmployeeSkills.Edit"));
        employeeSkillPermission.AddChild("HRMS.EmployeeSkills.Delete",
            L("Permission:EmployeeSkills.Delete"));
        // HRMS.EmployeeHistories follows the plain pattern, with keys that mirror the names.
        var employeeHistoryPermission =
            myGroup.AddPermission("HRMS.EmployeeHistories", L("Permission:EmployeeHistories"));
        employeeHistoryPermission.AddChild("HRMS.EmployeeHistories.Create",
            L("Permission:EmployeeHistories.Create"));
        employeeHistoryPermission.AddChild("HRMS.EmployeeHistories.Edit",
            L("Permission:EmployeeHistories.Edit"));
        employeeHistoryPermission.AddChild("HRMS.EmployeeHistories.Delete",
            L("Permission:EmployeeHistories.Delete"));
        // The name is spelled "EmployeeDepandents" in both the right and the localization key.
        // Checks and resource entries must use this spelling, or they will not match.
        var employeeDependentPermission =
            myGroup.AddPermission("HRMS.EmployeeDepandents", L("Permission:EmployeeDepandents"));
        // The same spelling runs through all three children. HRMS.EmployeeDepandents.Create,
        // HRMS.EmployeeDepandents.Edit and HRMS.EmployeeDepandents.Delete must each be used
        // exactly as written.
        employeeDependentPermission.AddChild("HRMS.EmployeeDepandents.Create",
            L("Permission:EmployeeDepandents.Create"));
        employeeDependentPermission.AddChild("HRMS.EmployeeDepandents.Edit",
            L("Permission:EmployeeDepandents.Edit"));
        employeeDependentPermission.AddChild("HRMS.EmployeeDepandents.Delete",
            L("Permission:EmployeeDepandents.Delete"));
        // HRMS.EmployeeCurrentInfos is its own area. Its children repeat the plural "CurrentInfos"
        // stem in both the names and the keys.
        var employeeCurrentInfoPermission =
            myGroup.AddPermission("HRMS.EmployeeCurrentInfos",
                L("Permission:EmployeeCurrentInfos"));
        employeeCurrentInfoPermission.AddChild("HRMS.EmployeeCurrentInfos.Create",
            L("Permission:EmployeeCurrentInfos.Create"));
        employeeCurrentInfoPermission.AddChild("HRMS.EmployeeCurrentInfos.Edit",
            L("Permission:EmployeeCurrentInfos.Edit"));
        employeeCurrentInfoPermission.AddChild("HRMS.EmployeeCurrentInfos.Delete",
            L("Permission:EmployeeCurrentInfos.Delete"));
        // HRMS.EmployeeDocuments is separate from the other employee rights. Granting
        // HRMS.Employees.Edit, for example, gives no right to edit employee documents.
        var employeeDocumentPermission =
            myGroup.AddPermission("HRMS.EmployeeDocuments", L("Permission:EmployeeDocuments"));
        employeeDocumentPermission.AddChild("HRMS.EmployeeDocuments.Create",
            L("Permission:EmployeeDocuments.Create"));
        employeeDocumentPermission.AddChild("HRMS.EmployeeDocuments.Edit",
            L("Permission:EmployeeDocuments.Edit"));
        employeeDocumentPermission.AddChild("HRMS.EmployeeDocuments.Delete",
            L("Permission:EmployeeDocuments.Delete"));
        // HRMS.AllowanceTypes is one of three allowance rights, with HRMS.AllowanceRecords and
        // HRMS.AllowanceItems further down. Each is checked by its own name, so a grant on types
        // gives nothing on records or items.
        var allowanceTypePermission =
            myGroup.AddPermission("HRMS.AllowanceTypes", L("Permission:AllowanceTypes"));
        allowanceTypePermission.AddChild("HRMS.AllowanceTypes.Create",
            L("Permission:AllowanceTypes.Create"));
        allowanceTypePermission.AddChild("HRMS.AllowanceTypes.Edit",
            L("Permission:AllowanceTypes.Edit"));
        allowanceTypePermission.AddChild("HRMS.AllowanceTypes.Delete",
            L("Permission:AllowanceTypes.Delete"));
        // HRMS.SalaryTypes is separate from HRMS.SalarySheets and HRMS.SalarySheetMasters further
        // down.
        var salaryTypePermission = myGroup.AddPermission("HRMS.SalaryTypes", L("Permission:SalaryTypes"));
        salaryTypePermission.AddChild("HRMS.SalaryTypes.Create",
            L("Permission:SalaryTypes.Create"));
        salaryTypePermission.AddChild("HRMS.SalaryTypes.Edit",
            L("Permission:SalaryTypes.Edit"));
        salaryTypePermission.AddChild("HRMS.SalaryTypes.Delete",
            L("Permission:SalaryTypes.Delete"));
        // The name is spelled "EmployeeBenifits" in both the right and the key.
        // HRMS.RecruitmentBenifits later uses the same spelling and is a separate right.
        var employeeBenifitPermission =
            myGroup.AddPermission("HRMS.EmployeeBenifits", L("Permission:EmployeeBenifits"));
        // The children carry the same "Benifits" stem, such as HRMS.EmployeeBenifits.Create, and
        // pair with keys spelled the same way.
        employeeBenifitPermission.AddChild("HRMS.EmployeeBenifits.Create",
            L("Permission:EmployeeBenifits.Create"));
        employeeBenifitPermission.AddChild("HRMS.EmployeeBenifits.Edit",
            L("Permission:EmployeeBenifits.Edit"));
        employeeBenifitPermission.AddChild("HRMS.EmployeeBenifits.Delete",
            L("Permission:EmployeeBenifits.Delete"));
        // HRMS.EmployeeTravelRecords and HRMS.EmployeeTravelWays just below are two rights. A role
        // that needs both must hold both parents and whichever children it uses.
        var employeeTravelRecordPermission =
            myGroup.AddPermission("HRMS.EmployeeTravelRecords", L("Permission:EmployeeTravelRecords"));
        employeeTravelRecordPermission.AddChild("HRMS.EmployeeTravelRecords.Create",
            L("Permission:EmployeeTravelRecords.Create"));
        employeeTravelRecordPermission.AddChild("HRMS.EmployeeTravelRecords.Edit",
            L("Permission:EmployeeTravelRecords.Edit"));
        employeeTravelRecordPermission.AddChild("HRMS.EmployeeTravelRecords.Delete",
            L("Permission:EmployeeTravelRecords.Delete"));

        // HRMS.EmployeeTravelWays has Create, Edit and Delete children of its own, which do not
        // overlap with those of travel records.
        var employeeTravelWayPermission =
            myGroup.AddPermission("HRMS.EmployeeTravelWays", L("Permission:EmployeeTravelWays"));
        employeeTravelWayPermission.AddChild("HRMS.EmployeeTravelWays.Create",
            L("Permission:EmployeeTravelWays.Create"));
        employeeTravelWayPermission.AddChild("HRMS.EmployeeTravelWays.Edit",
            L("Permission:EmployeeTravelWays.Edit"));
        employeeTravelWayPermission.AddChild("HRMS.EmployeeTravelWays.Delete",
            L("Permission:EmployeeTravelWays.Delete"));
        // Three visitor rights follow: HRMS.VisitorTypes, HRMS.VisitorItems and
        // HRMS.VisitorTransactions. None is nested in another, so each is granted by itself.
        var visitorTypePermission =
            myGroup.AddPermission("HRMS.VisitorTypes",
                L("Permission:VisitorTypes"));
        // The child names still carry the action suffix, as in HRMS.VisitorTypes.Create, and
        // checks go by these names.
        visitorTypePermission.AddChild("HRMS.VisitorTypes.Create",
            L("Permission:VisitorTypes"));
        visitorTypePermission.AddChild("HRMS.VisitorTypes.Edit",
            L("Permission:VisitorTypes"));
        visitorTypePermission.AddChild("HRMS.VisitorTypes.Delete",
            L("Permission:VisitorTypes"));
        // HRMS.VisitorItems is a sibling of HRMS.VisitorTypes, not a child of it.
        var visitorItemPermission =
            myGroup.AddPermission("HRMS.VisitorItems",
                L("Permission:VisitorItems"));
        visitorItemPermission.AddChild("HRMS.VisitorItems.Create",
            L("Permission:VisitorItems"));
        visitorItemPermission.AddChild("HRMS.VisitorItems.Edit",
            L("Permission:VisitorItems"));
        visitorItemPermission.AddChild("HRMS.VisitorItems.Delete",
            L("Permission:VisitorItems"));
        // HRMS.VisitorTransactions is the last visitor right. Its children are
        // HRMS.VisitorTransactions.Create, HRMS.VisitorTransactions.Edit and
        // HRMS.VisitorTransactions.Delete.
        var visitorTransactionPermission =
            myGroup.AddPermission("HRMS.VisitorTransactions",
                L("Permission:VisitorTransactions"));
        visitorTransactionPermission.AddChild("HRMS.VisitorTransactions.Create",
            L("Permission:VisitorTransactions"));
        visitorTransactionPermission.AddChild("HRMS.VisitorTransactions.Edit",
            L("Permission:VisitorTransactions"));
        visitorTransactionPermission.AddChild("HRMS.VisitorTransactions.Delete",
            L("Permission:VisitorTransactions"));
        // The loan rights start with HRMS.LoanTypes, HRMS.LoanApplications and HRMS.LoanApproveds.
        // HRMS.LoanGuarantors, HRMS.LoanApprovals, HRMS.LoanStatuses and HRMS.LoanReturns come
        // later. Where a right appears affects only its place in the list.
        var loanTypePermission =
            myGroup.AddPermission("HRMS.LoanTypes", L("Permission:LoanTypes"));
        loanTypePermission.AddChild("HRMS.LoanTypes.Create",
            L("Permission:LoanTypes.Create"));
        loanTypePermission.AddChild("HRMS.LoanTypes.Edit",
            L("Permission:LoanTypes.Edit"));
        loanTypePermission.AddChild("HRMS.LoanTypes.Delete",
            L("Permission:LoanTypes.Delete"));
        // HRMS.LoanApplications stands apart from HRMS.LeaveApplications above, and from the
        // approval rights that follow.
        var loanApplicationPermission =
            myGroup.AddPermission("HRMS.LoanApplications", L("Permission:LoanApplications"));
        loanApplicationPermission.AddChild("HRMS.LoanApplications.Create",
            L("Permission:LoanApplications.Create"));
        loanApplicationPermission.AddChild("HRMS.LoanApplications.Edit",
            L("Permission:LoanApplications.Edit"));
        loanApplicationPermission.AddChild("HRMS.LoanApplications.Delete",
            L("Permission:LoanApplications.Delete"));
        // HRMS.LoanApproveds is separate from HRMS.LoanApprovals further down. Both names must be
        // kept exactly as written.
        var loanApprovedPermission =
            myGroup.AddPermission("HRMS.LoanApproveds", L("Permission:LoanApproveds"));
        // The children take the same stem, as in HRMS.LoanApproveds.Create. Each must be kept
        // distinct from its HRMS.LoanApprovals counterpart, such as HRMS.LoanApprovals.Create.
        loanApprovedPermission.AddChild("HRMS.LoanApproveds.Create",
            L("Permission:LoanApproveds.Create"));
        loanApprovedPermission.AddChild("HRMS.LoanApproveds.Edit",
            L("Permission:LoanApproveds.Edit"));
        loanApprovedPermission.AddChild("HRMS.LoanApproveds.Delete",
            L("Permission:LoanApproveds.Delete"));
        // HRMS.AdvancePayments is a plain area with keys that mirror its names.
        var advancePaymentPermission =
            myGroup.AddPermission("HRMS.AdvancePayments", L("Permission:AdvancePayments"));
        advancePaymentPermission.AddChild("HRMS.AdvancePayments.Create",
            L("Permission:AdvancePayments.Create"));
        advancePaymentPermission.AddChild("HRMS.AdvancePayments.Edit",
            L("Permission:AdvancePayments.Edit"));
        advancePaymentPermission.AddChild("HRMS.AdvancePayments.Delete",
            L("Permission:AdvancePayments.Delete"));
        // HRMS.FineAmounts and HRMS.FineTimes below are separate rights, each with its own three
        // children.
        var fineAmountPermission =
            myGroup.AddPermission("HRMS.FineAmounts", L("Permission:FineAmounts"));
        fineAmountPermission.AddChild("HRMS.FineAmounts.Create",
            L("Permission:FineAmounts.Create"));
        fineAmountPermission.AddChild("HRMS.FineAmounts.Edit",
            L("Permission:FineAmounts.Edit"));
        fineAmountPermission.AddChild("HRMS.FineAmounts.Delete",
            L("Permission:FineAmounts.Delete"));
        var fineTimePermission =
            myGroup.AddPermission("HRMS.FineTimes", L("Permission:FineTimes"));
        fineTimePermission.AddChild("HRMS.FineTimes.Create",
            L("Permission:FineTimes.Create"));
        fineTimePermission.AddChild("HRMS.FineTimes.Edit",
            L("Permission:FineTimes.Edit"));
        fineTimePermission.AddChild("HRMS.FineTimes.Delete",
            L("Permission:FineTimes.Delete"));
        // Overtime is split into HRMS.OverTimeCategories and HRMS.OverTimeRecords. A grant on the
        // categories gives no access to the records.
        var overTimeCategoryPermission =
            myGroup.AddPermission("HRMS.OverTimeCategories",
                L("Permission:OverTimeCategories"));
        overTimeCategoryPermission.AddChild("HRMS.OverTimeCategories.Create",
            L("Permission:OverTimeCategories.Create"));
        overTimeCategoryPermission.AddChild("HRMS.OverTimeCategories.Edit",
            L("Permission:OverTimeCategories.Edit"));
        overTimeCategoryPermission.AddChild("HRMS.OverTimeCategories.Delete",
            L("Permission:OverTimeCategories.Delete"));
        var overTimeRecordPermission =
            myGroup.AddPermission("HRMS.OverTimeRecords",
                L("Permission:OverTimeRecords"));
        overTimeRecordPermission.AddChild("HRMS.OverTimeRecords.Create",
            L("Permission:OverTimeRecords.Create"));
        overTimeRecordPermission.AddChild("HRMS.OverTimeRecords.Edit",
            L("Permission:OverTimeRecords.Edit"));
        overTimeRecordPermission.AddChild("HRMS.OverTimeRecords.Delete",
            L("Permission:OverTimeRecords.Delete"));
        // The name is spelled "OffdayWorks" with a lower-case d, while the variable reads
        // offDayWorks. The string, not the variable, is what checks and keys must match.
        var offDayWorksPermission =
           myGroup.AddPermission("HRMS.OffdayWorks",
               L("Permission:OffdayWorks"));
        offDayWorksPermission.AddChild("HRMS.OffdayWorks.Create",
            L("Permission:OffdayWorks.Create"));
        offDayWorksPermission.AddChild("HRMS.OffdayWorks.Edit",
            L("Permission:OffdayWorks.Edit"));
        offDayWorksPermission.AddChild("HRMS.OffdayWorks.Delete",
            L("Permission:OffdayWorks.Delete"));
        // HRMS.AllowanceRecords is the second of the three allowance rights and is granted apart
        // from HRMS.AllowanceTypes.
        var allowanceRecordPermission =
            myGroup.AddPermission("HRMS.AllowanceRecords",
                L("Permission:AllowanceRecords"));
        allowanceRecordPermission.AddChild("HRMS.AllowanceRecords.Create",
            L("Permission:AllowanceRecords.Create"));
        allowanceRecordPermission.AddChild("HRMS.AllowanceRecords.Edit",
            L("Permission:AllowanceRecords.Edit"));
        allowanceRecordPermission.AddChild("HRMS.AllowanceRecords.Delete",
            L("Permission:AllowanceRecords.Delete"));
        // Each "HRMS.<Area>" prefix must match the one its children use. A child placed under the
        // wrong variable still gets defined, but it is listed under that other parent.
        var fuelRatePermission = myGroup.AddPermission("HRMS.FuelRates", L("Permission:FuelRates"));
        // The fuel rate children follow the plain pattern, with each key matching its name after
        // the prefix.
        fuelRatePermission.AddChild("HRMS.FuelRates.Create",
            L("Permission:FuelRates.Create"));
        fuelRatePermission.AddChild("HRMS.FuelRates.Edit",
            L("Permission:FuelRates.Edit"));
        fuelRatePermission.AddChild("HRMS.FuelRates.Delete",
            L("Permission:FuelRates.Delete"));
        // The asset rights begin with HRMS.AssetsTypes and HRMS.AssetsInventories.
        // HRMS.AssetsAllocations, HRMS.AssetsAllocationsItems and HRMS.AssetsClearance are further
        // separate rights.
        var assetsTypePermission =
            myGroup.AddPermission("HRMS.AssetsTypes", L("Permission:AssetsTypes"));
        assetsTypePermission.AddChild("HRMS.AssetsTypes.Create",
            L("Permission:AssetsTypes.Create"));
        assetsTypePermission.AddChild("HRMS.AssetsTypes.Edit",
            L("Permission:AssetsTypes.Edit"));
        assetsTypePermission.AddChild("HRMS.AssetsTypes.Delete",
            L("Permission:AssetsTypes.Delete"));
        // HRMS.AssetsInventories stands apart from HRMS.AssetsTypes. Holding the types right gives
        // nothing on inventories.
        var assetsInventoryPermission =
            myGroup.AddPermission("HRMS.AssetsInventories", L("Permission:AssetsInventories"));
        assetsInventoryPermission.AddChild("HRMS.AssetsInventories.Create",
            L("Permission:AssetsInventories.Create"));
        assetsInventoryPermission.AddChild("HRMS.AssetsInventories.Edit",
            L("Permission:AssetsInventories.Edit"));
        assetsInventoryPermission.AddChild("HRMS.AssetsInventories.Delete",
            L("Permission:AssetsInventories.Delete"));
        // HRMS.AssetsAllocations has its own children. HRMS.AssetsAllocationsItems, defined later,
        // is not nested under it.
        var assetsAllocationPermission =
            myGroup.AddPermission("HRMS.AssetsAllocations", L("Permission:AssetsAllocations"));
        assetsAllocationPermission.AddChild("HRMS.AssetsAllocations.Create",
            L("Permission:AssetsAllocations.Create"));
        assetsAllocationPermission.AddChild("HRMS.AssetsAllocations.Edit",
            L("Permission:AssetsAllocations.Edit"));
        assetsAllocationPermission.AddChild("HRMS.AssetsAllocations.Delete",
            L("Permission:AssetsAllocations.Delete"));
        // This variable holds the HRMS.ExpenseCategories right, so the three children below sit
        // under ExpenseCategories. The ExpenseTransactions right and its children are the next
        // block.
        var expenseCategoryPermission =
            myGroup.AddPermission("HRMS.ExpenseCategories", L("Permission:ExpenseCategories"));
        // The children take the ExpenseCategories stem, as in HRMS.ExpenseCategories.Create paired
        // with Permission:ExpenseCategories.Create.
        expenseCategoryPermission.AddChild("HRMS.ExpenseCategories.Create",
            L("Permission:ExpenseCategories.Create"));
        expenseCategoryPermission.AddChild("HRMS.ExpenseCategories.Edit",
            L("Permission:ExpenseCategories.Edit"));
        expenseCategoryPermission.AddChild("HRMS.ExpenseCategories.Delete",
            L("Permission:ExpenseCategories.Delete"));
        // Separate from HRMS.ExpenseCategories above, so a grant on categories gives nothing on
        // transactions.
        var expenseTransactionsPermission =
            myGroup.AddPermission("HRMS.ExpenseTransactions", L("Permission:ExpenseTransactions"));
        // The children are HRMS.ExpenseTransactions.Create, HRMS.ExpenseTransactions.Edit and
        // HRMS.ExpenseTransactions.Delete, with keys of the same stem.
        expenseTransactionsPermission.AddChild("HRMS.ExpenseTransactions.Create",
            L("Permission:ExpenseTransactions.Create"));
        expenseTransactionsPermission.AddChild("HRMS.ExpenseTransactions.Edit",
            L("Permission:ExpenseTransactions.Edit"));
        expenseTransactionsPermission.AddChild("HRMS.ExpenseTransactions.Delete",
            L("Permission:ExpenseTransactions.Delete"));
        // HRMS.PaymentMethods is a plain area. Its keys mirror its names apart from the prefix.
        var paymentMethodPermission =
            myGroup.AddPermission("HRMS.PaymentMethods", L("Permission:PaymentMethods"));
        paymentMethodPermission.AddChild("HRMS.PaymentMethods.Create",
            L("Permission:PaymentMethods.Create"));
        paymentMethodPermission.AddChild("HRMS.PaymentMethods.Edit",
            L("Permission:PaymentMethods.Edit"));
        paymentMethodPermission.AddChild("HRMS.PaymentMethods.Delete",
            L("Permission:PaymentMethods.Delete"));
        // The variable is named currencyPermission, but the right it holds is HRMS.CurrencyTypes,
        // and its children carry that name.
        var currencyPermission =
            myGroup.AddPermission("HRMS.CurrencyTypes", L("Permission:CurrencyTypes"));
        currencyPermission.AddChild("HRMS.CurrencyTypes.Create",
            L("Permission:CurrencyTypes.Create"));
        currencyPermission.AddChild("HRMS.CurrencyTypes.Edit",
            L("Permission:CurrencyTypes.Edit"));
        currencyPermission.AddChild("HRMS.CurrencyTypes.Delete",
            L("Permission:CurrencyTypes.Delete"));
        // experiencePermission holds HRMS.ExperienceLevels. The candidateExperiencePermission near
        // the end of the method holds the separate HRMS.Experiences right.
        var experiencePermission =
            myGroup.AddPermission("HRMS.ExperienceLevels", L("Permission:ExperienceLevels"));
        experiencePermission.AddChild("HRMS.ExperienceLevels.Create",
            L("Permission:ExperienceLevels.Create"));
        experiencePermission.AddChild("HRMS.ExperienceLevels.Edit",
            L("Permission:ExperienceLevels.Edit"));
        experiencePermission.AddChild("HRMS.ExperienceLevels.Delete",
            L("Permission:ExperienceLevels.Delete"));
        // educationPermission, with no s, holds HRMS.EducationLevels. It is distinct from
        // educationsPermission above and from candidateEducationPermission below, so children must
        // go to the right one of the three.
        var educationPermission =
            myGroup.AddPermission("HRMS.EducationLevels", L("Permission:EducationLevels"));
        educationPermission.AddChild("HRMS.EducationLevels.Create",
            L("Permission:EducationLevels.Create"));
        educationPermission.AddChild("HRMS.EducationLevels.Edit",
            L("Permission:EducationLevels.Edit"));
        educationPermission.AddChild("HRMS.EducationLevels.Delete",
            L("Permission:EducationLevels.Delete"));
        // HRMS.JobFunctions is separate from HRMS.JobPositions, which is defined a little further
        // down.
        var jobFunctionPermission =
            myGroup.AddPermission("HRMS.JobFunctions", L("Permission:JobFunctions"));
        jobFunctionPermission.AddChild("HRMS.JobFunctions.Create",
            L("Permission:JobFunctions.Create"));
        jobFunctionPermission.AddChild("HRMS.JobFunctions.Edit",
            L("Permission:JobFunctions.Edit"));
        jobFunctionPermission.AddChild("HRMS.JobFunctions.Delete",
            L("Permission:JobFunctions.Delete"));
        // The "Benifits" spelling matches HRMS.EmployeeBenifits. The two rights share no grants,
        // and each child repeats the RecruitmentBenifits stem.
        var recruitmentBenifitPermission =
            myGroup.AddPermission("HRMS.RecruitmentBenifits",
                L("Permission:RecruitmentBenifits"));
        recruitmentBenifitPermission.AddChild("HRMS.RecruitmentBenifits.Create",
            L("Permission:RecruitmentBenifits.Create"));
        recruitmentBenifitPermission.AddChild("HRMS.RecruitmentBenifits.Edit",
            L("Permission:RecruitmentBenifits.Edit"));
        recruitmentBenifitPermission.AddChild("HRMS.RecruitmentBenifits.Delete",
            L("Permission:RecruitmentBenifits.Delete"));
        // HRMS.EmploymentTypes is a plain area with matching keys.
        var employmentTypePermission =
            myGroup.AddPermission("HRMS.EmploymentTypes", L("Permission:EmploymentTypes"));
        employmentTypePermission.AddChild("HRMS.EmploymentTypes.Create",
            L("Permission:EmploymentTypes.Create"));
        employmentTypePermission.AddChild("HRMS.EmploymentTypes.Edit",
            L("Permission:EmploymentTypes.Edit"));
        employmentTypePermission.AddChild("HRMS.EmploymentTypes.Delete",
            L("Permission:EmploymentTypes.Delete"));
        // HRMS.EmployeePayGrades is another sibling of HRMS.Employees. Pay grade actions need
        // their own grants.
        var employeePayGradePermission =
            myGroup.AddPermission("HRMS.EmployeePayGrades",
                L("Permission:EmployeePayGrades"));
        employeePayGradePermission.AddChild("HRMS.EmployeePayGrades.Create",
            L("Permission:EmployeePayGrades.Create"));
        employeePayGradePermission.AddChild("HRMS.EmployeePayGrades.Edit",
            L("Permission:EmployeePayGrades.Edit"));
        employeePayGradePermission.AddChild("HRMS.EmployeePayGrades.Delete",
            L("Permission:EmployeePayGrades.Delete"));
        // The keys follow "Permission:<Area>" for the parent and "Permission:<Area>.<Action>" for
        // each child. A new block needs its entries added to HRMSResource in every language.
        var cityPermission = myGroup.AddPermission("HRMS.Cities",
            L("Permission:Cities"));
        // The city children follow the plain pattern, for example HRMS.Cities.Create paired with
        // Permission:Cities.Create.
        cityPermission.AddChild("HRMS.Cities.Create",
            L("Permission:Cities.Create"));
        cityPermission.AddChild("HRMS.Cities.Edit",
            L("Permission:Cities.Edit"));
        cityPermission.AddChild("HRMS.Cities.Delete",
            L("Permission:Cities.Delete"));
        // HRMS.JobPositions has its own Create, Edit and Delete children, apart from those of job
        // functions.
        var jobPositionPermission =
            myGroup.AddPermission("HRMS.JobPositions", L("Permission:JobPositions"));
        jobPositionPermission.AddChild("HRMS.JobPositions.Create",
            L("Permission:JobPositions.Create"));
        jobPositionPermission.AddChild("HRMS.JobPositions.Edit",
            L("Permission:JobPositions.Edit"));
        jobPositionPermission.AddChild("HRMS.JobPositions.Delete",
            L("Permission:JobPositions.Delete"));
        // HRMS.Candidates is separate from HRMS.Educations and HRMS.Experiences at the end of the
        // method, which have their own grants.
        var candidatePermission = myGroup.AddPermission("HRMS.Candidates", L("Permission:Candidates"));
        candidatePermission.AddChild("HRMS.Candidates.Create",
            L("Permission:Candidates.Create"));
        candidatePermission.AddChild("HRMS.Candidates.Edit",
            L("Permission:Candidates.Edit"));
        candidatePermission.AddChild("HRMS.Candidates.Delete",
            L("Permission:Candidates.Delete"));
        // A right added here is only visible in the management screen. Nothing is protected until
        // some check elsewhere asks for this exact name.
        var machinePermission = myGroup.AddPermission("HRMS.Machines", L("Permission:Machines"));
        // The machine children follow the plain pattern and carry the full HRMS.Machines stem.
        machinePermission.AddChild("HRMS.Machines.Create",
            L("Permission:Machines.Create"));
        machinePermission.AddChild("HRMS.Machines.Edit",
            L("Permission:Machines.Edit"));
        machinePermission.AddChild("HRMS.Machines.Delete",
            L("Permission:Machines.Delete"));
        // HRMS.Attendances is separate from HRMS.AttendanceStatuses and HRMS.AttendanceTypes. Each
        // of the three is granted by itself.
        var attendancePermission =
            myGroup.AddPermission("HRMS.Attendances", L("Permission:Attendances"));
        attendancePermission.AddChild("HRMS.Attendances.Create",
            L("Permission:Attendances.Create"));
        attendancePermission.AddChild("HRMS.Attendances.Edit",
            L("Permission:Attendances.Edit"));
        attendancePermission.AddChild("HRMS.Attendances.Delete",
            L("Permission:Attendances.Delete"));
        // HRMS.AttendanceStatuses is a sibling of HRMS.Attendances, not a child of it.
        var attendanceStatusPermission =
            myGroup.AddPermission("HRMS.AttendanceStatuses", L("Permission:AttendanceStatuses"));
        attendanceStatusPermission.AddChild("HRMS.AttendanceStatuses.Create",
            L("Permission:AttendanceStatuses"));
        attendanceStatusPermission.AddChild("HRMS.AttendanceStatuses.Edit",
            L("Permission:AttendanceStatuses"));
        attendanceStatusPermission.AddChild("HRMS.AttendanceStatuses.Delete",
            L("Permission:AttendanceStatuses"));
        // HRMS.AttendanceTypes follows as a further sibling. Its child names carry the usual
        // action suffixes.
        var attendanceTypePermission =
            myGroup.AddPermission("HRMS.AttendanceTypes", L("Permission:AttendanceTypes"));
        attendanceTypePermission.AddChild("HRMS.AttendanceTypes.Create",
            L("Permission:AttendanceTypes"));
        attendanceTypePermission.AddChild("HRMS.AttendanceTypes.Edit",
            L("Permission:AttendanceTypes"));
        attendanceTypePermission.AddChild("HRMS.AttendanceTypes.Delete",
            L("Permission:AttendanceTypes"));
        // HRMS.EmployeeBloodGroups is a plain area whose keys mirror its names.
        var employeeBloodGroupPermission =
            myGroup.AddPermission("HRMS.EmployeeBloodGroups", L("Permission:EmployeeBloodGroups"));
        employeeBloodGroupPermission.AddChild("HRMS.EmployeeBloodGroups.Create",
            L("Permission:EmployeeBloodGroups.Create"));
        employeeBloodGroupPermission.AddChild("HRMS.EmployeeBloodGroups.Edit",
            L("Permission:EmployeeBloodGroups.Edit"));
        employeeBloodGroupPermission.AddChild("HRMS.EmployeeBloodGroups.Delete",
            L("Permission:EmployeeBloodGroups.Delete"));
        // HRMS.Nationalities is a plain area whose keys mirror its names.
        var nationalityPermission =
            myGroup.AddPermission("HRMS.Nationalities", L("Permission:Nationalities"));
        nationalityPermission.AddChild("HRMS.Nationalities.Create",
            L("Permission:Nationalities.Create"));
        nationalityPermission.AddChild("HRMS.Nationalities.Edit",
            L("Permission:Nationalities.Edit"));
        nationalityPermission.AddChild("HRMS.Nationalities.Delete",
            L("Permission:Nationalities.Delete"));
        // HRMS.BranchesInfo and HRMS.Branches below are two separate rights with separate
        // children.
        var branchesInfoPermission =
            myGroup.AddPermission("HRMS.BranchesInfo",
                L("Permission:BranchesInfo"));
        // The children keep the singular-looking "BranchesInfo" stem in both their names and their
        // keys.
        branchesInfoPermission.AddChild("HRMS.BranchesInfo.Create",
            L("Permission:BranchesInfo.Create"));
        branchesInfoPermission.AddChild("HRMS.BranchesInfo.Edit",
            L("Permission:BranchesInfo.Edit"));
        branchesInfoPermission.AddChild("HRMS.BranchesInfo.Delete",
            L("Permission:BranchesInfo.Delete"));
        var branchesPermission =
            myGroup.AddPermission("HRMS.Branches",
                L("Permission:Branches"));
        branchesPermission.AddChild("HRMS.Branches.Create",
            L("Permission:Branches.Create"));
        branchesPermission.AddChild("HRMS.Branches.Edit",
            L("Permission:Branches.Edit"));
        branchesPermission.AddChild("HRMS.Branches.Delete",
            L("Permission:Branches.Delete"));
        // HRMS.BankDetails is a plain area whose keys mirror its names.
        var bankDetailsPermission =
            myGroup.AddPermission("HRMS.BankDetails",
                L("Permission:BankDetails"));
        bankDetailsPermission.AddChild("HRMS.BankDetails.Create",
            L("Permission:BankDetails.Create"));
        bankDetailsPermission.AddChild("HRMS.BankDetails.Edit",
            L("Permission:BankDetails.Edit"));
        bankDetailsPermission.AddChild("HRMS.BankDetails.Delete",
            L("Permission:BankDetails.Delete"));
        // HRMS.LoanGuarantors is its own right and does not depend on any of the loan rights
        // above.
        var loanGuarantorsPermission =
            myGroup.AddPermission("HRMS.LoanGuarantors",
                L("Permission:LoanGuarantors"));
        // The guarantor children are HRMS.LoanGuarantors.Create, HRMS.LoanGuarantors.Edit and
        // HRMS.LoanGuarantors.Delete.
        loanGuarantorsPermission.AddChild("HRMS.LoanGuarantors.Create",
            L("Permission:LoanGuarantors.Create"));
        loanGuarantorsPermission.AddChild("HRMS.LoanGuarantors.Edit",
            L("Permission:LoanGuarantors.Edit"));
        loanGuarantorsPermission.AddChild("HRMS.LoanGuarantors.Delete",
            L("Permission:LoanGuarantors.Delete"));
        // HRMS.AdvanceBulks is separate from HRMS.AdvancePayments above.
        var advanceBulkPermission =
            myGroup.AddPermission("HRMS.AdvanceBulks",
                L("Permission:AdvanceBulks"));
        // The bulk advance children follow the plain pattern with the AdvanceBulks stem.
        advanceBulkPermission.AddChild("HRMS.AdvanceBulks.Create",
            L("Permission:AdvanceBulks.Create"));
        advanceBulkPermission.AddChild("HRMS.AdvanceBulks.Edit",
            L("Permission:AdvanceBulks.Edit"));
        advanceBulkPermission.AddChild("HRMS.AdvanceBulks.Delete",
            L("Permission:AdvanceBulks.Delete"));
        // HRMS.LoanApprovals is the right whose children are HRMS.LoanApprovals.Create and so on.
        // Code checking a loan approval must pick between this and HRMS.LoanApproveds by the exact
        // string.
        var loanApprovalPermission =
            myGroup.AddPermission("HRMS.LoanApprovals",
                L("Permission:LoanApprovals"));
        loanApprovalPermission.AddChild("HRMS.LoanApprovals.Create",
            L("Permission:LoanApprovals.Create"));
        loanApprovalPermission.AddChild("HRMS.LoanApprovals.Edit",
            L("Permission:LoanApprovals.Edit"));
        loanApprovalPermission.AddChild("HRMS.LoanApprovals.Delete",
            L("Permission:LoanApprovals.Delete"));
        // HRMS.LoanStatuses is separate from the other loan rights and from HRMS.LeaveStatuses.
        var loanStatusPermission =
            myGroup.AddPermission("HRMS.LoanStatuses",
                L("Permission:LoanStatuses"));
        loanStatusPermission.AddChild("HRMS.LoanStatuses.Create",
            L("Permission:LoanStatuses.Create"));
        loanStatusPermission.AddChild("HRMS.LoanStatuses.Edit",
            L("Permission:LoanStatuses.Edit"));
        loanStatusPermission.AddChild("HRMS.LoanStatuses.Delete",
            L("Permission:LoanStatuses.Delete"));
        // HRMS.AssetsAllocationsItems is separate from HRMS.AssetsAllocations above. A grant on
        // one does not cover the other.
        var assetsAllocationsItemPermission =
            myGroup.AddPermission("HRMS.AssetsAllocationsItems",
                L("Permission:AssetsAllocationsItems"));
        // The children carry the full AssetsAllocationsItems stem, for example
        // HRMS.AssetsAllocationsItems.Create.
        assetsAllocationsItemPermission.AddChild("HRMS.AssetsAllocationsItems.Create",
            L("Permission:AssetsAllocationsItems.Create"));
        assetsAllocationsItemPermission.AddChild("HRMS.AssetsAllocationsItems.Edit",
            L("Permission:AssetsAllocationsItems.Edit"));
        assetsAllocationsItemPermission.AddChild("HRMS.AssetsAllocationsItems.Delete",
            L("Permission:AssetsAllocationsItems.Delete"));
        // HRMS.AllowanceItems is separate from HRMS.AllowanceTypes and HRMS.AllowanceRecords
        // above.
        var allowanceItemPermission =
            myGroup.AddPermission("HRMS.AllowanceItems",
                L("Permission:AllowanceItems"));
        // The allowance item children follow the plain pattern with matching keys.
        allowanceItemPermission.AddChild("HRMS.AllowanceItems.Create",
            L("Permission:AllowanceItems.Create"));
        allowanceItemPermission.AddChild("HRMS.AllowanceItems.Edit",
            L("Permission:AllowanceItems.Edit"));
        allowanceItemPermission.AddChild("HRMS.AllowanceItems.Delete",
            L("Permission:AllowanceItems.Delete"));
        // The name is singular ("EmployeeLedger") and stays separate from HRMS.AccountLedger.
        var employeeLedgerPermission =
            myGroup.AddPermission("HRMS.EmployeeLedger",
                L("Permission:EmployeeLedger"));
        // The children keep the singular stem, such as HRMS.EmployeeLedger.Create, in both names
        // and keys.
        employeeLedgerPermission.AddChild("HRMS.EmployeeLedger.Create",
            L("Permission:EmployeeLedger.Create"));
        employeeLedgerPermission.AddChild("HRMS.EmployeeLedger.Edit",
            L("Permission:EmployeeLedger.Edit"));
        employeeLedgerPermission.AddChild("HRMS.EmployeeLedger.Delete",
            L("Permission:EmployeeLedger.Delete"));
        // The right is named "HRMS.AssetsClearance", but its display keys use "AssetsClearances".
        // The name and the localization key are separate strings. Checks go by the name only, so
        // the key can differ without changing access.
        var assetClearancePermission =
            myGroup.AddPermission("HRMS.AssetsClearance",
                L("Permission:AssetsClearances"));
        // The children follow the same split. HRMS.AssetsClearance.Create pairs with the key
        // Permission:AssetsClearances.Create.
        assetClearancePermission.AddChild("HRMS.AssetsClearance.Create",
            L("Permission:AssetsClearances.Create"));
        assetClearancePermission.AddChild("HRMS.AssetsClearance.Edit",
            L("Permission:AssetsClearances.Edit"));
        assetClearancePermission.AddChild("HRMS.AssetsClearance.Delete",
            L("Permission:AssetsClearances.Delete"));
        // The right is named "HRMS.FinalSettlement" (singular), while the display keys use
        // "FinalSettlements". Code that checks this right must use the singular name as written.
        var finalSettlementPermission =
            myGroup.AddPermission("HRMS.FinalSettlement",
                L("Permission:FinalSettlements"));
        // The children keep the singular name and the plural key, as in
        // HRMS.FinalSettlement.Create with Permission:FinalSettlements.Create.
        finalSettlementPermission.AddChild("HRMS.FinalSettlement.Create",
            L("Permission:FinalSettlements.Create"));
        finalSettlementPermission.AddChild("HRMS.FinalSettlement.Edit",
            L("Permission:FinalSettlements.Edit"));
        finalSettlementPermission.AddChild("HRMS.FinalSettlement.Delete",
            L("Permission:FinalSettlements.Delete"));
        // HRMS.DepartmentClearances is separate from HRMS.AssetsClearance above. A grant on one
        // does not cover the other.
        var departmentClearancePermission =
            myGroup.AddPermission("HRMS.DepartmentClearances",
                L("Permission:DepartmentClearances"));
        // The department clearance children follow the plain pattern with matching keys.
        departmentClearancePermission.AddChild("HRMS.DepartmentClearances.Create",
            L("Permission:DepartmentClearances.Create"));
        departmentClearancePermission.AddChild("HRMS.DepartmentClearances.Edit",
            L("Permission:DepartmentClearances.Edit"));
        departmentClearancePermission.AddChild("HRMS.DepartmentClearances.Delete",
            L("Permission:DepartmentClearances.Delete"));
        // HRMS.SalarySheets and HRMS.SalarySheetMasters below are separate rights. Granting one
        // gives nothing on the other.
        var salarySheetPermission =
            myGroup.AddPermission("HRMS.SalarySheets",
                L("Permission:SalarySheets"));
        // The salary sheet children are HRMS.SalarySheets.Create, HRMS.SalarySheets.Edit and
        // HRMS.SalarySheets.Delete.
        salarySheetPermission.AddChild("HRMS.SalarySheets.Create",
            L("Permission:SalarySheets.Create"));
        salarySheetPermission.AddChild("HRMS.SalarySheets.Edit",
            L("Permission:SalarySheets.Edit"));
        salarySheetPermission.AddChild("HRMS.SalarySheets.Delete",
            L("Permission:SalarySheets.Delete"));
        var salarySheetMasterPermission =
            myGroup.AddPermission("HRMS.SalarySheetMasters",
                L("Permission:SalarySheetMasters"));
        // The master children carry the SalarySheetMasters stem and are checked apart from the
        // salary sheet children above.
        salarySheetMasterPermission.AddChild("HRMS.SalarySheetMasters.Create",
            L("Permission:SalarySheetMasters.Create"));
        salarySheetMasterPermission.AddChild("HRMS.SalarySheetMasters.Edit",
            L("Permission:SalarySheetMasters.Edit"));
        salarySheetMasterPermission.AddChild("HRMS.SalarySheetMasters.Delete",
            L("Permission:SalarySheetMasters.Delete"));
        // HRMS.SettlementInstallments and HRMS.SettlementInstallmentDetails below are separate
        // rights, each with its own Create, Edit and Delete.
        var settlementInstallmentPermission =
            myGroup.AddPermission("HRMS.SettlementInstallments",
                L("Permission:SettlementInstallments"));
        // The installment children follow the plain pattern with the SettlementInstallments stem.
        settlementInstallmentPermission.AddChild("HRMS.SettlementInstallments.Create",
            L("Permission:SettlementInstallments.Create"));
        settlementInstallmentPermission.AddChild("HRMS.SettlementInstallments.Edit",
            L("Permission:SettlementInstallments.Edit"));
        settlementInstallmentPermission.AddChild("HRMS.SettlementInstallments.Delete",
            L("Permission:SettlementInstallments.Delete"));
        var settlementInstallmentDetailPermission =
            myGroup.AddPermission("HRMS.SettlementInstallmentDetails",
                L("Permission:SettlementInstallmentDetails"));
        // The detail children repeat the full SettlementInstallmentDetails stem in both names and
        // keys.
        settlementInstallmentDetailPermission.AddChild("HRMS.SettlementInstallmentDetails.Create",
            L("Permission:SettlementInstallmentDetails.Create"));
        settlementInstallmentDetailPermission.AddChild("HRMS.SettlementInstallmentDetails.Edit",
            L("Permission:SettlementInstallmentDetails.Edit"));
        settlementInstallmentDetailPermission.AddChild("HRMS.SettlementInstallmentDetails.Delete",
            L("Permission:SettlementInstallmentDetails.Delete"));
        // HRMS.LoanReturns is separate from the loan application and approval rights above.
        var loanReturnPermission =
            myGroup.AddPermission("HRMS.LoanReturns",
                L("Permission:LoanReturns"));
        // The loan return children are HRMS.LoanReturns.Create, HRMS.LoanReturns.Edit and
        // HRMS.LoanReturns.Delete.
        loanReturnPermission.AddChild("HRMS.LoanReturns.Create",
            L("Permission:LoanReturns.Create"));
        loanReturnPermission.AddChild("HRMS.LoanReturns.Edit",
            L("Permission:LoanReturns.Edit"));
        loanReturnPermission.AddChild("HRMS.LoanReturns.Delete",
            L("Permission:LoanReturns.Delete"));
        // HRMS.Educations is a separate right from the Qualifications, Employee and Level
        // education rights above.
        var candidateEducationPermission = myGroup.AddPermission("HRMS.Educations", L("Permission:Educations"));
        // These children follow the plain pattern. HRMS.Educations.Create pairs with
        // Permission:Educations.Create.
        candidateEducationPermission.AddChild("HRMS.Educations.Create",
            L("Permission:Educations.Create"));
        candidateEducationPermission.AddChild("HRMS.Educations.Edit",
            L("Permission:Educations.Edit"));
        candidateEducationPermission.AddChild("HRMS.Educations.Delete",
            L("Permission:Educations.Delete"));
        // The names here use "HRMS.AccountType", while the display keys use "AccountTypes". Only
        // the name takes part in grants and checks.
        var accountTypePermission =
            myGroup.AddPermission("HRMS.AccountType", L("Permission:AccountTypes"));
        // The children keep the same split, so HRMS.AccountType.Create is shown through the key
        // Permission:AccountTypes.Create.
        accountTypePermission.AddChild("HRMS.AccountType.Create",
            L("Permission:AccountTypes.Create"));
        accountTypePermission.AddChild("HRMS.AccountType.Edit",
            L("Permission:AccountTypes.Edit"));
        accountTypePermission.AddChild("HRMS.AccountType.Delete",
            L("Permission:AccountTypes.Delete"));
        // HRMS.Experiences is separate from HRMS.ExperienceLevels above.
        var candidateExperiencePermission = myGroup.AddPermission("HRMS.Experiences", L("Permission:Experiences"));
        // HRMS.Experiences.Create and its siblings are separate from the HRMS.ExperienceLevels
        // children.
        candidateExperiencePermission.AddChild("HRMS.Experiences.Create",
            L("Permission:Experiences.Create"));
        candidateExperiencePermission.AddChild("HRMS.Experiences.Edit",
            L("Permission:Experiences.Edit"));
        candidateExperiencePermission.AddChild("HRMS.Experiences.Delete",
            L("Permission:Experiences.Delete"));
        // The rights are named "HRMS.ChartOfAccount" and the display keys "ChartOfAccounts". The
        // variable name does not affect the definition.
        var chartOfAccountPermission = myGroup.AddPermission("HRMS.ChartOfAccount", L("Permission:ChartOfAccounts"));
        // The children keep the singular name with the plural key, as in
        // HRMS.ChartOfAccount.Create with Permission:ChartOfAccounts.Create.
        chartOfAccountPermission.AddChild("HRMS.ChartOfAccount.Create",
            L("Permission:ChartOfAccounts.Create"));
        chartOfAccountPermission.AddChild("HRMS.ChartOfAccount.Edit",
            L("Permission:ChartOfAccounts.Edit"));
        chartOfAccountPermission.AddChild("HRMS.ChartOfAccount.Delete",
            L("Permission:ChartOfAccounts.Delete"));
        // The rights are named "HRMS.AccountLedger" and the display keys "AccountLedgers". This
        // ledger right is separate from HRMS.EmployeeLedger, and a grant on one gives nothing on
        // the other.
        var accountLedgerPermission = myGroup.AddPermission("HRMS.AccountLedger", L("Permission:AccountLedgers"));
        // The children follow the same split, as in HRMS.AccountLedger.Create with
        // Permission:AccountLedgers.Create.
        accountLedgerPermission.AddChild("HRMS.AccountLedger.Create",
            L("Permission:AccountLedgers.Create"));
        accountLedgerPermission.AddChild("HRMS.AccountLedger.Edit",
            L("Permission:AccountLedgers.Edit"));
        accountLedgerPermission.AddChild("HRMS.AccountLedger.Delete",
            L("Permission:AccountLedgers.Delete"));

        // Unlike the other areas, the children here are not Create, Edit and Delete. Each child is
        // one named report, so each report is granted on its own. A new report needs its own child
        // line here and a matching "Permission:Reports.<name>" key in the resource.
        var reportPermission =
           myGroup.AddPermission("HRMS.Reports", L("Permission:Reports"));
        // HRMS.Reports.EmployeeDataReport is the first of six report rights under HRMS.Reports.
        // Holding it alone does not give the other five.
        reportPermission.AddChild("HRMS.Reports.EmployeeDataReport",
            L("Permission:Reports.EmployeeDataReport"));
        // The assets report is granted apart from the HRMS.AssetsInventories and
        // HRMS.AssetsAllocations rights.
        reportPermission.AddChild("HRMS.Reports.EmployeeAssetsReport",
            L("Permission:Reports.EmployeeAssetsReport"));
        // The loan report right is separate from every HRMS.Loan right above.
        reportPermission.AddChild("HRMS.Reports.LoanDataReport",
            L("Permission:Reports.LoanDataReport"));
        // HRMS.Reports.AdvanceReport is separate from HRMS.AdvancePayments and HRMS.AdvanceBulks.
        reportPermission.AddChild("HRMS.Reports.AdvanceReport",
           L("Permission:Reports.AdvanceReport"));
        // HRMS.Reports.ExpenseDataReport is granted apart from the expense category and
        // transaction rights.
        reportPermission.AddChild("HRMS.Reports.ExpenseDataReport",
            L("Permission:Reports.ExpenseDataReport"));
        // HRMS.Reports.DailyVisitorReport is the last report child. It stands apart from the three
        // visitor rights.
        reportPermission.AddChild("HRMS.Reports.DailyVisitorReport",
            L("Permission:Reports.DailyVisitorReport"));
    }

    /// <summary>
    /// Builds a display name bound to HRMSResource. The text is looked up later, in the user's
    /// culture, when a screen shows it, so the key must exist in that resource for every supported
    /// language. A key missing from the resource shows up as the key text itself.
    /// </summary>
    private static LocalizableString L(string name)
    {
        // LocalizableString.Create<HRMSResource> only records the resource type and this key.
        // Nothing is read from the resource here, so a wrong key does not stop Define from
        // completing.
        return LocalizableString.Create<HRMSResource>(name);
    }
}
