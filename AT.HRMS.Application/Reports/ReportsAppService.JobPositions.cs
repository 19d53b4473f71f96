/*
 * Builds an RDLC report of job positions joined to their departments, optionally limited to one
 * department, and returns the rendered file as a named stream. Data is read from the company, job
 * position and department repositories, composed into one query, and handed with the company list
 * to CreateReportFileService as named data sources. The MIME type is chosen from the render type.
 * Any failure surfaces as a user-friendly exception carrying the original message.
 */
namespace AT.HRMS.Reports
{
    using AspNetCore.Reporting;
    using AT.HRMS.CreateReportFile;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Volo.Abp.Content;

    public partial class ReportsAppService : Volo.Abp.Application.Services.ApplicationService, IReportsService
    {
        /// <summary>
        /// Builds the open-positions report of the department asked (0 for all) in the requested
        /// render type and returns it as a downloadable stream named "JobPositions".
        /// </summary>
        private async Task<IRemoteStreamContent> GetJobPositionReport(int DepartmentId, RenderType Type)
        {
            try
            {
                // The path is built from the process working directory, so the report file is
                // found only when wwwroot sits under that directory.
                string webRootPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                string reportPath = Path.Combine(webRootPath, "RdlcReports", "RptJobPosition.rdlc");

                var allowanceRecords = await _allowncesRecordRepository.GetListAsync();

                var companies = await _companyRepository.GetListAsync();

                var jobPositions = await _jobPositionRepository.GetQueryableAsync();

                // The inner join drops positions whose department id has no matching department. A
                // DepartmentId of 0 or below keeps every row, while 5 keeps only department 5's
                // positions. The query is not run here; it executes when it is enumerated.
                var query = from jobPosition in jobPositions
                            join department in await _departmentRepository.GetQueryableAsync()
                                on jobPosition.DepartmentId equals department.Id
                            where DepartmentId > 0 ? jobPosition.DepartmentId == DepartmentId : true
                            select new
                            {
                                jobPosition.Id,
                                jobPosition.JobCode,
                                jobPosition.JobTitle,
                                jobPosition.ShortDescription,
                                jobPosition.MinSalary,
                                jobPosition.MaxSalary,
                                jobPosition.ClosingDate,
                                DepartmentName = department.Name
                            };

                // The keys are the names under which each data set reaches the report renderer.
                Dictionary<string, object> dataSources = new Dictionary<string, object>
                {
                    { "JobPositions", query },
                    { "Companies", companies }
                };

                // Excel looks up the ".xls" MIME type and any other render type uses ".pdf";
                // GetOrDefault yields null if that extension is missing from the map.
                return new RemoteStreamContent(CreateReportFileService.CreateReportFileFunction(reportPath, dataSources, Type), "JobPositions", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"));
            }
            catch (Exception ex)
            {
                // Only the message is kept, so the original exception type and stack trace do not
                // reach the caller.
                throw new Volo.Abp.UserFriendlyException(ex.Message);
            }
        }
    }
}
