/*
 * Defines a page for confirming a move-out account cancellation, declaring its form, navigation
 * bar, close, save and spacer buttons and message group area as fields, while its load handler
 * does nothing.
 */
using System;
using System.Data.OleDb;
using System.Linq.Expressions;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing {
	public class MoveOutAccountCancelConfirmation : Welririx.UI.Web.Controls.Page {
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnClose;
		protected Welririx.UI.Web.Controls.Button btnSave;
		protected GroupArea gaCancelConfirmationMessage;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
