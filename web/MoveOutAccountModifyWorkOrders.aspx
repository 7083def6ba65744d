<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyWorkOrders" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Move Out Account Modify Work Orders</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar id="NavigationBar1" runat="server" />
		<wx:Button id="btnSpacer" runat="server" Text="Spacer" />
		<wx:Button id="btnClose" runat="server" Text="Close" />
		<wx:GroupArea id="gaModifyWorkOrders" runat="server"></wx:GroupArea>
		<wx:Grid id="gdModifyWorkOrders" runat="server">
			<wx:GridColumn id="gcWorkOrderNumber" runat="server" HeaderText="Work Order Number" />
			<wx:GridColumn id="gcActivity" runat="server" HeaderText="Activity" />
			<wx:GridColumn id="gcAssetType" runat="server" HeaderText="Asset Type" />
			<wx:GridColumn id="gcAssetID" runat="server" HeaderText="Asset ID" />
			<wx:GridColumn id="gcAssignedTo" runat="server" HeaderText="Assigned To" />
			<wx:GridColumn id="gcScheduled" runat="server" HeaderText="Scheduled" />
			<wx:GridColumn id="gcCompleted" runat="server" HeaderText="Completed" />
		</wx:Grid>
	</form>
</body>
</html>
