<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainPage.aspx.cs" Inherits="RunTime_RDL_Report_in_Web.MainPage" %>
<%@ Register Assembly="GrapeCity.ActiveReports" Namespace="GrapeCity.ActiveReports.Web" TagPrefix="ActiveReportsWeb" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Customers by Country</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ListBox ID="ListBox1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ListBox1_SelectedIndexChanged" />
        <ActiveReportsWeb:WebViewer ID="WebViewer1" runat="server" Visible="false" />
    </form>
</body>
</html>
