/*
 * Builds the asset clearance report for one clearance record and returns it as a downloadable
 * stream. The method loads the clearances, companies and asset types, and queries the employees,
 * allocation items and inventories. It joins these into one row per cleared item. It then passes
 * those rows and the company list, with the RDLC template path, to CreateReportFileService, which
 * renders the file in the requested format.
 */
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Content;
using Volo.Abp.Application.Services;
using Volo.Abp.AutoMapper;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsClearance;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Recruitment;
using AT.HRMS.Reports;




namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Generate ASSET Clearance Clearance Report
        /// </summary>
        public async Task<IRemoteStreamContent> GetAssetsClearanceReportAsync(int id, int EmployeeId, AspNetCore.Reporting.RenderType Type = AspNetCore.Reporting.RenderType.Pdf)
        {
            try
            {
                // The template is found from the process working directory, not the host content
                // root, so RptAssetsClearance.rdlc must sit under wwwroot/RdlcReports relative to
                // where the process was started.
                var contentRootPath = Directory.GetCurrentDirectory();
                var wwwRootPath = Path.Combine(contentRootPath, "wwwroot");
                var reportPath = Path.Combine(wwwRootPath, "RdlcReports", "RptAssetsClearance.rdlc");

                // Every clearance is loaded into memory here, so the joins below run as LINQ to
                // Objects and read the employee, item and inventory queryables in full rather than
                // as one database query.
                var assetsClearance = await _assetsClearanceRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync(false);

                var types = await _assetsTypeRepository.GetListAsync();

                var employees = await _employeeRepository.GetQueryableAsync();
                var AllocationItems = await _assetsAllocationsItemRepository.GetQueryableAsync();
                var assetsInventories = await _assetsInventoryRepository.GetQueryableAsync();


                // All three joins are inner joins, so a clearance with no matching employee, no
                // allocation items, or items whose inventory is missing yields no rows; items with
                // a null AssetsClearanceId never match. The filter by id runs after the joins.
                var combinedData = assetsClearance
                    .Join(employees,
                          Clearance => Clearance.EmployeeId,
                          employee => employee.Id,
                          (Clearance, employee) => new { Clearance, employee })
                     .Join(AllocationItems,
                           a => (int?)a.Clearance.Id,
                           items => items.AssetsClearanceId,
                           (a, items) => new { a, items })
                    .Join(assetsInventories,
                          a => a.items.AssetsInventoryId,
                          type => type.Id,
                          (a, type) => new { a, type })
                    .Where(a => a.a.a.Clearance.Id == id)
                    .Select(a => new
                    {
                        ClearanceId = a.a.a.Clearance.Id,
                        InvoiceNumber = a.a.a.Clearance.InvoiceNumber,
                        TransactionDetail = a.a.a.Clearance.Details,
                        TransactionDate = a.a.a.Clearance.TransactionDate,
                        EmployeeName = a.a.a.employee.Name,
                        CreationTime = a.a.items.ClearanceDate,
                        AssetsCondition = a.a.items.AssetsCondition,
                        AssetsDetail = a.a.items.AssetsDetail,
                        IsAssetClear = a.a.items.IsAssetClear == null ? "Pending" :
                                       a.a.items.IsAssetClear == true ? "Cleared" : "Pending",
                        StockTypeName = a.type.AssetsName



                    });

                // combinedData is still an unexecuted query here; it runs only when enumerated
                // during report creation, while companies is materialised as a list.
                Dictionary<string, object> datacollection = new Dictionary<string, object>
                {
                    { "AssetsClearance", combinedData},
                    { "Companies", companies.ToList() }


                };
                // The MIME type is taken for ".xls" when Type is Excel and for ".pdf" otherwise.
                var mimeType = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == AspNetCore.Reporting.RenderType.Excel ? ".xls" : ".pdf");

                // The stream is named AssetsClearance with no extension; the format is signalled
                // only through mimeType.
                return new RemoteStreamContent(
                CreateReportFileService.CreateReportFileFunction(reportPath, datacollection, Type),
                "AssetsClearance",
                mimeType);
            }
            catch (Exception ex)
            {

                // Any failure, such as a missing template or a rendering error, is rethrown as a
                // UserFriendlyException carrying only the original message text.
                throw new UserFriendlyException(ex.Message);
            }

        }
    }
}
