/*
 * Declares the report-export contract, in which every method returns a rendered report as an
 * IRemoteStreamContent stream and ends with an AspNetCore.Reporting RenderType that defaults to
 * ExcelOpenXml. Methods without other parameters cover a whole list, while the rest take integer
 * ids, or in one case a date range, before that render type. The interface derives from ABP's
 * IApplicationService, which marks it as an ABP application service.
 */
using System.Threading.Tasks;
using AspNetCore.Reporting;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace AT.HRMS.Reports
{
    /// <summary>
    /// C# binds default parameter values at the call site from the static type used, so callers
    /// that hold an IReportsService get ExcelOpenXml from here even if an implementing class
    /// declares another default. Changing a default here affects only callers compiled against the
    /// interface.
    /// </summary>
    public interface IReportsService : IApplicationService
    {
        /// <summary>
        /// Methods that take only the render type can be called with no arguments, and that call
        /// yields the Excel Open XML rendering of the report.
        /// </summary>
        Task<IRemoteStreamContent> GetQualificationSkillsReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetDeparmentReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetQualificationEducationReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetDesignationReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetQualificationCertificateReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLanguageReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetShiftReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLeaveTypeReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLeavePriodReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLeaveWorkingDayReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        /// <summary>
        /// The integer filters come before the render type because C# requires optional parameters
        /// to follow required ones. A new filter must also be inserted before Type, which shifts
        /// the argument positions for any caller that passes arguments by position.
        /// </summary>
        Task<IRemoteStreamContent> GetLeavePolicyReportAsync(int LeaveTypeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLeaveApplicationReportAsync(int EmployeeId , int LeaveTypeId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetEmployeeReportAsync(int EmployeeId , int DepartmentId, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetEmployeeTravelRecordReportAsync(int EmployeeId , int TravelWayId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLoanTypetReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        /// <summary>
        /// Employee and department are applied together; a loan application stores no loan type, so
        /// loanTypeId filters nothing. The render type stays last so its default can still be omitted.
        /// </summary>
        Task<IRemoteStreamContent> GetLoanApplicationsReportAsync(int EmployeeId , int DepartmentId , int loanTypeId, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAdvancePaymentReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetFineAmountReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetFineTimeReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetOverTimeRecordReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetOffDayWorkReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAllowanceReportAsync(int EmployeeId , int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetFuelRateReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        /// <summary>
        /// The integer here, and the Id taken by several methods below, is required, and the
        /// contract defines no value that means all records, so its handling is set by the
        /// implementation.
        /// </summary>
        Task<IRemoteStreamContent> GetAssetsInventoryReportAsync(int AssetsTypeId,RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetassetsAllocationReportAsync(int id, int EmployeeId ,RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetExpenseTransactionReportAsync(int Id , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetJobPositionReportAsync(int DepartmentId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetCandidateReportAsync(int CityId , int PositionId , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAttendanceReportAsync(int EmployeeId , int AttendanceStatusId, int AttendanceTypeId, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetVisitorTransactionsReportAsync(int VisitToEmployeeId , int VisitorTypeId ,int DepartmentId, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAdvanceBulkReportAsync(int Id , RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAssetsAllocationItemsReportAsync(int Id, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetInstallmentSettlementReportAsync(int Id, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetFinalSettlementReportAsync(int Id, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetLoanReturnReportAsync(int Id, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetChartOfAccountReportAsync(RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetAssetsClearanceReportAsync(int Id, int EmployeeId, RenderType Type = RenderType.ExcelOpenXml);
        Task<IRemoteStreamContent> GetSalarySheetReportAsync(int Id, RenderType Type = RenderType.ExcelOpenXml);
        /// <summary>
        /// This is the only method that takes a date range. The signature enforces no DateTimeKind
        /// and no order between startDate and endDate, so time-zone handling and whether the bounds
        /// are inclusive depend on the implementation.
        /// </summary>
        Task<IRemoteStreamContent> GetEmployeeLedgerAsync(int employeeId, System.DateTime startDate, System.DateTime endDate, RenderType Type = RenderType.ExcelOpenXml);
    }
}
