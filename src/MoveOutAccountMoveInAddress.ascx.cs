/*
 * Holds one group-area field and an empty Page_Load, so this user control runs no server code of
 * its own.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountMoveInAddress.
	/// </summary>
	public class MoveOutAccountMoveInAddress : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveInAddressPromptHeading;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
