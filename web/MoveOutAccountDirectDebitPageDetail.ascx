<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%-- Direct debit details of the account preferences section (no code-behind): the applet swaps it into
     UCCDirectDebitDetails, fills the cycle drop-down (LoadDDCycle), shows the donation boxes when donations
     are switched on (EnableDonation) and disables everything in gaDirectDebitMovein for a previous direct debit. --%>
	<wx:GroupArea id="gaDirectDebitMovein" runat="server">
		<table class="wx-form">
			<tr><td>Direct debit day of the month</td><td>
				<wx:DropDownBox id="ddbDirectDebitCycle" runat="server" ClickRuleId="OnSelectDDCycle" />
				<wx:EditBox id="lblDirectDebitRun" runat="server" ReadOnly="true" />
			</td></tr>
			<tr><td></td><td>
				<wx:CheckBox id="includeDonation" runat="server" Text="Include a donation" Visible="false" ClickRuleId="OnIncludeDonationCheckChange" />
				<wx:EditBox id="donationAmount" runat="server" Visible="false" Enabled="false" />
			</td></tr>
		</table>
	</wx:GroupArea>
