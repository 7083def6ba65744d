<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountSeasonalAddress" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaSeasonalAddress" runat="server"></wx:GroupArea>
	<wx:EditBox id="ebSAAddress" runat="server" />
	<wx:EditBox id="ebSAAddress2" runat="server" />
	<wx:EditBox id="ebSACity" runat="server" />
	<wx:EditBox id="ebSAState" runat="server" />
	<wx:EditBox id="ebSAZip" runat="server" />
	<wx:EditBox id="ebSACountry" runat="server" />
	<wx:EditBox id="ebSADayPhone" runat="server" />
	<wx:EditBox id="ebSAEveningPhone" runat="server" />
	<wx:EditBox id="ebSAFax" runat="server" />
	<wx:EditBox id="ebSAEffectiveFrom" runat="server" />
	<wx:EditBox id="ebSAEffectiveTo" runat="server" />
	<wx:Label id="lblSAMonthFormat" runat="server" Text="SA Month Format" />
