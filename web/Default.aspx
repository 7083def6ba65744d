<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Welririx.Core.Data" %>
<%@ Import Namespace="Welririx.UI.Web" %>
<%@ Import Namespace="Welririx.Billing" %>
<%-- Stand-in for the billing system's shell (not here): it opens the Move Out applets for a seeded account. --%>
<script runat="server">
	// The applets the shell opens for an account, by the name the links give; one not yet in the build is not offered.
	private static readonly string[][] m_Applets = {
		new[] { "moveout", "Welririx.Billing.ManageMoveOutAccountApplet", "Move out" },
		new[] { "modify", "Welririx.Billing.ManageModifyMoveOutAccountApplet", "Modify move-out" },
		new[] { "cancel", "Welririx.Billing.ManageCancelMoveOutAccountApplet", "Cancel move-out" },
	};

	private const string m_TODOApplet = "Welririx.Billing.MoveOutExceptionsAccountListApplet";

	private static Type AppletType(string p_Name)
	{
		return typeof(FinalizeMoveOutTaskManagerApplet).Assembly.GetType(p_Name);
	}

	protected string AccountLinks(object p_AccountKey)
	{
		System.Text.StringBuilder l_Links = new System.Text.StringBuilder();
		foreach (string[] l_Applet in m_Applets)
			if (AppletType(l_Applet[1]) != null)
				l_Links.AppendFormat("<a href=\"Default.aspx?open={0}&amp;account={1}\">{2}</a> ", l_Applet[0], p_AccountKey, l_Applet[2]);
		return l_Links.ToString();
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		string l_Open = Request.QueryString["open"];
		if (l_Open == "task")
		{
			FinalizeMoveOutTaskManagerApplet l_Task = AppletHost.Create<FinalizeMoveOutTaskManagerApplet>();
			l_Task.InitViewEx(1, "FinalizeMoveOut", l_Task.TaskConfig).Assert();
			AppletHost.Navigate(AppletHost.UrlFor("TaskManager.aspx", l_Task));
			return;
		}
		if (l_Open == "todo" && AppletType(m_TODOApplet) != null)
		{
			VisualApplet l_List = AppletHost.Create(AppletType(m_TODOApplet));
			l_List.InitView().Assert();
			AppletHost.Navigate(AppletHost.UrlFor("ToDoList.aspx", l_List));
			return;
		}
		foreach (string[] l_Applet in m_Applets)
			if (l_Open == l_Applet[0] && AppletType(l_Applet[1]) != null)
			{
				VisualApplet l_Started = AppletHost.Create(AppletType(l_Applet[1]));
				l_Started.InvokeRule("InitView", null, int.Parse(Request.QueryString["account"])).Assert();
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
			<HeaderTemplate><table class="accounts"><tr><th>Account #</th><th>Name</th><th>Service address</th><th>Status</th><th>Move-out date</th><th></th></tr></HeaderTemplate>
			<ItemTemplate><tr class="account">
				<td><%# Eval("ACCOUNTNUMBER") %></td>
				<td><%# Server.HtmlEncode(Convert.ToString(Eval("NAME"))) %></td>
				<td><%# Server.HtmlEncode(Convert.ToString(Eval("ADDRESS"))) %></td>
				<td><%# Eval("ACCOUNTSTATUS") %></td>
				<td><%# Eval("MOVEOUTDATE") %></td>
				<td><%# AccountLinks(Eval("ACCOUNTKEY")) %></td>
			</tr></ItemTemplate>
			<FooterTemplate></table></FooterTemplate>
		</asp:Repeater>
		<h2>To-do list</h2>
		<p><a id="lnkMoveOutExceptions" href="Default.aspx?open=todo">Move-out exceptions</a></p>
		<h2>Batch tasks</h2>
		<p><a id="lnkFinalizeMoveOutTask" href="Default.aspx?open=task">Finalize move-out task settings</a></p>
	</form>
</body>
</html>
