/*
 * Serves a page that lists the distinct customer countries from a Jet database in a list box. When
 * the user picks a country, it builds a landscape page report entirely in code and shows it in the
 * web viewer. Page_Load fills the list on the first request only. The selection event stores the
 * chosen country in selectedCountry and then calls ViewReport. ViewReport lays out a title, a
 * five-column table and a page footer, then attaches the data source and data set built by
 * myDataSource and myDataSet, whose names must match the ones the table and query refer to.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Definition.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Web;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Data.OleDb;

namespace RunTime_RDL_Report_in_Web
{
    public partial class MainPage : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the chosen country only for the current request, because each request is handled
        /// by a new page instance; the selection handler sets it and ViewReport reads it for the
        /// title text.
        /// </summary>
        public string selectedCountry;


        protected void Page_Load(object sender, EventArgs e)
        {

            // Created outside the try so it can still be bound if the query fails, in which case
            // it stays empty.
            System.Data.DataTable mDataTable = new System.Data.DataTable();
            try
            {
                // Reads the country list from a Jet (Access) file through OLE DB, a different
                // store from the SQL source the report itself queries in myDataSource.
                string connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=C:\Users\selteto\Documents\GrapeCity Samples\ActiveReports 11\Data\Nwind.mdb";
                // DISTINCT returns each country once, so the list box has no repeated entries even
                // though many customers share a country.
                string queryString = "SELECT Distinct Country From Customers";
                System.Data.OleDb.OleDbConnection dbConnection = new System.Data.OleDb.OleDbConnection(connectionString);
                System.Data.OleDb.OleDbCommand dbCommand = new System.Data.OleDb.OleDbCommand(queryString, dbConnection);
                System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
                adapter.SelectCommand = dbCommand;

                // Fill opens the connection itself when it is not already open and closes it again
                // afterwards, so no explicit Open or Close is needed here.
                adapter.Fill(mDataTable);
            }
            catch (Exception err)
            {
                // A failure is only written to the console output; the page keeps loading with the
                // empty table.
                Console.WriteLine(err.ToString());
            }

            // Binding only on the first request keeps postbacks from rebuilding the items, which
            // would discard the posted selection before SelectedIndexChanged reads it.
            if (!IsPostBack)
            {
                ListBox1.DataSource = mDataTable;
                // Each row's Country column supplies the item text; with no DataValueField set,
                // that text also serves as the item value returned by SelectedValue.
                ListBox1.DataTextField = "Country";      
                ListBox1.DataBind(); // These values will be used for input parameters.
               
             
                
            }
        }

        protected void ListBox1_SelectedIndexChanged(object sender, EventArgs e) {
           // This must be set before ViewReport runs, because the report title reads selectedCountry
           // while the report is being built.
           selectedCountry = ListBox1.SelectedValue;
           ViewReport(); // When a value is selected in the list box, call ViewReport().
        }

       /// <summary>
       /// Builds the whole report definition in memory on each call, so every selection produces a
       /// fresh report carrying its own query parameter.
       /// </summary>
       private void ViewReport() {
            // Create report instance. 
            PageReport report = new PageReport();

            // Create PageDocument instance specifying report instance to be rendered.
            PageDocument pageDoc = new PageDocument(report);

            // Landscape letter size: the 11in width and 8in height are set explicitly alongside
            // the orientation flag.
            report.Report.PaperOrientation = PaperOrientation.Landscape;
            report.Report.PageHeight = "8in";
            report.Report.PageWidth = "11in";
            

            // The header gets a height and print flags but no items, so it only reserves a blank
            // half-inch band at the top of each page, including the first and last.
            PageHeaderFooter pageHeader = new PageHeaderFooter();
            report.Report.PageHeader = pageHeader;
            pageHeader.Height = ".5in";
            pageHeader.PrintOnFirstPage = true;
            pageHeader.PrintOnLastPage = true;
            
            PageHeaderFooter pageFooter = new PageHeaderFooter();
            report.Report.PageFooter = pageFooter;
            pageFooter.Height = ".5in";
            pageFooter.PrintOnFirstPage = true;
            pageFooter.PrintOnLastPage = true;

            // Left 25cm plus width 1cm puts the page number's right edge at 26cm, about 10.24in,
            // which is inside the 11in page width.
            TextBox PageNumber = new TextBox
            {
                Name = "pNumber",
                Height = ".5cm",
                Width = "1cm",
                Left = "25cm", 
                Top = "0cm",
                Value = "=Globals!PageNumber"
            };

            pageFooter.ReportItems.Add(PageNumber);

            // The country is concatenated into a literal string when the report is built, not
            // evaluated as a report expression; a null selectedCountry yields just the prefix
            // text.
            TextBox Title = new TextBox
            {
                Name = "Report Title",
                Value = "List of Customers in: " + selectedCountry,
                Height = "0.5in",
                Width = "5in",
                Top = "0in",
                Left = "0.5in",
            };
            Title.Style.TextAlign = "Left";
            Title.Style.FontSize = "18pt";
            Title.Style.FontWeight = "Bold";
            

            // Create table.
            Table table1 = new Table();
            table1.Name = "CustomersTable";
            // The title spans 0in to 0.5in, so a top of 0.75in leaves a 0.25in gap between the
            // title and the table.
            table1.Top = "0.75in";
            table1.Left = "0.5in";
            // Must equal the Name set in myDataSet, because that is how the table finds its rows.
            table1.DataSetName = "MyDataSet";

            // Create the header row.
            table1.Header = new Header();
            // Only one header row is added, so index 0 on the next line refers to it.
            table1.Header.TableRows.Add(new TableRow() { Height = ".25in" });
            TableCellCollection headerCells = table1.Header.TableRows[0].TableCells;

            TextBox headerCompNameField = new TextBox
            {
                Name = "Company Name",
                Value = "Company Name",
            };
            // Every header cell gets top and bottom borders, but only the first gets a left border
            // and only the last a right one, so the row reads as one outlined band.
            headerCompNameField.Style.BorderStyle.Top = "Solid";
            headerCompNameField.Style.BorderStyle.Bottom = "Solid";
            headerCompNameField.Style.BorderStyle.Left = "Solid";
            headerCompNameField.Style.VerticalAlign = "Middle";
            headerCompNameField.Style.TextAlign = "Center";
            headerCompNameField.Style.BackgroundColor = "PowderBlue";
            headerCompNameField.Style.FontWeight = "Bold";

            // Each cell is appended in column order and indexed right after being added, so
            // headerCells[i] lines up with the i-th TableColumn added below it.
            headerCells.Add(new TableCell());
            headerCells[0].ReportItems.Add(headerCompNameField);

            // The five column widths run 2, 2, 4, 2 and 2 inches, totalling 12in.
            table1.TableColumns.Add(new TableColumn() { Width = "2in" }); //Add first Column and set width


            TextBox headerContNameField = new TextBox
            {
                Name = "Contact Name",
                Value = "Contact Name",
            };
            headerContNameField.Style.BorderStyle.Top = "Solid";
            headerContNameField.Style.BorderStyle.Bottom = "Solid";
            headerContNameField.Style.VerticalAlign = "Middle";
            headerContNameField.Style.TextAlign = "Center";
            headerContNameField.Style.BackgroundColor = "PowderBlue";
            headerContNameField.Style.FontWeight = "Bold";

            headerCells.Add(new TableCell());
            headerCells[1].ReportItems.Add(headerContNameField);
            table1.TableColumns.Add(new TableColumn() { Width = "2in" }); //Add second Column and set width


            TextBox headerAddField = new TextBox
            {
                Name = "Address",
                Value = "Address",
            };
            headerAddField.Style.BorderStyle.Top = "Solid";
            headerAddField.Style.BorderStyle.Bottom = "Solid";
            headerAddField.Style.VerticalAlign = "Middle";
            headerAddField.Style.TextAlign = "Center";
            headerAddField.Style.BackgroundColor = "PowderBlue";
            headerAddField.Style.FontWeight = "Bold";

            headerCells.Add(new TableCell());
            headerCells[2].ReportItems.Add(headerAddField);

            table1.TableColumns.Add(new TableColumn() { Width = "4in" }); //Add third Column and set width


            TextBox headerCityField = new TextBox
            {
                Name = "City",
                Value = "City",
            };
            headerCityField.Style.BorderStyle.Top = "Solid";
            headerCityField.Style.BorderStyle.Bottom = "Solid";
            headerCityField.Style.VerticalAlign = "Middle";
            headerCityField.Style.TextAlign = "Center";
            headerCityField.Style.BackgroundColor = "PowderBlue";
            headerCityField.Style.FontWeight = "Bold";

            headerCells.Add(new TableCell());
            headerCells[3].ReportItems.Add(headerCityField);

            table1.TableColumns.Add(new TableColumn() { Width = "2in" }); //Add fourth Column and set width


            TextBox headerPhoneField = new TextBox
            {
                Name = "Phone",
                Value = "Phone",
            };
            headerPhoneField.Style.BorderStyle.Top = "Solid";
            headerPhoneField.Style.BorderStyle.Bottom = "Solid";
            headerPhoneField.Style.BorderStyle.Right = "Solid";
            headerPhoneField.Style.VerticalAlign = "Middle";
            headerPhoneField.Style.TextAlign = "Center";
            headerPhoneField.Style.BackgroundColor = "PowderBlue";
            headerPhoneField.Style.FontWeight = "Bold";

            headerCells.Add(new TableCell());
            headerCells[4].ReportItems.Add(headerPhoneField);

            table1.TableColumns.Add(new TableColumn() { Width = "2in" }); //Add fifth Column and set width


            // Create detail rows for the body of the report.
            table1.Details.TableRows.Clear();
            table1.Details.TableRows.Add(new TableRow() { Height = ".4in" });
            TableCellCollection detailCells = table1.Details.TableRows[0].TableCells;

            // Each detail Value is an expression naming a field by the first argument given to
            // Field in myDataSet; renaming a field there requires renaming it here too.
            TextBox compNameField = new TextBox
            {
                Name = "CompanyNameBox",
                Value = "=Fields!CompanyName.Value",
                Width = "2in"
            };
            compNameField.Style.TextAlign = "Center";

            detailCells.Add(new TableCell());
            detailCells[0].ReportItems.Add(compNameField);

            TextBox contNameField = new TextBox
            {
                Name = "ContactNameBox",
                Value = "=Fields!ContactName.Value",
                Width = "2in"
            };
            contNameField.Style.TextAlign = "Center";

            detailCells.Add(new TableCell());
            detailCells[1].ReportItems.Add(contNameField);

            TextBox addField = new TextBox
            {
                Name = "AddressBox",
                Value = "=Fields!Address.Value",
                Width = "4in"
            };
            addField.Style.TextAlign = "Center";

            detailCells.Add(new TableCell());
            detailCells[2].ReportItems.Add(addField);

            TextBox cityField = new TextBox
            {
                Name = "CityBox",
                Value = "=Fields!City.Value",
                Width = "2in"
            };
            cityField.Style.TextAlign = "Center";

            detailCells.Add(new TableCell());
            detailCells[3].ReportItems.Add(cityField);

            TextBox phoneField = new TextBox
            {
                Name = "PhoneBox",
                Value = "=Fields!Phone.Value",
                Width ="2in"
            };
            phoneField.Style.TextAlign = "Center";

            detailCells.Add(new TableCell());
            detailCells[4].ReportItems.Add(phoneField);

            // Create footer
            table1.Footer = new Footer();
            table1.Footer.TableRows.Add(new TableRow() { Height = ".25in" });
            TableCellCollection footerCells = table1.Footer.TableRows[0].TableCells;

            // The first three footer cells carry no value; they keep five cells in the row and
            // continue the styled band under each column.
            TextBox footerCompNameField = new TextBox
            {
                Name = "CompanyNameFooter",
            };
            footerCompNameField.Style.BorderStyle.Top = "Solid";
            footerCompNameField.Style.BorderStyle.Bottom = "Solid";
            footerCompNameField.Style.BorderStyle.Left = "Solid";
            footerCompNameField.Style.VerticalAlign = "Middle";
            footerCompNameField.Style.TextAlign = "Center";
            footerCompNameField.Style.BackgroundColor = "PowderBlue";
            footerCompNameField.Style.FontWeight = "Bold";

            footerCells.Add(new TableCell());
            footerCells[0].ReportItems.Add(footerCompNameField);


            TextBox footerContNameField = new TextBox
            {
                Name = "ContactNameFooter",
            };
            footerContNameField.Style.BorderStyle.Top = "Solid";
            footerContNameField.Style.BorderStyle.Bottom = "Solid";
            footerContNameField.Style.VerticalAlign = "Middle";
            footerContNameField.Style.TextAlign = "Center";
            footerContNameField.Style.BackgroundColor = "PowderBlue";
            footerContNameField.Style.FontWeight = "Bold";

            footerCells.Add(new TableCell());
            footerCells[1].ReportItems.Add(footerContNameField);


            TextBox footerAddField = new TextBox
            {
                Name = "AddressFooter",
            };
            footerAddField.Style.BorderStyle.Top = "Solid";
            footerAddField.Style.BorderStyle.Bottom = "Solid";
            footerAddField.Style.VerticalAlign = "Middle";
            footerAddField.Style.TextAlign = "Right";
            footerAddField.Style.BackgroundColor = "PowderBlue";
            footerAddField.Style.FontWeight = "Bold";

            footerCells.Add(new TableCell());
            footerCells[2].ReportItems.Add(footerAddField);

            // The label sits in the City column and is right-aligned, so it reads straight into
            // the count in the next cell.
            TextBox footerCityField = new TextBox
            {
                Name = "CityFooter",
                Value = "Total Customer Count: ",
            };
            footerCityField.Style.BorderStyle.Top = "Solid";
            footerCityField.Style.BorderStyle.Bottom = "Solid";
            footerCityField.Style.VerticalAlign = "Middle";
            footerCityField.Style.TextAlign = "Right";
            footerCityField.Style.BackgroundColor = "PowderBlue";
            footerCityField.Style.FontWeight = "Bold";

            footerCells.Add(new TableCell());
            footerCells[3].ReportItems.Add(footerCityField);



            // CountRows() with no scope counts the rows in the table's data, here the customers
            // returned for the selected country; for a country with 7 customers the cell shows 7.
            TextBox footerPhoneField = new TextBox
            {
                Name = "PhoneFooter",
                Value = "=CountRows()",
            };
            footerPhoneField.Style.BorderStyle.Top = "Solid";
            footerPhoneField.Style.BorderStyle.Bottom = "Solid";
            footerPhoneField.Style.BorderStyle.Right = "Solid";
            footerPhoneField.Style.VerticalAlign = "Middle";
            footerPhoneField.Style.TextAlign = "Center";
            footerPhoneField.Style.BackgroundColor = "PowderBlue";
            footerPhoneField.Style.FontWeight = "Bold";


            footerCells.Add(new TableCell());
            footerCells[4].ReportItems.Add(footerPhoneField);

            // The data source and data set are added before Run, so the table's DataSetName and
            // the query's DataSourceName can be resolved by name.
            report.Report.DataSources.Add(myDataSource());
            report.Report.DataSets.Add(myDataSet());

            // Add TextBox and Table to the report body.
            report.Report.Body.ReportItems.Add(Title);
            report.Report.Body.ReportItems.Add(table1);
            

            // Render the PageDocument to update the properties to reflect actual state of the report.
            report.Run();

            // Use ActiveReports Web Viewer to preview the report.
            WebViewer1.RenderMode = RenderMode.AjaxSync;
            WebViewer1.Visible = true;
            // Assigning the report that has already been run hands it to the viewer for display in
            // this response.
            WebViewer1.Report = report;
        }

        /// <summary>
        /// Named MyDataSource, the name the query in myDataSet refers to; it uses the SQL provider
        /// against a local NWind database, separate from the Jet file that feeds the list box.
        /// </summary>
        private DataSource myDataSource()
        {
            DataSource myDataSource = new DataSource();

            myDataSource.Name = "MyDataSource";
            myDataSource.ConnectionProperties.DataProvider = "SQL";
            // integrated security=SSPI makes the connection use the Windows identity the request
            // runs under, not a SQL login.
            myDataSource.ConnectionProperties.ConnectString = "initial catalog=NWind;integrated security=SSPI;data " + "source=localhost;persist security info=False;";

            return myDataSource;
        }

        private IDataSet myDataSet()
        {
            DataSet myDataSet = new DataSet();
            Query query = new Query();

            myDataSet.Name = "MyDataSet";
            query.DataSourceName = "MyDataSource";
            // The country is passed as the @Country parameter rather than joined into the SQL
            // text, so the command text stays the same for every selection.
            query.CommandText = "SELECT * From Customers where Country = @Country";
            // Reads ListBox1.SelectedValue directly, not selectedCountry; the two agree only
            // because the handler sets the field from the same property.
            query.QueryParameters.Add(new QueryParameter { Name = "@Country", Value = ListBox1.SelectedValue });

            myDataSet.Query = query;

            // Each Field maps a report field name to a column returned by SELECT *, and the report
            // names must match those used in the =Fields! expressions.
            Field Field1 = new Field("Country", "Country"); //Field name, database column name
            Field Field2 = new Field("CompanyName", "CompanyName");
            Field Field3 = new Field("ContactName", "ContactName");
            Field Field4 = new Field("Address", "Address");
            Field Field5 = new Field("City", "City");
            Field Field6 = new Field("Phone", "Phone");

            myDataSet.Fields.Add(Field1);
            myDataSet.Fields.Add(Field2);
            myDataSet.Fields.Add(Field3);
            myDataSet.Fields.Add(Field4);
            myDataSet.Fields.Add(Field5);
            myDataSet.Fields.Add(Field6);

            return myDataSet;
        }
    }
}
