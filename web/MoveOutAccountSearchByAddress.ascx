<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountSearchByAddress" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%@ Register TagPrefix="wp" Namespace="Welririx.Property" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveToAddressPromptSpacing" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveToAddressPromptHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaSearchByAddress" runat="server">
		<wp:AddressControl id="ctlSearchMoveInAddress" runat="server" ComponentPath="MoveToAccount.Address" />
		<wx:Label id="lblLoad" runat="server" Text="Load" ClickRuleId="OnSearchAccounts" />
	</wx:GroupArea>
