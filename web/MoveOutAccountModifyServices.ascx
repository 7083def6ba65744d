<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyServices" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaModifyServicesHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaModifyServices" runat="server"></wx:GroupArea>
