<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountSeasonalAddress" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaSeasonalAddress" runat="server">
		<table class="wx-form">
			<tr><td>Address</td><td><wx:EditBox id="ebSAAddress" runat="server" ComponentPath="AccountContact.Contact.SeasonalAddressLine1" /></td></tr>
			<tr><td>Address line 2</td><td><wx:EditBox id="ebSAAddress2" runat="server" ComponentPath="AccountContact.Contact.SeasonalAddressLine2" /></td></tr>
			<tr><td>City</td><td><wx:EditBox id="ebSACity" runat="server" ComponentPath="AccountContact.Contact.SeasonalCity" /></td></tr>
			<tr><td>State</td><td><wx:EditBox id="ebSAState" runat="server" ComponentPath="AccountContact.Contact.SeasonalState" /></td></tr>
			<tr><td>Zip</td><td><wx:EditBox id="ebSAZip" runat="server" ComponentPath="AccountContact.Contact.SeasonalPostalCode" /></td></tr>
			<tr><td>Country</td><td><wx:EditBox id="ebSACountry" runat="server" ComponentPath="AccountContact.Contact.SeasonalCountry" /></td></tr>
			<tr><td>Day phone</td><td><wx:EditBox id="ebSADayPhone" runat="server" ComponentPath="AccountContact.Contact.SeasonalDayPhone" /></td></tr>
			<tr><td>Evening phone</td><td><wx:EditBox id="ebSAEveningPhone" runat="server" ComponentPath="AccountContact.Contact.SeasonalEveningPhone" /></td></tr>
			<tr><td>Fax</td><td><wx:EditBox id="ebSAFax" runat="server" ComponentPath="AccountContact.Contact.SeasonalFaxNumber" /></td></tr>
			<tr><td>Effective from</td><td><wx:EditBox id="ebSAEffectiveFrom" runat="server" /></td></tr>
			<tr><td>Effective to</td><td><wx:EditBox id="ebSAEffectiveTo" runat="server" /></td></tr>
			<tr><td></td><td><wx:Label id="lblSAMonthFormat" runat="server" Text="(MM/DD)" /></td></tr>
		</table>
	</wx:GroupArea>
