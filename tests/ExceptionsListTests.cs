using Xunit;

namespace Welririx.Billing.Tests
{
	// The move-out exceptions to-do list and its Finalize command.
	public class ExceptionsListTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public ExceptionsListTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		private string Status(int p_Account)
		{
			return m_App.Scalar("SELECT ACCOUNTSTATUS || '/' || MOVEOUTSTATUS FROM ACCOUNT WHERE ACCOUNTKEY = " + p_Account);
		}

		[Fact]
		public void FinalizeTheTickedExceptions()
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx").Click("Move-out exceptions");

			// Sorted by move-out date, each with its exception text (the hold with its reason).
			int l_First = l_Browser.Html.IndexOf("1001005"), l_Second = l_Browser.Html.IndexOf("1001004");
			// IndexOf gives -1 when a number is missing. Requiring l_First > 0 and l_Second >
			// l_First proves both are listed, with 1001005 first.
			Assert.True(l_First > 0 && l_Second > l_First, l_Browser.Html);
			Assert.Contains("Unpaid deposit review", l_Browser.Html);
			Assert.DoesNotContain("1001001", l_Browser.Html);

			// Finalize with no row ticked changes nothing.
			l_Browser.Press("Finalize");
			Assert.Contains("1001004", l_Browser.Html);
			// "A/3" is the status before finalizing, and an empty Finalize must leave it as it is.
			Assert.Equal("A/3", Status(104));

			l_Browser.Tick("104").Tick("105").Press("Finalize");

			Assert.DoesNotContain("1001004", l_Browser.Html);
			Assert.DoesNotContain("1001005", l_Browser.Html);
			Assert.Contains("1001006", l_Browser.Html);
			Assert.NotEqual("A/3", Status(104));
			Assert.NotEqual("A/3", Status(105));
			// 106 was not ticked, so it keeps "A/3".
			Assert.Equal("A/3", Status(106));
		}
	}
}
