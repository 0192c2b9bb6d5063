namespace RunTime_RDL_Report_in_Web
{
    public partial class MainPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ListBox ListBox1;

        protected global::GrapeCity.ActiveReports.Web.WebViewer WebViewer1;
    }
}
