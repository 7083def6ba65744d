/*
 * Declares the inputs of a seasonal address block: a group area, eleven edit boxes for address,
 * phones and an effective date range, and a month-format label. Page_Load is empty, so nothing
 * here fills, parses or checks the boxes.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountSeasonalAddress.
	/// </summary>
	public class MoveOutAccountSeasonalAddress : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaSeasonalAddress;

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
		/// The range is held in two independent boxes, and this class keeps no rule linking them.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebSAEffectiveFrom;
		protected Welririx.UI.Web.Controls.EditBox ebSAEffectiveTo;
		protected Welririx.UI.Web.Controls.Label lblSAMonthFormat;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
