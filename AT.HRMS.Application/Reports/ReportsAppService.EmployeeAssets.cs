/*
 * Builds the employee asset and equipment report. It loads the company, employee, department,
 * designation, branch and asset tables into memory and joins them into flat rows filtered by the
 * caller's criteria. It then renders those rows through an RDLC template as PDF or Excel. The rows
 * and the company list go to CreateReportFileService under named keys, and any failure is rethrown
 * as a user-facing error carrying the original message.
 */
using AspNetCore.Reporting;
using AT.HRMS.AssetsManagement.AssetsAllocations;
using AT.HRMS.AssetsManagement.AssetsAllocationsItems;
using AT.HRMS.AssetsManagement.AssetsInventories;
using AT.HRMS.AssetsManagement.AssetsTypes;
using AT.HRMS.CreateReportFile;
using AT.HRMS.EntityFrameworkCore;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Threading;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /*..---------------------------------------------<Asset & Equipment report>---------------------------------------------..*/

        public async Task<IRemoteStreamContent> GetEmployeeAssetsReportAsync(int typeId, int branchId, int departmentId, int designationId, int employeeId, DateTime startDate, DateTime endDate, RenderType Type = RenderType.Pdf)
        {
            // Errors from loading, joining or rendering all end up in the single catch below.
            try
            {
                // The template path is built from the process's current directory, so the RDLC
                // file must exist under wwwroot/RdlcReports relative to wherever the process was
                // started.
                string rootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(rootPath, "RdlcReports", "RptEmployeeAssetsReport.rdlc");

                #region Reading Master Table Data
                // Each repository call reads its whole table without a filter; all joining and
                // filtering below runs as LINQ-to-objects over these in-memory lists.
                var companies = await _companyRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();
                var assetsAllocations = await _assetsAllocationRepository.GetListAsync();
                var assetsTypes = await _assetsTypeRepository.GetListAsync();
                var assetsItems = await _assetsAllocationsItemRepository.GetListAsync();
                var assetsInventories = await _assetsInventoryRepository.GetListAsync();

                // Designation, department and branch are left joins, so a missing one yields an
                // empty name instead of dropping the employee. Allocation, item, inventory and
                // type are inner joins, so only employees with allocated items that resolve to an
                // inventory entry and type appear, one row per allocation item. An id of zero or
                // less disables that filter. For typeId, 1 or less keeps all items, 2 keeps
                // returned items (ReturnDate set), and any other value, such as 3, keeps cleared
                // items. The date range is inclusive and applies to the employee's joining date,
                // not the allocation date.
                var data = (
               from employee in employees
               join des in designations on employee.DesignationId equals des.Id into desJoin
               from designation in desJoin.DefaultIfEmpty()
               join dept in departments on employee.DepartmentId equals dept.Id into deptJoin
               from department in deptJoin.DefaultIfEmpty()
               join brnch in branches on employee.BranchId equals brnch.Id into branchJoin
               from branch in branchJoin.DefaultIfEmpty()
               join allocation in assetsAllocations
                   on employee.Id equals allocation.EmployeeId
               join items in assetsItems
                   on allocation.Id equals items.AssetsAllocationId
               join inventoryItem in assetsInventories
                   on items.AssetsInventoryId equals inventoryItem.Id
               join type in assetsTypes
                    on inventoryItem.AssetsTypeId equals type.Id
               where (employeeId <= 0 || employee.Id == employeeId)
                   && (departmentId <= 0 || employee.DepartmentId == departmentId) // Filter by department
                   && (designationId <= 0 || employee.DesignationId == designationId) // Filter by designation
                   && (branchId <= 0 || employee.BranchId == branchId) // Filter by branch
                   && (typeId <= 1 || (typeId == 2 ? items.ReturnDate != null : items.IsAssetClear == true)) // Filter by assets return type
                   && employee.JoiningDate >= startDate && // Filter by JoiningDate
                   employee.JoiningDate <= endDate

               select new
               {
                   // Prefix with table names to avoid ambiguity (like SQL table aliasing)
                   VHR_HumanResources_Employees_FatherName = employee.FatherName, // VHR_HumanResources_Employees.FatherName
                   VHR_HumanResources_Employees_Name = employee.Name, // VHR_HumanResources_Employees.Name
                   VHR_HumanResources_Employees_Code = employee.Code, // VHR_HumanResources_Employees.Code
                   VHR_HumanResources_Designations_Name = designation?.Name ?? "", // VHR_HumanResources_Designations.Name
                   VHR_OL_Departments_Name = department?.Name ?? "", // VHR_OL_Departments.Name
                   VHR_OL_Branches_Name = branch?.Name ?? "", // VHR_OL_Branches.Name
                   VHR_Transactions_AssetsAllocations_InvoiceNumber = allocation.InvoiceNumber, // VHR_Transactions_AssetsAllocations.InvoiceNumber
                   VHR_Transactions_AssetsAllocations_TransactionDate = allocation.TransactionDate, // VHR_Transactions_AssetsAllocations.TransactionDate
                   VHR_Transactions_AssetsInventories_AssetsName = inventoryItem.AssetsName, // VHR_Transactions_AssetsInventories.AssetsName
                   VHR_Transactions_AssetsType_Name = type.Name, // VHR_Transactions_AssetsType.Name

                   VHR_Transactions_AssetsAllocationsItems_Quantity = items.Quantity, // VHR_Transactions_AssetsAllocationsItems.Quantity
                   VHR_Transactions_AssetsAllocationsItems_Remarks = items.Remarks, // VHR_Transactions_AssetsAllocationsItems.Remarks
                   VHR_Transactions_AssetsAllocationsItems_AssetsCondition = items.AssetsCondition, // VHR_Transactions_AssetsAllocationsItems.AssetsCondition
                   VHR_Transactions_AssetsAllocationsItems_AssetsDetail = items.AssetsDetail, // VHR_Transactions_AssetsAllocationsItems.AssetsDetail
                   VHR_Transactions_AssetsAllocationsItems_ReturnDate = items.ReturnDate, // VHR_Transactions_AssetsAllocationsItems.ReturnDate
                   VHR_Transactions_AssetsAllocationsItems_AssetStatus = items.ReturnDate == null ? "Pending" : "Returned", // Calculated field
                   VHR_Transactions_AssetsAllocationsItems_ClearanceDate = items.ClearanceDate, // VHR_Transactions_AssetsAllocationsItems.ClearanceDate
                   VHR_Transactions_AssetsAllocationsItems_AssetClears = items.IsAssetClear == true ? "Cleared" : "Pending" // Calculated field
               }).ToList();
                #endregion
                // These keys are the names the template's data sets are bound by. The anonymous
                // row property names above act as the column names, so renaming either side breaks
                // the binding.
                Dictionary<string, object> paramValues = new Dictionary<string, object>
                {
                    { "EmployeeWithAssets", data },
                    { "Companies", companies }
                };
                // Only Excel gets the .xls extension and Excel MIME type; every other RenderType
                // value is labelled as PDF, while Type itself is passed to the renderer unchanged.
                string exportFormat = Type == RenderType.Excel ? ".xls" : ".pdf";
                string mimeType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                // The download name is fixed and does not reflect the filters, for example
                // EmployeeDataReport.pdf for every PDF request.
                string dynamicFileName = $"EmployeeDataReport{exportFormat}";
                // The report is rendered within this call, and its returned stream becomes the
                // response body, paired with the chosen file name and MIME type.
                return new RemoteStreamContent(
                                             //Here We are call CreateReportFileFunction Generate File
                                             CreateReportFileService.CreateReportFileFunction(reportPath, paramValues, Type),
                                             dynamicFileName,
                                             mimeType
                                         );
            }
            catch (Exception ex)
            {
                // The original exception's message is appended to a fixed prefix; the exception
                // object itself is not passed to the new one.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }

    }
}
