<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutAccountModifyContact" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
	<wx:GroupArea id="gaConfirmContactInformationHeading" runat="server"></wx:GroupArea>
	<wx:GroupArea id="gaConfirmContactInformation" runat="server">
		<table class="wx-form">
			<tr><td>Day phone</td><td><wx:EditBox id="ebCIDayPhone" runat="server" ComponentPath="Contact.DayPhone" /></td></tr>
			<tr><td>Evening phone</td><td><wx:EditBox id="ebCIEveningPhone" runat="server" ComponentPath="Contact.EveningPhone" /></td></tr>
			<tr><td>Fax</td><td><wx:EditBox id="ebCIFax" runat="server" ComponentPath="Contact.FaxNumber" /></td></tr>
			<tr><td>Pager</td><td><wx:EditBox id="ebPager" runat="server" ComponentPath="Contact.PagerNumber" /></td></tr>
			<tr><td>Pager PIN</td><td><wx:EditBox id="ebCIPin" runat="server" ComponentPath="Contact.PagerPIN" /></td></tr>
			<tr><td>Mobile</td><td><wx:EditBox id="ebCIMobile" runat="server" ComponentPath="Contact.MobileNumber" /></td></tr>
			<tr><td>E-mail</td><td><wx:EditBox id="ebCIEmail" runat="server" ComponentPath="Contact.EMailAddress" /></td></tr>
		</table>
	</wx:GroupArea>
	<wx:GroupArea id="gaContactSeasonalAddress" runat="server">
		<p><wx:Label id="lblSeasonalAddress" runat="server" Text="Seasonal address" />
		<wx:Label id="lblClearSeasonalAddress" runat="server" Text="Clear" ClickRuleId="OnClickClearSeasonalAddress" /></p>
		<table class="wx-form">
			<tr><td>Address</td><td><wx:EditBox id="ebSAAddress" runat="server" ComponentPath="Contact.SeasonalAddressLine1" /></td></tr>
			<tr><td>Address line 2</td><td><wx:EditBox id="ebSAAddress2" runat="server" ComponentPath="Contact.SeasonalAddressLine2" /></td></tr>
			<tr><td>City</td><td><wx:EditBox id="ebSACity" runat="server" ComponentPath="Contact.SeasonalCity" /></td></tr>
			<tr><td>State</td><td><wx:EditBox id="ebSAState" runat="server" ComponentPath="Contact.SeasonalState" /></td></tr>
			<tr><td>Zip</td><td><wx:EditBox id="ebSAZip" runat="server" ComponentPath="Contact.SeasonalPostalCode" /></td></tr>
			<tr><td>Country</td><td><wx:EditBox id="ebSACountry" runat="server" ComponentPath="Contact.SeasonalCountry" /></td></tr>
			<tr><td>Day phone</td><td><wx:EditBox id="ebSADayPhone" runat="server" ComponentPath="Contact.SeasonalDayPhone" /></td></tr>
			<tr><td>Evening phone</td><td><wx:EditBox id="ebSAEveningPhone" runat="server" ComponentPath="Contact.SeasonalEveningPhone" /></td></tr>
			<tr><td>Fax</td><td><wx:EditBox id="ebSAFax" runat="server" ComponentPath="Contact.SeasonalFaxNumber" /></td></tr>
			<tr><td>Effective from</td><td><wx:EditBox id="ebSAEffectiveFrom" runat="server" TextFormat="Date" ComponentPath="Contact.SeasonalEffectiveFrom" /></td></tr>
			<tr><td>Effective to</td><td><wx:EditBox id="ebSAEffectiveTo" runat="server" TextFormat="Date" ComponentPath="Contact.SeasonalEffectiveTo" /></td></tr>
			<tr><td></td><td><wx:Label id="lblSAMonthFormat" runat="server" Text="(MM/DD/YYYY)" /></td></tr>
		</table>
	</wx:GroupArea>
