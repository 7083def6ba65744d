<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.UI.Web.ToDoListPage" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%-- Stand-in for the shell's to-do list (not to be had): the grid of a to-do list applet and the commands of its menu. --%>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>To-do list</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<h1>To-do list</h1>
		<div class="wx-toolbar"><asp:PlaceHolder id="phCommands" runat="server" /></div>
		<wx:Grid id="grdToDo" runat="server" />
		<p><a id="lnkStart" href="Default.aspx">Start page</a></p>
	</form>
</body>
</html>
