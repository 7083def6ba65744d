/*
 * Backs a user control for editing contact details and a seasonal address: two heading group
 * areas, seven contact edit boxes, and a seasonal-address group with eleven edit boxes and three
 * labels. Page_Load is empty, so nothing here loads, clears or checks these fields.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountModifyContact.
	/// </summary>
	public class MoveOutAccountModifyContact : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaConfirmContactInformationHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaConfirmContactInformation;

		protected Welririx.UI.Web.Controls.EditBox ebCIDayPhone;
		protected Welririx.UI.Web.Controls.EditBox ebCIEveningPhone;
		protected Welririx.UI.Web.Controls.EditBox ebCIFax;
		/// <summary>
		/// ebPager has no CI prefix; its markup control must carry this exact ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebPager;
		protected Welririx.UI.Web.Controls.EditBox ebCIPin;
		protected Welririx.UI.Web.Controls.EditBox ebCIMobile;
		protected Welririx.UI.Web.Controls.EditBox ebCIEmail;

		protected Welririx.UI.Web.Controls.GroupArea gaContactSeasonalAddress;
		protected Welririx.UI.Web.Controls.Label lblSeasonalAddress;
		/// <summary>
		/// This class attaches no handling to this label.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label lblClearSeasonalAddress;
		protected Welririx.UI.Web.Controls.EditBox ebSAAddress;
		protected Welririx.UI.Web.Controls.EditBox ebSAAddress2;
		protected Welririx.UI.Web.Controls.EditBox ebSACity;
		protected Welririx.UI.Web.Controls.EditBox ebSAState;
		protected Welririx.UI.Web.Controls.EditBox ebSAZip;
		protected Welririx.UI.Web.Controls.EditBox ebSACountry;
		protected Welririx.UI.Web.Controls.EditBox ebSADayPhone;
		protected Welririx.UI.Web.Controls.EditBox ebSAEveningPhone;
		protected Welririx.UI.Web.Controls.EditBox ebSAFax;
		/// <summary>
		/// The effective-from and effective-to values are plain edit boxes; no date parsing or
		/// range check happens in this class.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebSAEffectiveFrom;
		protected Welririx.UI.Web.Controls.EditBox ebSAEffectiveTo;
		protected Welririx.UI.Web.Controls.Label lblSAMonthFormat;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
