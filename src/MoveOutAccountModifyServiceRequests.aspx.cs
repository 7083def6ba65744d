/*
 * Declares a page holding a service-request grid with seven columns, its group area, a navigation
 * bar and two buttons. Page_Load is empty, so this class neither fills the grid nor sets up its
 * columns, and handles neither button.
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
	/// Summary description for MoveOutAccountModifyServiceRequests.
	/// </summary>
	public class MoveOutAccountModifyServiceRequests : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Button btnSpacer;
		protected Button btnClose;

		protected GroupArea gaModifyServiceRequests;
		protected Grid gdModifyServiceRequests;
		protected GridColumn gcServiceRequestNumber;
		protected GridColumn gcRequestType;
		protected GridColumn gcAssetType;
		protected GridColumn gcAssetID;
		protected GridColumn gcAssignedTo;
		protected GridColumn gcScheduled;
		protected GridColumn gcResolved;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
