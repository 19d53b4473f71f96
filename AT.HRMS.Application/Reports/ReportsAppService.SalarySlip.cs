/*
 * Builds one employee's salary slip for one salary sheet master and returns it as a PDF or Excel
 * file. It loads repository data, joins it in memory into an employee-with-salary row set and a
 * list of the employee's allowances, and passes both, with the company list, as named entries to
 * CreateReportFileService, which renders an RDLC template under wwwroot. The rendered stream is
 * returned as remote stream content. Any exception is rethrown as a UserFriendlyException that
 * carries the original message.
 */
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.BankDetails;
using AT.HRMS.Banks;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AT.HRMS.PayRoll.SalarySheets;
using AT.HRMS.PayRoll.SalarySheetMasters;
using AspNetCore.Reporting;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Authorization;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        // ======================================================
        // EMPLOYEE SALARY SLIP
        // ======================================================
        public async Task<IRemoteStreamContent> GetEmployeeSalarySlipAsync(
            int masterId,
            int employeeId,
            RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The template is located from the process's current working directory, so
                // RdlcReports must sit under wwwroot relative to wherever the process was started.
                string path = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(path, "RdlcReports", "RptEmployeeSalarySlip.rdlc");

                // ------------------- Load all data from repositories -------------------
                var companies = await _companyRepository.GetListAsync();
                // GetListAsync loads every row of each table, and filtering by employeeId and
                // masterId happens only later in memory.
                var employees = await _employeeRepository.GetListAsync();
                var salaryMasters = await _salarySheetMasterRepository.GetListAsync();
                // Salary sheets come back as a queryable, but the join below runs as in-memory
                // LINQ. Because employeeWithSalary is never materialized here, this source is read
                // only when the report service enumerates the query.
                var salarySheets = await _salarySheetRepository.GetQueryableAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();
                var benefits = await _employeeBenifitRepository.GetListAsync();
                var allowances = await _allowanceItemRepository.GetListAsync();
                var allowanceTypes = await _allowanceTypeRepository.GetListAsync();
                var bankDetails = await _bankDetailRepository.GetListAsync();
                var banks = await _bankRepository.GetListAsync();
                // =====================================================
                // EMPLOYEE DATA
                // =====================================================
                var employeeWithSalary =
                    from emp in employees
                    join ben in benefits on emp.Id equals ben.EmployeeId
                    join bankJoin in bankDetails on ben.BankDetailId equals bankJoin.Id into bankGroup
                    from bankDetail in bankGroup.DefaultIfEmpty()
                    let bank = bankDetail != null ? banks.FirstOrDefault(b => b.Id == bankDetail.BankId) : null
                    join desJoin in designations on emp.DesignationId equals (int?)desJoin.Id into desGroup
                    from designation in desGroup.DefaultIfEmpty()
                    join deptJoin in departments on emp.DepartmentId equals (int?)deptJoin.Id into deptGroup
                    from department in deptGroup.DefaultIfEmpty()
                    join branchjoin in branches on emp.BranchId equals (int?)branchjoin.Id into branchGroup
                    from branch in branchGroup.DefaultIfEmpty()
                    join salarySheet in salarySheets on emp.Id equals salarySheet.EmployeeId
                    join salaryMaster in salaryMasters on salarySheet.SalarySheetMasterId equals salaryMaster.Id
                    where emp.Id == employeeId && salaryMaster.Id == masterId
                    select new
                    {
                        // Benefits, salary sheets and masters are inner joins, so an employee with
                        // no benefit row, or with no sheet under masterId, yields no rows. Bank,
                        // designation, department and branch are left joins, and a missing value
                        // becomes "Not any" or "UnKnown". An employee with two benefit rows
                        // produces two slip rows.
                        EmployeeId = emp.Id,
                        EmployeeCode = emp.Code,
                        BranchName = branch != null ? branch.Name : "Not any",
                        JoiningDate = emp.JoiningDate,
                        DepartmentName = department != null ? department.Name : "Not any",
                        DesignationName = designation != null ? designation.Name : "Not any",
                        BankName = bank != null ? bank.Name : "UnKnown",
                        AccountNo = bankDetail != null ? bankDetail.AccountNumber : "UnKnown",
                        FirstName = emp.Name,
                        AbsentAmount= salarySheet.AbsentAmount,
                        OverTime = salarySheet.OverTime,
                        AbsentDays = salarySheet.AbsentDays,
                        OverTimeHours = salarySheet.OverTimeHours,
                        OverTimeRate = salarySheet.OverTimeRate,
                        OverTimeAmount = salarySheet.OverTimeAmount,
                        AddDeductionAmount = salarySheet.AddDeductionAmount,
                        GrossAmount = salarySheet.GrossAmount,
                        GrandTotal = salarySheet.GrandTotal,
                        SalaryMonth = salaryMaster.SalaryMonth,
                        SalaryYear = salaryMaster.SalaryYear,
                        BasicAmount = salarySheet.BasicAmount
                    };

                // Allowances of the selected employee
                var allowancesQuery = (from benifit in benefits
                                       join allowance in allowances
                                           on benifit.Id equals allowance.EmployeeBenifitId
                                       join allowanceType in allowanceTypes
                                           on allowance.AllowanceTypeId equals allowanceType.Id
                                       where benifit.EmployeeId == employeeId
                                       select new
                                       {
                                           // Both joins are inner joins, so only allowances with
                                           // an existing allowance type appear. The list covers
                                           // all of the employee's benefit rows and is not limited
                                           // by masterId.
                                           AllowanceName = allowanceType?.Name ?? "Not any",
                                           Amount = allowance?.Amount ?? 0m
                                       }).ToList();

                // A single placeholder row keeps the allowance dataset non-empty when the employee
                // has no allowances.
                if (!allowancesQuery.Any())
                {
                    // This anonymous object has the same property names, types and order as the
                    // query's projection, so it is the same type and can be added to the list.
                    allowancesQuery.Add(new
                    {
                        AllowanceName = "Not any",
                        Amount = 0m
                    });
                }
                // =====================================================
                // TOTAL ALLOWANCE CALCULATION
                // =====================================================
                var employee = await _employeeRepository.GetAsync(employeeId);
                // The basic salary is read from the employee record, not from the salary sheet's
                // BasicAmount.
                var basicSalary = employee?.BasicSalary ?? 0;
                // For example, allowances of 500 and 300 with a basic salary of 20000 give 20800.
                // The placeholder row adds 0, so with no allowances the total equals the basic
                // salary.
                var totalAllowance = allowancesQuery.Sum(x => x.Amount) + basicSalary;


                // The same TotalAllowance is copied onto every row, so the report can read it from
                // any row of the dataset.
                var employeeAllowances = allowancesQuery.Select(x => new
                {
                    AllowanceName = x.AllowanceName,
                    Amount = x.Amount,
                    TotalAllowance = totalAllowance
                }).ToList();

                // =====================================================
                // REPORT PARAMETERS
                // =====================================================
                var parameters = new Dictionary<string, object>
                {
                    { "EmployeeWithSalary", employeeWithSalary },
                    { "EmployeeAllowances", employeeAllowances },
                    { "Companies", companies }
                };
                string fileExtension, contentType;

                // Only RenderType.Excel selects the Excel extension and MIME type. Every other
                // value gets the PDF pair, while Type itself is still passed unchanged to the
                // renderer.
                if (Type == RenderType.Excel)
                {
                    fileExtension = ".xls";
                    contentType = "application/vnd.ms-excel";
                }
                else
                {
                    fileExtension = ".pdf";
                    contentType = "application/pdf";
                }

                // The download name is fixed apart from its extension.
                var fileName = $"EmployeeLedgerReport{fileExtension}";
                // The three datasets are handed over under the dictionary keys above, so those
                // names must match what the renderer and template expect.
                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);

                return new RemoteStreamContent(stream, fileName, contentType);
            }
            catch (Exception ex)
            {
                // Every failure, including a missing template or a lookup that fails, surfaces as
                // this one exception type with the message prefixed. The original exception type
                // and stack trace are not carried over.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }
    }
}
