<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyWorkOrders" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Work Orders</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="btnSpacer" runat="server" Text="" Visible="false" />
			<wx:Button id="btnClose" runat="server" Text="Close" ClickRuleId="OnClickCancelConfirmation" />
		</div>
		<wx:GroupArea id="gaModifyWorkOrders" runat="server">
			<wx:Grid id="gdModifyWorkOrders" runat="server" CompListId="WorkOrders">
				<wx:GridColumn id="gcWorkOrderNumber" runat="server" HeaderText="Work Order #" DataField="WorkOrderNumber" />
				<wx:GridColumn id="gcActivity" runat="server" HeaderText="Activity" DataField="Activity" />
				<wx:GridColumn id="gcAssetType" runat="server" HeaderText="Asset Type" DataField="AssetType" />
				<wx:GridColumn id="gcAssetID" runat="server" HeaderText="Asset ID" DataField="AssetID" />
				<wx:GridColumn id="gcAssignedTo" runat="server" HeaderText="Assigned To" DataField="AssignedTo" />
				<wx:GridColumn id="gcScheduled" runat="server" HeaderText="Scheduled" DataField="ScheduledDateTime" />
				<wx:GridColumn id="gcCompleted" runat="server" HeaderText="Completed" DataField="CompletedDateTime" />
			</wx:Grid>
		</wx:GroupArea>
	</form>
</body>
</html>
