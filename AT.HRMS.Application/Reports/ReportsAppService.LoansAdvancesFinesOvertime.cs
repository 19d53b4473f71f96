/*
 * Five report endpoints share one flow: load whole tables through repositories, filter and join
 * them in memory, then hand the rows and the full company list to CreateReportFileService to
 * render an RDLC template from wwwroot/RdlcReports. Each method returns the rendered stream as
 * RemoteStreamContent, with a MIME type chosen from Excel versus any other render type. Employee
 * and department arguments act as filters only when greater than zero, so 0 means all. Any
 * exception during loading, joining or rendering is rethrown as a UserFriendlyException that
 * carries only the original message text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using AT.HRMS.CreateReportFile;
using AspNetCore.Reporting;
using Volo.Abp.Content;
using Volo.Abp.Application.Services;
using AT.HRMS.Advance_Amounts.Advance_Payment;
using AT.HRMS.Employee.Employees;
using AT.HRMS.FineManagement.FineAmounts;
using AT.HRMS.FineManagement.FineTimes;
using AT.HRMS.OverTime.OvertimeRecords;
using Volo.Abp;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanTypes;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Builds the loan application report from the stored applications of the employee and
        /// department asked (0 for all), named by employee. Type chooses the render format and
        /// defaults to PDF.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLoanApplicationsReportAsync(
            int EmployeeId,
            int DepartmentId,
            int loanTypeId,
            RenderType Type = RenderType.Pdf)
        {

            // The try block covers both loading and rendering, so a missing template file and a
            // repository failure both surface to the caller the same way.
            try
            {
                // The template path is resolved against the process working directory, so the
                // report is found only when the host starts with wwwroot under that directory.
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptLoanApplication.rdlc");

                // GetListAsync reads every row of each table, and all filtering below happens in
                // memory on those lists rather than in the database query.
                var loanApplications = await _loanApplicationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var loanTypes = await _loanTypeRepository.GetListAsync();

                // The department filter is applied to the employee list, so an application counts
                // for a department through its employee's current DepartmentId. For example,
                // EmployeeId 0 and DepartmentId 3 keep every application whose employee is in
                // department 3. Because Join is an inner join, applications whose EmployeeId
                // matches no kept employee are dropped. The query is deferred and runs when it is
                // enumerated.
                var combinedData = loanApplications
                    .Where(loanApplication => EmployeeId > 0 ? loanApplication.EmployeeId == EmployeeId : true)
                    .Join(employees.Where(employee => DepartmentId > 0 ? employee.DepartmentId == DepartmentId : true),
                          loanApplication => loanApplication.EmployeeId,
                          employee => employee.Id,
                          (loanApplication, employee) => new
                          {
                              loanApplication.Id,
                              employee.Name
                          });


                // The dictionary keys are the data set names passed with the rows to the report
                // file service; each value is a sequence of rows.
                var parameter = new Dictionary<string, dynamic>
                {
                    {"LoanApplications", combinedData},
                    {"Companies", companies}
                };

                // The service receives the template path, the named data and the render format,
                // and returns the rendered output as a stream.
                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath, parameter, Type);

                // The file name has no extension, and the MIME type comes from the ".xls" entry of
                // the service's map for Excel and the ".pdf" entry otherwise. GetOrDefault yields
                // null if that entry is absent.
                return new RemoteStreamContent(stream, "LoanApplications", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));

            }
            catch (Exception ex)
            {
                // Wrapping in UserFriendlyException lets the message reach the client; the
                // original exception is not passed on as an inner exception.
                throw new UserFriendlyException(ex.Message);
            }
        }



        /// <summary>
        /// Builds the advance payment report, optionally limited to one employee and one department
        /// (0 for either means all), with Type choosing the render format.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAdvancePaymentReportAsync(int EmployeeId, int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");

                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptAdvancePayment.rdlc");

                var advancePayments = await _advancePaymentRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // Unlike the loan report, the department filter here uses the DepartmentId stored
                // on each payment, not the employee's department. Both joins are inner joins, so a
                // payment appears only when its employee and its department both exist. For
                // example, a payment with DepartmentId 5 is omitted if no department has Id 5. The
                // final projection flattens each match into one row with employee and department
                // names.
                var combinedData = advancePayments
                    .Where(advancePayment => (EmployeeId > 0 ? advancePayment.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? advancePayment.DepartmentId == DepartmentId : true))
                    .Join(employees,
                          advancePayment => advancePayment.EmployeeId,
                          employee => employee.Id,
                          (advancePayment, employee) => new
                          {
                              advancePayment,
                              employee
                          })
                    .Join(departments,
                          a => a.advancePayment.DepartmentId,
                          department => department.Id,
                          (a, department) => new
                          {
                              a.advancePayment.Id,                              
                              a.advancePayment.Details,
                              a.advancePayment.Amount,                              
                              a.advancePayment.TransactionDate,
                              EmployeeName = a.employee.Name,
                              DepartmentName = department.Name
                          });
                // Rows go under "AdvancePayments" and the full, unfiltered company list goes under
                // "Companies".
                var parameter = new Dictionary<string, dynamic>
        {
            {"AdvancePayments", combinedData},
            {"Companies", companies}
        };

                // Rendering uses the same service as the other reports, so the format handling
                // matches theirs.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameter, Type);
                // The download name "AdvancePayments" has no extension, so the client relies on
                // the MIME type, which is null if the ".xls" or ".pdf" entry is missing from the
                // map.
                return new RemoteStreamContent(stream, "AdvancePayments", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is kept.
                throw new UserFriendlyException(ex.Message);
            }
        }



        /// <summary>
        /// Builds the fine amount report with the same filter and join rules as the advance payment
        /// report: zero arguments mean no filter, and records whose employee or department is
        /// missing are omitted.
        /// </summary>
        public async Task<IRemoteStreamContent> GetFineAmountReportAsync(
            int EmployeeId,
            int DepartmentId,
            RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptFineAmount.rdlc");

                // Departments are loaded in full because the second join needs their names.
                var fineAmounts = await _fineAmountRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // The employee and department filters both test fields stored on the fine record
                // itself. Rows survive only if both joins find a match, so a fine pointing at a
                // deleted employee disappears from the report rather than showing a blank name.
                var combinedData = fineAmounts
                    .Where(fineAmount => (EmployeeId > 0 ? fineAmount.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? fineAmount.DepartmentId == DepartmentId : true))
                    .Join(employees,
                          fineAmount => fineAmount.EmployeeId,
                          employee => employee.Id,
                          (fineAmount, employee) => new
                          {
                              fineAmount,
                              employee
                          })
                    .Join(departments,
                          a => a.fineAmount.DepartmentId,
                          department => department.Id,
                          (a, department) => new
                          {
                              a.fineAmount.Id,
                              a.fineAmount.Details,
                              a.fineAmount.Amount,
                              a.fineAmount.TransactionDate,
                              EmployeeName = a.employee.Name,
                              DepartmentName = department.Name
                          });
                // The fine rows go under "FineAmounts" next to the same company list.
                var parameter = new Dictionary<string, dynamic>
        {
            {"FineAmounts", combinedData},
            {"Companies", companies}
        };

                // The caller's Type is passed through unchanged to the renderer.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameter, Type);
                return new RemoteStreamContent(stream, "FineAmounts", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a UserFriendlyException with the same message.
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the fine-by-time report, filtered and joined like the fine amount report, with
        /// hour and rate columns added to each row.
        /// </summary>
        public async Task<IRemoteStreamContent> GetFineTimeReportAsync(
            int EmployeeId,
            int DepartmentId,
            RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptFineTime.rdlc");

                var fineTimes = await _fineTimeRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // Totalhour, RatePerHour and Amount are copied as stored; no amount is computed
                // from hours and rate here, so the report shows whatever the record holds.
                var combinedData = fineTimes
                    .Where(fineTime => (EmployeeId > 0 ? fineTime.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? fineTime.DepartmentId == DepartmentId : true))
                    .Join(employees,
                          fineTime => fineTime.EmployeeId,
                          employee => employee.Id,
                          (fineTime, employee) => new
                          {
                              fineTime,
                              employee
                          })
                    .Join(departments,
                          a => a.fineTime.DepartmentId,
                          department => department.Id,
                          (a, department) => new
                          {
                              a.fineTime.Id,
                              a.fineTime.Details,
                              a.fineTime.Amount,
                              a.fineTime.Totalhour,
                              a.fineTime.RatePerHour,
                              a.fineTime.TransactionDate,
                              EmployeeName = a.employee.Name,
                              DepartmentName = department.Name
                          });
                // The fine time rows go under "FineTimes".
                var parameter = new Dictionary<string, dynamic>
        {
            {"FineTimes", combinedData},
            {"Companies", companies}
        };

                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameter, Type);
                // Any type other than Excel, including Word or HTML if the enum has them, gets the
                // ".pdf" MIME entry.
                return new RemoteStreamContent(stream, "FineTimes", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the overtime report with the same filter and join rules: a zero argument means no
        /// filter, and records lacking a matching employee or department are left out.
        /// </summary>
        public async Task<IRemoteStreamContent> GetOverTimeRecordReportAsync(
            int EmployeeId,
            int DepartmentId,
            RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptOverTimeRecord.rdlc");

                var overTimeRecords = await _overtimeRecordRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // Both filters test the overtime record's own EmployeeId and DepartmentId, and the
                // projection carries the stored hours, rate and amount unchanged with the employee
                // and department names.
                var combinedData = overTimeRecords
                    .Where(overTimeRecord => (EmployeeId > 0 ? overTimeRecord.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? overTimeRecord.DepartmentId == DepartmentId : true))
                    .Join(employees,
                          overTimeRecord => overTimeRecord.EmployeeId,
                          employee => employee.Id,
                          (overTimeRecord, employee) => new
                          {
                              overTimeRecord,
                              employee
                          })
                    .Join(departments,
                          a => a.overTimeRecord.DepartmentId,
                          department => department.Id,
                          (a, department) => new
                          {
                              a.overTimeRecord.Id,
                              a.overTimeRecord.TransactionDate,
                              a.overTimeRecord.Totalhour,
                              a.overTimeRecord.RatePerHour,
                              a.overTimeRecord.Amount,
                              a.overTimeRecord.Details,
                              EmployeeName = a.employee.Name,
                              DepartmentName = department.Name
                          });
                // The overtime rows go under "OverTimeRecords" and the company list under
                // "Companies".
                var parameter = new Dictionary<string, dynamic>
                {
                    {"OverTimeRecords", combinedData},
                    {"Companies", companies}
                };

                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameter, Type);
                // The content is named "OverTimeRecords" without an extension, and the MIME type
                // is taken from the service's map as in the other reports.
                return new RemoteStreamContent(stream, "OverTimeRecords", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // As in each method here, the exception is reduced to its message.
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
