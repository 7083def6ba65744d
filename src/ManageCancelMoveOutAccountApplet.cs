using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;


using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

using Welririx.Resources;

using Welririx.Billing;
using Welririx.CRM;
using Welririx.WorkManagement;
using Welririx.AssetManagement;

using Button = Welririx.UI.Web.Controls.Button;
using Label = Welririx.UI.Web.Controls.Label;

namespace Welririx.Billing
{
	/// <summary>
	/// Manage Cancel Move Out Account (ManageCancelMoveOutAccountApplet) used to configure the Cancel Move Out Account functionality of the applet.
	/// </summary>
	public class ManageCancelMoveOutAccountApplet : ChildVisualApplet
	{
		#region Child Components
		/// <summary>
		/// Ids under which SetDefaultValues registers the components and later methods look them
		/// up.
		/// </summary>
		private const string ACCOUNT = "Account";
		private const string CONTACT = "Contact";
		private const string MOVEOUTSETUP = "MoveOutSetup";
		private const string SERVICEREQUESTS = "ServiceRequests";
		private const string WORKORDERS = "WorkOrders";
		#endregion

		#region Moniker Strings
		private const string ACCOUNT_MONIKER = "Welririx.Billing.Account";
		private const string ACCOUNTS_MONIKER = "Welririx.Billing.AccountCollection";
		private const string CONTACT_MONIKER = "Welririx.Resources.Contact";
		private const string MOVEOUTHELPS_MONIKER = "Welririx.Billing.MoveOutHelpCollection";
		private const string MOVEOUTSETUP_MONIKER = "Welririx.Billing.MoveOutSetup";    
		private const string MOVEOUTSETUPS_MONIKER = "Welririx.Billing.MoveOutSetupCollection";
		private const string KNOWLEDGEBASE_MONIKER = "Welririx.CRM.KnowledgeBase";    
		private const string SERVICEREQUEST_MONIKER = "Welririx.CRM.ServiceRequest";    
		private const string SERVICEREQUESTS_MONIKER = "Welririx.CRM.ServiceRequestCollection";
		private const string WORKORDER_MONIKER = "Welririx.WorkManagement.WorkOrder";
		private const string WORKORDERS_MONIKER = "Welririx.WorkManagement.WorkOrderCollection";
		#endregion

		#region Pages/Wizards        
		private const string PAGE = "ManageCancelMoveOutAccount.aspx";
		/// <summary>
		/// Swapped into a placeholder to empty it.
		/// </summary>
		private const string BLANK_PAGE = "MoveOutAccountBlank.ascx";
		private const string CONFIRMATION_PAGE = "MoveOutAccountCancelConfirmation.aspx";
		private const string MOVEOUTEXCEPTION_PAGE = "MoveOutAccountModifyException.ascx";
		private const string SERVICEREQUESTS_PAGE = "MoveOutAccountModifyServiceRequests.aspx";
		private const string WORKORDERS_PAGE = "MoveOutAccountModifyWorkOrders.aspx";
		#endregion

		/// <summary>
		/// Member names are stored as text in the request table and parsed back, so they must stay
		/// stable while a table is in state.
		/// </summary>
		private enum RequestType
		{
			None,
			Finalized,
			ServiceRequest,
			WorkOrder
		}

		#region Object State Variables
		/// <summary>
		/// State key for the DataTable of move-out requests, which holds one row per request found
		/// for each account service.
		/// </summary>
		private const string MOVEOUTREQUEST_STATEVALUE = "MoveOutRequests";
        /// <summary>
        /// State key for which page the modal window shows; InitialLoad reads it.
        /// </summary>
        private const string PAGE_STATEVALUE = "PageName";
		#endregion

		#region UI Settings        
		/// <summary>
		/// Pixel sizes of the main modal window.
		/// </summary>
		private const int MOVEOUTACCOUNT_WIDTH = 870;
		private const int MOVEOUTACCOUNT_HEIGHT = 750;
		private const int CONFIRMATION_WIDTH = 665;
		private const int CONFIRMATION_HEIGHT = 640;
		/// <summary>
		/// Width of each service's text template in scenarios A to D.
		/// </summary>
		private const int SERVICESTEXT_WIDTH = 739;
		#endregion

        #region Result Codes
        public struct ResultCodesApplet
        {
            public static long NULLComponent = 0L;
            public static long FAILEDOperation = 1L;
            public static long FAILEDLoad = 2L;
            public static long NODATAFound = 3L;
            public static long NOTFOUNDControl = 4L;
            public static long UNABLEToReadResourceFile = 5L;
        }
        #endregion

        #region Enumerations
        /// <summary>
        /// Names double as resource keys through ToString, e.g. MoveOutDay.Tomorrow looks up
        /// "Tomorrow".
        /// </summary>
        private enum MoveOutDay
        {
            None,
            Yesterday,
            Today,
            Tomorrow
        }

        /// <summary>
        /// None swaps the blank page into the exception area; the other members show the exception
        /// control with a message.
        /// </summary>
        private enum CancelMoveOutExceptionType
        {
            None,
            AdministrativeHold,
            ActiveAccountAtAddress
        }
        #endregion

