<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountMoveInDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaMoveInDate" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaBringForwardAllContacts" runat="server"></wx:GroupArea>
