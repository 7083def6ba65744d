<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountMoveToAddressAlerts" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveToAddressAlerts" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveToAddressAlertsSpace" runat="server"></wx:GroupArea>
