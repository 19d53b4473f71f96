/*
 * Builds an employee data report and returns it as a downloadable PDF or Excel file. It loads
 * whole tables from the repositories and left-joins employees in memory to their designation,
 * department, branch, marital status, country, state and city. It then filters the rows by the
 * caller's ids and a joining-date range and flattens each match into a report row. The rows and
 * the company list go in a parameter dictionary to CreateReportFileService with an RDLC template
 * path, and the resulting stream is wrapped as remote stream content. Any failure is rethrown as a
 * UserFriendlyException.
 */
using AspNetCore.Reporting;
using AT.HRMS.Allownce.AllowanceItems;
using AT.HRMS.Allownce.AllowanceTypes;
using AT.HRMS.Cities;
using AT.HRMS.CreateReportFile;
using AT.HRMS.Employee.Benifits;
using AT.HRMS.Employee.Employees; 
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Countries;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using AT.HRMS.MaritalStatus;
using AT.HRMS.States;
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
        /// Each id filter is ignored when it is zero or negative. With all four ids at 0, every
        /// employee whose JoiningDate lies between startDate and endDate (both ends inclusive) is
        /// returned. For example, branchId 3 with the other ids at 0 keeps only branch-3 employees
        /// who joined in range.
        /// </summary>
        public async Task<IRemoteStreamContent> GetEmployeeDataReportAsync(
            int branchId, int departmentId, int designationId, int employeeId,
            DateTime startDate, DateTime endDate, RenderType Type = RenderType.Pdf)
        {
            try
            {
                // Directory.GetCurrentDirectory returns the process working directory, so the
                // template is only found when the app runs with its project folder as the working
                // directory.
                string projectRootPath = Directory.GetCurrentDirectory();
                string wwwrootPath = Path.Combine(projectRootPath, "wwwroot");
                string reportPath = Path.Combine(wwwrootPath, "RdlcReports", "RptEmployeeDataReport.rdlc");

                // Fetch data from repositories
                var companies = await _companyRepository.GetListAsync();
                // Each GetListAsync call loads the full table. The joins and the filter below run
                // in memory over these lists, so every row is fetched whatever filters the caller
                // passes.
                var employees =await _employeeRepository.GetListAsync();
                var departments = await _departmentRepository.GetListAsync();
                var designations = await _desgnationRepository.GetListAsync();
                var branches = await _branchRepository.GetListAsync();
                var employeeBenefits = await _employeeBenifitRepository.GetListAsync();
                var allowanceStructures = await _allowanceItemRepository.GetListAsync();
                var allowanceTypes = await _allowanceTypeRepository.GetListAsync();
                var maritalStatuses = await _maritalStatusRepository.GetListAsync();
                var countries = await _countriesRepository.GetListAsync();
                var states = await _statesRepository.GetListAsync();
                // The joins below pair GroupJoin with DefaultIfEmpty, which makes them left joins.
                // An employee with no matching designation, department, branch or location still
                // yields a row. Missing designation, department and branch names become an empty
                // string, and missing marital status, country, state and city names become "Not
                // Specified". GenderId 1 maps to Male, 2 to Female and any other value to Other.
                // Each join wraps the previous result, so the employee sits under a chain of .a
                // accessors. Some steps project new { a.a, ... } instead of new { a, ... }, so the
                // chain depth must be recounted whenever a join is added or removed.
                var cities = await _citiesRepository.GetListAsync();


                // Prepare the report data
                var EmployeeWithSalary = employees
                    .GroupJoin(designations, employee => employee.DesignationId, des => (int?)des.Id, (employee, desJoin) => new { employee, desJoin })
                    .SelectMany(a => a.desJoin.DefaultIfEmpty(), (a, designation) => new { a, designation })
                    .GroupJoin(departments, a => a.a.employee.DepartmentId, dept => (int?)dept.Id, (a, deptJoin) => new { a, deptJoin })
                    .SelectMany(a => a.deptJoin.DefaultIfEmpty(), (a, department) => new { a, department })
                    .GroupJoin(branches, a => a.a.a.a.employee.BranchId, brnch => (int?)brnch.Id, (a, branchJoin) => new { a, branchJoin })
                    .SelectMany(a => a.branchJoin.DefaultIfEmpty(), (a, EmpBranch) => new { a, EmpBranch })
                    .GroupJoin(maritalStatuses, a => a.a.a.a.a.a.employee.MaritalStatusId, MaritalStatus => MaritalStatus.Id, (a, maritalJoin) => new { a, maritalJoin })
                    .SelectMany(a => a.maritalJoin.DefaultIfEmpty(), (a, MaritalStatus) => new { a.a, MaritalStatus })
                    .GroupJoin(countries, a => a.a.a.a.a.a.a.employee.CountryId, country => country.Id, (a, countryJoin) => new { a, countryJoin })
                    .SelectMany(a => a.countryJoin.DefaultIfEmpty(), (a, country) => new { a.a, country })
                    .GroupJoin(states, a => a.a.a.a.a.a.a.a.employee.StateId, state => (int?)state.Id, (a, stateJoin) => new { a, stateJoin })
                    .SelectMany(a => a.stateJoin.DefaultIfEmpty(), (a, state) => new { a.a, state })
                    .GroupJoin(cities, a => a.a.a.a.a.a.a.a.a.employee.CityId, city => city.Id, (a, cityJoin) => new { a, cityJoin })
                    .SelectMany(a => a.cityJoin.DefaultIfEmpty(), (a, city) => new { a.a, city })
                    .Where(a =>
                        (employeeId <= 0 || a.a.a.a.a.a.a.a.a.a.employee.Id == employeeId) &&
                        (departmentId <= 0 || a.a.a.a.a.a.a.a.a.a.employee.DepartmentId == departmentId) &&
                        (designationId <= 0 || a.a.a.a.a.a.a.a.a.a.employee.DesignationId == designationId) &&
                        (branchId <= 0 || a.a.a.a.a.a.a.a.a.a.employee.BranchId == branchId) &&
                        a.a.a.a.a.a.a.a.a.a.employee.JoiningDate >= startDate &&
                        a.a.a.a.a.a.a.a.a.a.employee.JoiningDate <= endDate
                    )
                    .Select(a => new
                    {
                        a.a.a.a.a.a.a.a.a.a.employee.FatherName,
                        a.a.a.a.a.a.a.a.a.a.employee.Name,
                        a.a.a.a.a.a.a.a.a.a.employee.Code,
                        a.a.a.a.a.a.a.a.a.a.employee.JoiningDate,
                        Designation = a.a.a.a.a.a.a.a.a.designation?.Name ?? "",
                        Department = a.a.a.a.a.a.a.department?.Name ?? "",
                        a.a.a.a.a.a.a.a.a.a.employee.MobilePhone,
                        a.a.a.a.a.a.a.a.a.a.employee.WorkEmail,
                        a.a.a.a.a.a.a.a.a.a.employee.Address,
                        BranchName = a.a.a.a.a.EmpBranch?.Name ?? "",
                        a.a.a.a.a.a.a.a.a.a.employee.BasicSalary,
                        a.a.a.a.a.a.a.a.a.a.employee.Birthday,
                        a.a.a.a.a.a.a.a.a.a.employee.CNIC,
                        Gender = a.a.a.a.a.a.a.a.a.a.employee.GenderId == 1 ? "Male" : a.a.a.a.a.a.a.a.a.a.employee.GenderId == 2 ? "Female" : "Other",
                        MaritalStatus = string.IsNullOrEmpty(a.a.a.a.MaritalStatus?.Name) ? "Not Specified" : a.a.a.a.MaritalStatus.Name,
                        country = string.IsNullOrEmpty(a.a.a.country?.Name) ? "Not Specified" : a.a.a.country.Name,
                        state = string.IsNullOrEmpty(a.a.state?.Name) ? "Not Specified" : a.a.state.Name,
                        city = string.IsNullOrEmpty(a.city?.Name) ? "Not Specified" : a.city.Name,                      
                    })
                    .ToList();

                // Parameters for the report
                Dictionary<string, object> param = new()
        {
            { "EmployeeWithSalary", EmployeeWithSalary },
	    { "Companies", companies }
        };

                // Any Type other than Excel gets the .pdf extension and the application/pdf mime
                // type, while the same Type value is passed unchanged to the renderer.
                string fileExtension = Type == RenderType.Excel ? ".xls" : ".pdf";
                string mimeType = Type == RenderType.Excel ? "application/vnd.ms-excel" : "application/pdf";
                string fileName = $"EmployeeDataReport{fileExtension}";
                // The renderer receives two parameters: the flattened employee rows under
                // EmployeeWithSalary and the unfiltered company list under Companies.
                var fileStream = CreateReportFileService.CreateReportFileFunction(reportPath, param, Type);

                // The stream is handed to the returned content without being disposed, because the
                // response reads from it after this method returns.
                return new RemoteStreamContent(fileStream, fileName, mimeType);
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept. The original exception is not attached as an inner
                // exception, so its type and stack trace do not travel with the thrown error.
                throw new UserFriendlyException("❌ Report Generation Error: " + ex.Message);
            }
        }


    }
}
