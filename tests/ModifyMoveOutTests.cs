/*
 * Exercises the modify-move-out page. Open follows an account's modify link from the start page,
 * Load posts a date through the Enter postback target scraped from the HTML, and Box reads a text
 * input's value back. The main test enters a date, reschedules the pending water stop and the
 * refuse work order, changes the day phone, confirms, saves and checks the stored dates and phone.
 * The other tests cover the hold, a missing date, the limit set by the next occupant's move-in,
 * and Close and Clear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
	// Modify a pending move-out (102 has one; 103 is on administrative hold).
	public class ModifyMoveOutTests : IClassFixture<WebAppFixture>
	{
		/// <summary>
		/// Posted form names, used as keys of the values sent with a postback.
		/// </summary>
		private const string DATEBOX = "uccModifyMoveOutDate_view$ebModifyMoveOutDate";
		private const string DAYPHONE = "uccModifyConfigurableSection1_view$ebCIDayPhone";
		private readonly WebApp m_App;

		public ModifyMoveOutTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		// The modify page of an account: its "Modify move-out" link on the start page.
		private Browser Open(int p_Account)
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx");
			// The closing quote in the pattern keeps, for example, account 10 from matching
			// account 102's link.
			Match l_Link = Regex.Match(l_Browser.Html, "href=\"([^\"]*open=modify&amp;account=" + p_Account + ")\"");
			Assert.True(l_Link.Success, l_Browser.Html);
			return l_Browser.Get(l_Link.Groups[1].Value.Replace("&amp;", "&"));
		}

		// Types the new date and clicks Enter.
		private static Browser Load(Browser p_Browser, string p_Date)
		{
			// The group reads the control name between HTML-encoded quotes (&#39;) and stops at
			// the first &, where the closing quote begins.
			Match l_Enter = Regex.Match(p_Browser.Html, @"__doPostBack\(&#39;([^&]*lblModifyMoveOutDate)&#39;");
			Assert.True(l_Enter.Success, p_Browser.Html);
			// An empty p_Date posts no date at all, which is how EmptyDateIsRequired submits.
			return p_Browser.PostBack(l_Enter.Groups[1].Value, "", new Dictionary<string, string> { { DATEBOX, p_Date } });
		}

		private static string Box(Browser p_Browser, string p_Id)
		{
			// Finds the input whose id ends in _ plus p_Id; a missing value attribute gives "",
			// because a failed Match's group value is empty, which is what the Clear checks rely
			// on.
			Match l_Box = Regex.Match(p_Browser.Html, "<input [^>]*id=\"[^\"]*_" + p_Id + "\"[^>]*>");
			Assert.True(l_Box.Success, "no box " + p_Id);
			return Regex.Match(l_Box.Value, "value=\"([^\"]*)\"").Groups[1].Value;
		}

		[Fact]
		public void ModifyThePendingMoveOut()
		{
			string l_Date = WebApp.Day(60);
			Browser l_Browser = Open(102);
			Assert.Contains("44 Oak St", l_Browser.Html);
			Assert.Contains("scheduled to move out on", l_Browser.Html);

			Load(l_Browser, l_Date);
			// Prefilled from contact 302, the row checked after Save.
			Assert.Equal("217-555-0102", Box(l_Browser, "ebCIDayPhone"));
			Assert.Contains("Confirm Contact Information", l_Browser.Html);
			Assert.Contains(">Final water meter read</a>", l_Browser.Html);
			Assert.Contains("will be rescheduled for " + l_Date, l_Browser.Html);
			Assert.Contains("is still pending", l_Browser.Html);

			// Reschedule the water stop still pending from the past; its details; a new day phone.
			l_Browser.Click("Yes").Click("Final water meter read");
			Assert.Contains("Service request 5001", l_Browser.Html);
			// The bare postback only submits the new day phone before Done.
			l_Browser.Click("Back").PostBack(null, null, new Dictionary<string, string> { { DAYPHONE, "217-555-0199" } }).Press("Done");

			Assert.Contains("will change from", l_Browser.Html);
			Assert.Contains("Water: the Final water meter read will be rescheduled for " + l_Date, l_Browser.Html);
			Assert.Contains("Refuse: the Collect refuse carts will be rescheduled for " + l_Date, l_Browser.Html);

			l_Browser.Press("Save");
			Assert.EndsWith("Default.aspx", l_Browser.Url);
			// Stored dates are yyyy-MM-dd text, unlike the shown format.
			string l_Db = WebApp.Day(60, "yyyy-MM-dd");
			Assert.Equal(l_Db, m_App.Scalar("SELECT MOVEOUTDATE FROM ACCOUNT WHERE ACCOUNTKEY = 102"));
			Assert.Equal(l_Db, m_App.Scalar("SELECT SCHEDULEDSTARTDATETIME FROM SERVICEREQUEST WHERE SERVICEREQUESTNUMBER = 5001"));
			Assert.Equal(l_Db, m_App.Scalar("SELECT SCHEDULEDDATETIME FROM WORKORDER WHERE WORKORDERNUMBER = 6001"));
			Assert.Equal("217-555-0199", m_App.Scalar("SELECT DAYPHONE FROM CONTACT WHERE CONTACTKEY = 302"));
		}

		[Fact]
		public void HoldShowsItsExceptionAndNoDateEntry()
		{
			Browser l_Browser = Open(103);
			Assert.Contains("administrative hold", l_Browser.Html);
			Assert.Contains("Meter access dispute", l_Browser.Html);
			Assert.DoesNotContain("ebModifyMoveOutDate", l_Browser.Html);
		}

		// 1001010 moved out of 15 Willow Way before 1001011 moved in: its move-out may move up to that day, not past it.
		[Fact]
		public void AFinalMoveOutMayMoveUpToTheNextOccupantsMoveIn()
		{
			Browser l_Browser = Open(110);
			// Invariant culture keeps both the parse and the MM/dd/yyyy text below independent of
			// the machine's culture.
			DateTime l_MoveIn = DateTime.Parse(m_App.Scalar("SELECT MOVEINDATE FROM ACCOUNT WHERE ACCOUNTKEY = 111"), CultureInfo.InvariantCulture);
			Load(l_Browser, l_MoveIn.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
			Assert.DoesNotContain("is already active at this address", l_Browser.Html);

			// On a fresh page, the day after that move-in must raise the conflict; a move-in of
			// 03/15 gives 03/16.
			l_Browser = Load(Open(110), l_MoveIn.AddDays(1).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
			Assert.Contains("Another owner account (1001011) is already active at this address", l_Browser.Html);
		}

		[Fact]
		public void EmptyDateIsRequired()
		{
			Browser l_Browser = Load(Open(102), "");
			Assert.Contains("A move-out date is required.", l_Browser.Html);
			// A refused date renders no contact section.
			Assert.DoesNotContain("ebCIDayPhone", l_Browser.Html);
		}

		// Close on the confirmation returns to the page as it was; Clear empties the seasonal day phone too.
		[Fact]
		public void CloseAndClearSeasonalAddress()
		{
			string l_Date = WebApp.Day(75);
			Browser l_Browser = Load(Open(102), l_Date);
			Assert.Equal("239-555-0102", Box(l_Browser, "ebSADayPhone"));
			l_Browser.Click("Clear");
			Assert.Equal("", Box(l_Browser, "ebSADayPhone"));
			Assert.Equal("", Box(l_Browser, "ebSACity"));
			l_Browser.PostBack(null, null, new Dictionary<string, string> { { DAYPHONE, "217-555-0177" } });
			// Same filtering as Shown in CancelMoveOutBranchTests, taken after Clear and the new
			// day phone.
			string l_Page = Regex.Replace(l_Browser.Html, "<input type=\"hidden\"[^>]*>|\\sstyle=\"[^\"]*\"", "");

			l_Browser.Press("Done").Press("Close");
			Assert.Contains("ManageModifyMoveOutAccount.aspx", l_Browser.Url);
			Assert.Equal(l_Page, Regex.Replace(l_Browser.Html, "<input type=\"hidden\"[^>]*>|\\sstyle=\"[^\"]*\"", ""));

			l_Browser.Press("Done").Press("Save");
			Assert.Equal(WebApp.Day(75, "yyyy-MM-dd"), m_App.Scalar("SELECT MOVEOUTDATE FROM ACCOUNT WHERE ACCOUNTKEY = 102"));
			// IFNULL makes "|217-555-0177" hold whether Clear stored NULL or empty text.
			Assert.Equal("|217-555-0177", m_App.Scalar("SELECT IFNULL(SEASONALDAYPHONE, '') || '|' || DAYPHONE FROM CONTACT WHERE CONTACTKEY = 302"));
		}
	}
}
