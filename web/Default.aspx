<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Welririx.Core.Data" %>
<%@ Import Namespace="Welririx.UI.Web" %>
<%@ Import Namespace="Welririx.Billing" %>
<%-- Stand-in for the billing system's shell (not here): it opens the Move Out applets for a seeded account. --%>
<script runat="server">
	protected void Page_Load(object sender, EventArgs e)
	{
		switch (Request.QueryString["open"])
		{
			case "task":
				FinalizeMoveOutTaskManagerApplet l_Task = AppletHost.Create<FinalizeMoveOutTaskManagerApplet>();
				l_Task.InitViewEx(1, "FinalizeMoveOut", l_Task.TaskConfig).Assert();
				AppletHost.Navigate(AppletHost.UrlFor("TaskManager.aspx", l_Task));
				return;
		}
		rptAccounts.DataSource = Database.Provider.Select(
			"SELECT a.ACCOUNTKEY, a.ACCOUNTNUMBER, a.NAME, d.HOUSENUMBER || ' ' || d.STREET || ', ' || d.CITY AS ADDRESS, a.ACCOUNTSTATUS, a.MOVEOUTDATE " +
			"FROM ACCOUNT a LEFT JOIN ADDRESS d ON d.ADDRESSKEY = a.ADDRESSKEY WHERE a.ACCOUNTKEY <> 1 ORDER BY a.ACCOUNTNUMBER");
		rptAccounts.DataBind();
	}

	protected override void Render(HtmlTextWriter writer)
	{
		if (AppletHost.PendingNavigation == null)
			base.Render(writer);
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Billing - Move Out</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<h1>Move Out</h1>
		<h2>Accounts</h2>
		<asp:Repeater id="rptAccounts" runat="server" EnableViewState="false">
			<HeaderTemplate><table class="accounts"><tr><th>Account #</th><th>Name</th><th>Service address</th><th>Status</th><th>Move-out date</th></tr></HeaderTemplate>
			<ItemTemplate><tr class="account">
				<td><%# Eval("ACCOUNTNUMBER") %></td>
				<td><%# Server.HtmlEncode(Convert.ToString(Eval("NAME"))) %></td>
				<td><%# Server.HtmlEncode(Convert.ToString(Eval("ADDRESS"))) %></td>
				<td><%# Eval("ACCOUNTSTATUS") %></td>
				<td><%# Eval("MOVEOUTDATE") %></td>
			</tr></ItemTemplate>
			<FooterTemplate></table></FooterTemplate>
		</asp:Repeater>
		<h2>Batch tasks</h2>
		<p><a id="lnkFinalizeMoveOutTask" href="Default.aspx?open=task">Finalize move-out task settings</a></p>
	</form>
</body>
</html>
