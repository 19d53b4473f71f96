/*
 * Builds four downloadable reports (off-day work, allowance records, fuel rates and assets
 * inventory) and renders each through an .rdlc template under wwwroot/RdlcReports. Each method
 * resolves its template path and loads whole tables through repositories. Three of them join and
 * filter those tables in memory with a deferred LINQ query; the fuel-rate report passes its list
 * unchanged. The rows and the company list are packed into a named data-source dictionary.
 * CreateReportFileService renders that dictionary, and the resulting stream is wrapped in
 * RemoteStreamContent. Any failure along that path surfaces as a UserFriendlyException carrying
 * only the original message.
 */
using AspNetCore.Reporting;
using AT.HRMS.Allownce.AllowncesRecords;
using AT.HRMS.Allownce.FuelAllowance;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.OverTime.OffdayWorks;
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
        /// An EmployeeId or DepartmentId of zero or less turns that filter off, so 0 and 0 cover
        /// every off-day work record.
        /// </summary>
        public async Task<IRemoteStreamContent> GetOffDayWorkReportAsync
            (int EmployeeId, int DepartmentId,  RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The template is located under the process's current working directory at call
                // time, so running from another directory makes the path miss and the render fail
                // inside the try.
                var rootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(rootPath, "RdlcReports", "RptOffDayWork.rdlc");

                // All four lists are loaded whole and filtered afterwards in memory, so the cost
                // grows with table size rather than with how narrow the filter is.
                var offDayWorks = await _offdayWorkRepository.GetListAsync();
                List<Company> companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // These are inner joins, so an off-day record whose EmployeeId or DepartmentId has
                // no matching row is dropped even with both filters off. Example: EmployeeId 12
                // and DepartmentId 0 keep every record of employee 12 across all departments. The
                // query is deferred, so it is not evaluated before it is passed on.
                var query =
                    from offDayWork in offDayWorks
                    join employee in employees on offDayWork.EmployeeId equals employee.Id
                    join department in departments on offDayWork.DepartmentId equals department.Id
                    where (EmployeeId > 0 ? offDayWork.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? offDayWork.DepartmentId == DepartmentId : true)
                    select new
                    {
                        // Employee and Department carry names rather than ids, so the report
                        // receives display text without needing further lookups.
                        offDayWork.Id,
                        offDayWork.TransactionDate,
                        offDayWork.TimeIn,
                        offDayWork.TimeOut,
                        offDayWork.RatePerHour,
                        offDayWork.Details,
                        Employee = employee.Name,
                        Department = department.Name
                    };

                // Each key names a data set passed alongside reportPath, and the rows and
                // companies travel under these exact strings, so renaming a key changes what the
                // renderer is given.
                var dataSources = new Dictionary<string, object?>
                {
                    { "OffDayWorks", query },
                    { "Companies", companies }
                };

                // The MIME type is taken for ".xls" when Type is Excel and for ".pdf" otherwise.
                // The file name carries no extension.
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, dataSources, Type),
                    "OffDayWorks",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf")
                );
            }
            catch (Exception ex)
            {
                // Every exception, including a missing template or a render error, is rethrown as
                // a UserFriendlyException with only its message, so the original exception type
                // and stack trace are lost.
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// An EmployeeId or DepartmentId of zero or less turns that filter off, so 0 and 0 list all
        /// allowance records.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAllowanceReportAsync
            (int EmployeeId, int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                var rootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(rootPath, "RdlcReports", "RptAllowancesRecord.rdlc");

                // Follows the same pattern as the off-day report, reading allowance records and
                // rendering them with the RptAllowancesRecord template.
                var allowanceRecords = await _allowncesRecordRepository.GetListAsync();
                List<Company> companies = await _companyRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();

                // Inner joins drop allowance records that have no matching employee or department.
                // Example: EmployeeId 0 and DepartmentId 3 keep all records of department 3,
                // whichever employee they belong to.
                var query =
                    from allowanceRecord in allowanceRecords
                    join employee in employees on allowanceRecord.EmployeeId equals employee.Id
                    join department in departments on allowanceRecord.DepartmentId equals department.Id
                    where (EmployeeId > 0 ? allowanceRecord.EmployeeId == EmployeeId : true) && (DepartmentId > 0 ? allowanceRecord.DepartmentId == DepartmentId : true)
                    select new
                    {
                        allowanceRecord.Id,
                        allowanceRecord.TransactionDate,
                        allowanceRecord.Amount,
                        allowanceRecord.Details,
                        Employee = employee.Name,
                        Department = department.Name
                    };

                // This data-set key is a separate string from the download name passed at the
                // return, so changing one leaves the other as it is.
                var dataSources = new Dictionary<string, object?>
                {
                    { "AllowncesRecords", query },
                    { "Companies", companies }
                };

                // As in the other reports, any RenderType other than Excel is served with the PDF
                // MIME type.
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, dataSources, Type),
                    "AllowancesRecords",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf")
                );
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Takes no filter, so every fuel rate is passed without a join or projection and the
        /// report receives the entity objects themselves.
        /// </summary>
        public async Task<IRemoteStreamContent> GetFuelRateReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                var rootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(rootPath, "RdlcReports", "RptFuelRate.rdlc");

                var fuelRates = await _fuelRateRepository.GetListAsync();
                List<Company> companies = await _companyRepository.GetListAsync();

                // The key fuelRates starts in lowercase, unlike the keys of the other reports, and
                // is also reused as the download name.
                var dataSources = new Dictionary<string, object?>
                {
                    { "fuelRates", fuelRates },
                    { "Companies", companies }
                };

                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, dataSources, Type),
                    "fuelRates",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf")
                );
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// An AssetsTypeId of zero or less turns the filter off and reports every inventory item.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAssetsInventoryReportAsync
            (int AssetsTypeId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                var rootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(rootPath, "RdlcReports", "RptAssetsInventories.rdlc");

                var assetsInventories = await _assetsInventoryRepository.GetListAsync();
                List<Company> companies = await _companyRepository.GetListAsync();
                // Only assets types are joined here; no employee or department data is loaded for
                // this report.
                var assetsTypes = await _assetsTypeRepository.GetListAsync();

                // This is an inner join, so an inventory item whose AssetsTypeId matches no assets
                // type is left out. Example: AssetsTypeId 4 keeps only items of type 4, while -1
                // behaves the same as 0.
                var query =
                    from assetsInventory in assetsInventories
                    join assetsType in assetsTypes on assetsInventory.AssetsTypeId equals assetsType.Id
                    where AssetsTypeId > 0 ? assetsInventory.AssetsTypeId == AssetsTypeId : true
                    select new
                    {
                        assetsInventory.Id,
                        assetsInventory.AssetsName,
                        assetsInventory.SerialNumber,
                        assetsInventory.Supplier,
                        assetsInventory.PurchasePrice,
                        assetsInventory.Quantity,
                        AssetsType = assetsType.Name
                    };

                var dataSources = new Dictionary<string, object?>
                {
                    { "AssetsInventories", query },
                    { "Companies", companies }
                };

                // The download is named AssetsInventories, the same string as its data-set key.
                return new RemoteStreamContent(
                    CreateReportFileService.CreateReportFileFunction(reportPath, dataSources, Type),
                    "AssetsInventories",
                    CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf")
                );
            }
            catch (Exception ex)
            {
                // Uses the same wrapping as the other reports, so callers see only the message
                // text of whatever failed.
                throw new UserFriendlyException(ex.Message);
            }
        }

    }
}
