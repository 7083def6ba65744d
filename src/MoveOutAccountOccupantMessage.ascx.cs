/*
 * Declares no control fields and an empty Page_Load, so this user control has no server-side code
 * at all.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountOccupantMessage.
	/// </summary>
	public class MoveOutAccountOccupantMessage : System.Web.UI.UserControl
		{
		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
