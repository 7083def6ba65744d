/*
 * Declares a navigation bar, three buttons and one message group area for a page, and runs nothing
 * in Page_Load, so none of the buttons has a handler in this class.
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
	/// Summary description for MoveOutAccountModifyConfirmation.
	/// </summary>
	public class MoveOutAccountModifyConfirmation : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Button btnSpacer;
		protected Button btnClose;
		protected Button btnSave;

		protected GroupArea gaModifyConfirmationMessage;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
