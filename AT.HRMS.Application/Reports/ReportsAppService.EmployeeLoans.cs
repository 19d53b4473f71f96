/*
 * Builds the employee loan report as a downloadable PDF or Excel file. GetEmployeeLoanReportAsync
 * loads every record from the loan, employee and organization repositories and joins them in
 * memory into one row per loan. It filters those rows by the given branch, department,
 * designation, employee and joining-date range. The rows and the company list then go to
 * CreateReportFileService with the RDLC template, and the resulting stream is wrapped with a file
 * name and MIME type for the caller.
 */
using AT.HRMS.CreateReportFile;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanReturnDetails;
using Volo.Abp.Account;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using AspNetCore.Reporting;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// A branch, department, designation or employee id of zero or less turns that filter off.
        /// The dates bound the employee's JoiningDate, inclusive at both ends, not any loan date,
        /// so a loan is reported only when its employee joined within the range.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeLoanReportAsync(
    int branchId,
    int departmentId,
    int designationId,
    int employeeId,
    DateTime startDate,
    DateTime endDate,
    RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The path is built from the process's current working directory, so the template
                // is found only when the process starts in the folder that holds wwwroot.
                string WWWroot = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(WWWroot, "RdlcReports", "RptEmployeeLoanReport.rdlc");

                // Fetch data from repositories
                await _loanReturnRepository.GetListAsync();
                // Each GetListAsync call loads the whole table, and all joining and filtering
                // below happens on these in-memory lists.
                var loanReturnDetails = await _loanReturnDetailRepository.GetListAsync();
                var loans = await _loanApplicationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                // In the query below, the joins to designation, department, branch and loan are
                // inner joins, so an employee missing any of them, or with no loans, yields no
                // row. Returns are group-joined per loan, so a loan of 10000 with returns of 2000
                // and 3000 gets a RemainingBalance of 5000.
                var branches = await _branchRepository.GetListAsync();

                // Join and filter data
                var employeeLoanDetails = (from employee in employees
                                           join designation in designations on employee.DesignationId equals designation.Id
                                           join department in departments on employee.DepartmentId equals department.Id
                                           join branch in branches on employee.BranchId equals branch.Id
                                           join loan in loans on employee.Id equals loan.EmployeeId
                                           join loanRDetail in loanReturnDetails on loan.Id equals loanRDetail.LoanApplicationId into detailGroup
                                           where (employeeId <= 0 || employee.Id == employeeId) &&
                                                 (departmentId <= 0 || employee.DepartmentId == departmentId) &&
                                                 (designationId <= 0 || employee.DesignationId == designationId) &&
                                                 (branchId <= 0 || employee.BranchId == branchId) &&
                                                 (employee.JoiningDate >= startDate && employee.JoiningDate <= endDate)
                                           select new
                                           {
                                               // Each loan gives one row. RemainingBalance is
                                               // the loan amount less all its returns, so a loan
                                               // with none shows its whole amount.
                                               loan.EmployeeId,
                                               loan.Id,
                                               loan.LoanPurpose,
                                               loan.InstallmentAmount,
                                               loan.NumberOfInstallments,
                                               loan.LoanAmount,
                                               loan.DisbursementDate,
                                               loan.RepaymentStartDate,
                                               loan.RepaymentEndDate,
                                               loan.InvoiceNumber,
                                               EmployeeFatherName = employee.FatherName,
                                               EmployeeName = employee.Name,
                                               EmployeeCode = employee.Code,
                                               DesignationName = designation?.Name ?? "",
                                               DepartmentName = department?.Name ?? "",
                                               BranchName = branch?.Name ?? "",
                                               RemainingBalance = loan.LoanAmount - detailGroup.Sum(d => d.ReturnAmount)
                                           }).ToList();

                // The keys name the data sets passed with the template to
                // CreateReportFileFunction, and the whole company list goes in unfiltered.
                var dataSets = new Dictionary<String, object>();
                dataSets.Add("EmployeeLoanDetails", employeeLoanDetails);
                dataSets.Add("Companies", companies);

                //Set the file extension and MIME type based on the render type
                var extension = Type == RenderType.Excel ? ".xls" : ".pdf";
                // Only RenderType.Excel gives .xls and the Excel MIME type. Every other value is
                // named and typed as PDF, while Type itself is still passed on to the renderer.
                var mimeType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                var fileName = "EmployeeLoanReport" + extension;

                //Calling the report service function to get the download view of the report
                Stream fileStreamReport = CreateReportFileService.CreateReportFileFunction(reportPath, dataSets, Type);
                return new RemoteStreamContent(fileStreamReport, fileName, mimeType);
            }
            catch (System.Exception Exp)
            {
                // Any failure, including a missing template or a render error, reaches the caller
                // as a UserFriendlyException carrying only the prefixed message of the original
                // exception.
                throw new Volo.Abp.UserFriendlyException("❌ Report Generation Error: " + Exp.Message);
            }
        }
    }
}
