/*
 * Holds a group area, one edit box and one label for a changed move-out date; Page_Load is empty,
 * so the entered text is neither parsed nor validated here.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountModifyEnterDate.
	/// </summary>
	public class MoveOutAccountModifyEnterDate : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaModifyMoveOutDate;

		protected Welririx.UI.Web.Controls.EditBox ebModifyMoveOutDate;
		protected Welririx.UI.Web.Controls.Label lblModifyMoveOutDate;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
