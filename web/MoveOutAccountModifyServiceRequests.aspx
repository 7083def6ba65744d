<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyServiceRequests" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account Modify Service Requests</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="btnSpacer" runat="server" Text="Spacer" />
		<wx:Button id="btnClose" runat="server" Text="Close" />
		<wx:GroupArea id="gaModifyServiceRequests" runat="server"></wx:GroupArea>
		<wx:Grid id="gdModifyServiceRequests" runat="server">
			<wx:GridColumn id="gcServiceRequestNumber" runat="server" HeaderText="Service Request Number" />
			<wx:GridColumn id="gcRequestType" runat="server" HeaderText="Request Type" />
			<wx:GridColumn id="gcAssetType" runat="server" HeaderText="Asset Type" />
			<wx:GridColumn id="gcAssetID" runat="server" HeaderText="Asset ID" />
			<wx:GridColumn id="gcAssignedTo" runat="server" HeaderText="Assigned To" />
			<wx:GridColumn id="gcScheduled" runat="server" HeaderText="Scheduled" />
			<wx:GridColumn id="gcResolved" runat="server" HeaderText="Resolved" />
		</wx:Grid>
	</form>
</body>
</html>
