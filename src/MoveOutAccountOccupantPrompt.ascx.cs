/*
 * Holds a user-control container named for address alerts and one group area, with an empty
 * Page_Load that loads nothing into the container.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountOccupantPrompt.
	/// </summary>
	public class MoveOutAccountOccupantPrompt : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.UserControlContainer UCCAddressAlerts;
		protected Welririx.UI.Web.Controls.GroupArea gaTenantOrOwner;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
