<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.UI.Web.Controls.Page" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Import Namespace="Welririx.UI.Web" %>
<%@ Import Namespace="Welririx.UI.Web.Controls" %>
<%-- Stand-in for the billing system's to-do list (not here): it shows a to-do list applet's grid, with a tick box
     per row, and runs the applet's commands on the ticked rows by passing the grid's id. --%>
<script runat="server">
	private const string m_GRIDId = "ToDoGridId";
	private Grid m_Grid;
	private bool m_Initialized;

	private IToDoList ToDo { get { return Applet as IToDoList; } }

	protected override void OnInit(EventArgs e)
	{
		if (string.IsNullOrEmpty(Request.QueryString[AppletHost.m_APPLETParameter]))
		{
			Welririx.Billing.MoveOutExceptionsAccountListApplet l_List = AppletHost.Create<Welririx.Billing.MoveOutExceptionsAccountListApplet>();
			l_List.InitView().Assert();
			AppletHost.Navigate(AppletHost.UrlFor("ToDoList.aspx", l_List));
			return;
		}
		base.OnInit(e);
		if (ToDo == null)
			return;
		// The grid keeps the id the applet gave it, so that the ticked rows post back under the same names.
		m_Grid = new Grid { ID = Store.Items[m_GRIDId] as string ?? "grdToDo" };
		phGrid.Controls.Add(m_Grid);
		MenuCommandCollection l_Commands = new MenuCommandCollection();
		ToDo.PopulateToDoListActionCommands(l_Commands).Assert();
		foreach (MenuCommand l_Command in l_Commands)
			phCommands.Controls.Add(new Welririx.UI.Web.Controls.Button { ID = "cmd" + l_Command.ClickRuleId, Text = l_Command.Text, ClickRuleId = l_Command.ClickRuleId, ServerRuleParameter = m_Grid.ID });
	}

	// The first time, the applet sets the grid up; a command is validated first; shown again, the grid is updated.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (ToDo == null)
			return;
		if (IsPostBack)
			ToDo.OnValidate().Assert();
		else if (Store.Items[m_GRIDId] == null)
		{
			ToDo.InitializeToDoListGrid(m_Grid, Applet.CurrentUser, new StringDictionary()).Assert();
			Store.Items[m_GRIDId] = m_Grid.ID;
			m_Initialized = true;
			foreach (Welririx.UI.Web.Controls.Button l_Button in phCommands.Controls)
				l_Button.ServerRuleParameter = m_Grid.ID;
		}
	}

	protected override void OnLoadComplete(EventArgs e)
	{
		base.OnLoadComplete(e);
		if (ToDo != null && !IsPostBack && !m_Initialized)
			ToDo.UpdateToDoListGrid(m_Grid.ID, m_Grid.State, Applet.CurrentUser, new StringDictionary()).Assert();
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>To-do list - Move-out exceptions</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<h2>Move-out exceptions</h2>
		<asp:PlaceHolder id="phGrid" runat="server" />
		<p><asp:PlaceHolder id="phCommands" runat="server" /></p>
		<p><a href="Default.aspx">Back to the start page</a></p>
	</form>
</body>
</html>
