<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountConfirmation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account Confirmation</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="Button2" runat="server" Text="Button2" />
		<wx:Button id="Button3" runat="server" Text="Button3" />
		<wx:GroupArea id="gaMoveOutConfirmation" runat="server"></wx:GroupArea>
		<wx:TextTemplate id="ttConfirmationMessage" runat="server"></wx:TextTemplate>
		<wx:Label id="lblConfirmationPart1" runat="server" Text="Confirmation Part1" />
		<wx:Label id="lblConfirmationPart2" runat="server" Text="Confirmation Part2" />
		<wx:TextTemplate id="ttConfirmationMessage2" runat="server"></wx:TextTemplate>
		<wx:Label id="lblConfirmationDateOn" runat="server" Text="Confirmation Date On" />
		<wx:Label id="lblConfirmationDate" runat="server" Text="Confirmation Date" />
		<wx:Label id="lblChangeLink" runat="server" Text="Change Link" />
		<wx:GroupArea id="gaMoveOutMailingAddress" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaMoveInConfirmationAddress" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaCOnfirmationMessage" runat="server"></wx:GroupArea>
		<wx:GroupArea id="gaButtons" runat="server"></wx:GroupArea>
		<wx:Button id="btContinue" runat="server" Text="Continue" />
		<wx:Button id="btCancel" runat="server" Text="Cancel" />
	</form>
</body>
</html>
