/*
 * Backs a user control that declares three group areas, seven edit boxes and two user-control
 * containers, and does nothing in Page_Load; ASP.NET fills each field only from a markup control
 * with the same ID.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountConfirmContactInformation.
	/// </summary>
	public class MoveOutAccountConfirmContactInformation : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaConfirmContactInformationSpacer;
		protected Welririx.UI.Web.Controls.GroupArea gaConfirmContactInformationHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaContactInformation;

		protected Welririx.UI.Web.Controls.EditBox ebCIDayPhone;
		protected Welririx.UI.Web.Controls.EditBox ebCIEveningPhone;
		protected Welririx.UI.Web.Controls.EditBox ebCIFax;
		/// <summary>
		/// ebPager lacks the CI prefix the other edit boxes carry, so its markup control must use
		/// this exact ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebPager;
		protected Welririx.UI.Web.Controls.EditBox ebCIPin;
		protected Welririx.UI.Web.Controls.EditBox ebCIMobile;
		protected Welririx.UI.Web.Controls.EditBox ebCIEmail;

		protected Welririx.UI.Web.Controls.UserControlContainer UCCSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.UserControlContainer UCCSeasonalAddress;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
