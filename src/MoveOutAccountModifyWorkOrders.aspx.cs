/*
 * Declares a page holding a work-order grid with seven columns, its group area, a navigation bar
 * and two buttons. Page_Load is empty, so this class never fills the grid, configures its columns
 * or handles the buttons.
 */
namespace Welririx.Billing
	{
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx;

	using System.Web.UI.HtmlControls;
	using System.Web;
	using System;

	/// <summary>
	/// Summary description for MoveOutAccountModifyWorkOrders.
	/// </summary>
	public class MoveOutAccountModifyWorkOrders : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Button btnSpacer;
		protected Button btnClose;

		protected GroupArea gaModifyWorkOrders;
		protected Grid gdModifyWorkOrders;
		protected GridColumn gcWorkOrderNumber;
		protected GridColumn gcActivity;
		protected GridColumn gcAssetType;
		protected GridColumn gcAssetID;
		protected GridColumn gcAssignedTo;
		protected GridColumn gcScheduled;
		protected GridColumn gcCompleted;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
