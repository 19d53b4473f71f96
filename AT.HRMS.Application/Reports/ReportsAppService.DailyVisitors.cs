/*
 * Builds a daily visitors report for a date range and returns it as a downloadable PDF or Excel
 * file. GetDailyVisitorsReportAsync loads whole tables from the injected repositories. It joins
 * each visitor transaction to its visitor type and host employee, and through the employee to
 * designation, department and branch. It then keeps arrivals within the range and projects flat
 * rows. Those rows and the company list go under named keys to CreateReportFileService with an
 * RDLC template, and the returned stream is wrapped as remote content.
 */
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AT.HRMS.VisitorTransaction.VisitorTransactions;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Both bounds are inclusive and compared against the full ArrivalTime, so an endDate at
        /// midnight leaves out arrivals later that same day.
        /// </summary>
        public async Task<IRemoteStreamContent> GetDailyVisitorsReportAsync(DateTime startDate, DateTime endDate, AspNetCore.Reporting.RenderType Type = RenderType.Pdf)
        {
            try
            {

                // The path is resolved from the process working directory, so the template is
                // found only when the app runs with its content root as current directory.
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptDailyVisitorsReport.rdlc");


                // Every list is fetched unfiltered; the joins and date filter below run in memory
                // over these lists, and companies is passed whole as the Companies dataset.
                var companies = await _companyRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();

                var visitors = await _visitorTransactionRepository.GetListAsync();
                // Each Join is an inner join, so a visitor is dropped if its type, host employee,
                // or that employee's designation, department or branch has no match. This holds
                // even though designation and branch supply no columns. Visitors with no
                // ArrivalTime fail the range test and are left out too.
                var visitorTypes = await _visitorTypeRepository.GetListAsync();

                //  Join tables and project into report rows

                var dailyVisitors = visitors
                    .Join(visitorTypes, visitor => visitor.VisitorTypeId, visitorType => visitorType.Id, (visitor, visitorType) => new { visitor, visitorType })
                    .Join(employees, a => a.visitor.VisitToEmployeeId, emp => emp.Id, (a, emp) => new { a, emp })
                    .Join(designations, a => a.emp.DesignationId, des => des.Id, (a, des) => new { a, des })
                    .Join(departments, a => a.a.emp.DepartmentId, dept => dept.Id, (a, dept) => new { a, dept })
                    .Join(branches, a => a.a.a.emp.BranchId, brnch => brnch.Id, (a, brnch) => new { a, brnch })
                    .Where(a => a.a.a.a.a.visitor.ArrivalTime >= startDate && a.a.a.a.a.visitor.ArrivalTime <= endDate)
                    .Select(a => new
                    {
                        DepartmentName = a.a.dept.Name,
                        HostName = a.a.a.a.emp.Name,
                        VisitorName = a.a.a.a.a.visitor.Name,
                        CNIC = a.a.a.a.a.visitor.CNIC,
                        ContactNumber = a.a.a.a.a.visitor.Contact,
                        PurposeOfVisit = a.a.a.a.a.visitor.Purpose,
                        DepartureTime = a.a.a.a.a.visitor.DepartureTime,
                        ArrivalTime = a.a.a.a.a.visitor.ArrivalTime,
                        VisitorType = a.a.a.a.a.visitorType.Name,
                        Date = a.a.a.a.a.visitor.ArrivalTime.HasValue
                            ? a.a.a.a.a.visitor.ArrivalTime.Value.ToString("dd-MM-yyyy")
                            : string.Empty
                    })
                    .ToList();

                //  Prepare dataset
                var dataset = new Dictionary<string, object>
                {
                    { "DailyVisitors", dailyVisitors },
                    { "Companies", companies}
                };

                //  File settings
                string fileExtension = Type == RenderType.Excel ? ".xls" : ".pdf";
                // Only Excel gets the .xls name and Excel content type; any other RenderType is
                // named and typed as PDF.
                string contentType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                string outputFileName = $"DailyVisitorsReport{fileExtension}";

                //  Generate report
                var memoryStream = CreateReportFileService.CreateReportFileFunction(reportPath, dataset, Type, null);

                // The caller receives the generated stream together with the download file name
                // and content type chosen above.
                return new RemoteStreamContent(
                    memoryStream, outputFileName, contentType);

            }
            catch (Exception ex)
            {
                // Any failure, such as a missing template or a repository error, reaches the
                // client as a UserFriendlyException carrying the original message.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);

            }
        }
    }
}
