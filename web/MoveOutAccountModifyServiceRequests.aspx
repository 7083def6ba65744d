<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyServiceRequests" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Service Requests</title>
	<link rel="stylesheet" href="moveout.css" />
</head>
<body>
	<form id="form1" runat="server">
		<div class="wx-toolbar">
			<wx:NavigationBar id="NavigationBar1" runat="server" />
			<wx:Button id="btnSpacer" runat="server" Text="" Visible="false" />
			<wx:Button id="btnClose" runat="server" Text="Close" ClickRuleId="OnClickCancelConfirmation" />
		</div>
		<wx:GroupArea id="gaModifyServiceRequests" runat="server">
			<wx:Grid id="gdModifyServiceRequests" runat="server" CompListId="ServiceRequests">
				<wx:GridColumn id="gcServiceRequestNumber" runat="server" HeaderText="Service Request #" DataField="ServiceRequestNumber" />
				<wx:GridColumn id="gcRequestType" runat="server" HeaderText="Request Type" DataField="RequestType" />
				<wx:GridColumn id="gcAssetType" runat="server" HeaderText="Asset Type" DataField="AssetType" />
				<wx:GridColumn id="gcAssetID" runat="server" HeaderText="Asset ID" DataField="AssetID" />
				<wx:GridColumn id="gcAssignedTo" runat="server" HeaderText="Assigned To" DataField="AssignedTo" />
				<wx:GridColumn id="gcScheduled" runat="server" HeaderText="Scheduled" DataField="ScheduledStartDateTime" />
				<wx:GridColumn id="gcResolved" runat="server" HeaderText="Resolved" DataField="ResolvedDateTime" />
			</wx:Grid>
		</wx:GroupArea>
	</form>
</body>
</html>
