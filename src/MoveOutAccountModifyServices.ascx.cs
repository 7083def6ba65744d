/*
 * Holds a heading group area and a services group area, and an empty Page_Load that adds no
 * behavior to the user control.
 */
namespace Welririx.Billing
	{
	using Welririx.UI.Web.Controls;

	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for MoveOutAccountModifyServices.
	/// </summary>
	public class MoveOutAccountModifyServices : System.Web.UI.UserControl
		{
		protected GroupArea gaModifyServicesHeading;
		protected GroupArea gaModifyServices;

		protected void Page_Load(object sender, System.EventArgs e) {}
		}
	}
