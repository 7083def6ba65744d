/*
 * Declares the control fields of a Web Forms page for cancelling a move-out account: a navigation
 * bar, buttons, group areas, text templates with label pairs and user control containers. Nothing
 * here sets or reads them, so the page adds no behavior beyond what it inherits.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing {
    public class ManageCancelMoveOutAccount : Welririx.UI.Web.Controls.Page {
        /// <summary>
        /// Web Forms assigns each protected field to the control with the same ID, so renaming one
        /// without its ID leaves it null.
        /// </summary>
        protected HtmlForm form1;
        protected NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.Button btnSpacer;
        protected Welririx.UI.Web.Controls.Button btnCancel;
        protected Welririx.UI.Web.Controls.Button btnDone;
        protected GroupArea gaCancelAccount;
        protected TextTemplate ttServiceAddress;
        protected Welririx.UI.Web.Controls.Label lblServiceAddress1;
        protected Welririx.UI.Web.Controls.Label lblServiceAddress2;
        protected TextTemplate ttMoveOutDate;
        protected Welririx.UI.Web.Controls.Label lblMoveOutDate1;
        protected Welririx.UI.Web.Controls.Label lblMoveOutDate2;
        protected UserControlContainer uccMoveOutException;
        protected UserControlContainer uccCancelConfigurableSection1;
        protected UserControlContainer uccCancelConfigurableSection2;
        protected GroupArea gaMoveOutOwner;

        /// <summary>
        /// Its body is empty; any logic added here runs on postbacks too unless guarded by
        /// IsPostBack.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
