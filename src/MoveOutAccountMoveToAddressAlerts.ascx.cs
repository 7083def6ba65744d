/*
 * Holds two group-area fields, one of them a spacer by name, and an empty Page_Load that runs no
 * code.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountMoveToAddressAlerts.
	/// </summary>
	public class MoveOutAccountMoveToAddressAlerts : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveToAddressAlerts;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveToAddressAlertsSpace;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
