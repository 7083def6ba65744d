/*
 * Declares a title group area and an instructions group area; Page_Load is empty, so no
 * instructions text is set from code here.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountMoveOutInstructions.
	/// </summary>
	public class MoveOutAccountMoveOutInstructions : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveOutInstructionsTitle;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveOutInstructions;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
