/*
 * Produces downloadable report files for education records, designations, leave types, leave
 * periods, working days and leave policies. Each method follows the same path. It builds the path
 * of an RDLC definition under wwwroot/RdlcReports, loads whole tables from the repositories and
 * joins related rows in memory where names are needed. It then hands a dictionary of named lists,
 * plus the full company list, to CreateReportFileService.CreateReportFileFunction. The resulting
 * stream is wrapped as RemoteStreamContent with a fixed file name and a content type chosen from
 * the requested RenderType, and any failure reaches the caller as a UserFriendlyException.
 */
using AspNetCore.Reporting;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Organization.Departments;
using AT.HRMS.LeaveSetting.Type;
using AT.HRMS.LeaveSetting.Period;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.LeaveSetting.DayStatus;
using AT.HRMS.LeaveSetting.Policy;
using AT.HRMS.Organization.Designations;
using AT.HRMS.Organization.DesignationTypes;
using AT.HRMS.Qualification.Educations;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using AT.HRMS.CreateReportFile;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Renders every stored education record with company header data into one file. The file
        /// format comes from Type; the content type passed with it is the one looked up for ".xls"
        /// when Type is Excel and for ".pdf" otherwise.
        /// </summary>
        public async Task<IRemoteStreamContent> GetQualificationEducationReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                // Path to the report definition file
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                // The path is resolved from Directory.GetCurrentDirectory rather than from a
                // configured root, so the definition is found only when the process runs with the
                // folder that holds wwwroot as its working directory.
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptQualificationEducation.rdlc");

                // GetListAsync is called with no filter or paging, so every stored row is loaded
                // and the report grows with the table.
                var educations = await _qualificationEducationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();

                // The keys are the names under which each list is handed to
                // CreateReportFileFunction. The companies list is passed whole, with every company
                // included.
                var parameters = new Dictionary<string, object>
                {
                    { "QualificationEducations", educations},           // Dataset 1 (Main data)
                    { "Companies", companies}              // Dataset 2 (Logo/Header)
                };

                // GetOrDefault yields null instead of throwing if the chosen extension is absent
                // from the map returned by GetMimeTypes.
                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                // The second argument is the file name given to the download and carries no
                // extension.
                return new RemoteStreamContent(stream, "QualificationEducations", mimetype);
            }
            catch (Exception ex)
            {
                // Only the message is kept: the original exception is not attached as an inner
                // exception, so its type and stack trace do not reach the caller.
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Flattens designations into rows that carry their type name and parent name, then renders
        /// them with RptDesignations.rdlc.
        /// </summary>
        public async Task<IRemoteStreamContent> GetDesignationReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptDesignations.rdlc");

                var designations = await _desgnationRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var designationtypes = await _designationTypeRepository.GetListAsync();

                // Two joins run in memory over the loaded lists. The parent lookup is a left join
                // on the same designations list, so a designation whose ParentDesignationId
                // matches no loaded Id still appears, with an empty parent name. The type lookup
                // is an inner join, so a designation whose DesignationTypeId matches no
                // designation type is dropped. For example, designations A (type 1) and B (type
                // 9), with only type 1 stored, yield one row.
                var designationreport =
                    from designation in designations
                    join parentDesignation in designations
                    on designation.ParentDesignationId equals parentDesignation.Id into dParentGroups
                    from parentDesignation in dParentGroups.DefaultIfEmpty()

                    join designationType in designationtypes
                    on designation.DesignationTypeId equals designationType.Id

                    select new
                    {
                        // A designation with no parent has ParentDesignationId 0 and an empty
                        // ParentDesignationName. Id 0 therefore stands for "no parent" in the report.
                        id = designation.Id,
                        Name = designation.Name,
                        DesignationTypeId = designation.DesignationTypeId,
                        DesignationTypeName = designationType.Name,
                        ParentDesignationId = designation.ParentDesignationId,
                        ParentDesignationName = parentDesignation != null ? parentDesignation.Name : string.Empty
                    };


                // ToList runs the deferred join here, once, so the report receives a materialized
                // list instead of a query.
                var parameters = new Dictionary<string, object>
                {
                    { "Designations", designationreport.ToList() },           // Dataset 1 (Main data)
                    { "Companies", companies}              // Dataset 2 (Logo/Header)
                };

                // Any RenderType other than Excel, not only Pdf, is labelled with the content type
                // stored for ".pdf".
                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                return new RemoteStreamContent(stream, "Designations", mimetype);
            }
            catch (Exception ex)
            {
                // Unlike the other report methods, this one prefixes the message with a marker and
                // a label before rethrowing.
                throw new UserFriendlyException($"❌ Report Generation Error: {ex.Message}");
            }
        }
        /// <summary>
        /// Leave types need no joins, so the list from the repository is passed on exactly as
        /// loaded.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLeaveTypeReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptLeaveType.rdlc");
                var leaveType = await _leaveTypeRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var parameters = new Dictionary<string, object>
                {
                    { "LeaveTypes", leaveType},           // Dataset 1 (Main data)
                    { "Companies", companies}
                     // Dataset 2 (Logo/Header)
                };

                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                // The download name here is singular, while the dictionary key above is plural.
                return new RemoteStreamContent(stream, "LeaveType", mimetype);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Follows the same flow as the leave type report, reading leave periods and rendering
        /// RptLeavePeriod.rdlc.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLeavePriodReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptLeavePeriod.rdlc");
                var leavePeriod = await _leavePeriodRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var parameters = new Dictionary<string, object>
                {
                    { "LeavePeriods", leavePeriod},           // Dataset 1 (Main data)
                    { "Companies", companies}
                     // Dataset 2 (Logo/Header)
                };

                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                return new RemoteStreamContent(stream, "LeavePeriods", mimetype);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Adds the name of each working day's status, taken from the day status table, before
        /// rendering.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLeaveWorkingDayReportAsync(RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptLeaveWorkingDay.rdlc");

                var leaveWorkingDay = await _leaveWorkingDayRepository.GetListAsync();
                var leaveDayStatuses = await _leaveDayStatusRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();

                // This is an inner join, so a working day whose LeaveDayStatusId matches no status
                // row is left out. A working day would appear once for each status row sharing its
                // Id.
                var leaveWorkingdayStatusReport = from leaveworkingday in leaveWorkingDay
                                                  join leavestatus in leaveDayStatuses
                                                  on leaveworkingday.LeaveDayStatusId equals leavestatus.Id
                                                  select new
                                                  {
                                                      id = leaveworkingday.Id,
                                                      Name = leaveworkingday.Name,
                                                      LeaveDayStatusId = leaveworkingday.LeaveDayStatusId,
                                                      LeaveDayName = leavestatus.Name
                                                  };

                // ToList materializes the join before it is handed over, as in the designation
                // report.
                var parameters = new Dictionary<string, object>
                {
                    { "LeaveWorkingDay", leaveWorkingdayStatusReport.ToList()},           // Dataset 1 (Main data)
                    { "Companies", companies}
                     // Dataset 2 (Logo/Header)
                };

                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                return new RemoteStreamContent(stream, "LeaveWorkingDay", mimetype);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }
        /// <summary>
        /// Lists leave policies with their leave type and department names. A LeaveTypeId or
        /// DepartmentId of zero or less turns that filter off.
        /// </summary>
        public async Task<IRemoteStreamContent> GetLeavePolicyReportAsync(int LeaveTypeId, int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptLeavePolicy.rdlc");

                // All four tables are loaded in full, and the filters below are applied in memory
                // after the joins rather than in the database query.
                var leavePolicy = await _leavePolicyRepository.GetListAsync();        // Leave Policy
                var leaveType = await _leaveTypeRepository.GetListAsync();                  // Leave Type
                var department = await _departmentRepository.GetListAsync();                // Department
                var companies = await _companyRepository.GetListAsync();

                // The inner query pairs each policy with its leave type, and the outer query then
                // adds the department. Both are inner joins, so a policy whose type or department
                // is missing is omitted even when no filter is set. The where clause tests each id
                // on its own. LeaveTypeId 3 with DepartmentId 0 keeps every type-3 policy across
                // all departments, while 3 and 5 keep only the type-3 policies of department 5.
                var leavepolicyDepartmentreport = from a in (from policy in leavePolicy
                                                             join type in leaveType
                                                             on policy.LeaveTypeId equals type.Id
                                                             select new { policy, type})
                                                  join depart in department
                                                  on a.policy.DepartmentId equals depart.Id
                                                  where (LeaveTypeId > 0 ? a.policy.LeaveTypeId == LeaveTypeId : true) && (DepartmentId > 0 ? a.policy.DepartmentId == DepartmentId : true)
                                                  select new
                                                  {
                                                      // Both the raw ids and the looked-up names are
                                                      // projected, along with the allowance, accrual and
                                                      // approval settings copied straight from the policy.
                                                      id = a.policy.Id,
                                                      Name = a.policy.Name,
                                                      LeaveTypeId = a.policy.LeaveTypeId,
                                                      leaveType = a.type.Name,
                                                      DepartmentId = a.policy.DepartmentId,
                                                      Department = depart.Name,
                                                      MonthlyAllowedLeave = a.policy.MonthlyAllowedLeave,
                                                      YearlyAllowedLeave = a.policy.YearlyAllowedLeave,
                                                      AccruedFlag = a.policy.AccruedFlag,
                                                      RequiredApprovals = a.policy.RequiredApprovals

                                                  };
                // ToList evaluates the joins and the filter once. When nothing matches, an empty
                // list is passed on, since the code does not stop on an empty result.
                var parameters = new Dictionary<string, object>
                {
                    { "LeavePolicies", leavepolicyDepartmentreport.ToList() },           // Dataset 1 (Main data)
                    { "Companies", companies}
                     // Dataset 2 (Logo/Header)
                };

                var mimetype = CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf");

                var stream = CreateReportFileService.CreateReportFileFunction(
                    reportPath,
                    parameters,
                    Type: Type
                );

                // The download name matches the dictionary key used above.
                return new RemoteStreamContent(stream, "LeavePolicies", mimetype);
            }
            catch (Exception ex)
            {
                // As in the other methods, only ex.Message is carried into the rethrown exception.
                throw new UserFriendlyException(ex.Message);
            }
        }

    }
}
