// Stand-in for the report library's web viewer: renders the report it is given into the page as
// HTML, one page box with the page header, the body and the page footer.
using GrapeCity.ActiveReports.Extensibility.Definition.Components;
using GrapeCity.ActiveReports.PageReportModel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using DataSet = GrapeCity.ActiveReports.PageReportModel.DataSet;

namespace GrapeCity.ActiveReports.Web
{
    public enum RenderMode { AjaxSync }

    public class WebViewer : Control
    {
        /// <summary>
        /// Every =Globals!PageNumber gives 1 in this stub, because all content goes into a single
        /// page box; the library splits a report into pages and numbers each one.
        /// </summary>
        private const int PageNumber = 1;

        public RenderMode RenderMode { get; set; }
        public PageReport Report { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Report == null)
                return;
            var report = Report.Report;
            writer.Write($"<div style=\"display:flex;flex-direction:column;border:1px solid gray;{Css("width", report.PageWidth)}{Css("height", report.PageHeight)}\">");
            // The page header and footer are drawn whatever PrintOnFirstPage and PrintOnLastPage
            // hold; the library leaves them off the first or last page when these are false.
            foreach (var section in new[] { report.PageHeader, report.Body, report.PageFooter })
            {
                if (section == null)
                    continue;
                var height = (section as PageHeaderFooter)?.Height;
                writer.Write($"<div style=\"position:relative;{(height == null ? "flex:1" : "flex:none;height:" + height)}\">");
                foreach (var item in section.ReportItems)
                    RenderItem(writer, item);
                writer.Write("</div>");
            }
            writer.Write("</div>");
        }

        private void RenderItem(HtmlTextWriter writer, ReportItem item)
        {
            var place = "position:absolute;" + Css("left", item.Left) + Css("top", item.Top) + Css("width", item.Width) + Css("height", item.Height);
            if (item is TextBox box)
            {
                writer.Write($"<div style=\"{place}{Css(box.Style)}\">{Text(box, null, null, null)}</div>");
                return;
            }
            var table = (Table)item;
            var dataSet = Report.Report.DataSets.OfType<DataSet>().FirstOrDefault(d => d.Name == table.DataSetName);
            Report.Data.TryGetValue(table.DataSetName ?? "", out var data);
            writer.Write($"<table style=\"{place}border-collapse:collapse\">");
            RenderRows(writer, table, table.Header, dataSet, data, null);
            if (data != null)
                foreach (DataRow row in data.Rows)
                    RenderRows(writer, table, table.Details, dataSet, data, row);
            RenderRows(writer, table, table.Footer, dataSet, data, null);
            writer.Write("</table>");
        }

        private void RenderRows(HtmlTextWriter writer, Table table, Details rows, DataSet dataSet, DataTable data, DataRow row)
        {
            if (rows == null)
                return;
            foreach (var tableRow in rows.TableRows)
            {
                writer.Write($"<tr style=\"{Css("height", tableRow.Height)}\">");
                for (var i = 0; i < tableRow.TableCells.Count; i++)
                {
                    var boxes = tableRow.TableCells[i].ReportItems.OfType<TextBox>().ToList();
                    writer.Write($"<td style=\"{Css("width", table.TableColumns[i].Width)}{string.Concat(boxes.Select(b => Css(b.Style)))}\">");
                    writer.Write(string.Concat(boxes.Select(b => Text(b, dataSet, data, row))));
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
        }

        private static string Text(TextBox box, DataSet dataSet, DataTable data, DataRow row) =>
            HttpUtility.HtmlEncode(Convert.ToString(box.Value?.Evaluate(dataSet, data, row, PageNumber)));

        private static string Css(Style style)
        {
            var border = style.BorderStyle;
            return Css("text-align", style.TextAlign) + Css("font-size", style.FontSize) + Css("font-weight", style.FontWeight)
                + Css("vertical-align", style.VerticalAlign) + Css("background-color", style.BackgroundColor)
                + Css("border-top", border.Top == null ? null : "1px " + border.Top) + Css("border-bottom", border.Bottom == null ? null : "1px " + border.Bottom)
                + Css("border-left", border.Left == null ? null : "1px " + border.Left) + Css("border-right", border.Right == null ? null : "1px " + border.Right);
        }

        private static string Css(string name, string value) => value == null ? "" : name + ":" + value + ";";
    }
}
