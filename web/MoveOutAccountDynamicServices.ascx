<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountDynamicServices" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaServices" runat="server"></wx:GroupArea>
