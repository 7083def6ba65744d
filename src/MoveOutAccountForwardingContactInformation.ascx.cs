/*
 * Backs a user control that declares three group areas and thirteen edit boxes for address and
 * contact values, with an empty Page_Load; nothing in this class reads, validates or saves what
 * the boxes hold.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountForwardingContactInformation.
	/// </summary>
	public class MoveOutAccountForwardingContactInformation : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingContactInformationSpace;
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingContactInformationHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingContactInformation;

		protected Welririx.UI.Web.Controls.EditBox ebFCIAddress;
		protected Welririx.UI.Web.Controls.EditBox ebFCIAddress2;
		protected Welririx.UI.Web.Controls.EditBox ebFCICity;
		protected Welririx.UI.Web.Controls.EditBox ebFCIState;
		protected Welririx.UI.Web.Controls.EditBox ebFCIZip;
		protected Welririx.UI.Web.Controls.EditBox ebFCICountry;
		protected Welririx.UI.Web.Controls.EditBox ebFCIDayPhone;
		protected Welririx.UI.Web.Controls.EditBox ebFCIEveningPhone;
		protected Welririx.UI.Web.Controls.EditBox ebFCIFax;
		/// <summary>
		/// ebPager has no FCI prefix, unlike its neighbors; the markup control must carry this
		/// exact ID for the field to be set.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebPager;
		protected Welririx.UI.Web.Controls.EditBox ebFCIPin;
		protected Welririx.UI.Web.Controls.EditBox ebFCIMobile;
		protected Welririx.UI.Web.Controls.EditBox ebFCIEmail;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
