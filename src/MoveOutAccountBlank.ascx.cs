/*
 * Holds a single group-area field and an empty Page_Load, so this user control adds no server-side
 * behavior.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountBlank.
	/// </summary>
	public class MoveOutAccountBlank : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea	gaMoveOutSetup1;	// Page 1

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
