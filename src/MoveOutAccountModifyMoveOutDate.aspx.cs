/*
 * Declares a page with one edit box for a new move-out date inside a group area, a navigation bar
 * and three buttons; with Page_Load empty, the box is never read and no button gets a handler
 * here.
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
	/// Summary description for MoveOutAccountModifyMoveOutDate.
	/// </summary>
	public class MoveOutAccountModifyMoveOutDate : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.GroupArea gaChangeMoveOutDate;
		protected Welririx.UI.Web.Controls.EditBox ebChangeMoveOutDate;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Button Button1;
		protected Button Button2;
		protected Button Button3;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
