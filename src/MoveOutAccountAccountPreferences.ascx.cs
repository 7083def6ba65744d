/*
 * Backs a user control with three group-area fields only; Page_Load is empty, so the control runs
 * no server code of its own.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountAccountPreferences.
	/// </summary>
	public class MoveOutAccountAccountPreferences : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaAccountPreferencesHeadingSpace;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountPreferencesPrompt;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
