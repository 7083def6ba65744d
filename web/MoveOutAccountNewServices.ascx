<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountNewServices" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveInServicesHeading1" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveInServices1" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaOwnerOnlyServices1" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveInServicesHeading2" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveInServices2" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaOwnerOnlyServices2" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaBuisinessTypeHeading1" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaBuisinessType" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaTenantMessage" runat="server"></wx:GroupArea>
