/*
 * Declares an address control named for a move-in search, a load label and three group areas;
 * Page_Load is empty, so no search runs and the label is never set from this class.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountSearchByAddress.
	/// </summary>
	public class MoveOutAccountSearchByAddress : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveToAddressPromptSpacing;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveToAddressPromptHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaSearchByAddress;

		protected Welririx.Property.AddressControl ctlSearchMoveInAddress;
		protected Welririx.UI.Web.Controls.Label lblLoad;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
