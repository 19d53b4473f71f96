/*
 * Renders the final settlement report for one settlement record from an RDLC template, as PDF or
 * Excel. The settlement is located by id; a stored procedure supplies the employee's outstanding
 * loan and month salary; in-memory joins then build three row sets: department clearances,
 * employee details and non-consumable asset returns. The row sets go into a dictionary keyed by
 * data set name and are passed with the template path to CreateReportFileService. The returned
 * stream is wrapped as remote stream content named "FinalSettlement".
 */
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.FinalSettlement;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Reports;
using AspNetCore.Reporting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Threading;



namespace AT.HRMS.Reports;

public partial class ReportsAppService : ApplicationService, IReportsService
{
    /// <summary>
    /// The id is a final settlement Id, not an employee Id; the employee and settlement date are
    /// read from that record and drive every later lookup.
    /// </summary>
    public async Task<IRemoteStreamContent> GetFinalSettlementReportAsync(int id, RenderType type = RenderType.Pdf)
    {
        // The path is built from the process working directory, so the template is found only when
        // the app runs with its content root as the current directory.
        var webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
    
        try
        {
            var reportPath = Path.Combine(webRootPath, "RdlcReports", "RptFinalSettlement.rdlc");

            // These repositories are read in full into memory, so the lookups and joins below
            // filter in memory; only employees and department clearances stay as queryables.
            var finalSettlementList = await _finalSettlementsRepository.GetListAsync();
            var companies = await _companyRepository.GetListAsync();
            var departments = await _departmentRepository.GetListAsync();
            var designations = await _desgnationRepository.GetListAsync();
            var employeesQueryable = await _employeeRepository.GetQueryableAsync();
            var departmentClearanceQueryable = await _departmentClearanceRepository.GetQueryableAsync();
            var assetsAllocations = await _assetsAllocationRepository.GetListAsync();
            var assetsInventories = await _assetsInventoryRepository.GetListAsync();
            var assetsAllocationItems = await _assetsAllocationsItemRepository.GetListAsync();
            var assetsTypes = await _assetsTypeRepository.GetListAsync();
            var branches = await _branchRepository.GetListAsync();

            // Any failure here or below is caught at the end and rethrown as a
            // UserFriendlyException with the same message.
            var finalSettlement = finalSettlementList.FirstOrDefault(fs => fs.Id == id);
            if (finalSettlement == null)
            {
                throw new UserFriendlyException($"Final settlement with ID {id} not found.", null, null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
            }

            var employeeId = finalSettlement.EmployeeId;
            var settlementDate = finalSettlement.SettlementDate;

            if (_dbContext == null)
                throw new InvalidOperationException("DbContext is not initialized.");

            // The raw ADO.NET command below runs outside EF's query pipeline, so the connection is
            // opened explicitly before ExecuteReaderAsync runs.
            await _dbContext.Database.OpenConnectionAsync();

            using var command = _dbContext.Database.GetDbConnection().CreateCommand();
            command.CommandText = "SP_GetEmployeeAccountFinalSettlement";
            command.CommandType = CommandType.StoredProcedure;

            // Parameter names and types must match the stored procedure's signature: EmployeeId as
            // integer and SettlementDate as timestamp.
            command.Parameters.Add(new Npgsql.NpgsqlParameter("EmployeeId", NpgsqlTypes.NpgsqlDbType.Integer)
            {
                Value = employeeId
            });
            command.Parameters.Add(new Npgsql.NpgsqlParameter("SettlementDate", NpgsqlTypes.NpgsqlDbType.Timestamp)
            {
                Value = settlementDate
            });

            // When the procedure returns no row, the DTO is passed to the report exactly as
            // constructed; only the first row is read when several come back.
            var accountClearance = new AccountClearaceDto();
            using (var reader = await command.ExecuteReaderAsync())
            {
                if (await reader.ReadAsync())
                {
                    accountClearance.EmployeeId = employeeId;
                    // A database NULL becomes 0, so a missing loan or salary shows as zero rather
                    // than failing the conversion.
                    accountClearance.OutstandingLoan = reader["OutstandingLoan"] != DBNull.Value ? Convert.ToDecimal(reader["OutstandingLoan"]) : 0m;
                    accountClearance.MonthSalary = reader["MonthSalary"] != DBNull.Value ? Convert.ToDecimal(reader["MonthSalary"]) : 0m;
                }
            }

            // These are inner joins, so the result has one row per department clearance record of
            // the employee, and none if no clearance exists. Because the outer source is an
            // in-memory list, the queryables are enumerated in full here rather than filtered in
            // SQL. The query is deferred until ToList in the parameter dictionary.
            var finalSettlementQuery = finalSettlementList
                .Join(employeesQueryable, settlement => settlement.EmployeeId, employee => employee.Id, (settlement, employee) => new { settlement, employee })
                .Join(departmentClearanceQueryable, a => a.settlement.EmployeeId, clearance => clearance.EmployeeId, (a, clearance) => new { a, clearance })
                .Join(departments, a => a.clearance.DepartmentId, department => department.Id, (a, department) => new { a, department })
                .Where(a => a.a.a.settlement.Id == id)
                .Select(a => new
                {
                    a.a.a.settlement.EmployeeId,
                    DepartmentId = a.department.Id,
                    a.a.a.settlement.InvoiceNo,
                    a.a.a.settlement.Remarks,
                    a.a.a.settlement.SettlementDate,
                    a.a.a.employee.Name,
                    Department = a.department.Name,
                    a.a.clearance.ClearanceDate,
                    a.a.clearance.ClearanceDetail,
                    Status = a.a.clearance.IsCleared ? "Cleared" : "Pending",
                });


            // Only this employee is fetched from the database; designation, department and branch
            // are then left-joined in memory, so a missing or null reference gives a null name
            // instead of dropping the row. The reporting manager name is the name of the
            // designation whose Id equals this designation's ReportingTo. For example, ReportingTo
            // 5 yields designation 5's name, and no designation yields null.
            var employeeDetails = (await employeesQueryable.Where(e => e.Id == employeeId).ToListAsync())
             .GroupJoin(
                         designations,
                         emp => emp.DesignationId,
                         des => (int?)des.Id,
                         (emp, desJoin) => new { emp, desJoin }

                         )
                         .SelectMany(a =>

                         a.desJoin.DefaultIfEmpty(),

                         (a, designation) => new { a, designation }
                        )
                        .GroupJoin(
                                   departments,
                                   a => a.a.emp.DepartmentId,
                                   dept => (int?)dept.Id,
                                   (a, deptJoin) => new { a, deptJoin }

                                   )
                         .SelectMany(
                                    a => a.deptJoin.DefaultIfEmpty(),
                                    (a, department) => new { a, department }

                           )
                         .GroupJoin(
                                    branches,
                                    a => a.a.a.a.emp.BranchId,
                                    brnch => (int?)brnch.Id,
                                    (a, branchjoin) => new { a, branchjoin }
                              )
                         .SelectMany(
                                    a => a.branchjoin.DefaultIfEmpty(),
                                    (a, branch) => new
                                    {
                                        a.a.a.a.a.emp.Name,
                                        DepartmentName = a.a.department?.Name,
                        ReportingManagerName = designations.Where(e => e.Id == a.a.a.a.designation?.ReportingTo).Select(e => e.Name).FirstOrDefault(),
                        BranchName = branch?.Name,
                        a.a.a.a.a.emp.JoiningDate,
                        DesignationName = a.a.a.a.designation?.Name,
                    }

                                    ).ToList();


            // Allocation items are inner-joined through inventory to asset type, so an item whose
            // inventory or type record is missing is left out. The type name is trimmed and
            // lower-cased before comparing, so " Non Consumables " matches while "Non-Consumables"
            // does not. IsAssetClear maps to "Cleared" only when it is true; any other value shows
            // "Pending".
            var assetsAllocationList = assetsAllocations
                .Where(ac => ac.EmployeeId == employeeId)
             .Join(
                  assetsAllocationItems,
                  assetAlloc => assetAlloc.Id,
                  aci => aci.AssetsAllocationId,
                  (assetAlloc, aci) => new { assetAlloc, aci }
                )
            .Join(
                  assetsInventories,
                  a => a.aci.AssetsInventoryId,
                  inv => inv.Id,
                  (a, inv) => new { a, inv }
                   )
             .Join(
                   assetsTypes,
                   a => a.inv.AssetsTypeId,
                   asttype => asttype.Id,
                   (a, asttype) => new { a, asttype }
                   )

            .Where(a => a.asttype.Name.Trim().ToLower() == "non consumables")
            .Select(a => new
            {
                   AssetsName=a.a.inv.AssetsName,
                   Quantity=a.a.a.aci.Quantity,
                   Remarks=a.a.a.aci.Remarks,
                   AssetsCondition = a.a.a.aci.AssetsCondition,
                   AssetsClearanceDetail = a.a.a.aci.AssetsDetail,
                   ClearanceDate = a.a.a.aci.ClearanceDate,
                   IsAssetClear = a.a.a.aci.IsAssetClear == true ? "Cleared" : "Pending"

            }).ToList();

            


            // The keys are the data set names the RDLC template binds to, so their spelling,
            // including "AccoutClearance", must stay as the template expects. All companies are
            // passed unfiltered, and the single account clearance DTO is wrapped in a one-item
            // list so it binds as a table.
            var parameter = new Dictionary<string, object>()
            {
                { "FinalSettlement", finalSettlementQuery.ToList() },
                { "Companies",companies.ToList() },
                { "Employees",employeeDetails },
                { "AssetsFinalClearance",assetsAllocationList},
                { "AccoutClearance",new List<AccountClearaceDto> { accountClearance } },
            };

            // The MIME type is looked up for ".xls" when an Excel render was requested and for
            // ".pdf" otherwise.
            return new RemoteStreamContent(CreateReportFileService.CreateReportFileFunction(reportPath, parameter, type),
            "FinalSettlement", CreateReportFileService.GetMimeTypes().GetOrDefault(type == RenderType.Excel ? ".xls" : ".pdf"));

        }
        catch (Exception ex)
        {
            // Every exception, including the not-found case and stored procedure errors, reaches
            // the caller as a warning-level UserFriendlyException. Only the message is kept; the
            // original exception type and stack trace are not attached.
            throw new UserFriendlyException(ex.Message, null, null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }
    }
}
