/*
 * Builds downloadable report files for leave applications, employees, employee travel records,
 * shifts and loan types. Each method loads whole repository lists into memory, optionally joins
 * and filters them with LINQ to Objects, and passes the rows with the company list to
 * CreateReportFileService.CreateReportFileFunction together with an .rdlc template under
 * wwwroot/RdlcReports. The returned stream is wrapped as IRemoteStreamContent with a fixed file
 * name and a MIME type chosen from the render type. Any failure is rethrown as a
 * UserFriendlyException carrying only the original message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.Travel.TravelRecord;
using AT.HRMS.LeaveSetting.Application;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.Loan.LoanTypes;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Employee.Travel.TravelBy;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Volo.Abp;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Produces the leave application report. A filter argument of zero or less turns that
        /// filter off, so EmployeeId 0 with LeaveTypeId 3 returns every employee's applications of
        /// type 3, while EmployeeId 7 with LeaveTypeId 0 returns all of employee 7's applications.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLeaveApplicationReportAsync(int EmployeeId, int LeaveTypeId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The template path comes from the process working directory, not the host's
                // content root, so the .rdlc files are only found when the app is started from the
                // folder that contains wwwroot.
                string webRootPath = Directory.GetCurrentDirectory();
                string path = Path.Combine(webRootPath, "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptLeaveApplication.rdlc");
                // GetListAsync loads every row of each table, so the joins and filters below run
                // in memory over full tables rather than in the database.
                var leaveApplication = await _leaveApplicationRepository.GetListAsync();
                var employee = await _employeeRepository.GetListAsync();
                var leaveType = await _leaveTypeRepository.GetListAsync();
                var company = await _companyRepository.GetListAsync();
                // The leave type join is an inner join, so an application whose LeaveTypeId
                // matches no leave type is left out. The employee join is a left join through
                // DefaultIfEmpty, so an application with no matching employee stays in the report
                // with an empty EmployeeName.
                var LeaveApplicationResult = from application in leaveApplication
                                 join type in leaveType
                                 on application.LeaveTypeId equals type.Id
                                 join emp in employee
                                 on application.EmployeeId equals emp.Id into employees
                                 from emp in employees.DefaultIfEmpty()
                                 where (EmployeeId > 0 ? application.EmployeeId == EmployeeId : true) && (LeaveTypeId > 0 ? application.LeaveTypeId == LeaveTypeId : true)
                                 select new
                                 {
                                     // The rows are flattened into an anonymous type so the
                                     // template receives the employee and leave type names next to
                                     // the application fields.
                                     Id = application.Id,
                                     Subject = application.Subject,
                                     Details = application.Details,
                                     RequestDate = application.RequestDate,
                                     FromDate = application.FromDate,
                                     ToDate = application.ToDate,
                                     TotalLeave = application.TotalLeave,
                                     EmployeeId = application.EmployeeId,
                                     EmployeeName = emp != null ? emp.Name : string.Empty,
                                     LeaveTypeId = application.LeaveTypeId,
                                     LeaveTypeName = type != null ? type.Name : string.Empty
                                 };
                // The query runs here, through ToList. The unfiltered company list is passed under
                // "Companies" next to the report rows.
                var parameters = new Dictionary<string, object> { { "LeaveApplication", LeaveApplicationResult.ToList() }, { "Companies", company } };
                // Type selects the output format; the same value chooses the MIME type below.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                var fileName = "LeaveApplication";
                // Only Excel maps to the ".xls" entry; every other render type gets the ".pdf"
                // MIME type. GetOrDefault yields null if the extension is missing from the map.
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");
                return new RemoteStreamContent(stream, fileName, mimeType);

            }
            catch (Exception ex)
            {
                // Only ex.Message is carried over; the original exception is not attached as an
                // inner exception, so its type and stack trace do not reach the caller.
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Produces the employee list report. EmployeeId and DepartmentId act as optional filters
        /// in the same way as above: a value of zero or less matches all.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeReportAsync(int EmployeeId, int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Directory.GetCurrentDirectory();
                string path = Path.Combine(webRootPath, "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptEmployee.rdlc");
                var employee = await _employeeRepository.GetListAsync();
                var department = await _departmentRepository.GetListAsync();
                var company = await _companyRepository.GetListAsync();
                // This is an inner join on department, so employees whose DepartmentId has no
                // matching department never appear, even when they are picked by EmployeeId.
                var EmployeeResult = (from emp in employee
                                      join depart in department
                                      on emp.DepartmentId equals depart.Id
                                      where (EmployeeId > 0 ? emp.Id == EmployeeId : true) && (DepartmentId > 0 ? emp.DepartmentId == DepartmentId : true)
                                      select new
                                      {
                                          Id = emp.Id,
                                          Code = emp.Code,
                                          Name = emp.Name,
                                          FatherName = emp.FatherName,
                                          CNIC = emp.CNIC,
                                          MobilePhone = emp.MobilePhone,
                                          DepartmentId = emp.DepartmentId,
                                          DepartmentName = depart.Name
                                      }).ToList();
                // Unlike the leave query, ToList has already run on EmployeeResult, so the list is
                // built before the dictionary is.
                var parameters = new Dictionary<string, object> { { "Employees", EmployeeResult }, { "Companies", company } };
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                var fileName = "Employees";
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");
                return new RemoteStreamContent(stream, fileName, mimeType);

            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Produces the travel record report, filtered by employee and travel way. A value of zero
        /// or less turns that filter off.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeTravelRecordReportAsync(int EmployeeId, int TravelWayId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Directory.GetCurrentDirectory();
                string path = Path.Combine(webRootPath, "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptEmployeeTravelRecord.rdlc");
                var employee = await _employeeRepository.GetListAsync();
                var employeeTravelWay = await _employeeTravelWayRepository.GetListAsync();
                var employeeTravelRecord = await _employeeTravelRecordRepository.GetListAsync();
                var company = await _companyRepository.GetListAsync();
                // The travel way join is an inner join and the employee join is a left join, so
                // records with an unknown travel way are dropped and records with an unknown
                // employee keep an empty name. For each record that passes the filter, Attachment
                // is read from disk as a path. If it is set and the file exists, its full bytes go
                // into the row; otherwise it is null. These reads happen during ToList, once per
                // row.
                var EmployeeTravelsResult = (from empTravelRecord in employeeTravelRecord
                                             join empTravelWay in employeeTravelWay
                                             on empTravelRecord.TravelWayId equals empTravelWay.Id
                                             join emp in employee
                                             on empTravelRecord.EmployeeId equals emp.Id into employeetravelRecords
                                             from emp in employeetravelRecords.DefaultIfEmpty()
                                             where (EmployeeId > 0 ? empTravelRecord.EmployeeId == EmployeeId : true) && (TravelWayId > 0 ? empTravelRecord.TravelWayId == TravelWayId : true)
                                             select new
                                             {
                                                 Id = empTravelRecord.Id,
                                                 Purpose = empTravelRecord.Purpose,
                                                 EmployeeId = empTravelRecord.EmployeeId,
                                                 EmployeeName = emp != null ? emp.Name : string.Empty,
                                                 TravelWayId = empTravelRecord.TravelWayId,
                                                 TravelWayName = empTravelWay != null ? empTravelWay.Name : string.Empty,
                                                 Details = empTravelRecord.Details,
                                                 TravelFrom = empTravelRecord.TravelFrom,
                                                 TravelTo = empTravelRecord.TravelTo,
                                                 TravelBudget = empTravelRecord.TravelBudget,
                                                 TravelDate = empTravelRecord.TravelDate,
                                                 Attachment = !string.IsNullOrEmpty(empTravelRecord.Attachment) && System.IO.File.Exists(empTravelRecord.Attachment) ? System.IO.File.ReadAllBytes(empTravelRecord.Attachment) : null
                                             }).ToList();
                // Every matching row's attachment bytes are held in memory together until the
                // report has been rendered.
                var parameters = new Dictionary<string, object> { { "EmployeeTravelRecords", EmployeeTravelsResult }, { "Companies", company } };
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                var fileName = "EmployeeTravelRecords";
                // The MIME type is chosen the same way as in the other reports: Excel gets ".xls"
                // and any other type gets ".pdf".
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");
                return new RemoteStreamContent(stream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Produces the shift report. It has no filters, and the shift entities are passed straight
        /// to the template without any join or projection.
        /// </summary>
        public async Task<IRemoteStreamContent> GetShiftReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Directory.GetCurrentDirectory();
                string path = Path.Combine(webRootPath, "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptShifts.rdlc");
                var shifts = await _shiftRepository.GetListAsync();
                var company = await _companyRepository.GetListAsync();
                // The template therefore reads the properties of the shift entity itself, so
                // renaming those properties affects this report.
                var parameters = new Dictionary<string, object> { { "Shifts", shifts }, { "Companies", company } };
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                // The file name has no extension; the MIME type is the only hint of the format.
                var fileName = "shifts";
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");
                return new RemoteStreamContent(stream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }

        }
        /// <summary>
        /// Produces the loan type report over every loan type, with no filters. The structure is
        /// the same as the shift report.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLoanTypetReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Directory.GetCurrentDirectory();
                string path = Path.Combine(webRootPath, "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptLoanType.rdlc");
                var loanTypes = await _loanTypeRepository.GetListAsync();
                var company = await _companyRepository.GetListAsync();
                // The loan type entities go to the template unprojected under "LoanTypes",
                // alongside the full company list.
                var parameters = new Dictionary<string, object> { { "LoanTypes", loanTypes }, { "Companies", company } };
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                var fileName = "LoanTypes";
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");
                return new RemoteStreamContent(stream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
