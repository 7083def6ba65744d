/*
 * Drives the move-out applet from Default.aspx with open=moveout and an account key, posting form
 * fields and event targets straight to the page with PostBack and reading the results back with
 * Scalar. OpenMoveOut is the shared entry point, and the other two classes call it on their own
 * WebApp. The first class covers moving out of the area, required fields, seasonal dates, direct
 * debit, HTML encoding of names and the bulk-pickups maximum, all on one fixture. The classes that
 * insert accounts or change seed rows each get their own fixture instance through xUnit's
 * IClassFixture.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
	// Move out an account (ManageMoveOutAccountApplet), from the start page, on the seed data.
	public class MoveOutAccountTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public MoveOutAccountTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		/// <summary>
		/// internal static so the other classes can reuse it; the URL check fails early if the
		/// start page does not lead to ManageMoveOutAccount.aspx.
		/// </summary>
		internal static Browser OpenMoveOut(WebApp p_App, string p_Account)
		{
			Browser l_Browser = p_App.NewBrowser().Get("Default.aspx?open=moveout&account=" + p_Account);
			Assert.Contains("ManageMoveOutAccount.aspx", l_Browser.Url);
			return l_Browser;
		}

		[Fact]
		public void MoveOutOfTheAreaIsConfirmedChangedAndSaved()
		{
			Browser l_Browser = OpenMoveOut(m_App, "101");
			Assert.Contains("120 Maple Ave", l_Browser.Html);
			// Posts btDone as the event target with the date and the whole forwarding address in
			// one request, without clicking through the page.
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> {
				{ "ebMoveOutDate", WebApp.Day(10) }, { "UCC2_view$ebFCIAddress", "9 Elm St" }, { "UCC2_view$ebFCICity", "Dayton" },
				{ "UCC2_view$ebFCIState", "OH" }, { "UCC2_view$ebFCIZip", "45402" } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);
			Assert.Contains(WebApp.Day(10, "dd MMMM yyyy"), l_Browser.Html);
			Assert.Contains("120 Maple Ave, Springfield, IL 62701", l_Browser.Html);
			Assert.Contains("9 Elm St", l_Browser.Html);

			// Change opens a separate date page whose Button3 posts the new date and returns to
			// the confirmation.
			l_Browser.Click("Change");
			Assert.Contains("MoveOutAccountModifyMoveOutDate.aspx", l_Browser.Url);
			l_Browser.PostBack("Button3", "", new Dictionary<string, string> { { "ebChangeMoveOutDate", WebApp.Day(12) } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);
			Assert.Contains(WebApp.Day(12, "dd MMMM yyyy"), l_Browser.Html);

			l_Browser.Press("Continue");
			Assert.Contains("Default.aspx", l_Browser.Url);
			// Continue stores the date as yyyy-MM-dd with move-out status 1, the status the cancel
			// tests find on a pending move-out.
			Assert.Equal(WebApp.Day(12, "yyyy-MM-dd") + "|1", m_App.Scalar("SELECT MOVEOUTDATE || '|' || MOVEOUTSTATUS FROM ACCOUNT WHERE ACCOUNTKEY = 101"));
			// The city is read from the FORWARDING contact joined through ACCOUNTCONTACT, and the
			// street from the current SENDBILLTO row, so both must carry the address entered.
			Assert.Equal("Dayton", m_App.Scalar("SELECT C.CITY FROM CONTACT C JOIN ACCOUNTCONTACT A ON A.CONTACTKEY = C.CONTACTKEY WHERE A.ACCOUNTKEY = 101 AND C.CONTACTTYPE = 'FORWARDING'"));
			Assert.Equal("9 Elm St", m_App.Scalar("SELECT ADDRESSLINE1 FROM SENDBILLTO WHERE ACCOUNTKEY = 101 AND ISCURRENT = 1"));
		}

		[Fact]
		public void DoneNeedsTheMoveOutDateAndTheMoveToAddress()
		{
			Browser l_Browser = OpenMoveOut(m_App, "101");
			// With only the date emptied, the page stays put and names the missing field.
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> { { "ebMoveOutDate", "" } });
			Assert.Contains("ManageMoveOutAccount.aspx", l_Browser.Url);
			Assert.Contains("A value is required: Move-out date", l_Browser.Html);

			// Here a date is given but no move-to address, so the address message must appear
			// instead.
			l_Browser.Click("Yes");
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> { { "ebMoveOutDate", WebApp.Day(10) } });
			Assert.Contains("ManageMoveOutAccount.aspx", l_Browser.Url);
			Assert.Contains("Please enter the address the customer is moving to.", l_Browser.Html);
		}

		[Fact]
		public void SeasonalDatesAreMonthAndDayAndAnAddressWithoutServicesHasNone()
		{
			Browser l_Browser = OpenMoveOut(m_App, "102");
			l_Browser.Click("Yes");
			// lblLoad posts the address chosen in the search list, key 21, and the page then shows
			// it.
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> { { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "21" } });
			Assert.Contains("12 Gulf Blvd", l_Browser.Html);
			// 13/45 is no valid month/day, so Done is refused even though a move-in date is
			// supplied.
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> {
				{ "UCC5_view$ebMoveInDate", WebApp.Day(37) }, { "UCC10_view$UCCSeasonalAddress_view$ebSAEffectiveFrom", "13/45" } });
			Assert.Contains("ManageMoveOutAccount.aspx", l_Browser.Url);
			Assert.Contains("Please enter a valid date as month/day.", l_Browser.Html);

			// A month and day pass; the address has no services: the account is made without any; the final bill goes to
			// the current send-bill-to address (the first forwarding option).
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> { { "UCC10_view$UCCSeasonalAddress_view$ebSAEffectiveFrom", WebApp.Day(26, "MM/dd") } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);
			Assert.Contains("There are no billable services for an owner at this move in address.", l_Browser.Html);
			Assert.Contains("<B>PO Box 881<BR>", l_Browser.Html);
		}

		// Direct debit Yes, then No again, for a customer without one on the current account: nothing is signed up.
		[Fact]
		public void DirectDebitYesThenNoLeavesTheNewAccountOffDirectDebit()
		{
			Browser l_Browser = OpenMoveOut(m_App, "103");
			l_Browser.Click("Yes");
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> {
				{ "ebMoveOutDate", WebApp.Day(10) }, { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "20" } });
			l_Browser.Click("Tenant").Click("Yes");
			Assert.Contains("Direct debit day of the month", l_Browser.Html);
			// No is scraped as a __doPostBack target ending in lblDirectDebitNo, so its absence
			// fails with its own message.
			Match l_No = Regex.Match(l_Browser.Html, @"__doPostBack\(&#39;([^&]*lblDirectDebitNo)&#39;");
			Assert.True(l_No.Success, "No is not offered after Yes");
			// Posting back as that link, with no form values, must remove the day-of-month prompt
			// again.
			l_Browser.PostBack(l_No.Groups[1].Value, "", null);
			Assert.DoesNotContain("Direct debit day of the month", l_Browser.Html);
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> { { "UCC5_view$ebMoveInDate", WebApp.Day(11) } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);
			Assert.DoesNotContain("You are signed up on direct debit", l_Browser.Html);
		}

		// An ampersand in the service address or in the name of the occupant at the move-to address shows as written.
		[Fact]
		public void AddressesAndNamesShowAsWritten()
		{
			m_App.NewBrowser().Get("Default.aspx");
			// The raw ampersands must come back as &amp;; these changes to seed rows stay in this
			// class's shared fixture for the tests after this one.
			m_App.Execute("UPDATE ADDRESS SET STREET = 'Birch & Elm Ln' WHERE ADDRESSKEY = 12");
			m_App.Execute("UPDATE IDENTITY SET FULLNAME = 'Willow & Co Lettings' WHERE IDENTITYKEY = 211");
			Browser l_Browser = OpenMoveOut(m_App, "103");
			Assert.Contains("Service address is <B> 7 Birch &amp; Elm Ln, Springfield", l_Browser.Html);
			l_Browser.Click("Yes");
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> { { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "20" } });
			Assert.Contains("Willow &amp; Co Lettings is the current", l_Browser.Html);
		}

		[Fact]
		public void TheBulkPickupsBoxKeepsItsOwnSectionAndSaysWhenAboveItsMaximum()
		{
			// Posted name of the bulk-pickups box in field 702; using it as the event target makes
			// the page handle the change.
			const string l_Box = "UCC7_view$uccGarbageField702_view$ebRange1_702_1_1";
			Browser l_Browser = OpenMoveOut(m_App, "101");
			l_Browser.Click("Yes");
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> {
				{ "ebMoveOutDate", WebApp.Day(10) }, { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "20" } });
			l_Browser.Click("Tenant");
			// 5 bulk pickups, one more than the maximum of 4: the box posts back, the pickups stay out of the carts' section.
			l_Browser.PostBack(l_Box, "", new Dictionary<string, string> { { l_Box, "5" } });
			Assert.Contains("The quantity entered is more than the maximum allowed.", l_Browser.Html);
			// The box must still render under its own id, and nothing in the carts section of 702
			// may refer to it.
			Assert.Contains("id=\"UCC7_view_uccGarbageField702_view_ebRange1_702_1_1\"", l_Browser.Html);
			Assert.DoesNotContain("uccQuantityField702_view_ttGarbageField1301", l_Browser.Html);
		}
	}

	// Move out, staying in the area: its own application and database, as it makes an account.
	public class MoveOutStayingInAreaTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public MoveOutStayingInAreaTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		[Fact]
		public void StayingInTheAreaCreatesATenantAccountWithTheServicesAndQuantitiesChosen()
		{
			// Prefix of the carts control's postback targets in field 702; each click below
			// appends a link name and its comma-separated arguments.
			const string l_Carts = "UCC7_view$uccQuantityField702_view$";
			Browser l_Browser = MoveOutAccountTests.OpenMoveOut(m_App, "101");
			l_Browser.Click("Yes");
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> {
				{ "ebMoveOutDate", WebApp.Day(10) }, { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "20" } });
			Assert.Contains("Dog on premises", l_Browser.Html);
			l_Browser.Click("Tenant");
			Assert.Contains("PROVIDED SERVICES", l_Browser.Html);
			// A 96 gallon cart, one more cart, and that one a 96 gallon cart too: more than its maximum of 1.
			l_Browser.PostBack(l_Carts + "lblQuantityItem,0,1212,1201,702", "", null);
			l_Browser.PostBack(l_Carts + "lblIncrementTextLinks,1,1201,702", "", null);
			l_Browser.PostBack(l_Carts + "lblQuantityItemAdditional,1,1212,1201,702", "", null);
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> {
				{ "UCC5_view$ebMoveInDate", WebApp.Day(11) }, { "UCC7_view$ServiceFiled863", "rbServiceSignup863" } });
			Assert.Contains("ManageMoveOutAccount.aspx", l_Browser.Url);
			Assert.Contains("2 - &#39;96 gallon cart&#39;: the quantity is more than the maximum of 1.", l_Browser.Html);

			// Switching the additional cart from 1212 to 1211 clears the error; with Done only the
			// signup choice is posted again.
			l_Browser.PostBack(l_Carts + "lblQuantityItemAdditional,1,1211,1201,702", "", null);
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> { { "UCC7_view$ServiceFiled863", "rbServiceSignup863" } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);
			Assert.Contains("creating a new account at <B>15 Willow Way, Springfield, IL 62703</B>", l_Browser.Html);

			l_Browser.Press("Continue");
			Assert.Contains("Default.aspx", l_Browser.Url);
			// The new account is the TENANT account at address 20, the address loaded above.
			string l_New = m_App.Scalar("SELECT ACCOUNTKEY FROM ACCOUNT WHERE ADDRESSKEY = 20 AND OCCUPANT = 'TENANT'");
			Assert.Equal(WebApp.Day(11, "yyyy-MM-dd"), m_App.Scalar("SELECT MOVEINDATE FROM ACCOUNT WHERE ACCOUNTKEY = " + l_New));
			// The subquery sorts the keys before GROUP_CONCAT joins them, so the expected string
			// lists them in ascending order.
			Assert.Equal("701,702,704", m_App.Scalar("SELECT GROUP_CONCAT(SERVICEOPTIONSKEY) FROM (SELECT SERVICEOPTIONSKEY FROM ACCOUNTSERVICE WHERE ACCOUNTKEY = " + l_New + " ORDER BY 1)"));
			// Each item reads key:quantity; 1211 and 1212 are the two carts from the clicks above,
			// each once.
			Assert.Equal("1211:1,1212:1,1221:1", m_App.Scalar("SELECT GROUP_CONCAT(ITEM) FROM (SELECT Q.QUANTITYITEMKEY || ':' || Q.QUANTITY AS ITEM FROM ACCOUNTQUANTITYFIELD Q "
				+ "JOIN ACCOUNTSERVICE S ON S.ACCOUNTSERVICEKEY = Q.ACCOUNTSERVICEKEY WHERE S.ACCOUNTKEY = " + l_New + " ORDER BY 1)"));
		}
	}

	// Move out to a business address: the services of its business type come to the new account. Its own application, as
	// it makes the address a business one.
	public class MoveOutBusinessTypeTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public MoveOutBusinessTypeTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		// Trade waste has two service fields: the sewer billing basis, chosen on the page, and a second one with no prompt.
		[Fact]
		public void EachFieldOfABusinessTypeServiceKeepsItsOwnValue()
		{
			m_App.NewBrowser().Get("Default.aspx");
			// Marks address 21 as a business address, adds field 602 and option 706 on fields 601
			// and 602, and adds CAFE account 120 at 21, whose service holds 1 and 5.
			m_App.Execute("UPDATE ADDRESS SET ISBUSINESS = 1 WHERE ADDRESSKEY = 21; INSERT INTO SERVICEFIELD VALUES (602, NULL, NULL); "
				+ "INSERT INTO SERVICEOPTIONS (SERVICEOPTIONSKEY, SERVICE, SERVICEFIELD1, SERVICEFIELD2, SERVICEFIELD3) VALUES (706, 'Trade waste', 601, 602, 1); "
				+ "INSERT INTO ACCOUNT (ACCOUNTKEY, ACCOUNTNUMBER, ADDRESSKEY, OCCUPANT, BUSINESSTYPE) VALUES (120, '1001020', 21, 'OWNER', 'CAFE'); "
				+ "INSERT INTO ACCOUNTSERVICE (ACCOUNTSERVICEKEY, ACCOUNTKEY, SERVICEOPTIONSKEY, SERVICEFIELD1VALUE, SERVICEFIELD2VALUE) VALUES (1020, 120, 706, 1, 5)");
			Browser l_Browser = MoveOutAccountTests.OpenMoveOut(m_App, "103");
			l_Browser.Click("Yes");
			l_Browser.PostBack("UCC2_view$lblLoad", "", new Dictionary<string, string> {
				{ "ebMoveOutDate", WebApp.Day(10) }, { "UCC2_view$ctlSearchMoveInAddress$ddlAddressSearchEdit", "21" } });
			Assert.Contains("What is your Business Type?", l_Browser.Html);
			// Picks Tenant while posting CAFE as the business type, which brings Trade waste onto
			// the page.
			l_Browser.PostBack("UCC4_view$lblOccupantPromptTenant", "", new Dictionary<string, string> { { "UCC4_view$ebBusinessType", "CAFE" } });
			Assert.Contains("Trade waste", l_Browser.Html);
			l_Browser.PostBack("btDone", "", new Dictionary<string, string> {
				{ "UCC5_view$ebMoveInDate", WebApp.Day(11) }, { "UCC7_view$ServiceField1RBOption601", "rbServiceField612" } });
			Assert.Contains("MoveOutAccountConfirmation.aspx", l_Browser.Url);

			l_Browser.Press("Continue");
			// ACCOUNTKEY <> 120 selects the new account's row: field 1 holds 2.0 from the posted
			// choice rather than account 120's 1, and field 2 holds 5.0; both come back as real
			// numbers.
			Assert.Equal("2.0|5.0", m_App.Scalar("SELECT SERVICEFIELD1VALUE || '|' || SERVICEFIELD2VALUE FROM ACCOUNTSERVICE WHERE SERVICEOPTIONSKEY = 706 AND ACCOUNTKEY <> 120"));
		}
	}
}
