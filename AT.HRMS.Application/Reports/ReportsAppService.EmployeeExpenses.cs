/*
 * Builds a downloadable employee expense report for the reports application service. It loads
 * every employee, department, designation, branch, expense transaction, expense category, payment
 * method and company row into memory. It then joins them into one flat row per expense category
 * entry and filters by the optional ids and date range. The rows and the full company list go to a
 * shared RDLC rendering helper, and the rendered stream comes back as PDF or Excel content. Any
 * failure along the way is rethrown as a user-facing exception.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.IO;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Volo.Abp;
using Volo.Abp.SettingManagement;
using Volo.Abp.Content;
using Volo.Abp.Application.Services;
using AT.HRMS.Expenses.ExpenseTransactions;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// An id of zero or less disables that filter, so 0 means "all". The date range filters on
        /// the expense's transaction date, and both ends are inclusive. An endDate at midnight
        /// therefore excludes expenses later that same day.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeExpenseReportAsync(int branchId, int departmentId, int designationId, int employeeId, DateTime startDate, DateTime endDate, RenderType Type = RenderType.Pdf)
        {
            // Everything, including repository loading, sits inside the try so that every error
            // reaches the caller in the same form.
            try
            {
                // The path is resolved from the process's current working directory, so the report
                // template is found only when the app runs with wwwroot directly beneath that
                // directory.
                var reportDir = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(reportDir, "RdlcReports", "RptEmployeeExpenseReport.rdlc");

                // Each GetListAsync call loads a whole table with no filter; all joining and
                // filtering below runs in memory over these lists.
                var employeesList = await _employeeRepository.GetListAsync();
                var departmentList = await _departmentRepository.GetListAsync();
                var designationsList = await _desgnationRepository.GetListAsync();
                var branchesList = await _branchRepository.GetListAsync();
                var expenseTransactionList = await _expenseTransactionRepository.GetListAsync();
                var expenseCategoryList = await _expenseCategoryRepository.GetListAsync();
                var paymentMethodList = await _paymentMethodRepository.GetListAsync();
                // Companies are not joined or filtered; the list is passed whole as its own report
                // data source.
                var companyList = await _companyRepository.GetListAsync();

                // Each Join is an inner join, so a row disappears when any link is missing, such
                // as an employee whose branch id matches no branch or a transaction with no
                // expense categories. A transaction with two category entries of 100 and 50 yields
                // two rows, each carrying its own category amount and note. The transaction's
                // invoice number and date repeat on both rows.
                var empExpense = employeesList
                .Join(departmentList,          // Join with departments
                              employee => employee.DepartmentId,
                              department => department.Id,
                              (employee, department) => new { employee, department })
                    .Join(designationsList,          // Join with designations
                          a => a.employee.DesignationId,
                          designation => designation.Id,
                          (a, designation) => new { employee = a.employee, department = a.department, designation })
                    .Join(branchesList,          // Join with branches
                          a => a.employee.BranchId,
                          branch => branch.Id,
                          (a, branch) => new { employee = a.employee, designation = a.designation, department = a.department, branch })
                    .Join(expenseTransactionList,          // Join with expense transactions
                          a => a.employee.Id,
                          expenseTransaction => expenseTransaction.EmployeeId,
                          (a, expenseTransaction) => new { employee = a.employee, designation = a.designation, department = a.department, branch = a.branch, expenseTransaction = expenseTransaction })
                    .Join(paymentMethodList,          // Join with payment methods
                          a => a.expenseTransaction.PaymentMethodId,
                          paymentMethod => paymentMethod.Id,
                          (a, paymentMethod) => new { employee = a.employee, designation = a.designation, department = a.department, branch = a.branch, expenseTransaction = a.expenseTransaction, paymentMethod = paymentMethod })
                    .Join(expenseCategoryList,          // Join with expense category
                          a => a.expenseTransaction.Id,
                          expenseCategory => expenseCategory.ExpenseTransactionId,
                          (a, expenseCategory) => new { employee = a.employee, designation = a.designation, department = a.department, branch = a.branch, expenseTransaction = a.expenseTransaction, paymentMethod = a.paymentMethod, expenseCategory = expenseCategory })
                    .Where(a => (employeeId > 0 ? a.employee.Id == employeeId : true)
                             && (departmentId > 0 ? a.department.Id == departmentId : true)
                             && (designationId > 0 ? a.designation.Id == designationId : true)
                             && (branchId > 0 ? a.branch.Id == branchId : true)
                             && a.expenseTransaction.TransactionDate >= startDate && a.expenseTransaction.TransactionDate <= endDate)
                    .Select(a => new
                    {
                        InvoiceNumber = a.expenseTransaction.InvoiceNumber,
                        TransactionDate = a.expenseTransaction.TransactionDate,
                        Note = a.expenseCategory.Note,
                        Amount = a.expenseCategory.Amount,
                        CategoryName = a.expenseCategory.Name,
                        PaymentMethodName = a.paymentMethod.Name,
                        FatherName = a.employee.FatherName,
                        EmployeeName = a.employee.Name,
                        EmployeeCode = a.employee.Code,
                        DesignationName = a.designation?.Name ?? "",
                        DepartmentName = a.department?.Name ?? "",
                        BranchName = a.branch?.Name ?? ""
                    })
              .ToList();
                // ExpenseTransaction
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    //Add DataSource
                    { "ExpenseTransactionReport",empExpense },
                    { "Companies",companyList },
                };

                // Only Excel gets the .xls extension and Excel content type; every other
                // RenderType value gets .pdf and application/pdf.
                var fileNameExtension = Type == RenderType.Excel ? ".xls" : ".pdf";
                var contentType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                var fileName = "EmployeeLoanReport" + fileNameExtension;

                // The dictionary keys must match the dataset names defined in the RDLC file, since
                // the helper binds each list to the dataset of the same name.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);
                // The stream is handed to the framework inside RemoteStreamContent and is not
                // disposed here, so it stays open until the response is written.
                return new RemoteStreamContent(stream, fileName, contentType);
            }
            catch (Exception ex)
            {
                // Only the original message is carried into the new exception, so its type and
                // stack trace are not attached.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }
    }
}
