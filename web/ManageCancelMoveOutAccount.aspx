<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.ManageCancelMoveOutAccount" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Manage Cancel Move Out Account</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="btnSpacer" runat="server" Text="Spacer" />
		<wx:Button id="btnCancel" runat="server" Text="Cancel" />
		<wx:Button id="btnDone" runat="server" Text="Done" />
		<wx:GroupArea id="gaCancelAccount" runat="server"></wx:GroupArea>
		<wx:TextTemplate id="ttServiceAddress" runat="server"></wx:TextTemplate>
		<wx:Label id="lblServiceAddress1" runat="server" Text="Service Address1" />
		<wx:Label id="lblServiceAddress2" runat="server" Text="Service Address2" />
		<wx:TextTemplate id="ttMoveOutDate" runat="server"></wx:TextTemplate>
		<wx:Label id="lblMoveOutDate1" runat="server" Text="Move Out Date1" />
		<wx:Label id="lblMoveOutDate2" runat="server" Text="Move Out Date2" />
		<wx:UserControlContainer id="uccMoveOutException" runat="server" />
		<wx:UserControlContainer id="uccCancelConfigurableSection1" runat="server" />
		<wx:UserControlContainer id="uccCancelConfigurableSection2" runat="server" />
		<wx:GroupArea id="gaMoveOutOwner" runat="server"></wx:GroupArea>
	</form>
</body>
</html>
