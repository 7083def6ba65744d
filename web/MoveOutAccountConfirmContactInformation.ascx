<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountConfirmContactInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaConfirmContactInformationSpacer" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaConfirmContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaContactInformation" runat="server"></wx:GroupArea>
	<wx:EditBox id="ebCIDayPhone" runat="server" />
	<wx:EditBox id="ebCIEveningPhone" runat="server" />
	<wx:EditBox id="ebCIFax" runat="server" />
	<wx:EditBox id="ebPager" runat="server" />
	<wx:EditBox id="ebCIPin" runat="server" />
	<wx:EditBox id="ebCIMobile" runat="server" />
	<wx:EditBox id="ebCIEmail" runat="server" />
	<wx:UserControlContainer id="UCCSeasonalAddressHeading" runat="server" />
	<wx:UserControlContainer id="UCCSeasonalAddress" runat="server" />
