/*
 * Builds a downloadable report for one asset allocation. It loads full lists from nine
 * repositories and left-joins each allocation item, in memory, to its allocation, its inventory
 * record, the asset type, the employee, and that employee's branch, department and designation. It
 * keeps only the rows whose allocation matches the requested id. The projected rows and the
 * unfiltered company list are handed by name to an RDLC template, which CreateReportFileService
 * renders into a stream. Any failure is rethrown as a UserFriendlyException that carries the
 * original message.
 */
using AspNetCore.Reporting;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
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

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Id is matched against the allocation's Id, not the item's. Type chooses the output, and
        /// the MIME lookup uses ".xls" only for Excel, with ".pdf" for every other value.
        /// </summary>
        public async Task<IRemoteStreamContent> GetAssetsAllocationItemsReportAsync(int Id, RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The template path is resolved from the process's current directory, so the
                // report is found only when the host starts with wwwroot beneath that directory.
                string pathToRoot = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(pathToRoot, "RdlcReports", "RptAssetsAllocationItems.rdlc");

                // Each call loads the whole table, and filtering by Id happens afterwards in
                // memory, so the cost grows with total row counts rather than with the size of one
                // allocation.
                var assetsAllocationItems = await _assetsAllocationsItemRepository.GetListAsync();
                var assetsAllocations = await _assetsAllocationRepository.GetListAsync();
                var assetsInventories = await _assetsInventoryRepository.GetListAsync();
                var assetsTypes = await _assetsTypeRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                // Every join...into followed by DefaultIfEmpty is a left join, so an unmatched
                // side becomes null, which is why later join keys use ?. to avoid exceptions. The
                // where clause still drops items whose allocation is missing, because null never
                // equals Id.
                var items =
                    from assetsAllocationItem in assetsAllocationItems
                    join assetsAllocation in assetsAllocations on assetsAllocationItem.AssetsAllocationId equals
                    assetsAllocation.Id into assetsAllocationGroup
                    from assetsAllocation in assetsAllocationGroup.DefaultIfEmpty()
                    join assetsInventory in assetsInventories on assetsAllocationItem.AssetsInventoryId
                    equals assetsInventory.Id into assetsInventoryGroup
                    from assetsInventory in assetsInventoryGroup.DefaultIfEmpty()
                    join assetsType in assetsTypes on assetsInventory?.AssetsTypeId equals assetsType.Id into assetsTypeGroup
                    from assetsType in assetsTypeGroup.DefaultIfEmpty()
                    join employee in employees on assetsAllocation?.EmployeeId equals employee.Id into employeeGroup
                    from employee in employeeGroup.DefaultIfEmpty()
                    join branch in branches on employee?.BranchId equals branch.Id into branchGroup
                    from branch in branchGroup.DefaultIfEmpty()
                    join department in departments on employee?.DepartmentId equals department.Id into departmentGroup
                    from department in departmentGroup.DefaultIfEmpty()
                    join designation in designations on employee?.DesignationId equals designation.Id into designationGroup
                    from designation in designationGroup.DefaultIfEmpty()
                    where assetsAllocation?.Id == Id
                    select
                    new
                    {
                        // Condition and SerialNumber fall back to "N/A" when the inventory is
                        // missing or the value is blank. Details falls back to "N/A" only when it
                        // is null. All other fields may stay null.
                        assetsAllocationItem.Id,
                        assetsAllocationItem.AssetsInventoryId,
                        assetsAllocationItem.AssetsAllocationId,
                        Condition = string.IsNullOrWhiteSpace(assetsInventory?.Condition) ? "N/A" : assetsInventory.Condition,
                        SerialNumber = string.IsNullOrWhiteSpace(assetsInventory?.SerialNumber) ? "N/A" : assetsInventory.SerialNumber,
                        ShortDescription = assetsInventory?.ShortDescription,
                        assetsAllocationItem.Quantity,
                        assetsAllocationItem.Remarks,
                        Details = assetsAllocation?.Details ?? "N/A",
                        AssetsName = assetsInventory?.AssetsName,
                        AssetsTypeName = assetsType?.Name,
                        EmployeeName = employee?.Name,
                        EmployeeDateOfJoininig = employee?.JoiningDate,
                        EmployeeCode = employee?.Code,
                        BranchName = branch?.Name,
                        DepartmentName = department?.Name,
                        DesignationName = designation?.Name,
                        InvoiceNumber  = assetsAllocation?.InvoiceNumber,
                        TransactionDate  = assetsAllocation?.TransactionDate

                    };

                // The keys must match the dataset names in the RDLC file. The items query is
                // deferred, so it runs only when the renderer enumerates it.
                IDictionary<string, object> keyValuePairs = new Dictionary<string, object>
                {
                 { "AssetsAllocationItems", items},
                 { "Companies",companies }
                };

                var stream = CreateReportFileService.CreateReportFileFunction(reportPath, keyValuePairs, Type);

                // GetOrDefault returns null when no MIME entry exists for the chosen extension.
                return new RemoteStreamContent(stream: stream, "AssetsAllocationItems", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {

                // Only the message is kept; the original exception is not attached as an inner
                // exception.
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
