<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyMoveInDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Change Move In Date</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:GroupArea id="gaChangeMoveInDate" runat="server">
			<label for="ebChangeMoveInDate">New move-in date</label>
			<wx:EditBox id="ebChangeMoveInDate" runat="server" TextFormat="Date" ComponentPath="MoveToAccount.MoveInDate" />
		</wx:GroupArea>
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="Button1" runat="server" Text="" Visible="false" />
			<wx:Button id="Button2" runat="server" Text="Cancel" ClickRuleId="OnClickCancelConfirmation" />
			<wx:Button id="Button3" runat="server" Text="Save" ClickRuleId="OnClickSaveChangeMoveInDate" />
		</div>
	</form>
</body>
</html>
