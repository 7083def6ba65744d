<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountMoveOutInstructions" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveOutInstructionsTitle" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaMoveOutInstructions" runat="server"></wx:GroupArea>
