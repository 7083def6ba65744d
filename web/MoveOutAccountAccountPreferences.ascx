<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountAccountPreferences" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaAccountPreferencesHeadingSpace" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaAccountPreferencesHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaAccountPreferencesPrompt" runat="server"></wx:GroupArea>
	<wx:UserControlContainer id="UCCDirectDebitDetails" runat="server" />
