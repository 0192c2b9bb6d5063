// Stand-in for the report library's expressions: literal text, =Fields!Name.Value,
// =Globals!PageNumber and =CountRows(); any other expression is not supported.
using GrapeCity.ActiveReports.PageReportModel;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DataSet = GrapeCity.ActiveReports.PageReportModel.DataSet;

namespace GrapeCity.Enterprise.Data.DataEngine.Expressions
{
    public class ExpressionInfo
    {
        private static readonly Regex FieldValue = new Regex(@"^=Fields!(\w+)\.Value$");
        private readonly string expression;

        private ExpressionInfo(string expression)
        {
            this.expression = expression;
        }

        public static implicit operator ExpressionInfo(string expression) => new ExpressionInfo(expression);

        // data is the rows in scope, row the current one of them, both of dataSet.
        internal object Evaluate(DataSet dataSet, DataTable data, DataRow row, int pageNumber)
        {
            if (!expression.StartsWith("="))
                return expression;
            if (expression == "=Globals!PageNumber")
                return pageNumber;
            if (expression == "=CountRows()")
                return data?.Rows.Count ?? 0;
            var field = FieldValue.Match(expression);
            if (field.Success)
                return row[dataSet.Fields.First(f => f.Name == field.Groups[1].Value).DataField];
            throw new NotSupportedException("Expression not supported: " + expression);
        }
    }
}
