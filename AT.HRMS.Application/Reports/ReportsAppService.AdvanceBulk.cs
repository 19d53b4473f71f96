/*
 * Builds the advance bulk report for one record and returns it as a downloadable stream. Six
 * repositories are read whole into memory and joined with LINQ to objects. The rows and the
 * company list then go to the shared renderer with an RDLC layout from wwwroot, and any failure
 * reaches the caller as a user-friendly error.
 */
using AT.HRMS.AdvanceBulks;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AspNetCore.Reporting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService:ApplicationService,IReportsService
    {
        /// <summary>
        /// Type defaults to PDF, and any value other than Excel gets the PDF MIME type below.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAdvanceBulkReportAsync(int Id, RenderType Type = RenderType.Pdf)
        {

            try
            {
                // The path is built from the process working directory, so RdlcReports must sit
                // under wwwroot there.
                string baseDirectory = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(baseDirectory, "RdlcReports", "RptAdvanceBulk.rdlc");

                // No filtering happens in the database; the Id filter runs only after the
                // in-memory joins.
                var advanceBulk = await _advanceBulkRepository.GetListAsync();
                var bulkDetail = await _bulkDetailRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();


                // Inner joins drop details whose department or employee is missing, while
                // designation is a left join. Details with zero or negative amounts are excluded,
                // and an unknown Id yields no rows rather than an error.
                var advanceBulkRows = (from advanceBulkRecord in advanceBulk
                                           join bulkDetailRecord in bulkDetail on advanceBulkRecord.Id equals bulkDetailRecord.AdvanceBulkId
                                           join department in departments on advanceBulkRecord.DepartmentId equals department.Id
                                           join employee in employees on bulkDetailRecord.EmployeeId equals employee.Id
                                           join designation in designations on employee.DesignationId equals designation.Id into designationGroup
                                           from designation in designationGroup.DefaultIfEmpty()
                                           where advanceBulkRecord.Id == Id && bulkDetailRecord.Amount > 0
                                           select new
                                           {
                                               advanceBulkId = advanceBulkRecord.Id,
                                               transectionDate = advanceBulkRecord.TransactionDate,
                                               totalAmount = advanceBulkRecord.TotalAmount,
                                               employeeName = employee.Name,
                                               fatherName = employee.FatherName,
                                               employeeCnic = employee.CNIC,
                                               departmentName = department.Name,
                                               bulkDetailId = bulkDetailRecord.Id,
                                               detailAmount = bulkDetailRecord.Amount,
                                               invoiceNo = advanceBulkRecord.InvoiceNo,
                                               designationName = designation != null ? designation.Name : "N/A"
                                           });

                // The query is still deferred here and runs when the renderer enumerates it,
                // inside the try block; companies are passed unfiltered.
                Dictionary<string, object> data = new()
                {
                    { "AdvanceBulk", advanceBulkRows }, { "Companies",companies}
                };
                Dictionary<string, string> mimeTypes = CreateReportFileService.GetMimeTypes();
                // Excel maps to the ".xls" entry and all else to ".pdf"; a missing entry yields
                // null.
                return new RemoteStreamContent(CreateReportFileService.CreateReportFileFunction(reportPath, data, Type), "AdvanceBulk", mimeTypes.GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Only the message is kept; the inner exception is not attached.
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
