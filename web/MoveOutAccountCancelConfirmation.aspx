<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountCancelConfirmation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Cancel Move Out Confirmation</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="btnSpacer" runat="server" Text="" Visible="false" />
			<wx:Button id="btnClose" runat="server" Text="Close" ClickRuleId="OnClickCancelConfirmation" />
			<wx:Button id="btnSave" runat="server" Text="Save" ClickRuleId="OnClickContinueConfirmation" />
		</div>
		<wx:GroupArea id="gaCancelConfirmationMessage" runat="server"></wx:GroupArea>
	</form>
</body>
</html>
