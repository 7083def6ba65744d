<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.UI.Web.Controls.Page" %>
<%@ Import Namespace="Welririx.Core.BatchProcessing" %>
<%-- Stand-in for the batch task manager (the billing system's, not here): it shows a task applet's settings page. --%>
<script runat="server">
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Welririx.UI.Web.ContainedVisualApplet l_Applet = Applet as Welririx.UI.Web.ContainedVisualApplet;
		if (l_Applet == null)
			return;
		ITaskApplet l_Task = (ITaskApplet)l_Applet;
		lblTask.Text = Server.HtmlEncode(l_Applet.GetType().Name);
		lblConfigPage.Text = Server.HtmlEncode(l_Task.TaskConfigPageName);
		lblConfig.Text = Server.HtmlEncode(l_Task.TaskConfig);
		phTask.Controls.Add(LoadControl(l_Applet.ViewUrl));
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Task settings</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<h2>Task settings</h2>
		<p>Task: <asp:Literal id="lblTask" runat="server" /> &mdash; page <asp:Literal id="lblConfigPage" runat="server" /></p>
		<p>Settings saved: <code><asp:Literal id="lblConfig" runat="server" /></code></p>
		<div class="wx-task"><asp:PlaceHolder id="phTask" runat="server" /></div>
		<p><a href="Default.aspx">Back to the start page</a></p>
	</form>
</body>
</html>
