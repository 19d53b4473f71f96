using System.Collections.Generic;
using System.IO;
using AspNetCore.Reporting;

namespace AT.HRMS.CreateReportFile
{
    /// <summary>
    /// Renders an RDLC template with the given data sources, as the report methods ask.
    /// </summary>
    public static class CreateReportFileService
    {
        /// <summary>
        /// Each entry becomes the data source of the template's DataSet of the same name; the
        /// parameters, where given, are the report's parameters.
        /// </summary>
        public static Stream CreateReportFileFunction(string reportPath, IDictionary<string, object> dataSources, RenderType Type, Dictionary<string, string>? parameters = null)
        {
            var localReport = new LocalReport(reportPath);
            foreach (var dataSource in dataSources)
            {
                localReport.AddDataSource(dataSource.Key, dataSource.Value);
            }
            return new MemoryStream(localReport.Execute(Type, parameters));
        }

        public static Dictionary<string, string> GetMimeTypes()
        {
            return new Dictionary<string, string>
            {
                { ".pdf", "application/pdf" },
                { ".xls", "application/vnd.ms-excel" }
            };
        }
    }
}
