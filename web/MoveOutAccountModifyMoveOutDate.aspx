<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyMoveOutDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Change Move Out Date</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:GroupArea id="gaChangeMoveOutDate" runat="server">
			<label for="ebChangeMoveOutDate">New move-out date</label>
			<wx:EditBox id="ebChangeMoveOutDate" runat="server" TextFormat="Date" ComponentPath="AccountContact.Account.MoveOutDate" />
		</wx:GroupArea>
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="Button1" runat="server" Text="" Visible="false" />
			<wx:Button id="Button2" runat="server" Text="Cancel" ClickRuleId="OnClickCancelConfirmation" />
			<wx:Button id="Button3" runat="server" Text="Save" ClickRuleId="OnClickSaveChangeMoveOutDate" />
		</div>
	</form>
</body>
</html>
