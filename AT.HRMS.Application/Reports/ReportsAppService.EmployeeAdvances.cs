/*
 * Builds the employee advance report as a downloadable PDF or Excel file. Every needed table is
 * loaded whole into memory. Single advance payments and bulk advance lines are merged into one
 * list, then joined with employees, designations, departments and branches and filtered. The rows
 * and the company list go to CreateReportFileService with the RDLC template, and the rendered
 * stream is returned with a file name and MIME type. Any exception is rethrown as a
 * UserFriendlyException.
 */
namespace AT.HRMS.Reports
{
    using AspNetCore.Reporting;
    using AT.HRMS.Advance_Amounts.Advance_Payment;
    using AT.HRMS.AdvanceBulks;
    using AT.HRMS.CreateReportFile;
    using AT.HRMS.Employee.Employees;
    using AT.HRMS.Organization.BranchInformation.Branches;
    using AT.HRMS.Organization.Companies;
    using AT.HRMS.Organization.Departments;
    using AT.HRMS.Organization.Designations;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Volo.Abp;
    using Volo.Abp.Application.Services;
    using Volo.Abp.Content;
    using Volo.Abp.Domain.Repositories;
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// An id of zero or less switches that filter off. For example, branchId 0 with
        /// departmentId 5 returns department 5 employees from every branch. startDate and endDate
        /// are both inclusive.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeAdvanceReportAsync(int branchId, int departmentId, int designationId, int employeeId, DateTime startDate, DateTime endDate, RenderType Type = RenderType.Pdf)
        {
            try
            {

                // The template is resolved from the process's current working directory, so
                // starting the host from another folder makes the .rdlc path miss.
                string reportFolderPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(reportFolderPath, "RdlcReports", "RptEmployeeAdvanceReport.rdlc");

                // Each repository is read in full with no filter. All joining and filtering below
                // runs in memory over these lists.
                var companies = await _companyRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();
                var advancepayments = await _advancePaymentRepository.GetListAsync();
                var advancebulks = await _advanceBulkRepository.GetListAsync();
                var bulkDetails = await _bulkDetailRepository.GetListAsync();

                // Concat keeps every advance, even two with the same employee, date, amount,
                // invoice and details. Only single payments are filtered on IsDeleted; bulk
                // details and their headers pass through as loaded.
                var adv_payment_bulkdetails = advancepayments
                .Where(ap => !ap.IsDeleted)
                .Select(ap => new
                {
                    ap.EmployeeId,
                   Date = ap.TransactionDate,
                    ap.Amount,
                    Invoice = ap.InvoiceNumber,
                    ap.Details
                })
                .Concat(
                bulkDetails.Join(advancebulks,
                bd => bd.AdvanceBulkId,
                ab => ab.Id,
                (bd, ab) => new
                {
                    bd.EmployeeId,Date = ab.TransactionDate,bd.Amount,Invoice=ab.InvoiceNo,ab.Details
                })
                )
                .ToList();
                // Each Join is an inner join that wraps the previous result, hence the a.a.a.a
                // chains. An employee appears only with a matching designation, department and
                // branch and at least one advance. An employee with three advances yields three
                // rows.
                var employeeWithAdvance = employees
                    .Join(designations,
                          employee => employee.DesignationId,
                          des => (int?)des.Id,
                          (employee, des) => new { employee, des })
                    .Join(departments,
                          a => a.employee.DepartmentId,
                          dept => (int?)dept.Id,
                          (a, dept) => new { a, dept })
                    .Join(branches,
                          a => a.a.employee.BranchId,
                          brnch => (int?)brnch.Id,
                          (a, brnch) => new { a, brnch })
                          .Join(
                          adv_payment_bulkdetails,
                          a => a.a.a.employee.Id,
                          advpayments => advpayments.EmployeeId,
                          (a, advpayments) => new { a, advpayments })


                        .Where(a => (employeeId > 0 ? a.a.a.a.employee.Id == employeeId : true) &&
                                (departmentId > 0 ? a.a.a.a.employee.DepartmentId == departmentId : true) &&
                                (designationId > 0 ? a.a.a.a.employee.DesignationId == designationId : true) &&
                              (branchId > 0 ? a.a.a.a.employee.BranchId == branchId : true) &&
                              a.a.a.a.employee.JoiningDate >= startDate && a.a.a.a.employee.JoiningDate <= endDate)
                        .Select(a => new
                        {
                            FatherName = a.a.a.a.employee.FatherName,
                            Name = a.a.a.a.employee.Name,
                            Code = a.a.a.a.employee.Code,
                            Designation = a.a.a.a.des?.Name ?? "",
                            Department = a.a.a.dept?.Name ?? "",
                            Branch = a.a.brnch?.Name ?? "",
                            Invoice = a.advpayments?.Invoice ?? "",
                            advancePayment = a.advpayments?.Amount ?? 0,
                            Date = a.advpayments?.Date,    
                            Details=a.advpayments?.Details??""

                        }).ToList();



                // These two entries are the data handed to CreateReportFileFunction, so renaming a
                // key changes the name the renderer receives it under.
                Dictionary<string, object> param = new Dictionary<string, object>
            {
                {"EmployeeWithAdvance", employeeWithAdvance},
        {"Companies", companies }
            };
                // Every type other than Excel gets a .pdf name and application/pdf, though the
                // original Type is still passed to the renderer.
                string ext = Type == RenderType.Excel ? ".xls" : ".pdf";
                string mimeType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";

                string filename = "EmployeeAdvanceReport" + ext;

                return new RemoteStreamContent(CreateReportFileService.CreateReportFileFunction(reportPath, param, Type), filename, mimeType);
            }
            catch (Exception ex)
            {
                // Only the message is kept and the original exception is not attached, so its type
                // and stack trace are lost.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }

    }

}
