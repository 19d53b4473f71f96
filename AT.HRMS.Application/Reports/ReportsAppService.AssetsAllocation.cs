/*
 * Builds a report of one assets allocation from an RDLC template and returns the rendered file as
 * a stream. Allocations, companies and asset types are loaded as lists, then joined with the
 * employee, allocation-item and inventory queries to give one row per allocated item. Those rows
 * and the full company list go to the report renderer under named keys. Any exception is rethrown
 * as a user-friendly exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Companies;
using AspNetCore.Reporting;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Microsoft.Extensions.Logging;
using Volo.Abp;
using System.IO;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Only id filters the rows, and EmployeeId is never read. Type selects the output format
        /// and defaults to PDF.
        /// </summary>
        public async Task<IRemoteStreamContent> GetassetsAllocationReportAsync(int id, int EmployeeId, RenderType Type = RenderType.Pdf)
        {
            try
            {

                // The template path is built from the process's current directory, so
                // wwwroot/RdlcReports must sit under the directory the app runs from.
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptAssetsAllocations.rdlc");

                var assetsAllocations = await _assetsAllocationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var assetsTypes = await _assetsTypeRepository.GetListAsync();
                var employees = await _employeeRepository.GetQueryableAsync();
                var inventory = await _assetsInventoryRepository.GetQueryableAsync();
                var allocationItems = await _assetsAllocationsItemRepository.GetQueryableAsync();
                // The first source is an in-memory list, so these are LINQ-to-objects joins and
                // each query is enumerated in full. They are inner joins, so an allocation with no
                // items, or an item with no matching inventory or asset type, produces no rows.
                var allocationRows = (from assetsAllocation in assetsAllocations
                           join employee in employees on assetsAllocation.EmployeeId equals employee.Id
                           join items in allocationItems on assetsAllocation.Id equals items.AssetsAllocationId
                           join inventoryItem in inventory on items.AssetsInventoryId equals inventoryItem.Id
                           join assetsType in assetsTypes on inventoryItem.AssetsTypeId equals assetsType.Id
                           where assetsAllocation.Id == id
                           select new
                           {
                               // Every item row repeats the allocation's id, invoice number,
                               // details and date.
                               ReportNumber = assetsAllocation.Id,
                               InvoiceNumber = assetsAllocation.InvoiceNumber,
                               Details = assetsAllocation.Details,
                               TransactionDate = assetsAllocation.TransactionDate,
                               Employee = employee.Name,
                               Issus = items.Quantity,
                               AssetsName = inventoryItem.AssetsName,
                               AssetsType = assetsType.Name,
                               Remarks = items.Remarks

                           }
   );

                // Each key is the name under which its collection is passed to the renderer.
                var parameters = new Dictionary<string, dynamic>
                {
                    {  "assetsAllocations" , allocationRows},
                    {  "Companies" , companies}

               };

                var result = CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type);
                // The MIME type is looked up for ".xls" when Type is Excel and for ".pdf"
                // otherwise.
                return new RemoteStreamContent(result, "assetsAllocations", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // The caught exception is not attached as the inner exception, so only its message
                // reaches the caller, logged at Warning level.
                throw new UserFriendlyException(ex.Message, code: null, details: null, innerException: null, logLevel: LogLevel.Warning);
            }
        }

    }
}
