// Stand-in for the report library that MainPage.aspx.cs uses: only the types and members the page
// calls, written from those calls. PageReport.Run() reads each data set through the connection
// string setting that its data source's "initial catalog" names.
using GrapeCity.ActiveReports.PageReportModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace GrapeCity.ActiveReports
{
    public class PageReport
    {
        public Report Report { get; } = new Report();

        // The rows of each data set, by data set name, as the last Run() read them.
        internal Dictionary<string, DataTable> Data { get; } = new Dictionary<string, DataTable>();

        public void Run()
        {
            foreach (var dataSet in Report.DataSets.OfType<PageReportModel.DataSet>())
            {
                var query = dataSet.Query;
                var source = Report.DataSources.First(s => s.Name == query.DataSourceName);
                var catalog = (string)new DbConnectionStringBuilder { ConnectionString = source.ConnectionProperties.ConnectString }["initial catalog"];
                var setting = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                    .First(s => string.Equals(s.Name, catalog, StringComparison.OrdinalIgnoreCase));
                using (var connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
                using (var command = connection.CreateCommand())
                {
                    connection.ConnectionString = setting.ConnectionString;
                    command.CommandText = query.CommandText;
                    foreach (var queryParameter in query.QueryParameters)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = queryParameter.Name;
                        parameter.Value = queryParameter.Value.Evaluate(null, null, null, 1);
                        command.Parameters.Add(parameter);
                    }
                    connection.Open();
                    var table = new DataTable();
                    using (var reader = command.ExecuteReader())
                        table.Load(reader);
                    Data[dataSet.Name] = table;
                }
            }
        }
    }
}

namespace GrapeCity.ActiveReports.Document
{
    public class PageDocument
    {
        public PageDocument(PageReport report) { }
    }
}

namespace GrapeCity.ActiveReports.Extensibility.Definition.Components
{
    // What a report body, page header, page footer or table cell holds.
    public abstract class ReportItem
    {
        public string Name { get; set; }
        public string Left { get; set; }
        public string Top { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
    }
}
