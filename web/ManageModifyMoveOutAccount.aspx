<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.ManageModifyMoveOutAccount" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Modify Move Out</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="btnSpacer" runat="server" Text="" Visible="false" />
			<wx:Button id="btnCancel" runat="server" Text="Cancel" ClickRuleId="OnClickCancelConfirmation" />
			<wx:Button id="btnDone" runat="server" Text="Done" ClickRuleId="OnClickModifyMoveOutDone" />
		</div>
		<wx:GroupArea id="gaModifyAccount" runat="server">
			<wx:TextTemplate id="ttServiceAddress" runat="server">
				<wx:Label id="lblServiceAddress1" runat="server" Text="Service address: " />
				<wx:Label id="lblServiceAddress2" runat="server" Text="" />
			</wx:TextTemplate>
			<wx:TextTemplate id="ttMoveOutDate" runat="server">
				<wx:Label id="lblMoveOutDate1" runat="server" Text="" />
				<wx:Label id="lblMoveOutDate2" runat="server" Text="" />
			</wx:TextTemplate>
		</wx:GroupArea>
		<wx:UserControlContainer id="uccMoveOutException1" runat="server" />
		<wx:UserControlContainer id="uccModifyMoveOutDate" runat="server" />
		<wx:UserControlContainer id="uccMoveOutException2" runat="server" />
		<wx:UserControlContainer id="uccModifyConfigurableSection1" runat="server" />
		<wx:UserControlContainer id="uccModifyConfigurableSection2" runat="server" />
		<wx:GroupArea id="gaMoveOutOwner" runat="server"></wx:GroupArea>
	</form>
</body>
</html>
