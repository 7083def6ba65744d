/*
 * Drives the cancel-move-out pages through a Browser from the shared WebApp, checking the rendered
 * HTML at each step and then reading the database with WebApp.Scalar. The saving test goes from
 * the start page through the cancel page, Yes, Done and the confirmation to Save, then checks
 * account 102, service request 5001 and work order 6001, and that no start request or service stop
 * was added. The branch tests only read: one checks a held account's page, the other compares
 * database and page snapshots around Close and Cancel.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
	// Cancel a pending move-out (account 102: its water stop request is still pending, its refuse work order is
	// in the future). The cancel saves, so it has its own application; the branches change nothing and share another.
	public class CancelMoveOutTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public CancelMoveOutTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		[Fact]
		public void CancelAPendingMoveOut()
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx");
			// The start page must carry the link with its ampersand HTML-encoded; the next line
			// requests the same address decoded, as a browser would.
			Assert.Contains("Default.aspx?open=cancel&amp;account=102", l_Browser.Html);
			l_Browser.Get("Default.aspx?open=cancel&account=102");

			Assert.Contains("44 Oak St, Springfield", l_Browser.Html);
			Assert.Contains("scheduled to move out: <b>" + WebApp.Day(36, "dddd, dd MMMM yyyy") + "</b>", l_Browser.Html);
			Assert.Contains("luis.moreno@example.com", l_Browser.Html);
			Assert.Contains("is still pending; it was scheduled", l_Browser.Html);
			Assert.Contains("scheduled for " + WebApp.Day(36) + " will be cancelled.", l_Browser.Html);

			l_Browser.Click("Yes");
			Assert.Contains("will be cancelled and no further action will be taken for this service.", l_Browser.Html);

			l_Browser.Press("Done");
			Assert.Contains("MoveOutAccountCancelConfirmation.aspx", l_Browser.Url);
			Assert.Contains("Water: the Final water meter read will be cancelled.", l_Browser.Html);
			Assert.Contains("Refuse: the Collect refuse carts will be cancelled.", l_Browser.Html);

			l_Browser.Press("Save");
			Assert.Contains("Default.aspx", l_Browser.Url);
			// IFNULL turns a null MOVEOUTDATE into empty text, because in SQLite || with NULL
			// makes the whole value NULL; "A/0/" therefore means the date was cleared.
			Assert.Equal("A/0/", m_App.Scalar("SELECT ACCOUNTSTATUS || '/' || MOVEOUTSTATUS || '/' || IFNULL(MOVEOUTDATE, '') FROM ACCOUNT WHERE ACCOUNTKEY = 102"));
			Assert.Equal("CANCELLED", m_App.Scalar("SELECT STATUS FROM SERVICEREQUEST WHERE SERVICEREQUESTNUMBER = 5001"));
			Assert.Equal("CANCELLED", m_App.Scalar("SELECT STATUS FROM WORKORDER WHERE WORKORDERNUMBER = 6001"));
			Assert.Equal("0", m_App.Scalar("SELECT COUNT(*) FROM SERVICEREQUEST WHERE ACCOUNTKEY = 102 AND KIND = 'START'"));
			Assert.Equal("0", m_App.Scalar("SELECT COUNT(*) FROM ACCOUNTSERVICE WHERE ACCOUNTKEY = 102 AND STOPDATETIME IS NOT NULL"));
		}
	}

	public class CancelMoveOutBranchTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public CancelMoveOutBranchTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		// The page as the user sees it (the view state and the styles aside).
		private static string Shown(string p_Html)
		{
			// Drops whole hidden-input tags and each style attribute with the whitespace before
			// it, so only those parts may differ when two renderings are compared.
			return Regex.Replace(p_Html, "<input type=\"hidden\"[^>]*>|\\sstyle=\"[^\"]*\"", "");
		}

		private string State()
		{
			// One string from account 102's move-out status and date and the comma-joined statuses
			// of all its requests and work orders; group_concat over no rows is NULL, which makes
			// the whole snapshot NULL.
			return m_App.Scalar("SELECT (SELECT MOVEOUTSTATUS || '/' || MOVEOUTDATE FROM ACCOUNT WHERE ACCOUNTKEY = 102)"
				+ " || '/' || (SELECT group_concat(STATUS) FROM SERVICEREQUEST WHERE ACCOUNTKEY = 102)"
				+ " || '/' || (SELECT group_concat(STATUS) FROM WORKORDER WHERE ACCOUNTKEY = 102)");
		}

		[Fact]
		public void AdministrativeHoldShowsItsExceptionAndNoDone()
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx?open=cancel&account=103");

			Assert.Contains("7 Birch Ln, Springfield", l_Browser.Html);
			Assert.Contains("administrative hold on " + WebApp.Day(-9) + " by Dana Fields (reason: Meter access dispute)", l_Browser.Html);
			Assert.DoesNotContain("value=\"Done\"", l_Browser.Html);
			Assert.DoesNotContain("Final water meter read", l_Browser.Html);
		}

		[Fact]
		public void CloseAndCancelChangeNothing()
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx?open=cancel&account=102");
			string l_Before = State();
			l_Browser.Click("Yes");
			string l_Page = Shown(l_Browser.Html);

			l_Browser.Press("Done").Press("Close");
			Assert.Contains("ManageCancelMoveOutAccount.aspx", l_Browser.Url);
			Assert.Equal(l_Page, Shown(l_Browser.Html));

			l_Browser.Press("Cancel");
			Assert.Contains("Default.aspx", l_Browser.Url);
			Assert.Equal(l_Before, State());
			// Keeps the comparison from being vacuous: before the test, the move-out must be
			// pending (status 1) on the seeded date with an OPEN first request.
			Assert.StartsWith("1/" + WebApp.Day(36, "yyyy-MM-dd") + "/OPEN", l_Before);
		}
	}
}
