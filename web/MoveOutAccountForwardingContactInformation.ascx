<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountForwardingContactInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaForwardingContactInformationSpace" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingContactInformation" runat="server"></wx:GroupArea>
	<wx:EditBox id="ebFCIAddress" runat="server" />
	<wx:EditBox id="ebFCIAddress2" runat="server" />
	<wx:EditBox id="ebFCICity" runat="server" />
	<wx:EditBox id="ebFCIState" runat="server" />
	<wx:EditBox id="ebFCIZip" runat="server" />
	<wx:EditBox id="ebFCICountry" runat="server" />
	<wx:EditBox id="ebFCIDayPhone" runat="server" />
	<wx:EditBox id="ebFCIEveningPhone" runat="server" />
	<wx:EditBox id="ebFCIFax" runat="server" />
	<wx:EditBox id="ebPager" runat="server" />
	<wx:EditBox id="ebFCIPin" runat="server" />
	<wx:EditBox id="ebFCIMobile" runat="server" />
	<wx:EditBox id="ebFCIEmail" runat="server" />
