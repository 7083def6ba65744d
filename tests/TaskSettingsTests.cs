/*
 * Starts the web application once for the class through a shared fixture, then checks that the
 * start page's settings link leads to TaskManager.aspx showing the finalize move-out control and
 * its label.
 */
using Xunit;

namespace Welririx.Billing.Tests
{
	// The finalize-move-out task settings, opened from the start page as the task manager would.
	public class TaskSettingsTests : IClassFixture<WebAppFixture>
	{
		private readonly WebApp m_App;

		public TaskSettingsTests(WebAppFixture p_Fixture) { m_App = p_Fixture.App; }

		[Fact]
		public void StartPageOpensTheFinalizeMoveOutTaskSettings()
		{
			Browser l_Browser = m_App.NewBrowser().Get("Default.aspx");
			Assert.Contains("1001001", l_Browser.Html);

			l_Browser.Click("Finalize move-out task settings");

			Assert.Contains("TaskManager.aspx", l_Browser.Url);
			Assert.Contains("FinalizeMoveOutTaskManager.ascx", l_Browser.Html);
			Assert.Contains("lblFinalizeMoveOutTask", l_Browser.Html);
		}
	}

	public sealed class WebAppFixture : System.IDisposable
	{
		/// <summary>
		/// xUnit builds this fixture once for the test class and calls Dispose after its tests,
		/// which stops the application's process.
		/// </summary>
		public readonly WebApp App = new WebApp();
		public void Dispose() { App.Dispose(); }
	}
}
