/*
 * Declares the control fields of a move-out management page and nothing more; Page_Load is empty,
 * so ASP.NET fills each field only from a markup control with the same ID and leaves it null
 * otherwise.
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
	/// Summary description for ManageMoveOutAccount.
	/// </summary>
	public class ManageMoveOutAccount : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		protected Button Button2;
		protected Button Button3;

		protected GroupArea gaMoveOutAddress;
		protected GroupArea gaMoveOutDate;
		protected GroupArea gaStayingInAreaPrompt;
		protected GroupArea gaUCCContainer;
		protected GroupArea gaMoveInOwner;
		protected Button btDone;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
