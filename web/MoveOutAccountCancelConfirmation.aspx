<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountCancelConfirmation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account Cancel Confirmation</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="btnSpacer" runat="server" Text="Spacer" />
		<wx:Button id="btnClose" runat="server" Text="Close" />
		<wx:Button id="btnSave" runat="server" Text="Save" />
		<wx:GroupArea id="gaCancelConfirmationMessage" runat="server"></wx:GroupArea>
	</form>
</body>
</html>
