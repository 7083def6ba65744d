<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Welririx.Core.Data" %>
<%-- Stand-in for the viewers of other modules (not to be had) that the applets open with CallChildApplet: the
     service request viewer and the work order viewer. It shows that row of the database and links back. --%>
<script runat="server">
	// The viewer's moniker: its title, its table and the column of the key the applet passes.
	private static readonly System.Collections.Generic.Dictionary<string, string[]> m_Viewers = new System.Collections.Generic.Dictionary<string, string[]>
	{
		{ "Welririx.CRM.SRInfoViewerChildApplet", new[] { "Service request", "SERVICEREQUEST", "SERVICEREQUESTNUMBER" } },
		{ "Welririx.WorkManagement.WorkOrderViewerApplet", new[] { "Work order", "WORKORDER", "WORKORDERNUMBER" } },
		{ "Welririx.Billing.AccountInformationViewerApplet", new[] { "Account", "ACCOUNT", "ACCOUNTKEY" } },
	};

	protected void Page_Load(object sender, EventArgs e)
	{
		string l_Back = Request.QueryString["back"];
		lnkBack.NavigateUrl = string.IsNullOrEmpty(l_Back) || !l_Back.StartsWith("/") ? "Default.aspx" : l_Back;
		string[] l_Viewer;
		if (!m_Viewers.TryGetValue(Request.QueryString["viewer"] ?? "", out l_Viewer))
		{
			litTitle.Text = Server.HtmlEncode("No viewer " + Request.QueryString["viewer"]);
			return;
		}
		litTitle.Text = Server.HtmlEncode(l_Viewer[0] + " " + Request.QueryString["key"]);
		DataTable l_Rows;
		try { l_Rows = Database.Provider.Select("SELECT * FROM " + l_Viewer[1] + " WHERE " + l_Viewer[2] + " = @p0", Request.QueryString["key"]); }
		catch (Exception l_Error)
		{
			litNone.Text = Server.HtmlEncode(l_Error.Message);
			return;
		}
		if (l_Rows.Rows.Count == 0)
		{
			litNone.Text = Server.HtmlEncode("No " + l_Viewer[0].ToLowerInvariant() + " " + Request.QueryString["key"] + ".");
			return;
		}
		DataTable l_Fields = new DataTable();
		l_Fields.Columns.Add("Field");
		l_Fields.Columns.Add("Value");
		foreach (DataColumn l_Column in l_Rows.Columns)
			l_Fields.Rows.Add(l_Column.ColumnName, Convert.ToString(l_Rows.Rows[0][l_Column]));
		rptFields.DataSource = l_Fields;
		rptFields.DataBind();
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Viewer</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<h1 id="viewerTitle"><asp:Literal id="litTitle" runat="server" /></h1>
		<p><asp:Literal id="litNone" runat="server" /></p>
		<asp:Repeater id="rptFields" runat="server" EnableViewState="false">
			<HeaderTemplate><table class="viewer"></HeaderTemplate>
			<ItemTemplate><tr><th><%# Server.HtmlEncode(Convert.ToString(Eval("Field"))) %></th><td><%# Server.HtmlEncode(Convert.ToString(Eval("Value"))) %></td></tr></ItemTemplate>
			<FooterTemplate></table></FooterTemplate>
		</asp:Repeater>
		<p><asp:HyperLink id="lnkBack" runat="server" Text="Back" /></p>
	</form>
</body>
</html>
