/*
 * Declares two parallel sets of heading, services and owner-only group areas plus a tenant message
 * area; Page_Load is empty, so this class decides neither which set shows nor whether the tenant
 * message appears.
 */
namespace Welririx.Billing
	{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountNewServices.
	/// </summary>
	public class MoveOutAccountNewServices : System.Web.UI.UserControl
		{
		protected Welririx.UI.Web.Controls.GroupArea gaMoveInServicesHeading1;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveInServices1;
		protected Welririx.UI.Web.Controls.GroupArea gaOwnerOnlyServices1;

		protected Welririx.UI.Web.Controls.GroupArea gaMoveInServicesHeading2;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveInServices2;
		protected Welririx.UI.Web.Controls.GroupArea gaOwnerOnlyServices2;

		protected Welririx.UI.Web.Controls.GroupArea gaTenantMessage;

		protected void Page_Load(object sender, System.EventArgs e)
			{
			}
		}
	}