        #region PageUrl
		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/" + PAGE;
			}
		}
		#endregion

		#region SetDefaultValues()
        /// <summary>
        /// Set the default values for a Cancel Move Out Account.
        /// </summary>
        /// <returns>result.Success(), if components successfully initialized.  Else, result.Failure().</returns>
		protected override Result SetDefaultValues()
		{
            Result result = Result.Success;

            // Components are created only when the base defaults succeed.
            result += base.SetDefaultValues();
            if (result.IsSuccess)
            {
                // Each component is registered under the id later CompList lookups use. A
                // component that cannot be created is simply not registered, and those lookups
                // then report NULLComponent.
                IAccount account = ServerApplication.NewComponent(ACCOUNT_MONIKER, CurrentUser) as IAccount;
                if (account != null)
                {
                    CompList.Add(account, ACCOUNT);
                }

                IContact contact = ServerApplication.NewComponent(CONTACT_MONIKER, CurrentUser) as IContact;
                if (contact != null)
                {
                    CompList.Add(contact, CONTACT);
                }

                IMoveOutSetup moveOutSetup = ServerApplication.NewComponent(MOVEOUTSETUP_MONIKER, CurrentUser) as IMoveOutSetup;
                if (moveOutSetup != null)
                {
                    CompList.Add(moveOutSetup, MOVEOUTSETUP);
                }

                IServiceRequestCollection serviceRequests = ServerApplication.NewComponent(SERVICEREQUESTS_MONIKER, CurrentUser) as IServiceRequestCollection;
                if (serviceRequests != null)
                {
                    CompList.Add(serviceRequests, SERVICEREQUESTS);
                }

                IWorkOrderCollection workOrders = ServerApplication.NewComponent(WORKORDERS_MONIKER, CurrentUser) as IWorkOrderCollection;
                if (workOrders != null)
                {
                    CompList.Add(workOrders, WORKORDERS);
                }
            }

            return result;
		}
		#endregion

		#region CleanUpStateSettings()
		/// <summary>
	    /// Clean up the state settings that will not be needed in future event calls.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			// Dropping the request table makes the next opening rebuild it from current data.
			ClearStateValue(PAGE_STATEVALUE);
			ClearStateValue(MOVEOUTREQUEST_STATEVALUE);
		}
		#endregion

		#region InitView
        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="accountKey">The account key.</param>
        /// <returns>result.Success(), if the manage-cancel move-out account page is successfully rendered.
        /// Else, result.Failure().</returns>
		public Result InitView(int accountKey)
		{
            Result result = Result.Success;

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            if (account != null)
            {
                account.AccountKey = accountKey;
                // The account is loaded before the window opens. A failed load opens nothing and
                // leaves the page state unset.
                result += account.LoadByKey();
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the Account component from complist in InitView().");
            }
            
			if (result.IsSuccess)
			{
                result += OpenModalWindow(PageUrl, MOVEOUTACCOUNT_WIDTH, MOVEOUTACCOUNT_HEIGHT, ServerApplication.Strings.LoadLocalString("Title", this));
                // Records which page the window shows, so InitialLoad renders it when that page
                // loads.
                SaveStateValue(PAGE_STATEVALUE, PAGE);
			}

            return result;
		}
		#endregion

		#region InitialLoad()
        /// <summary>
        /// Page initial load.
        /// </summary>
        /// <returns>result.Success(), if the PageController is successfully initialized and the Cancel Move Out Account is rendered.
        /// Else, result.Failure().</returns>
		protected override Result InitialLoad()
		{
            Result result = Result.Success;

            result += base.InitialLoad();
            if (result.IsSuccess)
            {
                object value = GetStateValue(PAGE_STATEVALUE);
                // With no page recorded, only the base load runs.
                if (value != null)
                {
                    // The main and confirmation pages are rendered here. The service request and
                    // work order list pages also set this value, but nothing is rendered for them
                    // here.
                    if (value.Equals(PAGE))
                    {
                        result += RenderCancelMoveOutPage();
                    }
                    else if (value.Equals(CONFIRMATION_PAGE))
                    {
                        result += RenderConfirmationPage();
                    }
                }
            }

            return result;
		}
		#endregion

        #region RenderCancelMoveOutPage()
        /// <summary>
        /// Render the cancel move out page.
        /// </summary>
        /// <returns>result.Success(), if the cancel move out page is successfully rendered on start-up.
        /// Else, result.Failure().</returns>
        public Result RenderCancelMoveOutPage()
        {
            Result result = Result.Success;

            bool processServices = true;

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            if (account != null)
            {
                // Setup is loaded first because RenderConfigurableSections reads the section
                // orders and flags from the MoveOutSetup component filled here.
                result += LoadMoveOutSetup();

                if (result.IsSuccess)
                {
                    result += RenderServiceAddress(account);
                }

                if (result.IsSuccess)
                {
                    result += RenderMoveOutDate(account);
                }

                if (result.IsSuccess)
                {
                    // An active account already moving out under administrative hold shows the
                    // hold and offers no services.
                    if ((account.Status == AccountStatus.Active) && (account.MoveOutStatus == MoveOutStatus.MoveOut) &&
                        (account.MoveOutException == MoveOutExceptionType.AdministrativeHold))
                    {
                        processServices = false;
                        result += RenderCancelMoveOutException(account, CancelMoveOutExceptionType.AdministrativeHold, NullDefault.StringDefault);
                    }
                    else if (account.Status == AccountStatus.Final)
                    {
                        // A finalized account is checked for an active account of the same
                        // occupant at the same address. If one exists, the services are not
                        // offered.
                        IAccountCollection accounts = NewComponent(ACCOUNTS_MONIKER, CurrentUser) as IAccountCollection;
                        IAccount activeAccount = NewComponent(ACCOUNT_MONIKER, CurrentUser) as IAccount;

                        if ((accounts != null) && (activeAccount != null))
                        {
                            result += accounts.LoadAccountOnAddress(account.Address.AddressKey, account.Occupant, AccountStatus.Active);
                            if (result.IsSuccess)
                            {
                                // Only the first active account found is quoted in the message.
                                if (accounts.Count > 0)
                                {
                                    processServices = false;
                                    result += activeAccount.CopyFrom(accounts[0] as IAccount);
                                    if (result.IsSuccess)
                                    {
                                        // The occupant goes in lower case, and the active account
                                        // number fills both the second and the third placeholder.
                                        string exceptionMessage = ServerApplication.Strings.LoadLocalString("ActiveAccountAtAddress",
                                                                                                            this,
                                                                                                            new string[] { account.Occupant.ToLower(), activeAccount.Number, activeAccount.Number });
                                        result += RenderCancelMoveOutException(account, CancelMoveOutExceptionType.ActiveAccountAtAddress, exceptionMessage);
                                    }
                                }
                            }
                            else
                            {
                                result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
                                    "LoadAccountOnAddress for Account Collection failed in RenderCancelMoveOutPage().");
                            }
                        }
                        else
                        {
                            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                "Account Collection component is null in RenderCancelMoveOutPage().");
                        }
                    }

                    if (result.IsSuccess)
                    {
                        // Only without an exception does the page clear the exception area, render
                        // the sections and wire Done. With an exception, Done gets no rule here.
                        if (processServices)
                        {
                            // The None type swaps in the blank page, emptying the exception area.
                            result += RenderCancelMoveOutException(account, CancelMoveOutExceptionType.None, NullDefault.StringDefault);

                            if (result.IsSuccess)
                            {
                                result += RenderConfigurableSections(account);
                            }

                            if (result.IsSuccess)
                            {
                                // Wired last, so Done leads to confirmation only after every
                                // section has rendered.
                                result += SetCancelMoveOutDoneRule();
                            }
                        }
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the Account component from complist in RenderCancelMoveOutPage().");
            }

            return result;
        }
        #endregion

        #region OnClickCancelMoveOutClose()
        /// <summary>
        /// Handles the click event for the Close button in the Cancel Move Out Account page.
        /// </summary>
        /// <returns>result.Success(), if the page is closed.  Else, result.Failure().</returns>
        public Result OnClickCancelMoveOutClose()
        {
            Result result = Result.Success;

            result += CloseModalView();

            return result;
        }
        #endregion

        #region OnClickCancelMoveOutDone()
        /// <summary>
        /// Handles the click event for the Done button in the Cancel Move Out Account page.
        /// </summary>
        /// <returns>result.Success(), if the Cancel Move Out Account confirmation modal window is opened.  Else, result.Failure().</returns>
        public Result OnClickCancelMoveOutDone()
        {
            Result result = Result.Success;

            // Opens the confirmation as another modal window and records it so that InitialLoad
            // renders the confirmation.
            result += OpenModalWindow(PagePath + "/" + CONFIRMATION_PAGE, CONFIRMATION_WIDTH, CONFIRMATION_HEIGHT, ServerApplication.Strings.LoadLocalString("ConfirmationTitle", this));
            // The page name is saved even when opening the window fails.
            SaveStateValue(PAGE_STATEVALUE, CONFIRMATION_PAGE);

            return result;
        }
        #endregion

        #region OnClickMoveOutRequestDetails()
        /// <summary>
        /// Handles the click event to view the move-out request details.
        /// </summary>
        /// <returns>result.Success(), if request details on the move-out request (or the master move-out request, which is the modal window to list the Service Requests/Work Orders) are loaded.
        /// Else, result.Failure().</returns>
        public Result OnClickMoveOutRequestDetails()
        {
            Result result = Result.Success;
            int accountServiceKey = 1;
            RequestType moveOutRequestType = RequestType.None;

            // Get the account service reference from the event source control id
            string[] sourceID = this.VContext.SourceID.Split('_');

            // Split yields at least one element for a non-null id, so the last segment is what
            // gets parsed. An id with no underscore is parsed whole.
            if (sourceID.Length > 0)
            {
                // The clicked label id ends in "_" plus the account service key. For example
                // "lblServiceRequestB1_42" splits into "lblServiceRequestB1" and "42", giving 42.
                accountServiceKey = Converter.CastToInt(sourceID[sourceID.Length - 1]);
            }

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            if (account != null)
            {
                foreach (IAccountService accountService in account.AccountServices)
                {
                    if (accountService.AccountServiceKey.Equals(accountServiceKey))
                    {
                        // A request type key above 1 wins over a work order activity key above 1.
                        // BuildMoveOutRequests uses the same precedence, so the type found here
                        // matches the rows stored for this service.
                        if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1)
                        {
                            moveOutRequestType = RequestType.ServiceRequest;
                            break;
                        }
                        else if (accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
                        {
                            moveOutRequestType = RequestType.WorkOrder;
                            break;
                        }

                        // Stops at the first service with the clicked key, whichever branch it
                        // takes. When neither key is above 1, the type stays None and nothing
                        // opens below.
                        break;
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in OnClickMoveOutRequestDetails().");
            }

            if (result.IsSuccess)
            {
                // The table was stored by RenderCancelServices when the page was built. If it has
                // gone from state, that is reported as a failure.
                DataTable moveOutRequestDataTable = GetStateValue(MOVEOUTREQUEST_STATEVALUE) as DataTable;
                if (moveOutRequestDataTable != null)
                {
                    // The filter text is built from the parsed integer, e.g. "AccountServiceKey =
                    // 42", so it selects every stored row for that one service.
                    DataRow[] moveOutRequestDataRows = moveOutRequestDataTable.Select("AccountServiceKey = " + accountServiceKey);
                    // An empty selection, or a type of None, ends the handler successfully without
                    // opening anything.
                    if (moveOutRequestDataRows != null && moveOutRequestDataRows.Length > 0)
                    {
                        if (moveOutRequestType == RequestType.ServiceRequest)
                        {
                            result += LoadAccountServiceServiceRequests(moveOutRequestDataRows);
                        }
                        else if (moveOutRequestType == RequestType.WorkOrder)
                        {
                            result += LoadAccountServiceWorkOrders(moveOutRequestDataRows);
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Could not retrieve the state value in OnClickMoveOutRequestDetails().");
                }
            }

            return result;
        }
        #endregion

        #region OnClickNoCancelService()
        /// <summary>
        /// Handles the click event when the user selects 'No' to cancel a move-out request.
        /// </summary>
        /// <returns>result.Success(), if the move-out request can be recreated.
        /// Else, result.Failure().</returns>
        public Result OnClickNoCancelService()
        {
            Result result = Result.Success;

            // Resets the action to None, after which the re-render turns it into Start for
            // services whose move-out request differs from move-in.
            result += UpdateMoveOutRequestStatus(AccountServiceAction.None);

            return result;
        }
        #endregion

        #region OnClickYesCancelService()
        /// <summary>
        /// Handles the click event when the user selects 'Yes' to cancel a move-out request.
        /// </summary>
        /// <returns>result.Success(), if the move-out request can be canceled.
        /// Else, result.Failure().</returns>
        public Result OnClickYesCancelService()
        {
            Result result = Result.Success;

            // The service to cancel is identified from the clicked label's id inside
            // UpdateMoveOutRequestStatus.
            result += UpdateMoveOutRequestStatus(AccountServiceAction.Cancel);

            return result;
        }
        #endregion

        #region OnCloseCancelMoveOutAccount()
        /// <summary>
        /// Callback function to close the modal window after the button is pressed.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the callback control event is found in the parent and the modal window is closed.
        /// Else, result.Failure().</returns>
        public Result OnCloseCancelMoveOutAccount(params object[] account)
        {
            Result result = Result.Success;

            // Receives either the account or the error description from
            // OnClickContinueConfirmation and passes it on unchanged.
            if (account != null && account.Length > 0)
            {
                result += CloseModalView(true, account);
            }
            else
            {
                result += CloseModalView(true, account);
            }

            return result;
        }
        #endregion

        #region RenderCancelServiceServiceRequest()
        /// <summary>
        /// Cancels the service service request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <param name="serviceRequestNumber">The service request number.</param>
        /// <returns>result.Success(), if the Service Request details are loaded into the modal window.
        /// Else, result.Failure().</returns>
        private Result RenderCancelServiceServiceRequest(IAccountService accountService, IMoveOutSetup moveOutSetup, int serviceRequestNumber, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            IServiceRequest serviceRequest = ServerApplication.NewComponent(SERVICEREQUEST_MONIKER, CurrentUser) as IServiceRequest;
            if (serviceRequest != null)
            {
                serviceRequest.ServiceRequestNumber = serviceRequestNumber;
                result += serviceRequest.LoadByKey();
                if (result.IsSuccess)
                {
                    // A record that is not found is reported as NODATAFound here.
                    if (!result.IsNoDataFound)
                    {
                        // Resolved goes to scenario A with the resolved date, pending and due
                        // today or earlier to B, and later to C. With today the 10th, a pending
                        // request for the 10th goes to B and shows "Today"; one for the 11th goes
                        // to C.
                        if (serviceRequest.IsResolved)
                        {
                            result += RenderCancelMoveOutRequestScenarioA(accountService, serviceRequest.ResolvedDateTime.Date, dynamicGUI);
                        }
                        else
                        {
                            DateTime scheduledDate = serviceRequest.ScheduledStartDateTime;
                            if (scheduledDate.Date <= ServerApplication.GetDateToday())
                            {
                                result += RenderCancelMoveOutRequestScenarioB(accountService, serviceRequest.ScheduledStartDateTime.Date, dynamicGUI);
                            }
                            else
                            {
                                result += RenderCancelMoveOutRequestScenarioC(accountService, serviceRequest.ScheduledStartDateTime.Date, dynamicGUI);
                            }
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "Could not retrieve ServiceRequest record in RenderCancelServiceServiceRequest().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load failed for ServiceRequest component in RenderCancelServiceServiceRequest().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "ServiceRequest component is null in RenderCancelServiceServiceRequest().");
            }

            return result;
        }
        #endregion
        
        #region RenderCancelMoveOutRequestScenarioA()
        /// <summary>
        /// Render the request details for a service associated with a resolved request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="resolvedDate">The resolved service request date/work order completed date.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if rendering is successful.  Else, result.Failure().</returns>
        private Result RenderCancelMoveOutRequestScenarioA(IAccountService accountService, DateTime resolvedDate, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            int accountServiceKey = accountService.AccountServiceKey;

            string textTemplateID = "ttServiceRequestA" + accountServiceKey;
            // Three slots, in this order: the clickable request text, the completion notice and
            // the start notice.
            result += dynamicGUI.AddTextTemplate(textTemplateID, "{0} {1} {2}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);

            if (result.IsSuccess)
            {
                // Label: {0} (which is the "Service Request/Work Order text" configured during the setup of the account service)
                dynamicGUI.SetParent(textTemplateID);
                // The id ends in "_" plus the key so OnClickMoveOutRequestDetails can parse the
                // service back out of the clicked id.
                result += dynamicGUI.AddLabel("lblServiceRequestA1_" + accountServiceKey, accountService.ServiceOptions.MoveOutRequestText, "OnClickMoveOutRequestDetails",
                                                false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                string dateOption = NullDefault.StringDefault;
                // Equal to today shows the word for today. Any other date, yesterday included,
                // shows the short date.
                if (resolvedDate.CompareTo(ServerApplication.GetDateToday()) == 0)
                {
                    dateOption = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
                }
                else
                {
                    dateOption = resolvedDate.ToShortDateString();
                }

                // Label: Your {0} has been completed ({1})
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestA2" + accountServiceKey,
                                                ServerApplication.Strings.LoadLocalString("CompletedMoveOutRequest", this, new string[] { dateOption }),
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // Label: If needed, {0} to start service can be done {1}.
                string serviceRequestWorkOrder = NullDefault.StringDefault;

                // DetermineResourceString may pick "ScheduleStartRequest1". The move-in request
                // text and the word for tomorrow fill its placeholders.
                serviceRequestWorkOrder = ServerApplication.Strings.LoadLocalString(DetermineResourceString(accountService, "ScheduleStartRequest"), this,
                                                                                    new string[] { accountService.ServiceOptions.MoveInRequestText,
                                                                                                    ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this)});

                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestA3" + accountServiceKey, serviceRequestWorkOrder,
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // On success a completed request always leaves the service set to Start, whatever
                // was chosen before.
                accountService.PerformAction = AccountServiceAction.Start;
            }

            return result;
        }
        #endregion

        #region RenderCancelMoveOutRequestScenarioB()
        /// <summary>
        /// Render the request details for a service associated with a past request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="requestScheduledDate">The service request/work order scheduled date.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if rendering is successful.  Else, result.Failure().</returns>
        private Result RenderCancelMoveOutRequestScenarioB(IAccountService accountService, DateTime requestScheduledDate, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            int accountServiceKey = accountService.AccountServiceKey;

            string textTemplateID = "ttServiceRequestB" + accountServiceKey;
            // Five slots, in this order: request link, pending notice, stop notice, Yes and No.
            result += dynamicGUI.AddTextTemplate(textTemplateID, "{0} {1} {2} {3} {4}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);

            if (result.IsSuccess)
            {
                // Label: {0} (which is the "Service Request/Work Order text" configured during the setup of the account service)
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestB1_" + accountServiceKey, accountService.ServiceOptions.MoveOutRequestText, "OnClickMoveOutRequestDetails",
                                                false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }
            
            if (result.IsSuccess)
            {
                // Date is in the past:  (Yesterday, 1 Day Ago, 2 Days Ago, etc.)
                string dateOption = NullDefault.StringDefault;
                DateTime today = ServerApplication.GetDateToday();
                // This is an exact equality test. The argument is already a date without time, so
                // it matches only if today's value also carries no time.
                if (requestScheduledDate.CompareTo(today.AddDays(-1)) == 0)
                {
                    dateOption = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);
                }
                else if (requestScheduledDate.CompareTo(ServerApplication.GetDateToday()) == 0)
                {
                    dateOption = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
                }
                else
                {
                    // Whole days between today and the scheduled date; a date three days before
                    // today gives "3". Callers pass only dates up to today, so this branch gets
                    // dates before yesterday.
                    dateOption = ServerApplication.Strings.LoadLocalString("DaysAgo", this, new string[] { ServerApplication.GetDateToday().Subtract(requestScheduledDate).Days.ToString() });
                }

                // Label: You have a pending {0} that was scheduled {1}.
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestB2_" + accountServiceKey,
                                                ServerApplication.Strings.LoadLocalString("PendingMoveOutRequest", this, new string[] { dateOption }),
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // Label: If necessary, you may allow the {1} to stop service can be done in the future as early as tomorrow.
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestB3_" + accountServiceKey,
                                                ServerApplication.Strings.LoadLocalString("StopMoveOutRequest", this),
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }
            
            if (result.IsSuccess)
            {
                // Label: Yes
                string yesEvent = NullDefault.StringDefault;
                // Yes is clickable only while the service is not set to Cancel, and No only while
                // it is, so exactly one of the two links carries an event at any time.
                if (accountService.PerformAction != AccountServiceAction.Cancel)
                {
                    yesEvent = "OnClickYesCancelService";
                }

                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestB4_" + accountServiceKey, ServerApplication.Strings.LoadLocalString("Yes" , this), yesEvent,
                                                false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // Label: No
                string noEvent = NullDefault.StringDefault;
                // No goes through OnClickNoCancelService, which resets the action to None and
                // renders this scenario again.
                if (accountService.PerformAction == AccountServiceAction.Cancel)
                {
                    noEvent = "OnClickNoCancelService";
                }

                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestB5_" + accountServiceKey, ServerApplication.Strings.LoadLocalString("No" , this), noEvent,
                                                false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                string templateTextB1 = NullDefault.StringDefault;
                string textTemplateID1 = "ttServiceRequestB1" + accountServiceKey;

                // The parent is this service's color area created in RenderCancelServices; the
                // second template sits inside it, below the first.
                dynamicGUI.SetParent("cgaCancelService" + accountServiceKey);
                // Cancel shows the request link plus the cancel notice. Any other action shows
                // either the new-request notice or the no-action text.
                if (accountService.PerformAction == AccountServiceAction.Cancel)
                {
                    result += dynamicGUI.AddTextTemplate(textTemplateID1, "{0} {1}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);

                    if (result.IsSuccess)
                    {
                        dynamicGUI.SetParent(textTemplateID1);
                        result += dynamicGUI.AddLabel("lblServiceRequestB11_" + accountServiceKey, accountService.ServiceOptions.MoveOutRequestText, "OnClickMoveOutRequestDetails",
                                                        false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);

                        if (result.IsSuccess)
                        {
                            // Label: The {0} will be canceled and no further action will be taken for this service.
                            templateTextB1 = ServerApplication.Strings.LoadLocalString("CancelMoveOutRequestB", this);
                            dynamicGUI.SetParent(textTemplateID1);
                            result += dynamicGUI.AddLabel("lblServiceRequestB12_" + accountServiceKey, templateTextB1, NullDefault.StringDefault,
                                                            false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
                        }
                    }
                }
                else
                {
                    // Services whose move-out request differs from move-in get a notice that a new
                    // request starts tomorrow; all others need no action.
                    if (accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn)
                    {
                        // Label: The new {0} will be created and {1}
                        string dateOption = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
                        // DetermineResourceString may switch to the "1" variant of the key. The
                        // move-in request text and the word for tomorrow fill its two
                        // placeholders.
                        templateTextB1 = ServerApplication.Strings.LoadLocalString(DetermineResourceString(accountService, "ScheduleStartRequest"), this,
                                                                                   new string[] { accountService.ServiceOptions.MoveInRequestText, dateOption });
                    }
                    else
                    {
                        // Label: No action is required for this service.
                        templateTextB1 = ServerApplication.Strings.LoadLocalString("NoActionRequired", this);
                    }

                    result += dynamicGUI.AddTextTemplate(textTemplateID1, "{0}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);
                    if (result.IsSuccess)
                    {
                        dynamicGUI.SetParent(textTemplateID1);
                        result += dynamicGUI.AddLabel("lblServiceRequestB11_" + accountServiceKey, templateTextB1, NullDefault.StringDefault,
                                                        false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
                    }
                }
            }

            // Unless the user chose Cancel, a service whose move-out request differs from move-in
            // ends up as Start, which the confirmation page then lists. Yes sets Cancel; No sets
            // None, and this line then turns None into Start.
            if (result.IsSuccess && accountService.PerformAction == AccountServiceAction.None && accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn)
            {
                accountService.PerformAction = AccountServiceAction.Start;
            }

            return result;
        }
        #endregion

        #region RenderCancelMoveOutRequestScenarioC()
        /// <summary>
        /// Render the request details for a service associating with a future request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="requestScheduledDate">The service request/work order scheduled date.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if rendering is successful.  Else, result.Failure().</returns>
        private Result RenderCancelMoveOutRequestScenarioC(IAccountService accountService, DateTime requestScheduledDate, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            int accountServiceKey = accountService.AccountServiceKey;

            string textTemplateID = "ttServiceRequestC" + accountServiceKey;
            // Two slots: the request link and the cancel notice.
            result += dynamicGUI.AddTextTemplate(textTemplateID, "{0} {1}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);

            if (result.IsSuccess)
            {
                // Label: {0} (which is the "Service Request/Work Order text" configured during the setup of the account service)
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestC1_" + accountServiceKey, accountService.ServiceOptions.MoveOutRequestText, "OnClickMoveOutRequestDetails",
                                                false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // Label: Your {0} scheduled on {1} will be canceled.
                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestC2_" + accountServiceKey,
                                                ServerApplication.Strings.LoadLocalString("CancelMoveOutRequestC", this, new string[] { requestScheduledDate.ToShortDateString() }),
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // On success a future request is always marked Cancel; this scenario offers no Yes
                // or No choice.
                accountService.PerformAction = AccountServiceAction.Cancel;
            }

            return result;
        }
        #endregion

        #region RenderCancelMoveOutRequestScenarioD()
        /// <summary>
        /// Render the request details for a service associated with finalized move-out request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if rendering is successful.  Else, result.Failure().</returns>
        private Result RenderCancelMoveOutRequestScenarioD(IAccountService accountService, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            int accountServiceKey = accountService.AccountServiceKey;

            string textTemplateID = "ttServiceRequestD" + accountServiceKey;
            result += dynamicGUI.AddTextTemplate(textTemplateID, "{0}", SERVICESTEXT_WIDTH, DynamicGUI.ControlAlignment.Left, true);

            if (result.IsSuccess)
            {
                // Label: If needed, {0} to start service can be done as early as tomorrow.
                string serviceRequestWorkOrder = NullDefault.StringDefault;

                // DetermineResourceString may pick "ScheduleStartRequestD1". The move-in request
                // text fills its only placeholder.
                serviceRequestWorkOrder = ServerApplication.Strings.LoadLocalString(DetermineResourceString(accountService, "ScheduleStartRequestD"), this,
                                                                                    new string[] { accountService.ServiceOptions.MoveInRequestText });

                dynamicGUI.SetParent(textTemplateID);
                result += dynamicGUI.AddLabel("lblServiceRequestD1_" + accountServiceKey, serviceRequestWorkOrder,
                                                NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess)
            {
                // Only None becomes Start, so an action already set for this service is kept.
                if (accountService.PerformAction == AccountServiceAction.None)
                {
                    accountService.PerformAction = AccountServiceAction.Start;
                }
            }

            return result;
        }
        #endregion

        #region DetermineResourceString()
        /// <summary>
        /// Determine the Resource String to use depending on whether or move-in request is a master request configuration.
        /// </summary>
        /// <param name="acctSrv">The account service.</param>
        /// <param name="resXId">The resource string (XML) id</param>
        /// <returns>Resource String.</returns>
        private string DetermineResourceString(IAccountService acctSrv, string resXId)
        {
            string resString = "";
            // When the move-in condition formula handler key is above 1, the three known ids
            // switch to a variant with "1" appended, e.g. "ScheduleStartRequestD" becomes
            // "ScheduleStartRequestD1". Any other id is returned unchanged.
            switch (resXId)
            {
                case "ScheduleStartRequest":
                    if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
                    {
                        resString = "ScheduleStartRequest1";
                    }
                    else
                    {
                        resString = resXId;
                    }
                    break;
                case "ScheduleStartRequestD":
                    if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
                    {
                        resString = "ScheduleStartRequestD1";
                    }
                    else
                    {
                        resString = resXId;
                    }
                    break;
                case "ConfirmationStartService":
                    if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
                    {
                        resString = "ConfirmationStartService1";
                    }
                    else
                    {
                        resString = resXId;
                    }
                    break;
                default:
                    resString = resXId;
                    break;
            }

            return resString;
        }
        #endregion

        #region BuildAccountServicePositionServiceRequest()
        /// <summary>
        /// Build the move-out request record for Account Service Position service requests.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="serviceRequests">The service requests.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the service request is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildAccountServicePositionServiceRequest(IAccountService accountService, IServiceRequestCollection serviceRequests, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            int assetKey;

            // One row is added for each position that has at least one matching request. A service
            // with several positions can therefore own several rows, and then the details click
            // opens the list window instead of a single viewer.
            foreach (IAccountServicePosition accountServicePosition in accountService.AccountServicePositions)
            {
                assetKey = 1;

                // Gets the asset at this address and position. When no asset is found or the
                // license is absent, assetKey comes back as 1 and the query runs with that value.
                result += GetAsset(accountServicePosition.Address.AddressKey, accountServicePosition.Position, accountServicePosition.AssetType, out assetKey);
                if (result.IsSuccess)
                {
                    // The shared collection is cleared before each position's query, so Count and
                    // the first item reflect only this position's results.
                    result += serviceRequests.Clear();
                }

                if (result.IsSuccess)
                {
                    result += serviceRequests.GetAllServiceRequests(accountService.Account.AccountKey, accountService.Account.Address.AddressKey,
                                                                    assetKey, accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey);
                }

                if (result.IsSuccess && serviceRequests.Count > 0)
                {
                    // Only the first request returned for the position is recorded; the unused
                    // work order column gets 1.
                    result += BuildMoveOutRequest(ref moveOutRequestDataTable, accountService.AccountServiceKey,
                            accountService.ServiceOptions.ServiceOptionsKey, ((IServiceRequest)serviceRequests[0]).ServiceRequestNumber, 1, RequestType.ServiceRequest);
                }

                // Break if there is a result failure
                if (!result.IsSuccess)
                {
                    break;
                }
            }

            return result;
        }
        #endregion

        #region BuildAccountServicePositionWorkOrder()
        /// <summary>
        /// Build the move-out request record for Account Service Position work orders.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="workOrders">The work orders.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the work order is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildAccountServicePositionWorkOrder(IAccountService accountService, IWorkOrderCollection workOrders, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            int assetKey;

            foreach (IAccountServicePosition accountServicePosition in accountService.AccountServicePositions)
            {
                assetKey = 1;

                result += GetAsset(accountServicePosition.Address.AddressKey, accountServicePosition.Position, accountServicePosition.AssetType, out assetKey);
                if (result.IsSuccess)
                {
                    // Cleared for each position so that Count and item 0 belong to this position
                    // only.
                    result += workOrders.Clear();
                }

                if (result.IsSuccess)
                {
                    // Work orders are looked up by address, asset and activity; the account key is
                    // not part of this query.
                    result += workOrders.GetWorkOrders(accountService.Account.Address.AddressKey, assetKey, accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey);
                }

                if (result.IsSuccess && workOrders.Count > 0)
                {
                    // Only the first work order found is recorded, with 1 in the unused service
                    // request column.
                    result += BuildMoveOutRequest(ref moveOutRequestDataTable, accountService.AccountServiceKey, accountService.ServiceOptions.ServiceOptionsKey, 1, ((IWorkOrder)workOrders[0]).WorkOrderNumber, RequestType.WorkOrder);
                }

                // Break if there is a result failure
                if (!result.IsSuccess)
                {
                    break;
                }
            }

            return result;
        }
        #endregion

        #region BuildAccountServiceServiceRequest()
        /// <summary>
        /// Build the move-out request record for Account Service service requests.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="serviceRequests">The service requests.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the service request is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildAccountServiceServiceRequest(IAccountService accountService, IServiceRequestCollection serviceRequests, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            // The collection passed in is reused across services, so it is cleared before this
            // query.
            result += serviceRequests.Clear();

            if (result.IsSuccess)
            {
                // Passes 1 as the asset key, the same value GetAsset yields when no asset is
                // found.
                result += serviceRequests.GetAllServiceRequests(accountService.Account.AccountKey, accountService.Account.Address.AddressKey,
                                                                1, accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey);
            }

            if (result.IsSuccess && serviceRequests.Count > 0)
            {
                result += BuildMoveOutRequest(ref moveOutRequestDataTable, accountService.AccountServiceKey,
                                            accountService.ServiceOptions.ServiceOptionsKey, ((IServiceRequest)serviceRequests[0]).ServiceRequestNumber, 1, RequestType.ServiceRequest);
            }

            return result;
        }
        #endregion

        #region BuildAccountServiceWorkOrder()
        /// <summary>
        /// Build the move-out request record for Account Service work orders.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="workOrders">The work orders.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the work order is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildAccountServiceWorkOrder(IAccountService accountService, IWorkOrderCollection workOrders, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            result += workOrders.Clear();

            if (result.IsSuccess)
            {
                // Service-level work orders are queried with asset key 1, as in the service
                // request counterpart.
                result += workOrders.GetWorkOrders(accountService.Account.Address.AddressKey, 1, accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey);
            }

            if (result.IsSuccess && workOrders.Count > 0)
            {
                result += BuildMoveOutRequest(ref moveOutRequestDataTable, accountService.AccountServiceKey, accountService.ServiceOptions.ServiceOptionsKey, 1, ((IWorkOrder)workOrders[0]).WorkOrderNumber, RequestType.WorkOrder);
            }
            
            return result;
        }
        #endregion

        #region BuildMoveOutFinalizedRequest()
        /// <summary>
        /// Build the move-out request datatable record for finalized move-out requests.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the move-out request record is built successfully.  Else, result.Failure().</returns>
        private Result BuildMoveOutFinalizedRequest(IAccountService accountService, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            // A finalized service gets a row only when its move-out request differs from its
            // move-in request. Otherwise it gets no row and no section.
            if (accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn) 
            {
                // Both numbers are 1 because a finalized row refers to no service request or work
                // order; later code reads only its type and keys.
                result += BuildMoveOutRequest(ref moveOutRequestDataTable, accountService.AccountServiceKey,
                                                accountService.ServiceOptions.ServiceOptionsKey, 1, 1, RequestType.Finalized);                    
            }

            return result;
        }
        #endregion

        #region BuildMoveOutRequest()
        /// <summary>
        /// Build the move-out request datatable record.
        /// </summary>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <param name="accountServiceKey">The account service key.</param>
        /// <param name="serviceOptionKey">The service option key.</param>
        /// <param name="serviceRequestNumber">The service request number.</param>
        /// <param name="workOrderNumber">The work order number.</param>
        /// <param name="moveOutRequestType">Type of the move out request.</param>
        /// <returns>result.Success(), if the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildMoveOutRequest(ref DataTable moveOutRequestDataTable, 
                                            int accountServiceKey,
                                            int serviceOptionKey, 
                                            int serviceRequestNumber, 
                                            int workOrderNumber, 
                                            RequestType moveOutRequestType)
        {
            Result result = Result.Success;

            try 
	        {
                // NewRow takes its schema from CreateMoveOutRequest. A column name that does not
                // match throws, and the catch below turns that into a FAILEDOperation result.
                DataRow newMoveOutRequest = moveOutRequestDataTable.NewRow();
                newMoveOutRequest["AccountServiceKey"] = accountServiceKey;
                newMoveOutRequest["ServiceOptionKey"] = serviceOptionKey;
                newMoveOutRequest["ServiceRequestNumber"] = serviceRequestNumber;
                newMoveOutRequest["WorkOrderNumber"] = workOrderNumber;
                // The type is stored by enum name, e.g. "ServiceRequest", and read back with
                // Enum.Parse in AddServiceOnPage and RenderCancelServiceMoveOutRequest. Renaming a
                // RequestType member breaks the reading of tables already in state.
                newMoveOutRequest["MoveOutRequestType"] = moveOutRequestType.ToString();

                moveOutRequestDataTable.Rows.Add(newMoveOutRequest);
                // Accepting changes leaves every row Unchanged before the table is kept in state.
                moveOutRequestDataTable.AcceptChanges();                
	        }
	        catch (Exception e)
	        {
		        result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Could not add move-out request record to the datatable in BuildMoveOutRequest().", e);
	        }

            return result;
        }
        #endregion

        #region BuildMoveOutRequests()
        /// <summary>
        /// Build the datatable for all move-out requests associated to the account.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if all the move-out requests are built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildMoveOutRequests(IAccount account, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            // Finalized accounts load their services as of the move-out date; all others pass the
            // default date. The same flag later decides which kind of row each service gets.
            bool isFinalized = account.Status == AccountStatus.Final;

            // The services are emptied and the record limit is set before the reload. This keeps
            // services from an earlier load out of the list that rows and rendering are built
            // from.
            result += account.AccountServices.Clear();
            account.AccountServices.MaxRecords = 0;

            if (result.IsSuccess)
            {
                if (isFinalized)
                {
                    result += account.AccountServices.LoadAccountServices(account.AccountKey, account.MoveOutDate);
                }
                else
                {
                    result += account.AccountServices.LoadAccountServices(account.AccountKey, NullDefault.DateTimeDefault);
                }
            }

            if (result.IsSuccess)
            {
                foreach (IAccountService accountService in account.AccountServices)
                {
                    // Only services with a move-out request type key or work order activity key
                    // above 1 get rows. All others are left out of the table and never appear in
                    // the services section.
                    if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1 ||
                        accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
                    {
                        if (isFinalized)
                        {
                            result += BuildMoveOutFinalizedRequest(accountService, ref moveOutRequestDataTable);
                        }
                        else
                        {
                            // When both keys are above 1, the service request path wins, matching
                            // OnClickMoveOutRequestDetails.
                            if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1)
                            {
                                result += BuildMoveOutServiceRequest(accountService, ref moveOutRequestDataTable);
                            }
                            else if (accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
                            {
                                result += BuildMoveOutWorkOrder(accountService, ref moveOutRequestDataTable);
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region BuildMoveOutServiceRequest()
        /// <summary>
        /// Build the move-out request record for service requests.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the service request is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildMoveOutServiceRequest(IAccountService accountService, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            IServiceRequestCollection serviceRequests = ServerApplication.NewComponent(SERVICEREQUESTS_MONIKER, CurrentUser) as IServiceRequestCollection;
            if (serviceRequests != null)
            {
                if (accountService.AccountServicePositions.Count > 0)
                {
                    // Process service requests at the Account Service Position (i.e. Asset) level
                    result += BuildAccountServicePositionServiceRequest(accountService, serviceRequests, ref moveOutRequestDataTable);
                }
                else
                {
                    // Process service requests at the Account Service level
                    result += BuildAccountServiceServiceRequest(accountService, serviceRequests, ref moveOutRequestDataTable);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "ServiceRequest Collection component is null in BuildMoveOutServiceRequest().");
            }

            return result;
        }
        #endregion

        #region BuildMoveOutWorkOrder()
        /// <summary>
        /// Build the move-out request record for work orders.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success(), if the work order is retrieved and the move-out request record is built successfully.
        /// Else, result.Failure().</returns>
        private Result BuildMoveOutWorkOrder(IAccountService accountService, ref DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            IWorkOrderCollection workOrders = ServerApplication.NewComponent(WORKORDERS_MONIKER, CurrentUser) as IWorkOrderCollection;
            if (workOrders != null)
            {
                if (accountService.AccountServicePositions.Count > 0)
                {
                    // Process work orders at the Account Service Position (i.e. Asset) level
                    result += BuildAccountServicePositionWorkOrder(accountService, workOrders, ref moveOutRequestDataTable);
                }
                else
                {
                    // Process work orders at the Account Service level
                    result += BuildAccountServiceWorkOrder(accountService, workOrders, ref moveOutRequestDataTable);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "WorkOrder Collection component is null in BuildMoveOutWorkOrder().");
            }

            return result;
        }
        #endregion

        #region CreateColorGroupArea()
        /// <summary>
        /// Creates the color group area.
        /// </summary>
        /// <param name="controlID">The control ID.</param>
        /// <param name="title">The title.</param>
        /// <param name="titleBarColor">Color of the title bar.</param>
        /// <param name="createColorGroupAreaControl">The dynamically created ColorGroupArea control.</param>
        /// <returns>result.Success(), if the ColorGroupArea control is created successfully.
        /// Else, result.Failure().</returns>
        private Result CreateColorGroupArea(string controlID, string title, ColorGroupArea.TitleBarColor titleBarColor, out ColorGroupArea createColorGroupAreaControl)
        {
            Result result = Result.Success;

            createColorGroupAreaControl = new ColorGroupArea();
            createColorGroupAreaControl.ID = controlID;
            createColorGroupAreaControl.Title = title;

            // None falls back to Tan, so every service area gets a coloured title bar.
            if (titleBarColor == ColorGroupArea.TitleBarColor.None)
            {
                titleBarColor = ColorGroupArea.TitleBarColor.Tan;
            }
            createColorGroupAreaControl.TitleColor = titleBarColor;            

            createColorGroupAreaControl.BorderStyle = BorderStyle.Groove;
            // The area is 790 pixels wide, which fits inside the 870 pixel main window.
            createColorGroupAreaControl.Width = Unit.Pixel(790);
            createColorGroupAreaControl.BorderWidth = Unit.Pixel(0);
            createColorGroupAreaControl.FollowsRightEdge = true;
            createColorGroupAreaControl.DebugShowTableLines = false;
            createColorGroupAreaControl.HeaderButtonOffset = 2;
            createColorGroupAreaControl.HeaderButtonStrings = "btnLearnMore";

            return result;
        }
        #endregion

        #region CreateButton()
        /// <summary>
        /// Creates the button.
        /// </summary>
        /// <param name="controlID">The control ID.</param>
        /// <param name="buttonText">The button text.</param>
        /// <param name="clickRuleId">The click rule id.</param>
        /// <param name="validatePageControls">if set to <c>true</c> [validate page controls].</param>
        /// <param name="leftPixs">The left pixs.</param>
        /// <param name="downImageUrl">The down image URL.</param>
        /// <param name="overImageUrl">The over image URL.</param>
        /// <param name="upImageUrl">The up image URL.</param>
        /// <param name="toolTip">The tool tip.</param>
        /// <param name="buttonControl">The dynamically created Button control.</param>
        /// <returns>result.Success(), if the Button control is created successfully.
        /// Else, result.Failure().</returns>
        private Result CreateButton(string controlID, 
                                    string buttonText, 
                                    string clickRuleId, 
                                    bool validatePageControls, 
                                    string leftPixs, 
                                    string downImageUrl, 
                                    string overImageUrl, 
                                    string upImageUrl, 
                                    string toolTip, 
                                    out Button buttonControl)
        {
            Result result = Result.Success;

            buttonControl = new Button();
            
            buttonControl.ID = controlID;
            buttonControl.ButtonText = buttonText;
            buttonControl.ClickRuleId = clickRuleId;
            buttonControl.ValidatesPageControls = validatePageControls;
            // The left offset is written into the inline style.
            buttonControl.Style["Left"] = leftPixs;
            buttonControl.DownImageUrl = downImageUrl;
            buttonControl.OverImageUrl = overImageUrl;
            buttonControl.UpImageUrl = upImageUrl;
            buttonControl.ToolTip = toolTip;

            return result;
        }
        #endregion

        #region CreateMoveOutRequest()
        /// <summary>
        /// Create the move-out requests datatable.
        /// </summary>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>
        /// result.Success(), if the move-out requests datatable is created successfully.
        /// Else, result.Failure().
        /// </returns>
        private Result CreateMoveOutRequest(out DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            moveOutRequestDataTable = new DataTable();

            try
            {
                // BuildMoveOutRequest, the Select filters and the render and load readers use
                // these same column names, so renaming one breaks them.
                moveOutRequestDataTable.Columns.Add(new DataColumn("AccountServiceKey", typeof(int)));
                moveOutRequestDataTable.Columns.Add(new DataColumn("ServiceOptionKey", typeof(int)));
                moveOutRequestDataTable.Columns.Add(new DataColumn("ServiceRequestNumber", typeof(int)));
                moveOutRequestDataTable.Columns.Add(new DataColumn("WorkOrderNumber", typeof(int)));
                moveOutRequestDataTable.Columns.Add(new DataColumn("MoveOutRequestType", typeof(string)));
            }
            catch (Exception e)
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not create the move-out requests datatable in CreateMoveOutRequest().", e);
            }

            return result;
        }
        #endregion

        #region GetAsset()
        /// <summary>
        /// Gets the asset.
        /// </summary>
        /// <param name="addressKey">The address key.</param>
        /// <param name="position">The position.</param>
        /// <param name="assetType">Type of the asset.</param>
        /// <param name="assetKey">The asset key.</param>
        /// <returns>result.Success(), if the asset is retrieved successfully.  Else, result.Failure().</returns>
        private Result GetAsset(int addressKey, int position, ServiceDefinitionAssetType assetType, out int assetKey)
        {
            Result result = Result.Success;

            // Get the asset associated to the address and position
            assetKey = 1;

            // Without the "Asset Management" license no lookup runs, and assetKey stays 1 with a
            // successful result.
            if(this.CurrentUser.HasLicense ("Asset Management"))
            {
                ILocationHistory locationHistory = ServerApplication.NewComponent("Welririx.AssetManagement.LocationHistory", CurrentUser) as ILocationHistory;

                if (locationHistory != null)
                {
                    result += locationHistory.GetCurrentAsset(addressKey, position, (int)assetType);
                    // A position with no current asset keeps 1 without an error.
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        assetKey = locationHistory.Asset.AssetKey;
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "LocationHistory component is null in GetAsset().");
                }
            }

            return result;
        }
        #endregion

        #region LoadAccountContact()
        /// <summary>
        /// Load the account contact record.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="contact">The contact.</param>
        /// <returns>result.Success(), if the account contacts are associated to the account and the first contact is loaded into the 'Contact' component.
        /// Else, result.Failure().</returns>
        private Result LoadAccountContact(IAccount account, IContact contact)
        {
            Result result = Result.Success;

            int identityKey = account.ResponsibleParty.IdentityKey;
            // A responsible party key of 1 or less is reported as no data, and no contact is
            // loaded.
            if (identityKey > 1)
            {
                // Takes the first account contact whose identity matches the responsible party.
                // Without a match, ContactKey keeps whatever value it had before LoadByKey runs.
                foreach (IAccountContact accountContact in account.Contacts)
                {
                    if (accountContact.Identity.IdentityKey == identityKey)
                    {
                        contact.ContactKey = accountContact.Contact.ContactKey;
                        break;
                    }
                }

                result += contact.LoadByKey();
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "Resposible party is not defined for the account in LoadAccountContact().");
            }

            return result;
        }
        #endregion
        
        #region LoadAccountServiceServiceRequests()
        /// <summary>
        /// Loads the account service service requests.
        /// </summary>
        /// <param name="moveOutRequestDataRows">The move out request data rows.</param>
        /// <returns>result.Success(), if the Service Request details are loaded into the modal window.
        /// Else, result.Failure().</returns>
        private Result LoadAccountServiceServiceRequests(DataRow[] moveOutRequestDataRows)
        {
            Result result = Result.Success;

            // One row opens the service request viewer directly. Several rows fill the shared
            // collection and open the list window.
            if (moveOutRequestDataRows.Length == 1)
            {
                result += CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", null, new object[] { Converter.CastToInt(moveOutRequestDataRows[0]["ServiceRequestNumber"]) });
            }
            else
            {
                IServiceRequestCollection serviceRequests = CompList.GetByID(SERVICEREQUESTS) as IServiceRequestCollection;
                if (serviceRequests != null)
                {
                    result += serviceRequests.Clear();
                    if (result.IsSuccess)
                    {
                        Result tempResult;
                        IServiceRequest serviceRequest;

                        foreach (DataRow dr in moveOutRequestDataRows)
                        {
                            // Each row gets a fresh result, so one failure does not stop the
                            // remaining rows from loading; all errors are merged into result.
                            tempResult = Result.Success;
                            serviceRequest = ServerApplication.NewComponent(SERVICEREQUEST_MONIKER, CurrentUser) as IServiceRequest;
                            if (serviceRequest != null)
                            {
                                serviceRequest.ServiceRequestNumber = Converter.CastToInt(dr["ServiceRequestNumber"]);
                                tempResult += serviceRequest.LoadByKey();
                                if (tempResult.IsSuccess)
                                {
                                    if (!tempResult.IsNoDataFound)
                                    {
                                        tempResult += serviceRequests.Add(serviceRequest);
                                    }
                                    else
                                    {
                                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "ServiceRequest record not found in LoadAccountServiceServiceRequests().");
                                    }
                                }
                                else
                                {
                                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "ServiceRequest could not be loadded in LoadAccountServiceServiceRequests().");
                                }
                            }
                            else
                            {
                                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "ServiceRequest component is null in LoadAccountServiceServiceRequests().");
                            }
                            result += tempResult;
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "ServiceRequest Collection component is null in LoadAccountServiceServiceRequests().");
                }

                // The list window opens only if every row loaded.
                if (result.IsSuccess)
                {
                    result += OpenModalWindow(this.PagePath + "/" + SERVICEREQUESTS_PAGE, 691, 211, ServerApplication.Strings.LoadLocalString("ServiceRequestsTitle", this));
                    // InitialLoad renders nothing for this page name.
                    this.SaveStateValue(PAGE_STATEVALUE, SERVICEREQUESTS_PAGE);
                }
            }

            return result;
        }
        #endregion

        #region LoadAccountServiceWorkOrders()
        /// <summary>
        /// Loads the account service work orders.
        /// </summary>
        /// <param name="moveOutRequestDataRows">The move out request data rows.</param>
        /// <returns>result.Success(), if the Work Order details are loaded into the modal window.
        /// Else, result.Failure().</returns>
        private Result LoadAccountServiceWorkOrders(DataRow[] moveOutRequestDataRows)
        {
            Result result = Result.Success;

            // One row opens the work order viewer directly. Several rows fill the shared
            // collection and open the list window.
            if (moveOutRequestDataRows.Length == 1)
            {
                result += CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", null, new object[] { Converter.CastToInt(moveOutRequestDataRows[0]["WorkOrderNumber"]) });
            }
            else
            {
                IWorkOrderCollection workOrders = CompList.GetByID(WORKORDERS) as IWorkOrderCollection;
                if (workOrders != null)
                {
                    result += workOrders.Clear();
                    if (result.IsSuccess)
                    {
                        Result tempResult;
                        IWorkOrder workOrder;

                        foreach (DataRow dr in moveOutRequestDataRows)
                        {
                            // Each row gets a fresh result, so one failure does not stop the
                            // remaining rows from loading.
                            tempResult = Result.Success;
                            workOrder = ServerApplication.NewComponent(WORKORDER_MONIKER, CurrentUser) as IWorkOrder;
                            if (workOrder != null)
                            {
                                workOrder.WorkOrderNumber = Converter.CastToInt(dr["WorkOrderNumber"]);
                                tempResult += workOrder.LoadByKey();
                                if (tempResult.IsSuccess)
                                {
                                    if (!tempResult.IsNoDataFound)
                                    {
                                        tempResult += workOrders.Add(workOrder);
                                    }
                                    else
                                    {
                                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "WorkOrder record not found in LoadAccountServiceWorkOrders().");
                                    }
                                }
                                else
                                {
                                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "WorkOrder could not be loadded in LoadAccountServiceWorkOrders().");
                                }
                            }
                            else
                            {
                                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "WorkOrder component is null in LoadAccountServiceWorkOrders().");
                            }
                            result += tempResult;
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "WorkOrder Collection component is null in LoadAccountServiceWorkOrders().");
                }

                // The list window opens only if every work order loaded.
                if (result.IsSuccess)
                {
                    result += OpenModalWindow(this.PagePath + "/" + WORKORDERS_PAGE, 692, 211, ServerApplication.Strings.LoadLocalString("WorkOrdersTitle", this));
                    this.SaveStateValue(PAGE_STATEVALUE, WORKORDERS_PAGE);
                }
            }

            return result;
        }
        #endregion

        #region LoadMoveOutSetup()
        /// <summary>
        /// Load the move-out setup settings into the Move Out Setup component.
        /// </summary>
        /// <returns>result.Success(), if the move-out setup configuration settings were loaded into the Move Out Setup component.
        /// Else, result.Failure().</returns>
        private Result LoadMoveOutSetup()
        {
            Result result = Result.Success;

            IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                IMoveOutSetupCollection moveOutSetupCollection = NewComponent(MOVEOUTSETUPS_MONIKER, CurrentUser) as IMoveOutSetupCollection;
                if (moveOutSetupCollection != null)
                {
                    result += moveOutSetupCollection.Load();
                    if (result.IsSuccess)
                    {
                        // Only the first setup record is copied; an empty collection is an error.
                        if (moveOutSetupCollection.Count > 0)
                        {
                            result += moveOutSetup.CopyFrom(moveOutSetupCollection[0] as IMoveOutSetup);
                        }
                        else
                        {
                            result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "Could not find MoveOutSetup record in LoadMoveOutSetup().");
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load MoveOutSetup Collection in LoadMoveOutSetup().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutSetup Collection component is null in LoadMoveOutSetup().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutSetup component is null in LoadMoveOutSetup().");
            }

            return result;
        }
        #endregion
        
        #region RenderCancelContact()
        /// <summary>
        /// Render the cancel contact section.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <returns>result.Success(), if the cancel contact section is rendered successfully.</returns>
        private Result RenderCancelContact(IAccount account, IMoveOutSetup moveOutSetup)
        {
            Result result = Result.Success;

            // When the section is hidden, the placeholder gets the blank page and no contact is
            // loaded.
            if (moveOutSetup.ShowConfirmContactInformationSection)
            {
                IContact contact = CompList.GetByID(CONTACT) as IContact;
                if (contact != null)
                {
                    result += LoadAccountContact(account, contact);
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Contact component is null in RenderCancelContact().");
                }

                if (result.IsSuccess)
                {
                    // The contact control is swapped in before the heading is built, because
                    // RenderCancelContactHeading looks up a group area inside it.
                    result += this.SwapView("uccCancelConfigurableSection" + moveOutSetup.CancelConfirmContactSectionOrder, PagePath + "/" + "MoveOutAccountModifyContact.ascx");
                }

                if (result.IsSuccess)
                {
                    result += RenderCancelContactHeading();
                }
            }
            else
            {
                result += this.SwapView("uccCancelConfigurableSection" + moveOutSetup.CancelConfirmContactSectionOrder, PagePath + "/" + BLANK_PAGE);
            }

            return result;
        }
        #endregion
        
        #region RenderCancelContactHeading()
        /// <summary>
        /// Render the heading on the Cancel Move Out Account Contact section along with the help links.
        /// </summary>
        /// <returns>result.Success(), if the heading and help links are successfully rendered.
        /// Else, result.Failure().</returns>
        private Result RenderCancelContactHeading()
        {
            Result result = Result.Success;

            GroupArea cancelContactHeading = FindControl("gaConfirmContactInformationHeading") as GroupArea;
            if (cancelContactHeading != null)
            {
                string templateText = "{0}";
                // Cleared so that rendering again does not add a second heading with the same ids.
                cancelContactHeading.Controls.Clear();

                DynamicGUI dynamicGUI = new DynamicGUI(cancelContactHeading);

                dynamicGUI.SetToDefaultParent();
                result += dynamicGUI.AddTextTemplate("ttModifyContactHeading", templateText, 600, DynamicGUI.ControlAlignment.Left, true);

                if (result.IsSuccess)
                {
                    dynamicGUI.SetParent("ttModifyContactHeading");
                    result += dynamicGUI.AddLabel("lblModifyContactHeading", "<b>" + ServerApplication.Strings.LoadLocalString("ConfirmContactInformation", this) + "</b>",
                                                  NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                }

                if (result.IsSuccess)
                {
                    result += RenderCancelHelpLinks(dynamicGUI, "ttModifyContactHeading", templateText, MoveOutHelpLines.ConfirmContactInformation);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the contact heading grouparea in RenderCancelContactHeading().");
            }

            return result;
        }
        #endregion

        #region RenderCancelHelpLinks()
        /// <summary>
        /// Renders the cancel help links.
        /// </summary>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <param name="textTemplateID">The text template ID.</param>
        /// <param name="templateText">The template text.</param>
        /// <param name="moveOutHelpLines">The move out help lines.</param>
        /// <returns>result.Success(), if the Help Links are successfully rendered.
        /// Else, result.Failure().</returns>
        private Result RenderCancelHelpLinks(DynamicGUI dynamicGUI, string textTemplateID, string templateText, MoveOutHelpLines moveOutHelpLines)
        {
            Result result = Result.Success;

            // Retrieve the help link records based on MoveOutHelpLines enumeration type
            IMoveOutHelpCollection moveOutHelpCollection = NewComponent(MOVEOUTHELPS_MONIKER, CurrentUser) as IMoveOutHelpCollection;
            if (moveOutHelpCollection != null)
            {
                // Loads only the help records for the section given by moveOutHelpLines.
                result += moveOutHelpCollection.LoadMoveOutHelp(moveOutHelpLines);
                if (result.IsSuccess)
                {
                    // Add a label for each help link and concatenate the text string {n} for the Text Template
                    int nHelpLink = 1;
                    foreach (IMoveOutHelp moveOutHelp in moveOutHelpCollection)
                    {
                        // Adds one numbered slot per link, with the heading staying in slot 0. Two
                        // links turn "{0}" into "{0} {1} {2}".
                        templateText = templateText + " {" + nHelpLink + "}";
                        // The id ends in "_" plus the knowledge base key so the parameterless
                        // OnClickHelpLink can read it. The label goes to the current parent, which
                        // callers set to the heading template.
                        result += dynamicGUI.AddLabel("lblHelpLink" + moveOutHelp.MoveOutHelpKey + "_" + moveOutHelp.KnowledgeBase.KnowledgeBaseKey,
                                                        "<font color=Green>" + moveOutHelp.HelpLinkText + "</font>", "OnClickHelpLink", true,
                                                        DynamicGUI.ControlAlignment.Center, false, 0, "Help Link", true);
                        nHelpLink++;
                    }
                }

                // Set the Text Template to render the Help Link labels
                if (result.IsSuccess && moveOutHelpCollection.Count > 0)
                {
                    // The template text is replaced only when at least one link exists; with none,
                    // the heading keeps "{0}".
                    result += dynamicGUI.SetTextTemplateText(textTemplateID, templateText);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutHelp Collection component is null in RenderCancelHelpLinks().");
            }

            return result;
        }
        #endregion
        
        #region RenderCancelMoveOutException()
        /// <summary>
        /// Render the cancel mov-out exception.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="cancelMoveOutExceptionType">Type of the cancel move out exception.</param>
        /// <returns>result.Success(), if the cancel move out exception page is rendered successfully.
        /// Else, result.Failure().</returns>
        private Result RenderCancelMoveOutException(IAccount account, CancelMoveOutExceptionType cancelMoveOutExceptionType, string exceptionMessage)
        {
            Result result = Result.Success;

            if (cancelMoveOutExceptionType == CancelMoveOutExceptionType.None)
            {
                // With no exception, the placeholder gets the blank page so an earlier exception
                // message does not remain.
                result += this.SwapView("uccMoveOutException", PagePath + "/" + BLANK_PAGE);
            }
            else
            {
                // Swapped in before FindControl, because "gaModifyAccountException" lives inside
                // the exception control.
                result += this.SwapView("uccMoveOutException", PagePath + "/" + MOVEOUTEXCEPTION_PAGE);

                if (result.IsSuccess)
                {
                    GroupArea cancelMoveOutException = FindControl("gaModifyAccountException") as GroupArea;
                    if (cancelMoveOutException != null)
                    {
                        cancelMoveOutException.Controls.Clear();
                        DynamicGUI dynamicGUI = new DynamicGUI(cancelMoveOutException);

                        dynamicGUI.SetToDefaultParent();
                        result += dynamicGUI.AddTextTemplate("ttCancelMoveOutException", "{0}", 800, DynamicGUI.ControlAlignment.Left, true);

                        if (result.IsSuccess)
                        {
                            string templateText = NullDefault.StringDefault;

                            if (cancelMoveOutExceptionType == CancelMoveOutExceptionType.AdministrativeHold)
                            {
                                string moveOutReason = NullDefault.StringDefault;
                                // Prefers the hold reason description and falls back to its code
                                // when the description is empty.
                                if (account.MoveOutAdministrativeHoldReason.Description.Length > 0)
                                {
                                    moveOutReason = account.MoveOutAdministrativeHoldReason.Description;
                                }
                                else
                                {
                                    moveOutReason = account.MoveOutAdministrativeHoldReason.Code;
                                }

                                // The hold date, the name of whoever placed the hold and the
                                // reason fill the three placeholders of "AdministrationHold".
                                templateText = ServerApplication.Strings.LoadLocalString("AdministrationHold", this,
                                                                                            new string[] { account.MoveOutAdministrativeHoldDateTime.ToShortDateString(), 
                                                                                                           account.MoveOutAdministrativeHoldBy.Name, moveOutReason });
                            }
                            else if (cancelMoveOutExceptionType == CancelMoveOutExceptionType.ActiveAccountAtAddress)
                            {
                                // The caller formats this text, because only the caller knows the
                                // other active account.
                                templateText = exceptionMessage;
                            }

                            dynamicGUI.SetParent("ttCancelMoveOutException");
                            result += dynamicGUI.AddLabel("lblCancelMoveOutException", templateText, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the cancel move-out exception grouparea in RenderCancelMoveOutException().");
                    }
                }
            }

            return result;
        }
        #endregion

        #region RenderCancelServiceMoveOutRequest()
        /// <summary>
        /// Render the cancel service move-out request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <param name="moveOutRequestDataRow">The move out request data row.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if the cancel service move-out request is rendered successfully.
        /// Else, result.Failure().</returns>
        private Result RenderCancelServiceMoveOutRequest(IAccountService accountService, IMoveOutSetup moveOutSetup, DataRow moveOutRequestDataRow, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            // The stored name is written by BuildMoveOutRequest; any other text makes Enum.Parse
            // throw.
            RequestType moveOutRequestType = (RequestType)System.Enum.Parse(typeof(RequestType), Converter.CastToString(moveOutRequestDataRow["MoveOutRequestType"]));
            // Finalized rows show scenario D and service request rows take the service request
            // path. Any other type is treated as a work order.
            if (moveOutRequestType == RequestType.Finalized)
            {
                result += RenderCancelMoveOutRequestScenarioD(accountService, dynamicGUI);
            }
            else if (moveOutRequestType == RequestType.ServiceRequest)
            {
                result += RenderCancelServiceServiceRequest(accountService, moveOutSetup, 
                                                            Converter.CastToInt(moveOutRequestDataRow["ServiceRequestNumber"]), dynamicGUI);
            }
            else
            {
                result += RenderCancelServiceWorkOrder(accountService, moveOutSetup, 
                                                        Converter.CastToInt(moveOutRequestDataRow["WorkOrderNumber"]), dynamicGUI);
            }
            
            return result;
        }
        #endregion
        
        #region RenderCancelServices()
        /// <summary>
        /// Render the cancel services part of the page.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <returns>result.Success(), if the cancel services is rendered successfully.
        /// Else, result.Failure().</returns>
        private Result RenderCancelServices(IAccount account, IMoveOutSetup moveOutSetup)
        {
            Result result = Result.Success;

            // The request table is built once and kept in state. Re-renders after Yes or No reuse
            // it; it is rebuilt only after CleanUpStateSettings clears it.
            DataTable moveOutRequestDataTable = GetStateValue(MOVEOUTREQUEST_STATEVALUE) as DataTable;
            if (moveOutRequestDataTable == null)
            {
                // Create the move-out request datatable
                result += CreateMoveOutRequest(out moveOutRequestDataTable);
                if (result.IsSuccess)
                {
                    // Building also clears and reloads account.AccountServices, so the rendering
                    // loop walks the same services the rows were built from.
                    result += BuildMoveOutRequests(account, ref moveOutRequestDataTable);
                }

                if (result.IsSuccess)
                {
                    // Save the move-out request datatable in state value
                    SaveStateValue(MOVEOUTREQUEST_STATEVALUE, moveOutRequestDataTable);
                }
            }

            if (result.IsSuccess)
            {
                if (moveOutRequestDataTable.Rows.Count > 0)
                {
                    // Render cancel service section
                    result += RenderServicesSection(account, moveOutSetup, moveOutRequestDataTable);
                }
                else
                {
                    result += this.SwapView("uccCancelConfigurableSection" + moveOutSetup.CancelServicesSectionOrder, PagePath + "/" + BLANK_PAGE);
                }
            }

            return result;
        }

        /// <summary>
        /// Determines if the move out request has  to be added to the page
        /// </summary>
        /// <param name="accountService">Account Service</param>
        /// <param name="moveOutRequestDataRow">Move out requests</param>
        /// <param name="addService">True if a service has to be added else false</param>
        /// <returns></returns>
        private Result AddServiceOnPage(IAccountService accountService, DataRow moveOutRequestDataRow, out bool addService)
        {
            Result result = Result.Success;
            bool isMasterMoveOut = accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn;
            addService = false;

            // Whether the service is shown is decided from its first row only.
            RequestType moveOutRequestType = (RequestType)System.Enum.Parse(typeof(RequestType), Converter.CastToString(moveOutRequestDataRow["MoveOutRequestType"]));
            // Finalized, resolved and completed requests are shown only for services whose
            // move-out request differs from move-in. Otherwise the action is reset to None, so the
            // service also drops out of the confirmation list.
            if (moveOutRequestType == RequestType.Finalized)
            {
                if (isMasterMoveOut)
                {
                    addService = true;
                }
                else
                {
                    accountService.PerformAction = AccountServiceAction.None;
                }
            }
            else if (moveOutRequestType == RequestType.ServiceRequest)
            {
                IServiceRequest serviceRequest = ServerApplication.NewComponent(SERVICEREQUEST_MONIKER, CurrentUser) as IServiceRequest;

                if (serviceRequest != null)
                {
                    serviceRequest.ServiceRequestNumber = Converter.CastToInt(moveOutRequestDataRow["ServiceRequestNumber"]);
                    result += serviceRequest.LoadByKey();

                    // A failed load leaves addService false and returns the failure. A record that
                    // is not found leaves it false with a successful result, so the service is
                    // skipped without an error.
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (serviceRequest.IsResolved)
                        {
                            if (isMasterMoveOut)
                            {
                                addService = true;
                            }
                            else
                            {
                                accountService.PerformAction = AccountServiceAction.None;
                            }
                        }
                        else
                        {
                            DateTime scheduledDate = serviceRequest.ScheduledStartDateTime;
                            if (scheduledDate.Date <= ServerApplication.GetDateToday())
                            {
                                addService = true;
                            }
                            else
                            {
                                addService = true;
                            }
                        }
                    }
                }
            }
            else if (moveOutRequestType == RequestType.WorkOrder)
            {
                // WorkOrder
                IWorkOrder workOrder = ServerApplication.NewComponent(WORKORDER_MONIKER, CurrentUser) as IWorkOrder;

                if (workOrder != null)
                {
                    workOrder.WorkOrderNumber = Converter.CastToInt(moveOutRequestDataRow["WorkOrderNumber"]);
                    result += workOrder.LoadByKey();
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (workOrder.IsCompleted)
                        {
                            if (isMasterMoveOut)
                            {
                                addService = true;
                            }
                            else
                            {
                                accountService.PerformAction = AccountServiceAction.None;
                            }
                        }
                        else
                        {
                            if (workOrder.ScheduledDateTime.Date <= ServerApplication.GetDateToday())
                            {
                                addService = true;
                            }
                            else
                            {
                                addService = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        private Result RenderCancelServices(IAccount account, IMoveOutSetup moveOutSetup, DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            bool addService;
            bool isHeadingRendered = false;
            GroupArea cancelService = this.FindControl("gaModifyServices") as GroupArea;

            if (cancelService != null)
            {
                // Clearing first means a re-render after Yes or No rebuilds the area instead of
                // adding controls with the same ids a second time.
                cancelService.Controls.Clear();

                DynamicGUI dynamicGUI = new DynamicGUI(cancelService);

                foreach (IAccountService accountService in account.AccountServices)
                {
                    int accountServiceKey = accountService.AccountServiceKey;
                    // The filter uses the integer key, e.g. "AccountServiceKey = 42". A service
                    // with no row is skipped because addService stays false.
                    DataRow[] moveOutRequestDataRows = moveOutRequestDataTable.Select("AccountServiceKey = " + accountServiceKey);

                    // Reset for each service so that a true value from the previous service does
                    // not carry over when this one has no rows.
                    addService = false;

                    if (moveOutRequestDataRows != null && moveOutRequestDataRows.Length > 0)
                    {
                        result += AddServiceOnPage(accountService, moveOutRequestDataRows[0], out addService);

                        // The heading is rendered once, just before the first service that will be
                        // shown. A section with no visible service therefore has no heading.
                        if (result.IsSuccess && !isHeadingRendered)
                        {
                            if (addService)
                            {
                                result += RenderCancelServicesHeading();
                                isHeadingRendered = true;
                            }
                        }
                    }

                    if (result.IsSuccess)
                    {
                        if (addService)
                        {
                            ColorGroupArea cancelServiceColorGroupArea;
                            // The id "cgaCancelService" plus the key is also the parent that
                            // scenario B looks up for its second template, so the two must stay in
                            // step.
                            result += CreateColorGroupArea("cgaCancelService" + accountServiceKey,
                                                            accountService.ServiceOptions.ServiceDefinition.Service,
                                                            (ColorGroupArea.TitleBarColor)accountService.ServiceOptions.TitleBarColor,
                                                            out cancelServiceColorGroupArea);

                            // The Learn More button is added only when a knowledge base key above
                            // 1 is configured for the service.
                            if (result.IsSuccess && accountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey > 1)
                            {
                                Button learnMoreButtonControl;
                                result += CreateButton("btnCancelServiceLearnMore" + accountServiceKey,
                                                                        NullDefault.StringDefault,
                                                                        "OnClickHelpLink",
                                                                        false,
                                                                        NullDefault.StringDefault,
                                                                        "Billing\\Account\\Move Out Account\\LearnMore.gif",
                                                                        "Billing\\Account\\Move Out Account\\LearnMore_mouseover.gif",
                                                                        "Billing\\Account\\Move Out Account\\LearnMore.gif",
                                                                        "Learn More Help Link on this Service",
                                                                        out learnMoreButtonControl);

                                if (result.IsSuccess)
                                {
                                    // The key travels as the server rule parameter and reaches the
                                    // OnClickHelpLink overload that takes a string.
                                    learnMoreButtonControl.ServerRuleParameter = Converter.CastToString(accountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey);
                                    cancelServiceColorGroupArea.PositionedControls.Add(learnMoreButtonControl);
                                    cancelServiceColorGroupArea.HeaderButtons.Add(learnMoreButtonControl.ID);
                                }
                            }

                            if (result.IsSuccess)
                            {
                                dynamicGUI.SetToDefaultParent();
                                result += dynamicGUI.AddColorGroupArea(cancelServiceColorGroupArea);
                                // Makes the new color area the parent, so everything the scenario
                                // methods add lands inside this service's area.
                                dynamicGUI.SetParent(cancelServiceColorGroupArea.ID);
                            }

                            if (result.IsSuccess)
                            {
                                // Only the first row of the service is rendered, the same row
                                // AddServiceOnPage checked.
                                result += RenderCancelServiceMoveOutRequest(accountService, moveOutSetup, moveOutRequestDataRows[0], dynamicGUI);
                            }

                            if (result.IsSuccess)
                            {
                                accountService.IsRendered = true;
                            }
                        }
                    }

                    // Break if there is a result failure
                    if (!result.IsSuccess)
                    {
                        break;
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the cancel services grouparea in RenderCancelServices().");
            }

            return result;
        }
        #endregion
        
        #region RenderCancelServicesHeading()
        /// <summary>
        /// Render the heading on the Cancel Services section along with the help links.
        /// </summary>
        /// <returns>result.Success(), if the heading and help links are successfully rendered.
        /// Else, result.Failure().</returns>
        private Result RenderCancelServicesHeading()
        {
            Result result = Result.Success;

            GroupArea cancelServicesHeading = FindControl("gaModifyServicesHeading") as GroupArea;
            if (cancelServicesHeading != null)
            {
                string templateText = "{0}";
                cancelServicesHeading.Controls.Clear();

                DynamicGUI dynamicGUI = new DynamicGUI(cancelServicesHeading);

                dynamicGUI.SetToDefaultParent();
                result += dynamicGUI.AddTextTemplate("ttCancelServicesHeading", "{0}", 600, DynamicGUI.ControlAlignment.Left, true);

                if (result.IsSuccess)
                {
                    dynamicGUI.SetParent("ttCancelServicesHeading");
                    result += dynamicGUI.AddLabel("lblCancelServicesHeading", "<b>" + ServerApplication.Strings.LoadLocalString("Services", this) + "</b>",
                                                    NullDefault.StringDefault, true,DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                }

                if (result.IsSuccess)
                {
                    result += RenderCancelHelpLinks(dynamicGUI, "ttCancelServicesHeading", templateText, MoveOutHelpLines.CancelServices);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the cancel services heading grouparea in RenderCancelServicesHeading().");
            }

            return result;
        }
        #endregion
        
        #region RenderCancelServiceWorkOrder()
        /// <summary>
        /// Cancels the service work order.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <param name="workOrderNumber">The work order number.</param>
        /// <returns>result.Success(), if the work order details are loaded into the modal window.
        /// Else, result.Failure().</returns>
        private Result RenderCancelServiceWorkOrder(IAccountService accountService, IMoveOutSetup moveOutSetup, int workOrderNumber, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            IWorkOrder workOrder = ServerApplication.NewComponent(WORKORDER_MONIKER, CurrentUser) as IWorkOrder;
            if (workOrder != null)
            {
                workOrder.WorkOrderNumber = workOrderNumber;
                result += workOrder.LoadByKey();
                if (result.IsSuccess)
                {
                    if (!result.IsNoDataFound)
                    {
                        // Same split as for service requests: completed goes to A with the
                        // completion date, pending through today to B, and later to C.
                        if (workOrder.IsCompleted)
                        {
                            result += RenderCancelMoveOutRequestScenarioA(accountService, workOrder.CompletedDateTime.Date, dynamicGUI);
                        }
                        else
                        {
                            DateTime scheduledDate = workOrder.ScheduledDateTime;
                            if (scheduledDate.Date <= ServerApplication.GetDateToday())
                            {
                                result += RenderCancelMoveOutRequestScenarioB(accountService, workOrder.ScheduledDateTime.Date, dynamicGUI);
                            }
                            else
                            {
                                result += RenderCancelMoveOutRequestScenarioC(accountService, workOrder.ScheduledDateTime.Date, dynamicGUI);
                            }
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "Could not retrieve WorkOrder record in RenderCancelServiceWorkOrder().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load failed for WorkOrder component in RenderCancelServiceWorkOrder().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "WorkOrder component is null in RenderCancelServiceWorkOrder().");
            }

            return result;
        }
        #endregion

        #region RenderConfigurableSections()
        /// <summary>
        /// Render the configurable sections (as setup in the Move Out Setup).
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the configurable sections are successfully rendered in the correct order.  Else, result.Failure().</returns>
        private Result RenderConfigurableSections(IAccount account)
        {
            Result result = Result.Success;

            IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                // Positions 1 and 2 are visited in turn, and each section renders when its
                // configured order equals the position. An order outside 1 to 2 never renders;
                // with equal orders, contact comes first.
                for (int i = 1; i <= 2; ++i)
                {
                    // Render the configurable section in the appropriate section order as setup in move-out setup
                    if (result.IsSuccess)
                    {
                        // The order number also names the placeholder, e.g. order 2 fills
                        // "uccCancelConfigurableSection2".
                        if (i == moveOutSetup.CancelConfirmContactSectionOrder)
                        {
                            result += RenderCancelContact(account, moveOutSetup);
                        }
                    }

                    if (result.IsSuccess)
                    {
                        if (i == moveOutSetup.CancelServicesSectionOrder)
                        {
                            result += RenderCancelServices(account, moveOutSetup);
                        }
                    }

                    // Break if there is a result failure
                    if (!result.IsSuccess)
                    {
                        break;
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutSetup component is null in RenderConfigurableSections().");
            }

            return result;
        }
        #endregion

        #region RenderMoveOutDate()
        /// <summary>
        /// Render the move-out date.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the move-out date is successfully rendered.  Else, result.Failure().</returns>
        private Result RenderMoveOutDate(IAccount account)
        {
            Result result = Result.Success;

            Label moveOutDateLabel = FindControl("lblMoveOutDate1") as Label;
            if (moveOutDateLabel != null)
            {
                string templateText = NullDefault.StringDefault;

                // Date is in the past two dates:  (Yesterday and Today)
                DateTime today = ServerApplication.GetDateToday();
                // Yesterday, today and tomorrow show as words; any other date shows as a long
                // date.
                if (account.MoveOutDate.CompareTo(today.AddDays(-1)) == 0)
                {
                    templateText = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);

                }
                else if (account.MoveOutDate.CompareTo(ServerApplication.GetDateToday()) == 0)
                {
                    templateText = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
                }
                else if (account.MoveOutDate.CompareTo(today.AddDays(1)) == 0)
                {
                    // Date is in the future:  (Tomorrow)
                    templateText = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
                }
                else
                {
                    templateText = account.MoveOutDate.ToLongDateString();
                }

                // The move out date has passed, and the account has been finalled.
                if (account.Status == AccountStatus.Final)
                {
                    // Move-Out Date: Yesterday, Today, Tomorrow or a particular date.
                    moveOutDateLabel.Text = ServerApplication.Strings.LoadLocalString("MovedOutDateText", this, new string[] { "<b>" + templateText + "</b>" });
                }
                else
                {
                    // Accounts that are not final get the scheduled wording; final accounts get
                    // the moved-out wording. The date is bold in both.
                    moveOutDateLabel.Text = ServerApplication.Strings.LoadLocalString("ScheduledMovedOutDateText", this, new string[] { "<b>" + templateText + "</b>" });
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the move-out date grouparea in RenderMoveOutDate().");
            }

            return result;
        }
        #endregion

        #region RenderServiceAddress()
        /// <summary>
        /// Render the service address.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the service address is successfully rendered.  Else, result.Failure().</returns>
        private Result RenderServiceAddress(IAccount account)
        {
            Result result = Result.Success;

            Label serviceAddress2Label = FindControl("lblServiceAddress2") as Label;
            if (serviceAddress2Label != null)
            {
                string addressString = NullDefault.StringDefault;
                result += account.Address.AsString(ref addressString);
                if (result.IsSuccess)
                {
                    // The address is encoded because the label text is written as HTML with bold
                    // tags around it.
                    serviceAddress2Label.Text = "<b>" + HttpUtility.HtmlEncode(addressString) + "</b>";
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the move-out service address label in RenderServiceAddress().");
            }

            return result;
        }
        #endregion

        #region RenderServicesSection()
        /// <summary>
        /// Render the services section.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="moveOutSetup">The move out setup.</param>
        /// <param name="moveOutRequestDataTable">The move out request data table.</param>
        /// <returns>result.Success() if the services section is rendered successfully.
        /// Else, result.Failure().</returns>
        private Result RenderServicesSection(IAccount account, IMoveOutSetup moveOutSetup, DataTable moveOutRequestDataTable)
        {
            Result result = Result.Success;

            // The services control must be swapped in before RenderCancelServices, because
            // "gaModifyServices" exists only inside that control.
            result += this.SwapView("uccCancelConfigurableSection" + moveOutSetup.CancelServicesSectionOrder, PagePath + "/" + "MoveOutAccountModifyServices.ascx");
            if (result.IsSuccess)
            {
                result += RenderCancelServices(account, moveOutSetup, moveOutRequestDataTable);
            }

            return result;
        }
        #endregion
        
        #region SetCancelMoveOutDoneRule()
        /// <summary>
        /// Set the click event to the Done button to perform the Cancel Move Out Account.
        /// </summary>
        /// <returns>result.Success() if the click event handler is added to the Done button.
        /// Else, result.Failure().</returns>
        private Result SetCancelMoveOutDoneRule()
        {
            Result result = Result.Success;

            Button doneButton = FindControl("btnDone") as Button;
            if (doneButton != null)
            {
                doneButton.ClickRuleId = "OnClickCancelMoveOutDone";
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the done button in SetCancelMoveOutDoneRule().");
            }

            return result;
        }
        #endregion
        
        #region UpdateMoveOutRequestStatus()
        /// <summary>
        /// Update the move-out request status.
        /// </summary>
        /// <param name="accountServiceAction">The account service action.</param>
        /// <returns>result.Success() if the action is set and the services section is rendered again.
        /// Else, result.Failure().</returns>
        private Result UpdateMoveOutRequestStatus(AccountServiceAction accountServiceAction)
        {
            Result result = Result.Success;

            // Get the button full ID to parse out the AccountServiceKey
            string[] sourceID = this.VContext.SourceID.Split('_');
            int accountServiceKey = 1;
            if (sourceID.Length > 0)
            {
                // Label ids such as "lblServiceRequestB4_42" end in the account service key, so
                // this yields 42.
                accountServiceKey = Converter.CastToInt(sourceID[sourceID.Length - 1]);
            }

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            if (account != null)
            {
                foreach (IAccountService accountService in account.AccountServices)
                {
                    // Every service with that key gets the action, since the loop does not stop at
                    // the first match.
                    if (accountService.AccountServiceKey.Equals(accountServiceKey))
                    {
                        accountService.PerformAction = accountServiceAction;
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in UpdateMoveOutRequestStatus().");
            }

            if (result.IsSuccess)
            {
                IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
                object value = GetStateValue(MOVEOUTREQUEST_STATEVALUE);

                // Both checks always run, so a missing setup and a missing table each add their
                // own error.
                if (moveOutSetup == null)
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutSetup component is null in UpdateMoveOutRequestStatus().");
                }

                if (value == null)
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Could not retrieve state value in UpdateMoveOutRequestStatus().");
                }

                if (result.IsSuccess)
                {
                    // Re-renders the services section from the stored table, so the Yes and No
                    // links reflect the new action.
                    result += RenderServicesSection(account, moveOutSetup, value as DataTable);
                }
            }

            return result;
        }		
		#endregion

        #region CONFIRMATION MODAL WINDOW
        #region OnClickCancelConfirmation()
        /// <summary>
        /// Handles the click event for the Back button in the Confirmation page.
        /// </summary>
        /// <returns>result.Success(), if the modal window returns to the Cancel Move Out Account page.
        /// Else, result.Failure().</returns>
        public Result OnClickCancelConfirmation()
        {
            // CloseView(false) closes only the confirmation window and returns to the Cancel Move
            // Out Account window.
            Result result = Result.Success;

            // Close the confirmation modal window
            result += this.CloseView(false);

            return result;
        }
        #endregion

        #region OnClickContinueConfirmation()
        /// <summary>
        /// Handles the click event for the Continue button in the Confirmation page.
        /// </summary>
        /// <returns>result.Success(), if the Cancel Move Out Account request is successfully processed.
        /// Else, result.Failure().</returns>
        public Result OnClickContinueConfirmation()
        {
            Result result = Result.Success;

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            IContact contact = CompList.GetByID(CONTACT) as IContact;

            // The cancel runs on the account's services, whose PerformAction values were set while
            // the services section rendered.
            if (account != null && contact != null)
            {
                // Process the account
                result += account.ProcessCancelMoveOut(account.AccountServices, contact);
                // On failure a message box shows the error, and the windows still close, passing
                // the error text instead of the account to OnCloseCancelMoveOutAccount.
                if (result.IsSuccess)
                {
                    // Close the confirmation modal window including the parent modal window (Cancel Move Out Account)
                    result += CloseModalView("OnCloseCancelMoveOutAccount", account);
                }
                else
                {
                    // Display the error message when processing the cancel move out account
                    result += OpenMessageBox(result.Description, CmdShowMessageBox.MessageBoxType.StandardType, "Cancel Move-Out Account", NullDefault.StringDefault, null, null);

                    // Close the confirmation modal window including the parent modal window (Cancel Move Out Account)
                    result += CloseModalView("OnCloseCancelMoveOutAccount", result.Description);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account/Contact component is null in OnClickContinueConfirmation().");
            }

            return result;
        }
		#endregion

		#region RenderConfirmationPage()
        /// <summary>
        /// Renders the confirmation page.
        /// </summary>
        /// <returns>result.Success(), if the page is successfully rendered.  Else, result.Failure().</returns>
		private Result RenderConfirmationPage()
		{
            Result result = Result.Success;

            IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
            if (account != null)
            {
                GroupArea confirmationMessageGroupArea = FindControl("gaCancelConfirmationMessage") as GroupArea;
                if (confirmationMessageGroupArea != null)
                {
                    confirmationMessageGroupArea.Controls.Clear();

                    DynamicGUI dynamicGUI = new DynamicGUI(confirmationMessageGroupArea);
                    dynamicGUI.SetToDefaultParent();

                    // Rendered in this order: date, services, then message.
                    result += RenderConfirmationMoveOutDate(dynamicGUI, account);

                    if (result.IsSuccess)
                    {
                        result += RenderConfirmationServices(dynamicGUI, confirmationMessageGroupArea.ID, account);
                    }

                    if (result.IsSuccess)
                    {
                        // The parent is reset because RenderConfirmationServices leaves it on the
                        // last service template.
                        dynamicGUI.SetParent(confirmationMessageGroupArea.ID);
                        result += RenderConfirmationMessage(dynamicGUI);
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Could not find the confirmation message grouparea in RenderConfirmationPage().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in RenderConfirmationPage().");
            }

			return result;
		}
		#endregion

        #region RenderConfirmationMessage()
        /// <summary>
        /// Renders the confirmation message.
        /// </summary>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if the confirmation message is successfully rendered.  Else, result.Failure().</returns>
        private Result RenderConfirmationMessage(DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                // The message is shown only when the configured text is not empty.
                if (moveOutSetup.CancelConfirmationMessage.Text.Length > 0)
                {
                    result += dynamicGUI.AddTextTemplate("ttCancelConfirmationMessage", "{0}", 540, DynamicGUI.ControlAlignment.Center, true);

                    if (result.IsSuccess)
                    {
                        dynamicGUI.SetParent("ttCancelConfirmationMessage");
                        result += dynamicGUI.AddLabel("lblCancelConfirmationMessage", moveOutSetup.CancelConfirmationMessage.Text, NullDefault.StringDefault,
                                                        true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutSetup component is null in RenderConfirmationMessage().");
            }

            return result;
        }
        #endregion

        #region RenderConfirmationMoveOutDate()
        /// <summary>
        /// Renders the confirmation move out date.
        /// </summary>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the confirmation move out date is successfully rendered.  Else, result.Failure().</returns>
        private Result RenderConfirmationMoveOutDate(DynamicGUI dynamicGUI, IAccount account)
        {
            Result result = Result.Success;

            string addressString = NullDefault.StringDefault;
            result += account.Address.AsString(ref addressString);
            if (result.IsSuccess)
            {
                result += dynamicGUI.AddTextTemplate("ttConfirmationCancelMoveOutDate", "{0}", 540, DynamicGUI.ControlAlignment.Center, true);
            }

            if (result.IsSuccess)
            {
                dynamicGUI.SetParent("ttConfirmationCancelMoveOutDate");
                // The long date is bold and the address is encoded; this page has no yesterday or
                // today wording.
                string templateText = ServerApplication.Strings.LoadLocalString("ConfirmationCancelMoveOutDate", this, new string[] {
                "<b>" + account.MoveOutDate.ToLongDateString() + "</b>", HttpUtility.HtmlEncode(addressString) });

                result += dynamicGUI.AddLabel("lblConfirmationCancelMoveOutDate", templateText,
                                               NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
            }

            return result;
        }
        #endregion

        #region RenderConfirmationMoveOutRequest()
        /// <summary>
        /// Renders the confirmation move out request.
        /// </summary>
        /// <param name="accountService">The account service.</param>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <returns>result.Success(), if the confirmation move out request for each service is successfully rendered.  Else, result.Failure().</returns>
        private Result RenderConfirmationMoveOutRequest(IAccountService accountService, DynamicGUI dynamicGUI)
        {
            Result result = Result.Success;

            string templateText = NullDefault.StringDefault;
            // Start lists the new request and Cancel lists the cancellation. Any other action
            // leaves the text empty.
            if (accountService.PerformAction == AccountServiceAction.Start)
            {
                templateText = ServerApplication.Strings.LoadLocalString(DetermineResourceString(accountService, "ConfirmationStartService"), this, new string[] { 
                    accountService.ServiceOptions.MoveInRequestText,
                    ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this),
                    accountService.ServiceOptions.ServiceDefinition.Service
                });
            }
            else if (accountService.PerformAction == AccountServiceAction.Cancel)
            {
                templateText = ServerApplication.Strings.LoadLocalString("ConfirmationCancelService", this, new string[] { 
                    accountService.ServiceOptions.MoveOutRequestText, accountService.ServiceOptions.ServiceDefinition.Service
                });
            }

            result += dynamicGUI.AddLabel("lblConfirmationMoveOutRequest_" + accountService.AccountServiceKey, templateText,
                                            NullDefault.StringDefault, false, DynamicGUI.ControlAlignment.Center, true, 0, NullDefault.StringDefault, true);

            return result;
        }
        #endregion

        #region RenderConfirmationServices()
        /// <summary>
        /// Renders the confirmation services.
        /// </summary>
        /// <param name="dynamicGUI">The dynamic GUI.</param>
        /// <param name="parentGroupAreaID">The parent group area ID.</param>
        /// <param name="account">The account.</param>
        /// <returns>result.Success(), if the confirmation services are successfully rendered.  Else, result.Failure().</returns>
        private Result RenderConfirmationServices(DynamicGUI dynamicGUI, string parentGroupAreaID, IAccount account)
        {
            Result result = Result.Success;

            foreach (IAccountService accountService in account.AccountServices)
            {
                // Only services set to Cancel or Start are listed; None is skipped.
                if (accountService.PerformAction == AccountServiceAction.Cancel || accountService.PerformAction == AccountServiceAction.Start)
                {
                    string textTemplateID = "ttConfirmationService" + accountService.AccountServiceKey;

                    // The parent is reset for each service so that the templates sit side by side
                    // under the group area.
                    dynamicGUI.SetParent(parentGroupAreaID);
                    result += dynamicGUI.AddTextTemplate(textTemplateID, "{0}", 540, DynamicGUI.ControlAlignment.Center, true);

                    if (result.IsSuccess)
                    {
                        dynamicGUI.SetParent(textTemplateID);
                        result += RenderConfirmationMoveOutRequest(accountService, dynamicGUI);
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion

        #region LearnMore KnowledgeBase
        /// <summary>
        /// Handles the click event for the Help Link on the page.
        /// </summary>
        /// <returns>result.Success(), if Help Link is successfully opened.
        /// Else, result.Failure().</returns>
        public Result OnClickHelpLink()
        {
            Result result = Result.Success;

            // Get the button full ID to parse out the KnowledgeBaseKey
            string[] ids = this.VContext.SourceID.Split('_');
            // The last segment of the id is the key, e.g. "lblHelpLink7_15" gives 15.
            int knowledgeBaseKey = Converter.CastToInt(ids[ids.Length - 1]);

            // Keys 0 and 1 open nothing and return success.
            if (knowledgeBaseKey != 1 && knowledgeBaseKey != 0)
            {
                result += DisplayKnowledgebaseDetails(knowledgeBaseKey);
            }

            return result;
        }

        /// <summary>
        /// Handles the click event for the Help Link on the page.
        /// </summary>
        /// <param name="p_sKnowledgeBaseKey">The Knowledge Base key to create an instance of KnowledgeBase component to determine the Source.</param>
        /// <returns>result.Success(), if Help Link is successfully opened.
        /// Else, result.Failure().</returns>
        public Result OnClickHelpLink(string p_sKnowledgeBaseKey)
        {
            Result result = Result.Success;

            int knowledgeBaseKey = Converter.CastToInt(p_sKnowledgeBaseKey);

            // A key of 1 opens nothing. The key arrives as the Learn More button's server rule
            // parameter.
            if (knowledgeBaseKey != 1)
            {
                result += DisplayKnowledgebaseDetails(knowledgeBaseKey);
            }

            return result;
        }

        /// <summary>
        /// Displays KnowledgeBase Details in a Modal Window
        /// </summary>
        /// <param name="p_iKnowledgeBaseKey"></param>
        /// <returns></returns>
        private Result DisplayKnowledgebaseDetails(int p_iKnowledgeBaseKey)
        {
            Result result = Result.Success;

            IKnowledgeBase knowledgeBase = NewComponent(KNOWLEDGEBASE_MONIKER, CurrentUser) as IKnowledgeBase;
            if (knowledgeBase != null)
            {
                knowledgeBase.KnowledgeBaseKey = p_iKnowledgeBaseKey;
                result += knowledgeBase.LoadByKey();
                if (result.IsSuccess)
                {
                    if (!result.IsNoDataFound)
                    {
                        result += OpenKnowledgeBaseHelpLink(ref knowledgeBase);
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "No data found for knowledgebase in DisplayKnowledgebaseDetails().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load failed for knowledgebase in DisplayKnowledgebaseDetails().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null component for KnowledgeBase in DisplayKnowledgebaseDetails().");
            }

            return result;
        }

        /// <summary>
        /// Handles the click event for the Learn More Help Link on the page.
        /// </summary>
        /// <param name="p_objKnowledgeBase">The Knowledge Base component to determine the Source</param>
        /// <returns>result.Success(), if the help link is successfully opened.  Else, result.Failure().</returns>
        private Result OpenKnowledgeBaseHelpLink(ref IKnowledgeBase p_objKnowledgeBase)
        {
            Result result = Result.Success;

            // Types not listed open nothing and leave the result successful.
            switch (p_objKnowledgeBase.Type)
            {
                case Welririx.CRM.Type.WebSite:
                    result += OpenBrowserWindow(p_objKnowledgeBase.AttachedData);
                    break;
                case Welririx.CRM.Type.Intranet:
                case Welririx.CRM.Type.File:
                    // Paths are trimmed and their backslashes turned into forward slashes before
                    // opening, so "docs\a.htm" becomes "docs/a.htm".
                    result += OpenBrowserWindow(p_objKnowledgeBase.AttachedData.Trim().Replace(@"\", "/"));
                    break;
                case Welririx.CRM.Type.Message:
                    // The filtered text is written back to the component before it is displayed.
                    p_objKnowledgeBase.Text = p_objKnowledgeBase.GetFilteredText();                    
                    result += OpenTextWindow(p_objKnowledgeBase.Text);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Opens the Modal window with the Knowledge Base Url specified.
        /// </summary>
        /// <param name="p_sKnowledgeBaseURL">The Url to display in the Modal window.</param>
        /// <returns>result.Success(), if the browser window command is added.  Else, result.Failure().</returns>
        private Result OpenBrowserWindow(string p_sKnowledgeBaseURL)
        {
            Result result = Result.Success;

            // The child browser opens at 800 by 600 pixels.
            result += Page.AddCommand(new CmdOpenChildBrowser(p_sKnowledgeBaseURL, 800, 600));

            return result;
        }

        /// <summary>
        /// Opens a message box with the Knowledge Base text specified.
        /// </summary>
        /// <param name="p_sKnowledgeBaseText">The text to display in the message box.</param>
        /// <returns>result.Success(), if the message box is opened.  Else, result.Failure().</returns>
        private Result OpenTextWindow(string p_sKnowledgeBaseText)
        {
            Result result = Result.Success;

            result += OpenMessageBox(p_sKnowledgeBaseText, CmdShowMessageBox.MessageBoxType.ScrollableCancelType, 800, 600, true, "Move Out Account", NullDefault.StringDefault);

            return result;
        }
        #endregion
	}
}
