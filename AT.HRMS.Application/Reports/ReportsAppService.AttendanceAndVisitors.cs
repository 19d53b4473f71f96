/*
 * Renders two RDLC reports, attendance and visitor transactions, and returns each as a
 * downloadable stream. Each method loads its tables from the repositories, filters the main rows
 * in memory by the ids given, and inner-joins them to lookup tables to get display names. The
 * joined rows and the company list go to CreateReportFileService under fixed keys. The rendered
 * result is wrapped with a MIME type chosen by render type, and any exception is rethrown as a
 * UserFriendlyException that carries only its message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.VisitorTransaction.VisitorTransactions;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Builds the attendance report from the attendance rows of the employee, status and type
        /// asked (0 for all), joined to their type, status and employee names, with the company
        /// list alongside.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAttendanceReportAsync(int EmployeeId,int AttendanceStatusId ,int AttendanceTypeId, RenderType Type = RenderType.Pdf)
        {
            // Loading, joining and rendering all run inside the try, so a failure at any of these
            // steps reaches the caller as a UserFriendlyException.
            try
            {
                // The folder is resolved from the process working directory, so the report file is
                // found only when wwwroot sits under the directory the app was started from.
                var path = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");

                string reportPath = Path.Combine(path, "RdlcReports", "RptAttendance.rdlc");

                // GetListAsync with no predicate loads every row, so the filters and joins below
                // run in memory over whole tables.
                var attendances = await _attendanceRepository.GetListAsync();
                var attendanceTypes = await _attendanceTypeRepository.GetListAsync();
                var attendanceStatuses = await _attendanceStatusRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var Companies = await _companyRepository.GetListAsync();

                // An id of 0 or less disables its filter. For example, EmployeeId 5,
                // AttendanceStatusId 0 and AttendanceTypeId 2 keep the rows of employee 5 with
                // type 2, in any status. The three joins are inner joins, so an attendance whose
                // type, status or employee has no matching row is dropped. TimeIn1 repeats TimeIn
                // as a separate column.
                var attendanceRows = attendances
                    .Where(attendance => (EmployeeId > 0 ? attendance.Employeeid == EmployeeId : true) && (AttendanceStatusId > 0 ? attendance.AttendanceStatusId == AttendanceStatusId : true) && (AttendanceTypeId > 0 ? attendance.AttendanceTypeId == AttendanceTypeId : true))
                    .Join(attendanceTypes
                    , attendance => attendance.AttendanceTypeId
                    , attendanceType => attendanceType.Id
                    , (attendance, attendanceType) => new
                    {
                        attendance,
                        attendanceType
                    })
                    .Join(attendanceStatuses
                    , a => a.attendance.AttendanceStatusId
                    , attendanceStatus => attendanceStatus.Id
                    , (a, attendanceStatus) => new
                    {
                        a,
                        attendanceStatus
                    })
                     .Join(employees
                    , a => a.a.attendance.Employeeid
                    , employee => employee.Id
                    , (a , employee) => new
                    {
                        Id = a.a.attendance.Id,
                        transationDate = a.a.attendance.transationDate,
                        TimeIn = a.a.attendance.TimeIn,
                        TimeOut = a.a.attendance.TimeOut,
                        AttendanceStatusId = a.a.attendance.AttendanceStatusId,
                        AttendanceStatusName = a.attendanceStatus.Name,
                        TimeIn1 = a.a.attendance.TimeIn,
                        AttendanceTypeId = a.a.attendance.AttendanceTypeId,
                        AttendanceTypeName = a.a.attendanceType.Name,
                        EmployeeId = a.a.attendance.Employeeid,
                        EmployeeName = employee.Name,
                        MachineNo = a.a.attendance.MachineNo,
                        Remarks = a.a.attendance.Remarks


                    });


                // The keys name the data handed to CreateReportFileFunction. attendanceRows is
                // still a deferred LINQ query at this point, so the filter and joins run only when
                // that function enumerates it.
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "Attendances",  attendanceRows},
                    { "Companies", Companies },
                };

                // Type selects the output format, and the returned content becomes the body of the
                // stream.
                var result = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);
 
                // The stream is named after the report and takes the MIME type registered for
                // ".xls" when Type is Excel and for ".pdf" otherwise.
                return new RemoteStreamContent(result, "Attendances", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Only the message is passed on, because the original exception is not given as
                // the inner exception and its stack trace is lost here.
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the visitor report from the visitor transactions of the visited employee, visitor
        /// type and department asked (0 for all), joined to their visitor type, department and
        /// visited employee, with the company list alongside.
        /// </summary>
        public async Task<IRemoteStreamContent> GetVisitorTransactionsReportAsync( int VisitToEmployeeId,int VisitorTypeId,int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                var path = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");

                string reportPath = Path.Combine(path, "RdlcReports", "RptVisitorTransaction.rdlc");

                // Each list is loaded in full, like the attendance tables, before any filtering.
                var visitorTransaction = await _visitorTransactionRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var visitorType = await _visitorTypeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var visitoritems = await _visitorItemRepository.GetListAsync();

                // An id of 0 or less disables its filter, and DepartmentId is compared with
                // VisitToDepartmentId. For example, VisitToEmployeeId 0, VisitorTypeId 3 and
                // DepartmentId 7 keep every type-3 visit to department 7, whichever employee was
                // visited. The inner joins drop any transaction whose visitor type, department or
                // visited employee has no matching row.
                var visitorRows =   visitorTransaction
                    .Where(vT => (VisitToEmployeeId > 0 ? vT.VisitToEmployeeId == VisitToEmployeeId : true) && (VisitorTypeId > 0 ? vT.VisitorTypeId == VisitorTypeId : true) && (DepartmentId > 0 ? vT.VisitToDepartmentId == DepartmentId : true))
                    .Join(visitorType
                    , vT => vT.VisitorTypeId
                    , vType => vType.Id
                    , (vT, vType) => new
                    {
                        vT,
                        vType
                    })
                    .Join(departments
                    , a => a.vT.VisitToDepartmentId
                    , department => department.Id
                    , (a, department) => new
                    {
                        a,
                        department,
                    })
                     .Join(employees
                    , a => a.a.vT.VisitToEmployeeId
                    , employee => employee.Id
                    , (a, employee) => new
                    {
                        Id = a.a.vT.Id,
                        Name = a.a.vT.Name,
                        Purpose = a.a.vT.Purpose,
                        Contact = a.a.vT.Contact,
                        CNIC = a.a.vT.CNIC,
                        ArrivalTime = a.a.vT.ArrivalTime,
                        DepartureTime = a.a.vT.DepartureTime,
                        VisitorTypeName = a.a.vType.Name,
                        DepartmentName = a.department.Name,
                        VisitToEmployeeName = employee.Name,
                    });


                // visitorRows is still deferred here and is evaluated only when the rendering
                // enumerates it.
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "VisitorTransactions", visitorRows },
                    { "Companies", companies },
                };

                var result = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                // As with the attendance report, only Excel gets the ".xls" MIME type, and every
                // other RenderType gets the one registered for ".pdf".
                return new RemoteStreamContent(result, "VisitorTransactions", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // As above, only the message reaches the caller.
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
