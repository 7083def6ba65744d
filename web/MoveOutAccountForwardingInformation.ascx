<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountForwardingInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaForwardingInformationSpace" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingInformationPrompt" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingInformation" runat="server"></wx:GroupArea>
