<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountConfirmContactInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaConfirmContactInformationSpacer" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaConfirmContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaContactInformation" runat="server">
		<table class="wx-form">
			<tr><td>Day phone</td><td><wx:EditBox id="ebCIDayPhone" runat="server" ComponentPath="AccountContact.Contact.DayPhone" /></td></tr>
			<tr><td>Evening phone</td><td><wx:EditBox id="ebCIEveningPhone" runat="server" ComponentPath="AccountContact.Contact.EveningPhone" /></td></tr>
			<tr><td>Fax</td><td><wx:EditBox id="ebCIFax" runat="server" ComponentPath="AccountContact.Contact.FaxNumber" /></td></tr>
			<tr><td>Pager</td><td><wx:EditBox id="ebPager" runat="server" ComponentPath="AccountContact.Contact.PagerNumber" /></td></tr>
			<tr><td>Pager PIN</td><td><wx:EditBox id="ebCIPin" runat="server" ComponentPath="AccountContact.Contact.PagerPIN" /></td></tr>
			<tr><td>Mobile</td><td><wx:EditBox id="ebCIMobile" runat="server" ComponentPath="AccountContact.Contact.MobileNumber" /></td></tr>
			<tr><td>E-mail</td><td><wx:EditBox id="ebCIEmail" runat="server" ComponentPath="AccountContact.Contact.EMailAddress" /></td></tr>
		</table>
	</wx:GroupArea>
	<wx:UserControlContainer id="UCCSeasonalAddressHeading" runat="server" />
	<wx:UserControlContainer id="UCCSeasonalAddress" runat="server" />
