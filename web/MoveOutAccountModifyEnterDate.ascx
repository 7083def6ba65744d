<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyEnterDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaModifyMoveOutDate" runat="server">
		New move-out date
		<wx:EditBox id="ebModifyMoveOutDate" runat="server" TextFormat="Date" />
		<wx:Label id="lblModifyMoveOutDate" runat="server" Text="Enter" ClickRuleId="OnClickModifyMoveOutDate" />
	</wx:GroupArea>
