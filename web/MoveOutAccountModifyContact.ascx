<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyContact" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaConfirmContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaConfirmContactInformation" runat="server"></wx:GroupArea>
	<wx:EditBox id="ebCIDayPhone" runat="server" />
	<wx:EditBox id="ebCIEveningPhone" runat="server" />
	<wx:EditBox id="ebCIFax" runat="server" />
	<wx:EditBox id="ebPager" runat="server" />
	<wx:EditBox id="ebCIPin" runat="server" />
	<wx:EditBox id="ebCIMobile" runat="server" />
	<wx:EditBox id="ebCIEmail" runat="server" />
	<wx:GroupArea id="gaContactSeasonalAddress" runat="server"></wx:GroupArea>
	<wx:Label id="lblSeasonalAddress" runat="server" Text="Seasonal Address" />
	<wx:Label id="lblClearSeasonalAddress" runat="server" Text="Clear Seasonal Address" />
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
