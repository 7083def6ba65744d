<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyMoveOutDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account Modify Move Out Date</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:GroupArea id="gaChangeMoveOutDate" runat="server"></wx:GroupArea>
		<wx:EditBox id="ebChangeMoveOutDate" runat="server" />
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="Button1" runat="server" Text="Button1" />
		<wx:Button id="Button2" runat="server" Text="Button2" />
		<wx:Button id="Button3" runat="server" Text="Button3" />
	</form>
</body>
</html>
