<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyEnterDate" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaModifyMoveOutDate" runat="server"></wx:GroupArea>
	<wx:EditBox id="ebModifyMoveOutDate" runat="server" />
	<wx:Label id="lblModifyMoveOutDate" runat="server" Text="Modify Move Out Date" />
