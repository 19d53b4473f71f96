/*
 * Holds permission names as string constants, with one nested static class for each feature, for
 * services to check against. Each name is "HRMS", then the feature, then an action suffix where
 * there is one, so "HRMS.Shifts.Edit" extends "HRMS.Shifts". Because these are const, callers get
 * the text compiled into them. Changing a value means rebuilding those callers and keeping it
 * equal to the name the definition provider registers, and grants stored under the old name stop
 * matching.
 */
namespace AT.HRMS.Permissions;

/// <summary>
/// Permission names the application services check, as HRMSPermissionDefinitionProvider defines them.
/// </summary>
public static class HRMSPermissions
{
    /// <summary>
    /// Default names the whole feature, and Create, Edit and Delete each add one action after a
    /// dot. Most groups below repeat this same four-name shape.
    /// </summary>
    public static class Departments
    {
        public const string Default = "HRMS.Departments";
        public const string Create = "HRMS.Departments.Create";
        public const string Edit = "HRMS.Departments.Edit";
        public const string Delete = "HRMS.Departments.Delete";
    }

    public static class Shifts
    {
        public const string Default = "HRMS.Shifts";
        public const string Create = "HRMS.Shifts.Create";
        public const string Edit = "HRMS.Shifts.Edit";
        public const string Delete = "HRMS.Shifts.Delete";
    }

    public static class LeaveDayStatuses
    {
        public const string Default = "HRMS.LeaveDayStatuses";
        public const string Create = "HRMS.LeaveDayStatuses.Create";
        public const string Edit = "HRMS.LeaveDayStatuses.Edit";
        public const string Delete = "HRMS.LeaveDayStatuses.Delete";
    }

    /// <summary>
    /// Has only Default, Edit and Delete; there is no Create name for this feature.
    /// </summary>
    public static class LeaveApplications
    {
        public const string Default = "HRMS.LeaveApplications";
        public const string Edit = "HRMS.LeaveApplications.Edit";
        public const string Delete = "HRMS.LeaveApplications.Delete";
    }

    /// <summary>
    /// Has an Edit name alone, with no Default constant beside it in this class.
    /// </summary>
    public static class ApplicationApprovals
    {
        public const string Edit = "HRMS.ApplicationApprovals.Edit";
    }

    public static class EmployeeCurrentInfos
    {
        public const string Default = "HRMS.EmployeeCurrentInfos";
        public const string Create = "HRMS.EmployeeCurrentInfos.Create";
        public const string Edit = "HRMS.EmployeeCurrentInfos.Edit";
        public const string Delete = "HRMS.EmployeeCurrentInfos.Delete";
    }

    public static class SalaryTypes
    {
        public const string Default = "HRMS.SalaryTypes";
        public const string Create = "HRMS.SalaryTypes.Create";
        public const string Edit = "HRMS.SalaryTypes.Edit";
        public const string Delete = "HRMS.SalaryTypes.Delete";
    }

    public static class VisitorItems
    {
        public const string Default = "HRMS.VisitorItems";
        public const string Create = "HRMS.VisitorItems.Create";
        public const string Edit = "HRMS.VisitorItems.Edit";
        public const string Delete = "HRMS.VisitorItems.Delete";
    }

    public static class OverTimeCategories
    {
        public const string Default = "HRMS.OverTimeCategories";
        public const string Create = "HRMS.OverTimeCategories.Create";
        public const string Edit = "HRMS.OverTimeCategories.Edit";
        public const string Delete = "HRMS.OverTimeCategories.Delete";
    }

    public static class OverTimeRecords
    {
        public const string Default = "HRMS.OverTimeRecords";
        public const string Create = "HRMS.OverTimeRecords.Create";
        public const string Edit = "HRMS.OverTimeRecords.Edit";
        public const string Delete = "HRMS.OverTimeRecords.Delete";
    }

    /// <summary>
    /// Has a single Default name and no action names.
    /// </summary>
    public static class OffdayWorks
    {
        public const string Default = "HRMS.OffdayWorks";
    }

    public static class EmployeeBloodGroups
    {
        public const string Default = "HRMS.EmployeeBloodGroups";
        public const string Create = "HRMS.EmployeeBloodGroups.Create";
        public const string Edit = "HRMS.EmployeeBloodGroups.Edit";
        public const string Delete = "HRMS.EmployeeBloodGroups.Delete";
    }

    /// <summary>
    /// Has the same four names as the other full groups, under the LoanApprovals segment.
    /// </summary>
    public static class LoanApprovals
    {
        public const string Default = "HRMS.LoanApprovals";
        public const string Create = "HRMS.LoanApprovals.Create";
        public const string Edit = "HRMS.LoanApprovals.Edit";
        public const string Delete = "HRMS.LoanApprovals.Delete";
    }
}
