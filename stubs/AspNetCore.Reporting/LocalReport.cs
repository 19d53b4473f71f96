// Stand-in for AspNetCore.Reporting's LocalReport, the RDLC renderer (not served): it reads the
// template's DataSets and their Fields and renders each as plain UTF-8 text, one line a row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace AspNetCore.Reporting
{
    public class LocalReport
    {
        private readonly XDocument _template;
        private readonly Dictionary<string, IEnumerable> _dataSources = new();

        /// <summary>Reads the .rdlc template; a missing file fails here.</summary>
        public LocalReport(string reportPath)
        {
            _template = XDocument.Load(reportPath);
        }

        public void AddDataSource(string dataSetName, object dataSource)
        {
            _dataSources[dataSetName] = (IEnumerable)dataSource;
        }

        /// <summary>
        /// For each DataSet the template declares: its name, then a line per row of the data source
        /// of that name, with the row's value of each Field, tab-separated. A DataSet without a data
        /// source or a Field that a row lacks is an error, as in the real renderer.
        /// </summary>
        public byte[] Execute(RenderType renderType, Dictionary<string, string>? parameters = null)
        {
            var text = new StringBuilder();
            foreach (var dataSet in _template.Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                var name = (string)dataSet.Attribute("Name")!;
                if (!_dataSources.TryGetValue(name, out var rows))
                {
                    throw new InvalidOperationException($"A data source instance has not been supplied for the data source '{name}'.");
                }
                var fields = dataSet.Descendants().Where(e => e.Name.LocalName == "DataField").Select(e => e.Value).ToList();
                text.AppendLine(name);
                foreach (var row in rows)
                {
                    text.AppendLine(string.Join("\t", fields.Select(field => Format(row, field, name))));
                }
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static string Format(object row, string field, string dataSet)
        {
            var property = row.GetType().GetProperty(field)
                           ?? throw new InvalidOperationException($"The field '{field}' of the data set '{dataSet}' is not in its data source.");
            return Convert.ToString(property.GetValue(row), CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
