<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountForwardingContactInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaForwardingContactInformationSpace" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaForwardingContactInformation" runat="server">
		<table class="wx-form">
			<tr><td>Address</td><td><wx:EditBox id="ebFCIAddress" runat="server" ComponentPath="AccountContact.Contact.AddressLine1" /></td></tr>
			<tr><td>Address line 2</td><td><wx:EditBox id="ebFCIAddress2" runat="server" ComponentPath="AccountContact.Contact.AddressLine2" /></td></tr>
			<tr><td>City</td><td><wx:EditBox id="ebFCICity" runat="server" ComponentPath="AccountContact.Contact.City" /></td></tr>
			<tr><td>State</td><td><wx:EditBox id="ebFCIState" runat="server" ComponentPath="AccountContact.Contact.State" /></td></tr>
			<tr><td>Zip</td><td><wx:EditBox id="ebFCIZip" runat="server" ComponentPath="AccountContact.Contact.PostalCode" /></td></tr>
			<tr><td>Country</td><td><wx:EditBox id="ebFCICountry" runat="server" ComponentPath="AccountContact.Contact.Country" /></td></tr>
			<tr><td>Day phone</td><td><wx:EditBox id="ebFCIDayPhone" runat="server" ComponentPath="AccountContact.Contact.DayPhone" /></td></tr>
			<tr><td>Evening phone</td><td><wx:EditBox id="ebFCIEveningPhone" runat="server" ComponentPath="AccountContact.Contact.EveningPhone" /></td></tr>
			<tr><td>Fax</td><td><wx:EditBox id="ebFCIFax" runat="server" ComponentPath="AccountContact.Contact.FaxNumber" /></td></tr>
			<tr><td>Pager</td><td><wx:EditBox id="ebPager" runat="server" ComponentPath="AccountContact.Contact.PagerNumber" /></td></tr>
			<tr><td>Pager PIN</td><td><wx:EditBox id="ebFCIPin" runat="server" ComponentPath="AccountContact.Contact.PagerPIN" /></td></tr>
			<tr><td>Mobile</td><td><wx:EditBox id="ebFCIMobile" runat="server" ComponentPath="AccountContact.Contact.MobileNumber" /></td></tr>
			<tr><td>E-mail</td><td><wx:EditBox id="ebFCIEmail" runat="server" ComponentPath="AccountContact.Contact.EMailAddress" /></td></tr>
		</table>
	</wx:GroupArea>
