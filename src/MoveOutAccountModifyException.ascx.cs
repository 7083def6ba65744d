/*
 * Holds a single group-area field and an empty Page_Load, so this user control runs no server code
 * of its own.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountModifyException.
	/// </summary>
	public class MoveOutAccountModifyException : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaModifyAccountException;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
