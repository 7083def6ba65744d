/*
 * Declares a billing page class whose protected fields hold its form, navigation bar, three
 * buttons, two group areas, address and move-out date labels and text templates, and five user
 * control containers. Its load handler is empty, so the class itself runs no logic.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	public class ManageModifyMoveOutAccount : Page
	{
		/// <summary>
		/// No code in this class assigns these fields, so their values depend entirely on whatever
		/// sets them from outside.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnCancel;
		protected Welririx.UI.Web.Controls.Button btnDone;
		protected Welririx.UI.Web.Controls.GroupArea gaModifyAccount;
		protected Welririx.UI.Web.Controls.TextTemplate ttServiceAddress;
		protected Welririx.UI.Web.Controls.Label lblServiceAddress1;
		protected Welririx.UI.Web.Controls.Label lblServiceAddress2;
		protected Welririx.UI.Web.Controls.TextTemplate ttMoveOutDate;
		protected Welririx.UI.Web.Controls.Label lblMoveOutDate1;
		protected Welririx.UI.Web.Controls.Label lblMoveOutDate2;
		protected Welririx.UI.Web.Controls.UserControlContainer uccMoveOutException1;
		protected Welririx.UI.Web.Controls.UserControlContainer uccModifyMoveOutDate;
		protected Welririx.UI.Web.Controls.UserControlContainer uccMoveOutException2;
		protected Welririx.UI.Web.Controls.UserControlContainer uccModifyConfigurableSection1;
		protected Welririx.UI.Web.Controls.UserControlContainer uccModifyConfigurableSection2;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveOutOwner;

		/// <summary>
		/// The body is empty, so loading the page runs no code of this class.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
