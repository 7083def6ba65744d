<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountConfirmation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Confirmation</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="Button2" runat="server" Text="" Visible="false" />
			<wx:Button id="Button3" runat="server" Text="" Visible="false" />
		</div>
		<wx:GroupArea id="gaMoveOutConfirmation" runat="server">
			<wx:TextTemplate id="ttConfirmationMessage" runat="server">
				<wx:Label id="lblConfirmationPart1" runat="server" Text="Please review the move-out below." />
				<wx:Label id="lblConfirmationPart2" runat="server" Text="" />
			</wx:TextTemplate>
			<wx:TextTemplate id="ttConfirmationMessage2" runat="server">
				<wx:Label id="lblConfirmationDateOn" runat="server" Text="Move-out date: " />
				<wx:Label id="lblConfirmationDate" runat="server" Text="" />
				<wx:Label id="lblChangeLink" runat="server" Text="Change" ClickRuleId="OnClickChangeMoveOutDate" />
			</wx:TextTemplate>
		</wx:GroupArea>
		<wx:GroupArea id="gaMoveOutMailingAddress" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaMoveInConfirmationAddress" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaCOnfirmationMessage" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaButtons" runat="server">
			<wx:Button id="btContinue" runat="server" Text="Continue" ClickRuleId="OnSaveMoveOutAccount" />
			<wx:Button id="btCancel" runat="server" Text="Cancel" ClickRuleId="OnClickCancelConfirmation" />
		</wx:GroupArea>
	</form>
</body>
</html>
