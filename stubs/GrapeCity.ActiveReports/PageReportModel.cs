// Stand-in for the report definition model of the report library: only the types and members
// that MainPage.aspx.cs uses.
using GrapeCity.ActiveReports.Extensibility.Definition.Components;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Only Landscape is defined in this stub; the library's PaperOrientation also has Portrait.
    /// </summary>
    public enum PaperOrientation { Landscape }

    public class Report
    {
        public PaperOrientation PaperOrientation { get; set; }
        public string PageHeight { get; set; }
        public string PageWidth { get; set; }
        public PageHeaderFooter PageHeader { get; set; }
        public PageHeaderFooter PageFooter { get; set; }
        public Body Body { get; } = new Body();
        public List<DataSource> DataSources { get; } = new List<DataSource>();
        public List<IDataSet> DataSets { get; } = new List<IDataSet>();
    }

    public class Body
    {
        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }

    public class PageHeaderFooter : Body
    {
        public string Height { get; set; }
        public bool PrintOnFirstPage { get; set; }
        public bool PrintOnLastPage { get; set; }
    }

    public class TextBox : ReportItem
    {
        public ExpressionInfo Value { get; set; }
        public Style Style { get; } = new Style();
    }

    public class Style
    {
        public string TextAlign { get; set; }
        public string FontSize { get; set; }
        public string FontWeight { get; set; }
        public string VerticalAlign { get; set; }
        public string BackgroundColor { get; set; }
        public BorderStyle BorderStyle { get; } = new BorderStyle();
    }

    public class BorderStyle
    {
        public string Top { get; set; }
        public string Bottom { get; set; }
        public string Left { get; set; }
        public string Right { get; set; }
    }

    public class Table : ReportItem
    {
        public string DataSetName { get; set; }
        public List<TableColumn> TableColumns { get; } = new List<TableColumn>();
        public Header Header { get; set; }
        public Details Details { get; } = new Details();
        public Footer Footer { get; set; }
    }

    public class TableColumn
    {
        public string Width { get; set; }
    }

    public class Details
    {
        public List<TableRow> TableRows { get; } = new List<TableRow>();
    }

    public class Header : Details { }

    public class Footer : Details { }

    public class TableRow
    {
        public string Height { get; set; }
        public TableCellCollection TableCells { get; } = new TableCellCollection();
    }

    public class TableCellCollection : List<TableCell> { }

    public class TableCell
    {
        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }

    public class DataSource
    {
        public string Name { get; set; }
        public ConnectionProperties ConnectionProperties { get; } = new ConnectionProperties();
    }

    public class ConnectionProperties
    {
        public string DataProvider { get; set; }
        public string ConnectString { get; set; }
    }

    public interface IDataSet
    {
        string Name { get; }
    }

    public class DataSet : IDataSet
    {
        public string Name { get; set; }
        public Query Query { get; set; }
        public List<Field> Fields { get; } = new List<Field>();
    }

    public class Query
    {
        public string DataSourceName { get; set; }
        public string CommandText { get; set; }
        public List<QueryParameter> QueryParameters { get; } = new List<QueryParameter>();
    }

    public class QueryParameter
    {
        public string Name { get; set; }
        public ExpressionInfo Value { get; set; }
    }

    public class Field
    {
        public Field(string name, string dataField)
        {
            Name = name;
            DataField = dataField;
        }

        public string Name { get; }
        public string DataField { get; }
    }
}
