<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountBlank" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveOutSetup1" runat="server"></wx:GroupArea>
