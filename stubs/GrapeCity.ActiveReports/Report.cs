// Stand-in for the report library that MainPage.aspx.cs uses: only the types and members the page
// calls, written from those calls. PageReport.Run() checks the report definition, then reads each
// data set through the connection string setting that its data source's "initial catalog" names.
using GrapeCity.ActiveReports.Extensibility.Definition.Components;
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
            // A report definition runs only when its item names are unique and each table row
            // has one cell for each table column.
            var items = Items(new[] { Report.PageHeader, Report.Body, Report.PageFooter }.Where(s => s != null).SelectMany(s => s.ReportItems)).ToList();
            var name = items.GroupBy(i => i.Name).FirstOrDefault(g => g.Count() > 1)?.Key;
            if (name != null)
                throw new InvalidOperationException($"The report item name '{name}' is used more than once.");
            foreach (var table in items.OfType<Table>())
                if (Rows(table).Any(r => r.TableCells.Count != table.TableColumns.Count))
                    throw new InvalidOperationException($"Table '{table.Name}' has {table.TableColumns.Count} columns and a row with another number of cells.");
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

        private static IEnumerable<TableRow> Rows(Table table) =>
            new Details[] { table.Header, table.Details, table.Footer }.Where(d => d != null).SelectMany(d => d.TableRows);

        private static IEnumerable<ReportItem> Items(IEnumerable<ReportItem> items) =>
            items.SelectMany(i => new[] { i }.Concat(i is Table table ? Items(Rows(table).SelectMany(r => r.TableCells).SelectMany(c => c.ReportItems)) : new ReportItem[0]));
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
