<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.ManageMoveOutAccount" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="Button2" runat="server" Text="" Visible="false" />
			<wx:Button id="Button3" runat="server" Text="Cancel" ClickRuleId="OnClickCloseWindow" />
		</div>
		<wx:GroupArea id="gaMoveOutAddress" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaMoveOutDate" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaStayingInAreaPrompt" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaUCCContainer" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaMoveInOwner" runat="server"></wx:GroupArea>
		<div class="wx-buttons">
			<wx:Button id="btDone" runat="server" Text="Done" ClickRuleId="OnClickDoneMoveOutAccount" />
		</div>
	</form>
</body>
</html>
