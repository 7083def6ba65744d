<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountOccupantPrompt" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:UserControlContainer id="UCCAddressAlerts" runat="server" />
	<wx:GroupArea id="gaTenantOrOwner" runat="server"></wx:GroupArea>
