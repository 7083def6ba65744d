/*
 * Holds a single heading group area and an empty Page_Load, so this user control adds no server
 * behavior.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountSeasonalAddressHeading.
	/// </summary>
	public class MoveOutAccountSeasonalAddressHeading : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaSeasonalAddressHeading;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
