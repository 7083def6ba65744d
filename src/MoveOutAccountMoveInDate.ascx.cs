/*
 * Declares two group areas, named for a move-in date and for bringing contacts forward, with an
 * empty Page_Load that runs no code.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountMoveInDate.
	/// </summary>
	public class MoveOutAccountMoveInDate : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveInDate;
		protected Welririx.UI.Web.Controls.GroupArea gaBringForwardAllContacts;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
