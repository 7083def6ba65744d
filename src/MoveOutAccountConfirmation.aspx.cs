/*
 * Declares the controls of a move-out confirmation page: text templates, labels, address group
 * areas and buttons. Page_Load is empty, so this class sets the text of none of these labels and
 * handles none of the buttons.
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
	/// Summary description for MoveOutAccountConfirmation.
	/// </summary>
	public class MoveOutAccountConfirmation : Page
		{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		protected Button Button2;
		protected Button Button3;

		protected GroupArea gaMoveOutConfirmation;
		protected TextTemplate ttConfirmationMessage;
		protected Label lblConfirmationPart1;
		protected Label lblConfirmationPart2;
		protected TextTemplate ttConfirmationMessage2;
		protected Label lblConfirmationDateOn;
		protected Label lblConfirmationDate;
		protected Label lblChangeLink;

		protected GroupArea gaMoveOutMailingAddress;
		protected GroupArea gaMoveInConfirmationAddress;

		/// <summary>
		/// gaCOnfirmationMessage is spelled with a capital O; the markup ID must be spelled the
		/// same way for this field to be filled.
		/// </summary>
		protected GroupArea gaCOnfirmationMessage;
		protected GroupArea gaButtons;
		protected Button btContinue;
		protected Button btCancel;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
