/*
 * Declares four group-area fields and an empty Page_Load; ASP.NET sets each field only when the
 * markup holds a control with that ID, and leaves it null otherwise.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountForwardingInformation.
	/// </summary>
	public class MoveOutAccountForwardingInformation : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingInformationSpace;
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingInformationHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingInformationPrompt;
		protected Welririx.UI.Web.Controls.GroupArea gaForwardingInformation;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
