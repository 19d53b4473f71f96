/*
 * Builds downloadable report files, PDF or Excel, from RDLC templates under wwwroot/RdlcReports:
 * one for an employee's ledger over a date range and one for a single salary sheet. The ledger
 * reads rows from a stored procedure over the context's own database connection, while the salary
 * sheet loads whole repository lists and joins them in memory. Each method gathers its rows and
 * the company list into a dictionary and hands it to CreateReportFileService, which returns the
 * stream wrapped as remote content. Any exception during either method is rethrown as a
 * UserFriendlyException that carries the original message.
 */
using AspNetCore.Reporting;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.EntityFrameworkCore;
using AT.HRMS.Genders;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Employee.Ledger;
using AT.HRMS.PayRoll.SalarySheetMasters;
using AT.HRMS.PayRoll.SalarySheets;
using Npgsql;
using NpgsqlTypes;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Every ledger row carries the same employee id, the employee's name and the requested
        /// date range, so the report can show them beside each transaction.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeLedgerAsync(
            int employeeId,
            DateTime startDate,
            DateTime endDate,
            RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The raw command below is built from _dbContext, so nothing after this line can
                // run without it.
                if (_dbContext == null)
                    throw new InvalidOperationException("DbContext is not initialized.");

                // The template is located relative to the process's current working directory, so
                // the report is only found when the app runs from the folder that holds wwwroot.
                var wwwrootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(wwwrootPath, "RdlcReports", "RptEmplpoyeeLedgerReport.rdlc");

                // Companies are read in full and passed to the report untouched, with no filter by
                // the employee.
                var companies = await _companyRepository.GetListAsync();
                var employee = await _employeeRepository.GetAsync(employeeId);

                // The connection is opened explicitly because the command is created straight from
                // GetDbConnection and must run on an open connection.
                await _dbContext.Database.OpenConnectionAsync();

                var ledgerList = new List<EmployeeLedgerDto>();

                using (var command = _dbContext.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = "SP_GetEmployeeLedger";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new NpgsqlParameter("EmployeeId", NpgsqlDbType.Integer) { Value = employeeId });
                    // Both dates go to the procedure as yyyy-MM-dd strings, so any time of day on
                    // startDate or endDate is dropped before the call.
                    command.Parameters.Add(new NpgsqlParameter("FromDate", NpgsqlDbType.Varchar) { Value = startDate.ToString("yyyy-MM-dd") });
                    command.Parameters.Add(new NpgsqlParameter("ToDate", NpgsqlDbType.Varchar) { Value = endDate.ToString("yyyy-MM-dd") });

                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        // Rows are mapped in the order the procedure returns them, and the running
                        // Balance is taken as given rather than recomputed here.
                        while (await reader.ReadAsync())
                        {
                            // Null columns fall back to defaults: a missing Date gives
                            // DateTime.MinValue and an empty FormatedDate, and missing amounts
                            // become 0, so one null value never fails the whole report.
                            var ledger = new EmployeeLedgerDto
                            {
                                EmployeeId = employeeId,
                                EmployeeName = employee.Name,
                                TransactionDate = reader["Date"] != DBNull.Value ? Convert.ToDateTime(reader["Date"]) : DateTime.MinValue,
                                Narration = reader["Narration"]?.ToString() ?? "",
                                Debit = reader["DebitAmount"] != DBNull.Value ? Convert.ToDecimal(reader["DebitAmount"]) : 0,
                                Credit = reader["CreditAmount"] != DBNull.Value ? Convert.ToDecimal(reader["CreditAmount"]) : 0,
                                Balance = reader["Balance"] != DBNull.Value ? Convert.ToDecimal(reader["Balance"]) : 0,
                                StartDate = startDate,
                                EndDate = endDate,
                                FormatedDate = reader["Date"] != DBNull.Value ? Convert.ToDateTime(reader["Date"]).ToString("dd-MM-yyyy") : ""
                            };
                            ledgerList.Add(ledger);
                        }
                    }
                }

                // The mapped ledger rows and the companies go to the report service under these
                // two keys.
                var parameters = new Dictionary<string, object>
                {
                    { "EmployeeLedger", ledgerList },
                    { "Companies", companies }
                };

                // Only Excel gets the .xls name and Excel MIME type, and every other render type
                // is labelled as PDF.
                var extension = Type == RenderType.Excel ? ".xls" : ".pdf";
                var mimeType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                var fileName = "EmployeeLedgerReport" + extension;

                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                return new RemoteStreamContent(stream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                // The original exception's message is kept and prefixed, so the caller sees the
                // underlying cause.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }



        /// <summary>
        /// Id selects one salary sheet master, and the report holds one row per employee entry on
        /// that sheet.
        /// </summary>
        public async Task<IRemoteStreamContent> GetSalarySheetReportAsync(int Id, RenderType Type = RenderType.Pdf)
        {
            try
            {
                var wwwrootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(wwwrootPath, "RdlcReports", "RptSalarySheet.rdlc");
                // Each of these repositories is read in full, and all matching and filtering is
                // done afterwards in memory.
                var salarySheetMasters = await _salarySheetMasterRepository.GetListAsync();
                var salarySheets = await _salarySheetRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var genders = await _genderRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();

                // These are inner joins, so an entry drops out of the report if its master's
                // department, its employee, or that employee's gender or branch is not found. An
                // Id with no matching master gives an empty row set.
                var salarySheetRows = from salarySheetMaster in salarySheetMasters
                                      join department in departments on salarySheetMaster.DepartmentId equals department.Id
                                      join salarySheet in salarySheets on salarySheetMaster.Id equals salarySheet.SalarySheetMasterId
                                      join employee in employees on salarySheet.EmployeeId equals employee.Id
                                      join gender in genders on employee.GenderId equals gender.Id
                                      join branch in branches on employee.BranchId equals branch.Id
                                      where salarySheetMaster.Id == Id
                                      select new
                                      {
                                          // TotalAmountOt is overtime hours times rate. For
                                          // example, 10 hours at a rate of 150 gives 1500.
                                          salarySheetMasterId = salarySheetMaster.Id,
                                          salarySheetMaster.FromDate,
                                          salarySheetMaster.ToDate,
                                          salarySheet.Fine,
                                          salarySheet.Advance,
                                          salarySheet.Installment,
                                          salarySheet.Payable,
                                          salarySheet.Present,
                                          salarySheet.Absent,
                                          salarySheet.OverTimeRate,
                                          salarySheet.OverTime,
                                          DepartmentName = department.Name,
                                          employee.DepartmentId,
                                          employee.Code,
                                          employee.Name,
                                          employee.FatherName,
                                          employee.BasicSalary,
                                          GenderName = gender.Name,
                                          BranchName = branch.Name,
                                          employee.BranchId,
                                          TotalAmountOt = salarySheet.OverTime * salarySheet.OverTimeRate

                                      };
                // salarySheetRows is still a deferred in-memory query, so it is evaluated when the
                // report service enumerates it, while companies is copied into a list here.
                var parameters = new Dictionary<string, object>
                {
                    { "SalarySheets", salarySheetRows },
                    { "Companies", companies.ToList() }
                };
                // The MIME type is looked up for .xls when Type is Excel and for .pdf otherwise;
                // the file name carries no extension.
                var extension = Type == RenderType.Excel ? ".xls" : ".pdf";

                // Type is passed through unchanged, so the same value drives both the rendering
                // and the extension used for the MIME lookup.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);
                return new RemoteStreamContent(stream, "SalarySheets", CreateReportFileService.GetMimeTypes().GetOrDefault(extension));
            }
            catch (Exception ex)
            {
                // Failures from the repository reads, the joins or rendering all reach the caller
                // as this single message.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }

    }
}
