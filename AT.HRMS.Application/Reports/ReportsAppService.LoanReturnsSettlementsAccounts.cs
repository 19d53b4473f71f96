/*
 * Turns stored HR data into downloadable report files, each built from an RDLC template under
 * wwwroot/RdlcReports. Each method loads its rows through the repositories, combines them with
 * LINQ joins into flat anonymous rows, and places those rows and the company list in a dictionary
 * of named datasets. It then passes that dictionary and the render type to
 * CreateReportFileService.CreateReportFileFunction and wraps the returned stream in
 * RemoteStreamContent. The two loan methods share one template, one query shape and one file name.
 * Any exception is rethrown as UserFriendlyException carrying only the original message, so its
 * type and stack trace are not passed on.
 */
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Common.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;

using AT.HRMS.Organization.Companies;
using AT.HRMS.Loan.LoanApplications;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Loan.LoanReturns;
using AT.HRMS.Loan.LoanReturnDetails;
using AT.HRMS.Organization.ChartOfAccounts;
using AT.HRMS.Organization.ChartOfAccounts.AccountTypes;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService: ApplicationService,IReportsService
    {
        /// <summary>
        /// Builds one repayment document for the return record with the given id, rendered through
        /// the loan-return template in the requested format. The file name has no extension; the
        /// content type is the Excel one for an Excel render and the PDF one otherwise.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLoanReturnReportAsync(int id, RenderType Type = RenderType.Pdf)
        {
            // The try also covers the deferred query below, because that query only runs once the
            // report service enumerates it inside CreateReportFileFunction.
            try
            {
                // Directory.GetCurrentDirectory is the process working directory, not the
                // application base folder, so wwwroot is found only when the host starts in the
                // content root.
                var folderPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(folderPath, "RdlcReports", "RptLoanReturnReport.rdlc");

                // Fetch data step by step from repositories
                var loanReturns = await _loanReturnRepository.GetListAsync();
                // Every company is passed unfiltered as the Companies dataset, whichever return is
                // requested.
                var companies = await _companyRepository.GetListAsync();
                // All returns and all detail lines are loaded before the id filter is applied, so
                // the filter below runs in memory.
                var loanReturnDetails = await _loanReturnDetailRepository.GetListAsync();
                // loanReturns is a List, so the Join calls below resolve to Enumerable.Join, and
                // these queryables are enumerated in full rather than filtered in the database.
                var employees = await _employeeRepository.GetQueryableAsync();
                var loanApplications = await _loanApplicationRepository.GetQueryableAsync();

                // These are inner joins, so a return without a matching employee, detail or
                // application yields no rows. There is one row per detail line: return 7 with
                // three details gives three rows that repeat the same InvoiceNo, TotalReturnAmount
                // and AmountInWords. An unknown id gives an empty LoanReturn dataset rather than
                // an error.
                var query = loanReturns
                .Join(employees, loan => loan.EmployeeId, employee => employee.Id, (loan, employee) => new { loan, employee })
                .Join(loanReturnDetails, a => a.loan.Id, detail => detail.LoanReturnId, (a, detail) => new { a, detail })
                .Join(loanApplications,ab => ab.detail.LoanApplicationId,app => app.Id,(ab, app) => new { ab, app }
                ).Where(a => a.ab.a.loan.Id == id)
                .Select(
                  a => new
                  {
                    Id = a.ab.a.loan.Id,
                    InvoiceNo = a.ab.a.loan.InvoiceNo,
                    Remarks = a.ab.a.loan.Remarks,
                    ReturnDate = a.ab.a.loan.ReturnDate,
                    EmployeeName = a.ab.a.employee.Name,
                    TotalReturnAmount = a.ab.a.loan.TotalReturnAmount,
                    TotalLoanAmount = a.ab.detail.TotalLoanAmount,
                    OutstandingAmount = a.ab.detail.OutstandingAmount,
                    ReturnAmount = a.ab.detail.ReturnAmount,
                    InstallmentAmount = a.app.InstallmentAmount,
                    PurchaseInvoiceNumber = a.app.InvoiceNumber,
                    LoanPurpose = a.app.LoanPurpose,
                    NumberOfInstallments = a.app.NumberOfInstallments,
                    AmountInWords = ConvertorMethods.ConvertAmountToWords(a.ab.a.loan.TotalReturnAmount),

                });


                // Prepare parameters for the report
                var parameters = new Dictionary<string, object>
                {
                    { "LoanReturn", query },
                    { "Companies", companies.ToList() },
                };

                // Generate report stream
                var reportStream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                // Return stream content
                return new RemoteStreamContent(reportStream, "LoanReturn", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Wrap any errors into a user-friendly exception
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same template, joins, projection, file name "LoanReturn" and content-type
        /// lookup as GetLoanReturnReportAsync. The one difference is that the rows are materialized
        /// with ToList before rendering. As there, an ExcelOpenXml render still gets the PDF
        /// content type, because only Excel maps to the ".xls" key.
        /// </summary>
        public async Task<IRemoteStreamContent> GetInstallmentSettlementReportAsync(int id, RenderType Type = RenderType.Pdf)
        {
            // Failures are reduced to their message, as in the return report.
            try
            {
                var folderPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // This is the same template as the return document, so a change to
                // RptLoanReturnReport.rdlc alters both reports.
                var reportPath = Path.Combine(folderPath, "RdlcReports", "RptLoanReturnReport.rdlc");

                // Fetch data step by step from repositories
                var loanReturns = await _loanReturnRepository.GetListAsync();
                // Full lists are loaded here as well, so the id filter again runs in memory.
                var companies = await _companyRepository.GetListAsync();
                var loanReturnDetails = await _loanReturnDetailRepository.GetListAsync();
                var employees = await _employeeRepository.GetQueryableAsync();
                var loanApplications = await _loanApplicationRepository.GetQueryableAsync();

                // ToList runs the joins here, so missing employees, details or applications drop
                // rows before the report service is called. An id with no complete match passes an
                // empty list.
                var query = loanReturns
                .Join(employees, loan => loan.EmployeeId, employee => employee.Id, (loan, employee) => new { loan, employee })
                .Join(loanReturnDetails, a => a.loan.Id, detail => detail.LoanReturnId, (a, detail) => new { a, detail })
                .Join(loanApplications, ab => ab.detail.LoanApplicationId, app => app.Id, (ab, app) => new { ab, app }
                ).Where(a => a.ab.a.loan.Id == id)
                .Select(
                  a => new
                  {
                      Id = a.ab.a.loan.Id,
                      InvoiceNo = a.ab.a.loan.InvoiceNo,
                      Remarks = a.ab.a.loan.Remarks,
                      ReturnDate = a.ab.a.loan.ReturnDate,
                      EmployeeName = a.ab.a.employee.Name,
                      TotalReturnAmount = a.ab.a.loan.TotalReturnAmount,
                      TotalLoanAmount = a.ab.detail.TotalLoanAmount,
                      OutstandingAmount = a.ab.detail.OutstandingAmount,
                      ReturnAmount = a.ab.detail.ReturnAmount,
                      InstallmentAmount = a.app.InstallmentAmount,
                      PurchaseInvoiceNumber = a.app.InvoiceNumber,
                      LoanPurpose = a.app.LoanPurpose,
                      NumberOfInstallments = a.app.NumberOfInstallments,
                      AmountInWords = ConvertorMethods.ConvertAmountToWords(a.ab.a.loan.TotalReturnAmount),

                  }).ToList();


                // Prepare parameters for the report
                var parameters = new Dictionary<string, object>
                {
                    { "LoanReturn", query },
                    { "Companies", companies.ToList() },
                };

                // Generate report stream
                var reportStream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                // Return stream content
                return new RemoteStreamContent(reportStream, "LoanReturn", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Wrap any errors into a user-friendly exception
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Lists every account with its parent name and type name. Unlike the loan documents, the
        /// file name as well as the content type follows the render type.
        /// </summary>
        public async Task<IRemoteStreamContent> GetChartOfAccountReportAsync(RenderType Type = RenderType.Pdf)
        {
            // Errors are rethrown with a fixed prefix in front of the original message, unlike the
            // loan reports, which pass the message alone.
            try
            {
                var folderPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // This template is resolved against the working directory in the same way as the
                // loan templates.
                var reportPath = Path.Combine(folderPath, "RdlcReports", "RptCOAccountsReport.rdlc");

                // Fetch list
                var chartOfAccounts = await _chartOfAccountRepository.GetListAsync();
                // companies is passed as the loaded list itself, without the ToList copy the loan
                // methods make.
                var companies = await _companyRepository.GetListAsync();
                // Account types are loaded whole for the left join below.
                var accountTypes = await _accountTypeRepository.GetListAsync();

                // Both joins are left joins using DefaultIfEmpty, so every account appears even
                // without a type or parent. The parent comes from a self-join on the same account
                // list, and only one level of parent is resolved.
                var query = from COA in chartOfAccounts
                            join t in accountTypes
                            on COA.AccountTypeId equals t.Id into typeGroup
                            from accountType in typeGroup.DefaultIfEmpty()
                            join COAParent in chartOfAccounts
                            on COA.ParentAccountId equals COAParent.Id into COAGroup
                            from parentAccount in COAGroup.DefaultIfEmpty()
                            select new
                            {
                                // An account whose parent is not found shows the literal "Parent
                                // Account". AccountNature.Header becomes "Group" and every other
                                // nature becomes "Transactional". A missing type leaves
                                // AccountTypeName null.
                                Id = COA.Id,
                                AccountName = COA.AccountName,
                                AccountCode = COA.AccountCode,
                                Description = COA.Description,
                                ParentAccountId = COA.ParentAccountId,
                                ParentAccountName = parentAccount != null ? parentAccount.AccountName : "Parent Account",
                                AccountType = COA.AccountNature == AccountNature.Header ? "Group" : "Transactional",
                                AccountTypeName = accountType != null ? accountType.AccountTypeName : null,
                            };
                // Prepare parameters for the report
                var parameters = new Dictionary<string, object>
                {
                    { "COAccounts", query.ToList() },
                    { "Companies", companies },
                };

                // Extension and MIME type mapping
                string fileExt;
                string mimeType;

                // Excel and ExcelOpenXml get their spreadsheet names and types. Every other render
                // type is labelled as PDF, even if the template was rendered in another format.
                switch (Type)
                {
                    case RenderType.Excel:
                        fileExt = ".xls";
                        mimeType = "application/vnd.ms-excel";
                        break;
                    case RenderType.ExcelOpenXml:
                        fileExt = ".xlsx";
                        mimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                        break;
                    case RenderType.Pdf:
                    default:
                        fileExt = ".pdf";
                        mimeType = "application/pdf";
                        break;
                }

                // Generate report stream
                var reportStream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);
                // The extension follows the switch: Excel gives "ChartOfAccounts.xls",
                // ExcelOpenXml gives "ChartOfAccounts.xlsx", and any other type gives
                // "ChartOfAccounts.pdf".
                var fileName = "ChartOfAccounts" + fileExt;
                //Return stream content
                return new RemoteStreamContent(reportStream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                // Wrap any errors into a user-friendly exception
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }
    }
}
