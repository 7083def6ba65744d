/*
 * Drives a modal dialog that changes an account's move-out date, followed by a confirmation dialog
 * that applies the change. InitView loads the account and opens the dialog, and InitialLoad
 * renders whichever page the saved page name selects. The click handlers then move the flow
 * forward: check the entered date, render the contact and services sections, let the user choose
 * an action per service, and finally call ProcessModifyMoveOut. Components are shared between
 * requests through CompList, while the move-out request table, the exception flag and the table
 * scenario are kept in applet state.
 */
#region Using Directives

using System;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Business;

using Welririx.CRM;
using Welririx.Billing;
using Welririx.Resources;
using Welririx.WorkManagement;
using Welririx.AssetManagement;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

using Label = Welririx.UI.Web.Controls.Label;
using Button = Welririx.UI.Web.Controls.Button;

#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for ManageModifyMoveOutAccountApplet.
	/// </summary>
	public class ManageModifyMoveOutAccountApplet : ChildVisualApplet
	{

		#region Applet Constants

		/// <summary>
		/// Integer result codes for this applet
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// A component is null.
			/// </summary>
			public static long NULLComponent				= 0;

			/// <summary>
			/// Failed operation.
			/// </summary>
			public static long FAILEDOperation			= 1;

			/// <summary>
			/// Failed loading of data.
			/// </summary>
			public static long FAILEDLoad					= 2;

			/// <summary>
			/// No data found.
			/// </summary>
			public static long NODATAFound				= 3;

			/// <summary>
			/// Unable to find control.
			/// </summary>
			public static long NOTFOUNDControl			= 4;

			/// <summary>
			/// Unable to read resource file.
			/// </summary>
			public static long UNABLEToReadResourceFile	= 5;
		}

		#endregion Applet Constants

		#region Private Constants

		//CompLIst Constants
		private const string ACCOUNT						= "Account";
		/// <summary>
		/// CONTACT and the ids below, like ACCOUNT above, are the CompList keys under which
		/// SetDefaultValues stores components; every GetByID lookup in the handlers must use the
		/// same string.
		/// </summary>
		private const string CONTACT						= "Contact";
		private const string MODIFYACCOUNT					= "ModifyAccount";
		private const string MOVEOUTSETUP					= "MoveOutSetup";
		private const string SERVICEREQUESTS				= "ServiceRequests";
		private const string WORKORDERS						= "WorkOrders";

		//Moniker Constants
		private const string ACCOUNT_MONIKER				= "Welririx.Billing.Account";
		/// <summary>
		/// Type monikers passed to NewComponent; each call is followed by an as-cast, which yields
		/// null when the created object lacks the interface, and every caller checks for that null.
		/// </summary>
		private const string ACCOUNTS_MONIKER				= "Welririx.Billing.AccountCollection";
		private const string CONTACT_MONIKER				= "Welririx.Resources.Contact";
		private const string MOVEOUTHELPS_MONIKER			= "Welririx.Billing.MoveOutHelpCollection";
		private const string MOVEOUTSETUP_MONIKER			= "Welririx.Billing.MoveOutSetup";
		private const string MOVEOUTSETUPS_MONIKER			= "Welririx.Billing.MoveOutSetupCollection";
		private const string KNOWLEDGEBASE_MONIKER			= "Welririx.CRM.KnowledgeBase";
		private const string SERVICEREQUEST_MONIKER			= "Welririx.CRM.ServiceRequest";
		private const string SERVICEREQUESTS_MONIKER		= "Welririx.CRM.ServiceRequestCollection";
		private const string WORKORDER_MONIKER				= "Welririx.WorkManagement.WorkOrder";
		private const string WORKORDERS_MONIKER				= "Welririx.WorkManagement.WorkOrderCollection";

		//Page Constants
		private const string PAGE							= "ManageModifyMoveOutAccount.aspx";
		/// <summary>
		/// The .aspx names are saved under PAGE_STATEVALUE when their modal window opens;
		/// InitialLoad acts only on PAGE and CONFIRMATION_PAGE, so the other saved names render
		/// nothing in this applet.
		/// </summary>
		private const string BLANK_PAGE						= "MoveOutAccountBlank.ascx";
		private const string CONFIRMATION_PAGE				= "MoveOutAccountModifyConfirmation.aspx";
		private const string MOVEOUTEXCEPTION_PAGE			= "MoveOutAccountModifyException.ascx";
		private const string SERVICEREQUESTS_PAGE			= "MoveOutAccountModifyServiceRequests.aspx";
		private const string WORKORDERS_PAGE				= "MoveOutAccountModifyWorkOrders.aspx";

		//GetStateValue Constants
		private const string MOVEOUTREQUEST_STATEVALUE		= "MoveOutRequests";
		private const string PAGE_STATEVALUE				= "PageName";
		private const string MOVEOUTEXCEPTION_STATEVALUE	= "MoveOutException";
		private const string TABLESCENARIO_STATEVALUE		= "Scenario";

		//TableScenario Constants
		private const int TABLESCENARIO_NONE				= 0;
		private const int TABLESCENARIO_READINGS			= 1;
		private const int TABLESCENARIO_REQUESTS			= 2;

		//Window Size Constants
		private const int MOVEOUTACCOUNT_WIDTH				= 870;
		private const int MOVEOUTACCOUNT_HEIGHT				= 750;
		private const int CONFIRMATION_WIDTH				= 675;
		private const int CONFIRMATION_HEIGHT				= 440;
		private const int SERVICESTEXT_WIDTH				= 739;

		#endregion Private Constants

		#region Private Enums

		/// <summary>
		/// An Enum representing a move out day.
		/// </summary>
		private enum MoveOutDay
		{
			/// <summary>
			/// None.
			/// </summary>
			None,

			/// <summary>
			/// Yesterday.
			/// </summary>
			Yesterday,

			/// <summary>
			/// Today.
			/// </summary>
			Today,

			/// <summary>
			/// Tomorrow.
			/// </summary>
			Tomorrow
		}

		/// <summary>
		/// An enum representing a request type.
		/// </summary>
		private enum RequestType
		{
			/// <summary>
			/// None.
			/// </summary>
			None,

			/// <summary>
			/// Finalized.
			/// </summary>
			Finalized,

			/// <summary>
			/// Service request.
			/// </summary>
			ServiceRequest,

			/// <summary>
			/// Work order.
			/// </summary>
			WorkOrder
		}

		/// <summary>
		/// An enum representing a modify move out exception type.
		/// </summary>
		private enum ModifyMoveOutExceptionType
		{
			/// <summary>
			/// No exception.
			/// </summary>
			None,

			/// <summary>
			/// Account is in an administration hold.
			/// </summary>
			AdministrativeHold,

			/// <summary>
			/// Final bill has already been created.
			/// </summary>
			FinalBillAlreadyCreated,

			/// <summary>
			/// Another active account already exists on a for the proposed move-out date.
			/// </summary>
			AlreadyExistsAccount
		}

		#endregion Private Enums

		#region ChildVisualApplet Implementation

		/// <summary>
		/// Gets the url of the page that this applet wraps.
		/// </summary>
		protected override string PageUrl
		{
			// InitView opens this url as the main dialog; the confirmation, service request and
			// work order pages build their own paths from PagePath in the same way.
			get { return this.PagePath + @"/" + PAGE; }
		}

		/// <summary>
		/// Set default values.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			// Components are created only when the base defaults succeed; a component that fails
			// to create or cast is left out of CompList, and the handlers that later look it up
			// report NULLComponent.
			res += base.SetDefaultValues();
			if (res.IsSuccess)
			{
				// Two account components are kept: ACCOUNT is loaded with the real record in
				// InitView, while MODIFYACCOUNT is only given the proposed move-out date in
				// OnClickModifyMoveOutDate, so the original and new dates can be shown side by
				// side.
				IAccount account = ServerApplication.NewComponent(ACCOUNT_MONIKER, CurrentUser) as IAccount;
				if (account != null)
				{
					CompList.Add(account, ACCOUNT);
				}
				IAccount modifyAccount = ServerApplication.NewComponent(ACCOUNT_MONIKER, CurrentUser) as IAccount;
				if (modifyAccount != null)
				{
					CompList.Add(modifyAccount, MODIFYACCOUNT);
				}
				// Filled by LoadAccountContact with the responsible party's contact and handed to
				// ProcessModifyMoveOut on confirmation.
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

				// These two collections are used to list several requests for the multi-row detail
				// pages; the build methods create their own collections instead of using these.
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

			return res;
		}

		/// <summary>
		/// Clean up any state values used on a modal window calling a CloseViewMethod
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Clears every key this applet saves, so a later InitView does not pick up a stale
			// request table, exception flag, scenario or page name.
			base.CleanUpStateSettings();
			ClearStateValue(PAGE_STATEVALUE);
			ClearStateValue(MOVEOUTREQUEST_STATEVALUE);
			ClearStateValue(MOVEOUTEXCEPTION_STATEVALUE);
			ClearStateValue(TABLESCENARIO_STATEVALUE);
		}

		#endregion ChildVisualApplet Implementation

		#region Public Methods

		/// <summary>
		/// Initialize the view.
		/// </summary>
		/// <param name="accountKey">Account key.</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the function.</returns>
		public Result InitView(int accountKey)
		{
			Result res = Result.Success;

			// The key goes into the ACCOUNT component before LoadByKey; without the component the
			// error result keeps the dialog from opening.
			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			if (account != null)
			{
				account.AccountKey = accountKey;
				res += account.LoadByKey();
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Unable to retrieve the Account component from complist in InitView().");
			}

			if (res.IsSuccess)
			{
				// The dialog opens only after a successful load, and the state is then primed so
				// InitialLoad draws the modify page.
				res += OpenModalWindow(
					PageUrl,
					MOVEOUTACCOUNT_WIDTH,
					MOVEOUTACCOUNT_HEIGHT,
					ServerApplication.Strings.LoadLocalString("Title", this));

				SaveStateValue(PAGE_STATEVALUE, PAGE);
				// OnClickModifyMoveOutDone casts this value to bool without a null check, so it
				// has to be stored before that handler can run.
				SaveStateValue(MOVEOUTEXCEPTION_STATEVALUE, false);
				// RenderModifyServices casts this value to int, so it must exist before any
				// services are rendered; NONE means neither readings nor requests have been built
				// yet.
				SaveStateValue(TABLESCENARIO_STATEVALUE, TABLESCENARIO_NONE);
			}

			return res;
		}

		/// <summary>
		/// Performs the initial load and rendering of default controls.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> value.</returns>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			res += base.InitialLoad();

			if (res.IsSuccess)
			{
				// The saved page name decides what to draw: PAGE draws the modify form,
				// CONFIRMATION_PAGE the summary; a null or any other value draws nothing here.
				object pageState = GetStateValue(PAGE_STATEVALUE);

				if (pageState != null)
				{
					if (pageState.Equals(PAGE))
					{
						res += RenderModifyMoveOutPage();
					}
					else if (pageState.Equals(CONFIRMATION_PAGE))
					{
						res += RenderConfirmationPage();
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Method to clear the seasonal address.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickClearSeasonalAddress()
		{
			// Resets every seasonal address, phone and effective date field on the CONTACT
			// component to the framework defaults; the change stays on the in-memory component,
			// which OnClickContinueConfirmation later passes to ProcessModifyMoveOut.
			Result res = Result.Success;

			IContact contact = CompList.GetByID(CONTACT) as IContact;
			if (contact != null)
			{
				contact.SeasonalAddressLine1 = NullDefault.StringDefault;
				contact.SeasonalAddressLine2 = NullDefault.StringDefault;
				contact.SeasonalCity = NullDefault.StringDefault;
				contact.SeasonalState = NullDefault.StringDefault;
				contact.SeasonalPostalCode = NullDefault.StringDefault;
				contact.SeasonalCountry = NullDefault.StringDefault;
				contact.SeasonalDayPhone = NullDefault.StringDefault;
				contact.SeasonalEveningPhone = NullDefault.StringDefault;
				contact.SeasonalFaxNumber = NullDefault.StringDefault;
				contact.SeasonalEffectiveFrom = NullDefault.DateTimeDefault;
				contact.SeasonalEffectiveTo = NullDefault.DateTimeDefault;
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Contact component is null in OnClickClearSeasonalAddress().");
			}

			return res;
		}

		/// <summary>
		/// Method to modify the move-out date.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickModifyMoveOutDate()
		{
			// Validates the typed date against the loaded account, renders any exception into
			// uccMoveOutException2, records the date on MODIFYACCOUNT, locks the date box and
			// renders the contact and services sections; each later step runs only while the
			// result is still a success.
			Result res = Result.Success;

			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			if (account != null)
			{
				object uiModifyMoveOutDate = GetControlValueContaining("ebModifyMoveOutDate");
				if (uiModifyMoveOutDate != null)
				{
					// The control value is cast straight to DateTime; NullDefault.DateTimeDefault
					// means the box was left empty and leads to the RequiredMoveOutDate message.
					DateTime uiMoveOutDate = (System.DateTime)uiModifyMoveOutDate;
					if (uiMoveOutDate != NullDefault.DateTimeDefault)
					{
						// Entering the account's current move-out date shows InvalidMoveOutDate
						// and renders nothing else.
						if (uiMoveOutDate.CompareTo(account.MoveOutDate) == 0)
						{
							res += DisplayMessage("InvalidMoveOutDate", GetDecoratedName("ebModifyMoveOutDate"));
						}
						else
						{
							string activeAcctNo = NullDefault.StringDefault;
							ModifyMoveOutExceptionType modifyMoveOutExceptionType = ModifyMoveOutExceptionType.None;

							// Only final accounts are checked. Moving the date earlier with a
							// final bill present is blocked; moving it later looks for another
							// active account at the address. With a current date of the 10th, the
							// 8th on a final account with a final bill gives
							// FinalBillAlreadyCreated, and the 12th calls
							// ValidateExistingOccupant. Active accounts keep None.
							if (account.Status == AccountStatus.Final &&
								uiMoveOutDate < account.MoveOutDate &&
								account.HasFinalBill)
							{
								modifyMoveOutExceptionType = ModifyMoveOutExceptionType.FinalBillAlreadyCreated;
							}
							else if (account.Status == AccountStatus.Final &&
								uiMoveOutDate > account.MoveOutDate)
							{
								res += ValidateExistingOccupant(
									account,
									uiMoveOutDate,
									out modifyMoveOutExceptionType,
									out activeAcctNo);
							}

							if (res.IsSuccess)
							{
								// Runs for None too, because that path swaps the container back to
								// the blank control and sets the exception flag to false, removing
								// a message left by an earlier attempt.
								res += RenderModifyMoveOutException(account, "uccMoveOutException2", modifyMoveOutExceptionType, activeAcctNo, uiMoveOutDate);
							}

							if (res.IsSuccess)
							{
								IAccount modifyAccount = CompList.GetByID(MODIFYACCOUNT) as IAccount;
								if (modifyAccount != null)
								{
									// The proposed date lives only on MODIFYACCOUNT; ACCOUNT keeps
									// the original, which the confirmation page shows next to it.
									modifyAccount.MoveOutDate = uiMoveOutDate;
									// Disabling the box and pointing the label's click rule at
									// OnClickEnterAnotherDate marks the date as loaded;
									// OnClickModifyMoveOutDone compares the label text with the
									// EnterAnotherDate string to detect this.
									res += SetControlAttribute(GetDecoratedName("ebModifyMoveOutDate"), "enabled", false);
									res += SetControlAttribute(GetDecoratedName("lblModifyMoveOutDate"), "InfoViewer", "OnClickEnterAnotherDate");
									res += SetControlValue(GetDecoratedName("lblModifyMoveOutDate"), ServerApplication.Strings.LoadLocalString("EnterAnotherDate", this));
								}
								else
								{
									res += new Result(
										this,
										ResultCodesApplet.NULLComponent,
										ResultSeverity.Error,
										"Account component is null in OnClickModifyMoveOutDate().");
								}
							}

							if (res.IsSuccess)
							{
								// Called even when an exception was found; the section renderers
								// then hide the contact section and blank the services section.
								res += RenderConfigurableSections(account, uiMoveOutDate, modifyMoveOutExceptionType);
							}
						}
					}
					else
					{
						res += DisplayMessage("RequiredMoveOutDate", GetDecoratedName("ebModifyMoveOutDate"));
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDOperation,
						ResultSeverity.Error,
						"Could not retrieve the move-out date in OnClickModifyMoveOutDate().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Account component is null in OnClickModifyMoveOutDate().");
			}

			return res;
		}

		/// <summary>
		/// Method to finalize the move-out date.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickModifyMoveOutDone()
		{
			// Handles the Done button: while an exception is showing it just closes the dialog;
			// otherwise it needs a non-empty date that was loaded with the modify action before it
			// opens the confirmation window.
			Result res = Result.Success;

			object uiModifyMoveOutDate = GetControlValueContaining("ebModifyMoveOutDate");
			// Cast without a null check; InitView and RenderModifyMoveOutException are the places
			// that store this value.
			bool moveOutExceptionState = (bool)GetStateValue(MOVEOUTEXCEPTION_STATEVALUE);
			if (moveOutExceptionState)
			{
				res += CloseModalView();
			}
			else
			{
				if (uiModifyMoveOutDate != null)
				{
					DateTime uiMoveOutDate = (System.DateTime)uiModifyMoveOutDate;
					if (uiMoveOutDate != NullDefault.DateTimeDefault)
					{
						string moveOutFinalValidation = null;
						// The label still showing the Enter text means the typed date was never
						// applied, so the LoadMoveOutDate message is shown instead of continuing.
						moveOutFinalValidation = (string)GetControlValueContaining("lblModifyMoveOutDate");

						if (moveOutFinalValidation.Equals(ServerApplication.Strings.LoadLocalString("EnterAnotherDate", this)))
						{
							res += OpenModalWindow(
								PagePath + @"/" + CONFIRMATION_PAGE,
								CONFIRMATION_WIDTH,
								CONFIRMATION_HEIGHT,
								ServerApplication.Strings.LoadLocalString("ConfirmationTitle", this));

							// Saving CONFIRMATION_PAGE makes InitialLoad draw the confirmation
							// summary when that window loads.
							SaveStateValue(PAGE_STATEVALUE, CONFIRMATION_PAGE);
						}
						else
						{
							// An empty control id makes DisplayMessage show a message box rather
							// than a validation message on a field.
							res += DisplayMessage("LoadMoveOutDate", NullDefault.StringDefault);
						}
					}
					else
					{
						res += DisplayMessage("EnterAndLoadMoveOutDate", GetDecoratedName("ebModifyMoveOutDate"));
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDOperation,
						ResultSeverity.Error,
						"Could not retrieve the move-out date in OnClickModifyMoveOutDate().");
				}
			}

			return res;
		}

		/// <summary>
		/// Method to enable the move-out text box.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickEnterAnotherDate()
		{
			// Reverses the lock set by OnClickModifyMoveOutDate: the box becomes editable and the
			// label returns to the Enter text and OnClickModifyMoveOutDate rule, so Done refuses
			// to continue until a date is loaded again. The rendered sections and MODIFYACCOUNT's
			// date are left as they are.
			Result res = Result.Success;
			res += SetControlAttribute(GetDecoratedName("ebModifyMoveOutDate"), "enabled", true);
			res += SetControlAttribute(GetDecoratedName("lblModifyMoveOutDate"), "InfoViewer", "OnClickModifyMoveOutDate");
			res += SetControlValue(GetDecoratedName("lblModifyMoveOutDate"), ServerApplication.Strings.LoadLocalString("Enter", this));

			return res;
		}

		/// <summary>
		/// Method to retrieve the move-out request detail.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickMoveOutRequestDetails()
		{
			// Opens the request details behind a service's request link. The account service key
			// is the last underscore-separated part of the clicked control's id, so
			// lblServiceRequestA1_42 gives 42; the service's options then say whether its cached
			// rows are service requests or work orders.
			Result res = Result.Success;

			string[] srcId = VContext.SourceID.Split('_');
			// Starting key before the id is parsed.
			int accountServiceKey = 1;
			RequestType requestType = RequestType.None;

			//Identify the account service info for the service request/work order
			if (srcId.Length > 0)
			{
				accountServiceKey = Converter.CastToInt(srcId[srcId.Length - 1]);
			}

			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			if (account != null)
			{
				foreach (IAccountService accountService in account.AccountServices)
				{
					if (accountService.AccountServiceKey.Equals(accountServiceKey))
					{
						//Check if it is a service request
						if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1)
						{
							requestType = RequestType.ServiceRequest;
							break;
						}

						//Otherwise respect the work order activity
						if (accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
						{
							requestType = RequestType.WorkOrder;
						}
						break;
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Account component is null in OnClickMoveOutRequestDetails().");
			}

			if (res.IsSuccess)
			{
				DataTable requestDataTable = (DataTable)GetStateValue(MOVEOUTREQUEST_STATEVALUE);
				// The table is null until the services section has been built; a null here is
				// reported as a failed operation.
				if (requestDataTable != null)
				{
					// Picks every cached row for this service; in the Load methods one row opens a
					// single viewer and several rows open a list page.
					DataRow[] selectedRows = requestDataTable.Select("AccountServiceKey = " + accountServiceKey);
					if (selectedRows != null && selectedRows.Length > 0)
					{
						if (requestType == RequestType.ServiceRequest)
						{
							res += LoadAccountServiceServiceRequests(selectedRows);
						}
						else if (requestType == RequestType.WorkOrder)
						{
							res += LoadAccountServiceWorkOrders(selectedRows);
						}
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDOperation,
						ResultSeverity.Error,
						"Could not retrieve the state value in OnClickMoveOutRequestDetails().");
				}
			}

			return res;
		}

		/// <summary>
		/// Method to not stop the service.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickDoNotStopService()
		{
			// Sets the clicked service to Restop; scenarios A and C read Restop as the declined
			// state, which makes the Ok link live and this link inert.
			return UpdateMoveOutRequestStatus(AccountServiceAction.Restop);
		}

		/// <summary>
		/// Method to stop and beginning the next day.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickStartStopService()
		{
			// Sets RestopStartDayAfter, which the confirmation page words as a separate start
			// tomorrow and a stop on the new date.
			return UpdateMoveOutRequestStatus(AccountServiceAction.RestopStartDayAfter);
		}

		/// <summary>
		/// Method to stop the service.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickStopService()
		{
			// Sets Stop; after the redraw, scenarios A and C make the do-not link live again.
			return UpdateMoveOutRequestStatus(AccountServiceAction.Stop);
		}

		/// <summary>
		/// Method to reschedule the request.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickRescheduleService()
		{
			// Sets Reschedule; scenario C then offers No to go back to a stop action, and the
			// confirmation page reports the rescheduled date.
			return UpdateMoveOutRequestStatus(AccountServiceAction.Reschedule);
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Loads a service request by number and picks a scenario. Resolved: a resolution after the
		/// new date, or no more than ModifyMaxIntervalForNewRequests days before it, gives B; more
		/// days gives A. Unresolved and due today or earlier: a new date of tomorrow or sooner, or
		/// within the interval of today, gives D, beyond it C. Scheduled after today gives E.
		/// </summary>
		private Result RenderModifyServiceServiceRequest(
			IAccountService accountService,
			IMoveOutSetup moveOutSetup,
			int serviceRequestNumber,
			DateTime modifiedMoveOutDate,
			DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			IServiceRequest serviceRequest = ServerApplication.NewComponent(SERVICEREQUEST_MONIKER, CurrentUser) as IServiceRequest;
			if (serviceRequest != null)
			{
				serviceRequest.ServiceRequestNumber = serviceRequestNumber;
				res += serviceRequest.LoadByKey();

				if (res.IsSuccess)
				{
					if (!res.IsNoDataFound)
					{
						if (serviceRequest.IsResolved)
						{
							// With an interval of 5: resolved on the 1st and new date the 10th is
							// 9 days, over 5, so A; new date the 4th is 3 days, so B; resolved on
							// the 12th with new date the 10th is after it, so B.
							if (serviceRequest.ResolvedDateTime.Date > modifiedMoveOutDate)
							{
								res += RenderModifyMoveOutRequestScenarioB(
									accountService,
									serviceRequest.ResolvedDateTime.Date,
									modifiedMoveOutDate,
									dynamicGUI);
							}
							else
							{
								TimeSpan dayInterval = modifiedMoveOutDate.Subtract(serviceRequest.ResolvedDateTime.Date);
								if (dayInterval.Days > moveOutSetup.ModifyMaxIntervalForNewRequests)
								{
									res += RenderModifyMoveOutRequestScenarioA(
										accountService,
										serviceRequest.ResolvedDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else
								{
									res += RenderModifyMoveOutRequestScenarioB(
										accountService,
										serviceRequest.ResolvedDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
							}
						}
						else
						{
							DateTime requestScheduledDate = serviceRequest.ScheduledStartDateTime;
							// Compared by date only, so a request scheduled for today counts as
							// already due.
							if (requestScheduledDate.Date <= ServerApplication.GetDateToday())
							{
								// Within this branch a new date of tomorrow or earlier gives D
								// whatever the interval is.
								if (ServerApplication.GetDateToday().AddDays(1) >= modifiedMoveOutDate)
								{
									res += RenderModifyMoveOutRequestScenarioD(
										accountService,
										serviceRequest.ScheduledStartDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else if (modifiedMoveOutDate.Subtract(ServerApplication.GetDateToday().Date).Days > moveOutSetup.ModifyMaxIntervalForNewRequests)
								{
									res += RenderModifyMoveOutRequestScenarioC(
										accountService,
										serviceRequest.ScheduledStartDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else
								{
									res += RenderModifyMoveOutRequestScenarioD(
										accountService,
										serviceRequest.ScheduledStartDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
							}
							else
							{
								res += RenderModifyMoveOutRequestScenarioE(
									accountService,
									serviceRequest.ScheduledStartDateTime.Date,
									modifiedMoveOutDate,
									dynamicGUI);
							}
						}
					}
					else
					{
						// A load that succeeds with no data is reported as an error, so no section
						// is drawn for a request that cannot be found.
						res += new Result(
							this,
							ResultCodesApplet.NODATAFound,
							ResultSeverity.Error,
							"Could not retrieve ServiceRequest record in RenderModifyServiceServiceRequest().");
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDLoad,
						ResultSeverity.Error,
						"Load failed for ServiceRequest component in RenderModifyServiceServiceRequest().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"ServiceRequest component is null in RenderModifyServiceServiceRequest().");
			}

			return res;
		}

		/// <summary>
		/// Renders a completed request that is far enough before the new date for a new request:
		/// the request link, when it completed, what will be scheduled, and Ok and do-not links
		/// whose click rules depend on the current action. PerformAction is adjusted before
		/// rendering and defaulted afterwards so the service ends with an action.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioA(IAccountService accountService, DateTime resolvedDate, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			bool moveOutRequestDifferentFromMoveIn = accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn;
			// Every control id ends with the account service key, so each service's rows are
			// unique and the click handlers can parse the key back out of the id.
			string ttServiceRequest = "ttServiceRequestA" + accountServiceKey;

			//No schedule delay is allow if move-out date is tomorrow.
			if (ServerApplication.GetDateToday().AddDays(1) >= modifiedMoveOutDate)
			{
				moveOutRequestDifferentFromMoveIn = false;
				if (accountService.PerformAction == AccountServiceAction.RestopStartDayAfter)
				{
					accountService.PerformAction = AccountServiceAction.Stop;
				}
			}
			else
			{
				if (accountService.PerformAction == AccountServiceAction.Stop)
				{
					if (moveOutRequestDifferentFromMoveIn)
					{
						accountService.PerformAction = AccountServiceAction.RestopStartDayAfter;
					}
				}
			}

			// The three placeholders are filled, in order, by the three labels added under this
			// template below.
			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1} {2}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);

			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestA1_" + accountServiceKey,
					accountService.ServiceOptions.MoveOutRequestText,
					"OnClickMoveOutRequestDetails",
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestCompStatus = NullDefault.StringDefault;
				// The completion date reads as Yesterday, Today or Tomorrow when it matches one of
				// those days, otherwise as a short date.
				if (resolvedDate.CompareTo(ServerApplication.GetDateToday().AddDays(-1)) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);
				}
				else if (resolvedDate.CompareTo(ServerApplication.GetDateToday()) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
				}
				else if (resolvedDate.CompareTo(ServerApplication.GetDateToday().AddDays(1)) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
				}
				else
				{
					serviceRequestCompStatus = resolvedDate.ToShortDateString();
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestA2" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString(
						"CompletedMoveOutRequest",
						this,
						new string[] { serviceRequestCompStatus }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestScheduleText = NullDefault.StringDefault;
				string modifyMoveOutDateText = NullDefault.StringDefault;
				// A new date on or before tomorrow is worded as Tomorrow; later dates appear as
				// short dates.
				if (modifiedMoveOutDate <= ServerApplication.GetDateToday().AddDays(1))
				{
					modifyMoveOutDateText = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
				}
				else
				{
					modifyMoveOutDateText = modifiedMoveOutDate.ToShortDateString();
				}

				if (moveOutRequestDifferentFromMoveIn)
				{
					// The restop date is worded as Tomorrow, while the move-out date follows the
					// rule above.
					string restopMoveOutDate = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);

					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString(
						DetermineResourceString(accountService, "ScheduledMoveOutInDifferentRequest"),
						this,
						new string[]
						{
							accountService.ServiceOptions.MoveInRequestText,
							restopMoveOutDate,
							accountService.ServiceOptions.MoveOutRequestText,
							modifyMoveOutDateText
						});
				}
				else
				{
					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString(
						DetermineResourceString(accountService, "ScheduledMoveOutInSameRequest"),
						this,
						new string[]
						{
							accountService.ServiceOptions.MoveOutRequestText,
							modifyMoveOutDateText
						});
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestA3" + accountServiceKey,
					serviceRequestScheduleText,
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				// Restop marks a service the user declined with the do-not link and flips which
				// option is live. Not declined: Ok has no rule and the do-not link calls
				// OnClickDoNotStopService. Declined: Ok calls OnClickStartStopService or
				// OnClickStopService by the request option, and the do-not link has no rule.
				bool estimateReading = (accountService.PerformAction == AccountServiceAction.Restop);
				string ttServiceRequestOptions = "ttServiceRequestOptions" + accountServiceKey;

				// The options row hangs under the service's colour group area, not inside the
				// description template.
				dynamicGUI.SetParent("cgaModifyService" + accountServiceKey);
				res += dynamicGUI.AddTextTemplate(
					ttServiceRequestOptions,
					@"{0} {1}",
					SERVICESTEXT_WIDTH,
					DynamicGUI.ControlAlignment.Left,
					true);

				if (res.IsSuccess)
				{
					string serviceRequestOptionOk = NullDefault.StringDefault;
					if (estimateReading)
					{
						serviceRequestOptionOk = (moveOutRequestDifferentFromMoveIn) ? "OnClickStartStopService" : "OnClickStopService";
					}

					dynamicGUI.SetParent(ttServiceRequestOptions);
					res += dynamicGUI.AddLabel(
						"lblServiceRequestOptionOK_" + accountServiceKey,
						ServerApplication.Strings.LoadLocalString("Ok", this),
						serviceRequestOptionOk,
						false,
						DynamicGUI.ControlAlignment.Center,
						true,
						0,
						NullDefault.StringDefault,
						true);
				}

				if (res.IsSuccess)
				{
					string serviceRequestOptionDoNotStart = (!estimateReading) ? "OnClickDoNotStopService" : NullDefault.StringDefault;

					dynamicGUI.SetParent(ttServiceRequestOptions);
					res += dynamicGUI.AddLabel(
						"lblServiceRequestOptionDoNotStart_" + accountServiceKey,
						(moveOutRequestDifferentFromMoveIn) ? ServerApplication.Strings.LoadLocalString("DoNotStartRestop", this) : ServerApplication.Strings.LoadLocalString("DoNotRestop", this),
						serviceRequestOptionDoNotStart,
						false,
						DynamicGUI.ControlAlignment.Center,
						true,
						0,
						NullDefault.StringDefault,
						true);
				}
			}

			// A service seen for the first time gets a default action, RestopStartDayAfter when
			// the requests differ and Stop otherwise; an action already chosen is kept so a redraw
			// after a click does not overwrite it.
			if (res.IsSuccess && accountService.PerformAction == AccountServiceAction.None)
			{
				accountService.PerformAction = (moveOutRequestDifferentFromMoveIn) ? AccountServiceAction.RestopStartDayAfter : AccountServiceAction.Stop;
			}

			return res;
		}

		/// <summary>
		/// Renders a completed request whose timing leaves no room for a new one: the link, the
		/// completion date and an insufficient-time note, with no options. Setting PerformAction to
		/// None keeps this service off the confirmation page.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioB(IAccountService accountService, DateTime resolvedDate, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			string ttServiceRequest = "ttServiceRequestB" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1} {2}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);

			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestB1_" + accountServiceKey,
					accountService.ServiceOptions.MoveOutRequestText,
					"OnClickMoveOutRequestDetails",
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestCompStatus = NullDefault.StringDefault;
				if (resolvedDate.CompareTo(ServerApplication.GetDateToday().AddDays(-1)) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);
				}
				else if (resolvedDate.CompareTo(ServerApplication.GetDateToday()) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
				}
				else if (resolvedDate.CompareTo(ServerApplication.GetDateToday().AddDays(1)) == 0)
				{
					serviceRequestCompStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
				}
				else
				{
					serviceRequestCompStatus = resolvedDate.ToShortDateString();
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestB2_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("CompletedMoveOutRequest", this, new string[] { serviceRequestCompStatus }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestScheduleText = NullDefault.StringDefault;
				// Only the request option picks the wording here; unlike scenario A, the new date
				// does not change it.
				if (accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn)
				{
					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString("ScheduledInsufficientTimeDifferent", this);
				}
				else
				{
					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString("ScheduledInsufficientTimeSame", this);
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestB3_" + accountServiceKey,
					serviceRequestScheduleText,
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				accountService.PerformAction = AccountServiceAction.None;
			}

			return res;
		}

		/// <summary>
		/// Renders a pending request that was due on or before today when the new date is more than
		/// the allowed interval away. It asks whether to stop the request, where Yes leads to
		/// Reschedule and No back to a stop action, then shows either the reschedule confirmation
		/// or the schedule text with Ok and do-not options.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioC(IAccountService accountService, DateTime requestScheduledDate, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			bool moveOutRequestDifferentFromMoveIn = accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn;
			string ttServiceRequest = "ttServiceRequestC" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1} {2} {3} {4}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);

			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestC1_" + accountServiceKey,
					accountService.ServiceOptions.MoveOutRequestText,
					"OnClickMoveOutRequestDetails",
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestReqDateStatus = NullDefault.StringDefault;
				if (requestScheduledDate.CompareTo(ServerApplication.GetDateToday().AddDays(-1)) == 0)
				{
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);
				}
				else if (requestScheduledDate.CompareTo(ServerApplication.GetDateToday()) == 0)
				{
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
				}
				else
				{
					// For dates other than yesterday and today the age is given in days: scheduled
					// on the 3rd with today the 7th gives 4 for the DaysAgo text.
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString("DaysAgo", this, new string[] { ServerApplication.GetDateToday().Subtract(requestScheduledDate).Days.ToString() });
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestC2_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("PendingMoveOutRequest", this, new string[] { serviceRequestReqDateStatus }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestC3_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("StopMoveOutRequest", this),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				// Yes is live only while the action is not Reschedule and No only while it is, so
				// each click swaps which link responds.
				string stopServiceRequest = (accountService.PerformAction == AccountServiceAction.Reschedule) ? NullDefault.StringDefault : "OnClickRescheduleService";

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestC4_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("Yes", this),
					stopServiceRequest,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string continueServiceRequest = NullDefault.StringDefault;
				if (accountService.PerformAction == AccountServiceAction.Reschedule)
				{
					// No returns the service to the stop action that suits its request option, the
					// same value the default at the end of this method would give.
					continueServiceRequest = (moveOutRequestDifferentFromMoveIn) ? "OnClickStartStopService" : "OnClickStopService";
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestC5_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("No", this),
					continueServiceRequest,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestScheduleText = NullDefault.StringDefault;
				string ttServiceRequestConfirmation = "ttServiceRequestC1" + accountServiceKey;

				dynamicGUI.SetParent("cgaModifyService" + accountServiceKey);

				// Once rescheduled, a two-part row shows the request link and the new date;
				// otherwise a one-part row shows the schedule text built as in scenario A, but
				// with the new date always as a short date.
				if (accountService.PerformAction == AccountServiceAction.Reschedule)
				{
					res += dynamicGUI.AddTextTemplate(
						ttServiceRequestConfirmation,
						@"{0} {1}",
						SERVICESTEXT_WIDTH,
						DynamicGUI.ControlAlignment.Left,
						true);

					if (res.IsSuccess)
					{
						dynamicGUI.SetParent(ttServiceRequestConfirmation);
						res += dynamicGUI.AddLabel(
							"lblServiceRequestC10_" + accountServiceKey,
							accountService.ServiceOptions.MoveOutRequestText,
							"OnClickMoveOutRequestDetails",
							false,
							DynamicGUI.ControlAlignment.Center,
							true,
							0,
							NullDefault.StringDefault,
							true);

						if (res.IsSuccess)
						{
							serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString("RescheduleMoveOutRequestC", this, new string[] { modifiedMoveOutDate.ToShortDateString() });

							dynamicGUI.SetParent(ttServiceRequestConfirmation);
							res += dynamicGUI.AddLabel(
								"lblServiceRequestC11_" + accountServiceKey,
								serviceRequestScheduleText,
								NullDefault.StringDefault,
								false,
								DynamicGUI.ControlAlignment.Center,
								true,
								0,
								NullDefault.StringDefault,
								true);
						}
					}
				}
				else
				{
					if (moveOutRequestDifferentFromMoveIn)
					{
						string restopScheduleMoveOutDt = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);

						serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString(
							DetermineResourceString(accountService, "ScheduledMoveOutInDifferentRequest"),
							this,
							new string[]
								{
									accountService.ServiceOptions.MoveInRequestText,
									restopScheduleMoveOutDt,
									accountService.ServiceOptions.MoveOutRequestText,
									modifiedMoveOutDate.ToShortDateString()
								});
					}
					else
					{
						serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString(
							DetermineResourceString(accountService, "ScheduledMoveOutInSameRequest"),
							this,
							new string[]
								{
									accountService.ServiceOptions.MoveOutRequestText,
									modifiedMoveOutDate.ToShortDateString()
								});
					}

					res += dynamicGUI.AddTextTemplate(
						ttServiceRequestConfirmation,
						@"{0}",
						SERVICESTEXT_WIDTH,
						DynamicGUI.ControlAlignment.Left,
						true);

					if (res.IsSuccess)
					{
						dynamicGUI.SetParent(ttServiceRequestConfirmation);
						res += dynamicGUI.AddLabel(
							"lblServiceRequestC11_" + accountServiceKey,
							serviceRequestScheduleText,
							NullDefault.StringDefault,
							false,
							DynamicGUI.ControlAlignment.Center,
							true,
							0,
							NullDefault.StringDefault,
							true);
					}
				}
			}

			// Prompt for Start and Stop, Do Not Stop on Rechedule Option
			if (res.IsSuccess && accountService.PerformAction != AccountServiceAction.Reschedule)
			{
				// Unlike scenario A, Ok gets a rule here only when the service was declined with
				// Restop, and that rule is OnClickStartStopService regardless of the request
				// option.
				bool estimateReading = (accountService.PerformAction == AccountServiceAction.Restop);
				string ttServiceRequestOptions = "ttServiceRequestOptions" + accountServiceKey;

				dynamicGUI.SetParent("cgaModifyService" + accountServiceKey);
				res += dynamicGUI.AddTextTemplate(
					ttServiceRequestOptions,
					@"{0} {1}",
					SERVICESTEXT_WIDTH,
					DynamicGUI.ControlAlignment.Left,
					true);

				if (res.IsSuccess)
				{
					string serviceRequestOptionOk = (estimateReading) ? "OnClickStartStopService" : NullDefault.StringDefault;

					dynamicGUI.SetParent(ttServiceRequestOptions);
					res += dynamicGUI.AddLabel(
						"lblServiceRequestOptionOK_" + accountServiceKey,
						ServerApplication.Strings.LoadLocalString("Ok", this),
						serviceRequestOptionOk,
						false,
						DynamicGUI.ControlAlignment.Center,
						true,
						0,
						NullDefault.StringDefault,
						true);
				}

				if (res.IsSuccess)
				{
					string serviceRequestOptionDoNotStart = (!estimateReading) ? "OnClickDoNotStopService" : NullDefault.StringDefault;

					dynamicGUI.SetParent(ttServiceRequestOptions);
					res += dynamicGUI.AddLabel(
						"lblServiceRequestOptionDoNotStart_" + accountServiceKey,
						(moveOutRequestDifferentFromMoveIn) ? ServerApplication.Strings.LoadLocalString("DoNotStartRestop", this) : ServerApplication.Strings.LoadLocalString("DoNotRestop", this),
						serviceRequestOptionDoNotStart,
						false,
						DynamicGUI.ControlAlignment.Center,
						true,
						0,
						NullDefault.StringDefault,
						true);
				}
			}

			// The defaults match scenario A, so a first render leaves the service on Stop or
			// RestopStartDayAfter with the Yes link live.
			if (res.IsSuccess && accountService.PerformAction == AccountServiceAction.None)
			{
				accountService.PerformAction = (moveOutRequestDifferentFromMoveIn) ? AccountServiceAction.RestopStartDayAfter : AccountServiceAction.Stop;
			}

			return res;
		}

		/// <summary>
		/// Renders a pending request when too little time is left or the new date is within the
		/// interval: the link, how long ago it was due and the insufficient-time note, with no
		/// options; PerformAction becomes None so the confirmation lists nothing for the service.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioD(IAccountService accountService, DateTime requestScheduledDate, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			string ttServiceRequest = "ttServiceRequestD" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1} {2}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);
			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestD1_" + accountServiceKey,
					accountService.ServiceOptions.MoveOutRequestText,
					"OnClickMoveOutRequestDetails",
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestReqDateStatus = NullDefault.StringDefault;
				if (requestScheduledDate.CompareTo(ServerApplication.GetDateToday().AddDays(-1)) == 0)
				{
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Yesterday.ToString(), this);
				}
				else if (requestScheduledDate.CompareTo(ServerApplication.GetDateToday()) == 0)
				{
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString(MoveOutDay.Today.ToString(), this);
				}
				else
				{
					serviceRequestReqDateStatus = ServerApplication.Strings.LoadLocalString("DaysAgo", this, new string[] { ServerApplication.GetDateToday().Subtract(requestScheduledDate).Days.ToString() });
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestD2_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("PendingMoveOutRequest", this, new string[] { serviceRequestReqDateStatus }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string serviceRequestScheduleText = NullDefault.StringDefault;
				if (accountService.ServiceOptions.IsMoveOutRequestDifferentFromMoveIn)
				{
					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString("ScheduledInsufficientTimeDifferent", this);
				}
				else
				{
					serviceRequestScheduleText = ServerApplication.Strings.LoadLocalString("ScheduledInsufficientTimeSame", this);
				}

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestD3_" + accountServiceKey,
					serviceRequestScheduleText,
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				accountService.PerformAction = AccountServiceAction.None;
			}

			return res;
		}

		/// <summary>
		/// Renders a request scheduled after today, which will be rescheduled to the new date; a
		/// first render sets Reschedule, which the confirmation page reports with the
		/// ConfirmationReschedule text.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioE(IAccountService accountService, DateTime requestScheduledDate, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			string ttServiceRequest = "ttServiceRequestE" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);
			if (res.IsSuccess)
			{
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestE1_" + accountServiceKey,
					accountService.ServiceOptions.MoveOutRequestText,
					"OnClickMoveOutRequestDetails",
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				string modifyMoveOutDateText = NullDefault.StringDefault;
				// A new date on or before tomorrow is worded as Tomorrow, later dates as short
				// dates.
				if (modifiedMoveOutDate <= ServerApplication.GetDateToday().AddDays(1))
				{
					modifyMoveOutDateText = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
				}
				else
				{
					modifyMoveOutDateText = modifiedMoveOutDate.ToShortDateString();
				}

				string rescheduleText = ServerApplication.Strings.LoadLocalString("RescheduleMoveOutRequestE", this, new string[] { modifyMoveOutDateText });

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestE2_" + accountServiceKey,
					rescheduleText,
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess && accountService.PerformAction == AccountServiceAction.None)
			{
				accountService.PerformAction = AccountServiceAction.Reschedule;
			}

			return res;
		}

		/// <summary>
		/// Used for reading rows where no reading exists or can be estimated on the new date: it
		/// says so and that a reading will be scheduled, and defaults the action to Stop, which
		/// puts the service on the confirmation page.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioF(IAccountService accountService, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			string ttServiceRequest = "ttServiceRequestF" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0} {1}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);
			if (res.IsSuccess)
			{
				// The new date is shown as a short date even when it is yesterday or today.
				string noReadingMoveOutDate = modifiedMoveOutDate.ToShortDateString();

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestF1_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("NoReading", this, new string[] { noReadingMoveOutDate }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				// The scheduled reading is worded as Tomorrow, and the key variant depends on the
				// move-out condition formula through DetermineResourceString.
				string scheduleReadingDate = ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this);
				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestF2_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString(
						DetermineResourceString(accountService, "ScheduleReading"),
						this,
						new string[] { accountService.ServiceOptions.MoveOutRequestText, scheduleReadingDate }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess && accountService.PerformAction == AccountServiceAction.None)
			{
				accountService.PerformAction = AccountServiceAction.Stop;
			}

			return res;
		}

		/// <summary>
		/// Used when the reading on the new date can be estimated: one line says so, and
		/// PerformAction becomes None, so the service is left off the confirmation page.
		/// </summary>
		private Result RenderModifyMoveOutRequestScenarioG(IAccountService accountService, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			int accountServiceKey = accountService.AccountServiceKey;
			string ttServiceRequest = "ttServiceRequestG" + accountServiceKey;

			res += dynamicGUI.AddTextTemplate(
				ttServiceRequest,
				@"{0}",
				SERVICESTEXT_WIDTH,
				DynamicGUI.ControlAlignment.Left,
				true);
			if (res.IsSuccess)
			{
				string estimateReadingMoveOutDate = modifiedMoveOutDate.ToShortDateString();

				dynamicGUI.SetParent(ttServiceRequest);
				res += dynamicGUI.AddLabel(
					"lblServiceRequestG1_" + accountServiceKey,
					ServerApplication.Strings.LoadLocalString("EstimateReading", this, new string[] { estimateReadingMoveOutDate }),
					NullDefault.StringDefault,
					false,
					DynamicGUI.ControlAlignment.Center,
					true,
					0,
					NullDefault.StringDefault,
					true);
			}

			if (res.IsSuccess)
			{
				accountService.PerformAction = AccountServiceAction.None;
			}

			return res;
		}

		/// <summary>
		/// Maps a base resource key to a variant by which condition formulas are set on the service
		/// options, where a HandlerKey above 1 counts as set. For two-formula keys: both set gives
		/// suffix 1, only move-out gives 2, only move-in gives 3, neither keeps the base key.
		/// Single-formula keys add 1 when the move-out formula is set. Unknown keys come back
		/// unchanged.
		/// </summary>
		private string DetermineResourceString(IAccountService acctSrv, string resXId)
		{
			string strMessage = "";
			switch (resXId)
			{
				case "ScheduledMoveOutInDifferentRequest":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
						{
							strMessage = "ScheduledMoveOutInDifferentRequest1";
						}
						else
						{
							strMessage = "ScheduledMoveOutInDifferentRequest2";
						}
					}
					else
					{
						if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
						{
							strMessage = "ScheduledMoveOutInDifferentRequest3";
						}
						else
						{
							strMessage = resXId;
						}
					}
					break;
				case "ScheduledMoveOutInSameRequest":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						strMessage = "ScheduledMoveOutInSameRequest1";
					}
					else
					{
						strMessage = resXId;
					}
					break;
				case "ScheduleReading":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						strMessage = "ScheduleReading1";
					}
					else
					{
						strMessage = resXId;
					}
					break;
				case "ConfirmationDifferentStartStop":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
						{
							strMessage = "ConfirmationDifferentStartStop1";
						}
						else
						{
							strMessage = "ConfirmationDifferentStartStop2";
						}
					}
					else
					{
						if (acctSrv.ServiceOptions.MoveInSrWoConditionFormula.HandlerKey > 1)
						{
							strMessage = "ConfirmationDifferentStartStop3";
						}
						else
						{
							strMessage = resXId;
						}
					}
					break;
				case "ConfirmationSameRestop":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						strMessage = "ConfirmationSameRestop1";
					}
					else
					{
						strMessage = resXId;
					}
					break;
				case "ConfirmationScheduleReading":
					if (acctSrv.ServiceOptions.MoveOutSrWoConditionFormula.HandlerKey > 1)
					{
						strMessage = "ConfirmationScheduleReading1";
					}
					else
					{
						strMessage = resXId;
					}
					break;
				default:
					strMessage = resXId;
					break;
			}
			return strMessage;
		}

		/// <summary>
		/// For each position of the service it finds the installed asset, reloads the shared
		/// collection with that asset's move-out service requests, resolved ones included, and adds
		/// a row for the first one. A multi-position service can therefore get several rows with
		/// the same account service key, which later opens the list page instead of a single
		/// viewer.
		/// </summary>
		private Result BuildAccountServicePositionServiceRequest(IAccountService accountService, IServiceRequestCollection serviceRequests, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			int assetKey;
			foreach (IAccountServicePosition position in accountService.AccountServicePositions)
			{
				// Reset for each position; GetAsset also starts at 1 and replaces it only when a
				// current asset is found.
				assetKey = 1;
				res += GetAsset(
					position.Address.AddressKey,
					position.Position,
					position.AssetType,
					out assetKey);

				if (res.IsSuccess)
				{
					// The collection is cleared before each load so requests from the previous
					// position are not counted or picked as item 0.
					res += serviceRequests.Clear();
				}

				// get all service requests, including those that have been resolved.
				if (res.IsSuccess)
				{
					res += serviceRequests.GetAllServiceRequests(
						accountService.Account.AccountKey,
						accountService.Account.Address.AddressKey,
						assetKey,
						accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey);
				}

				if (res.IsSuccess && serviceRequests.Count > 0)
				{
					// Only item 0 of the loaded collection is recorded, with 1 in the work order
					// column and both reading flags false.
					res += BuildMoveOutRequest(
						ref moveOutRequestDataTable,
						accountService.AccountServiceKey,
						accountService.ServiceOptions.ServiceOptionsKey,
						((IServiceRequest)serviceRequests[0]).ServiceRequestNumber,
						1,
						false,
						false,
						RequestType.ServiceRequest);
				}

				// The loop stops at the first failure so the error is returned without working
				// through further positions.
				if (!res.IsSuccess)
				{
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Same per-position process as the service request version, but work orders are found by
		/// address, asset and the move-out activity, and the first work order number is recorded
		/// with 1 in the service request column.
		/// </summary>
		private Result BuildAccountServicePositionWorkOrder(IAccountService accountService, IWorkOrderCollection workOrders, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			int assetKey;
			foreach (IAccountServicePosition position in accountService.AccountServicePositions)
			{
				assetKey = 1;
				res += GetAsset(
					position.Address.AddressKey,
					position.Position,
					position.AssetType,
					out assetKey);

				if (res.IsSuccess)
				{
					res += workOrders.Clear();
				}

				// get all workorders, including those that have been completed.
				if (res.IsSuccess)
				{
					res += workOrders.GetWorkOrders(
						accountService.Account.Address.AddressKey,
						assetKey,
						accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey);
				}

				if (res.IsSuccess && workOrders.Count > 0)
				{
					res += BuildMoveOutRequest(
						ref moveOutRequestDataTable,
						accountService.AccountServiceKey,
						accountService.ServiceOptions.ServiceOptionsKey,
						1,
						((IWorkOrder)workOrders[0]).WorkOrderNumber,
						false,
						false,
						RequestType.WorkOrder);
				}

				if (!res.IsSuccess)
				{
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Used when the service has no positions: the search passes 1 as the asset key and records
		/// the first request found for the account and address.
		/// </summary>
		private Result BuildAccountServiceServiceRequest(IAccountService accountService, IServiceRequestCollection serviceRequests, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			res += serviceRequests.Clear();

			// get all service requests, including those that have been resolved.
			if (res.IsSuccess)
			{
				res += serviceRequests.GetAllServiceRequests(
					accountService.Account.AccountKey,
					accountService.Account.Address.AddressKey,
					1,
					accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey);
			}

			if (res.IsSuccess && serviceRequests.Count > 0)
			{
				res += BuildMoveOutRequest(
					ref moveOutRequestDataTable,
					accountService.AccountServiceKey,
					accountService.ServiceOptions.ServiceOptionsKey,
					((IServiceRequest)serviceRequests[0]).ServiceRequestNumber,
					1,
					false,
					false,
					RequestType.ServiceRequest);
			}

			return res;
		}

		/// <summary>
		/// Position-less counterpart for work orders: the search passes 1 as the asset key and
		/// records the first work order for the address and activity.
		/// </summary>
		private Result BuildAccountServiceWorkOrder(IAccountService accountService, IWorkOrderCollection workOrders, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			res += workOrders.Clear();

			// get all workorders, including those that have been completed.
			if (res.IsSuccess)
			{
				res += workOrders.GetWorkOrders(
					accountService.Account.Address.AddressKey,
					1,
					accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey);
			}

			if (res.IsSuccess && workOrders.Count > 0)
			{
				res += BuildMoveOutRequest(
					ref moveOutRequestDataTable,
					accountService.AccountServiceKey,
					accountService.ServiceOptions.ServiceOptionsKey,
					1,
					((IWorkOrder)workOrders[0]).WorkOrderNumber,
					false,
					false,
					RequestType.WorkOrder);
			}

			return res;
		}

		/// <summary>
		/// Appends one row to the request table. The column names must match those created in
		/// CreateMoveOutRequest, and the request type is stored as the enum name so
		/// RenderModifyServiceMoveOutRequest can parse it back with Enum.Parse.
		/// </summary>
		private Result BuildMoveOutRequest(
			ref DataTable moveOutRequestDataTable,
			int accountServiceKey,
			int serviceOptionKey,
			int serviceRequestNumber,
			int workOrderNumber,
			bool noReading,
			bool estimateReading,
			RequestType moveOutRequestType)
		{
			Result res = Result.Success;

			try
			{
				DataRow newMoveOutRequest = moveOutRequestDataTable.NewRow();
				newMoveOutRequest["AccountServiceKey"] = accountServiceKey;					// Int32
				newMoveOutRequest["ServiceOptionKey"] = serviceOptionKey;					// Int32
				newMoveOutRequest["ServiceRequestNumber"] = serviceRequestNumber;			// Int32
				newMoveOutRequest["WorkOrderNumber"] = workOrderNumber;						// Int32
				newMoveOutRequest["MoveOutReading"] = noReading;							// Boolean
				newMoveOutRequest["MoveOutEstimatedReading"] = estimateReading;				// Boolean
				newMoveOutRequest["MoveOutRequestType"] = moveOutRequestType.ToString();	// String

				moveOutRequestDataTable.Rows.Add(newMoveOutRequest);
				// Commits the new row as unchanged before the table is cached in state.
				moveOutRequestDataTable.AcceptChanges();
			}
			catch (Exception)
			{
			}

			return res;
		}

		/// <summary>
		/// Reloads the account's services and, for each one with a move-out request type or work
		/// order activity, adds rows either for readings or for existing requests. Services with
		/// neither get no row and therefore no section on the page.
		/// </summary>
		private Result BuildMoveOutRequests(IAccount account, DateTime modifiedMoveOutDate, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			// The list is cleared first so a repeated build does not add the same services twice.
			res += account.AccountServices.Clear();
			account.AccountServices.MaxRecords = 0;		// No maximums to be applied

			if (res.IsSuccess)
			{
				// Services are loaded against the account's current move-out date, not the
				// proposed one.
				res += account.AccountServices.LoadAccountServices(account.AccountKey, account.MoveOutDate);
			}

			if (res.IsSuccess)
			{
				//For a partial move-out, do not create a move-out meter reading, but respect the service request
				bool readingByMoveOutDate = ((account.Status == AccountStatus.Final) && (modifiedMoveOutDate < ServerApplication.GetDateToday()));

				foreach (IAccountService accountService in account.AccountServices)
				{
					if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1 ||
						accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
					{
						if (readingByMoveOutDate)
						{
							res += BuildMoveOutReadingRequest(accountService, modifiedMoveOutDate, ref moveOutRequestDataTable);
						}
						else
						{
							// A request type wins over a work order activity when both are set,
							// the same choice OnClickMoveOutRequestDetails makes.
							if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1)
							{
								res += BuildMoveOutServiceRequest(accountService, ref moveOutRequestDataTable);
							}
							else if (accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
							{
								res += BuildMoveOutWorkOrder(accountService, ref moveOutRequestDataTable);
							}
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Checks each position for a usable reading on the new date and adds at most one Finalized
		/// row for the service. estimateReading becomes true if any meter position can be
		/// estimated, noReading if any position has neither a reading nor an estimate; a row is
		/// added only when at least one flag is set, so a service whose positions all have readings
		/// adds nothing.
		/// </summary>
		private Result BuildMoveOutReadingRequest(IAccountService accountService, DateTime modifiedMoveOutDate, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			bool noReading = NullDefault.BoolDefault;
			bool estimateReading = NullDefault.BoolDefault;

			bool hasReading;
			foreach (IAccountServicePosition position in accountService.AccountServicePositions)
			{
				hasReading = NullDefault.BoolDefault;
				bool canEstimate = NullDefault.BoolDefault;

				// First determine if there is a meter reading on the modified move-out date, which is the effective date of the amended bill
				res += position.FindMoveOutReading(modifiedMoveOutDate, ref hasReading);
				// Estimation is checked only for plain meters; digital and AMR meters go straight
				// to the range search below.
				if (res.IsSuccess && !hasReading && position.AssetType == ServiceDefinitionAssetType.Meter)
				{
					// Determine if the reading can be estimated based on the estimation criteria
					res += position.CanEstimateReading(modifiedMoveOutDate, ref canEstimate);
					estimateReading |= canEstimate;
				}

				if (res.IsSuccess && !hasReading && !canEstimate)
				{
					// For the meter types, a reading between the new date and today also counts,
					// so a position with one does not set noReading.
					if (position.AssetType == ServiceDefinitionAssetType.Meter ||
						position.AssetType == ServiceDefinitionAssetType.DigitalMeter ||
						position.AssetType == ServiceDefinitionAssetType.AMRMeter)
					{
						// Second determine if there is already an unprocessed meter reading in range, which is applicable for Meter and AMR Meter
						res += position.DoesReadingExistForDateRange(modifiedMoveOutDate, ServerApplication.GetDateToday(), ref hasReading);
					}
				}

				if (res.IsSuccess && !hasReading && !canEstimate)
				{
					// Once set, noReading stays true for the remaining positions, since each
					// position resets only its own hasReading and canEstimate.
					noReading = true;
				}

				if (!res.IsSuccess)
				{
					break;
				}
			}

			if (res.IsSuccess)
			{
				if (noReading || estimateReading)
				{
					// Both flags can be true together; RenderModifyServiceReadingRequest gives
					// estimateReading precedence and shows scenario G.
					res += BuildMoveOutRequest(
						ref moveOutRequestDataTable,
						accountService.AccountServiceKey,
						accountService.ServiceOptions.ServiceOptionsKey,
						1,
						1,
						noReading,
						estimateReading,
						RequestType.Finalized);
				}
			}

			return res;
		}

		private Result BuildMoveOutServiceRequest(IAccountService accountService, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			// A fresh collection is created for each service rather than using the one in
			// CompList, and the position-based search is used whenever the service has positions.
			IServiceRequestCollection serviceRequests = ServerApplication.NewComponent(SERVICEREQUESTS_MONIKER, CurrentUser) as IServiceRequestCollection;
			if (serviceRequests != null)
			{
				if (accountService.AccountServicePositions.Count > 0)
				{
					res += BuildAccountServicePositionServiceRequest(accountService, serviceRequests, ref moveOutRequestDataTable);
				}
				else
				{
					res += BuildAccountServiceServiceRequest(accountService, serviceRequests, ref moveOutRequestDataTable);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"ServiceRequest Collection component is null in BuildMoveOutServiceRequest().");
			}

			return res;
		}

		private Result BuildMoveOutWorkOrder(IAccountService accountService, ref DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			IWorkOrderCollection workOrders = ServerApplication.NewComponent(WORKORDERS_MONIKER, CurrentUser) as IWorkOrderCollection;
			if (workOrders != null)
			{
				if (accountService.AccountServicePositions.Count > 0)
				{
					res += BuildAccountServicePositionWorkOrder(accountService, workOrders, ref moveOutRequestDataTable);
				}
				else
				{
					res += BuildAccountServiceWorkOrder(accountService, workOrders, ref moveOutRequestDataTable);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"WorkOrder Collection component is null in BuildMoveOutWorkOrder().");
			}

			return res;
		}

		/// <summary>
		/// Builds the titled box that holds one service's rows; its id, cgaModifyService plus the
		/// key, is the parent that scenario option rows attach to. A TitleBarColor of None is
		/// replaced by PlatinumLtMd, and width, border and header button settings are fixed.
		/// </summary>
		private Result CreateColorGroupArea(
			string controlID,
			string title,
			ColorGroupArea.TitleBarColor titleBarColor,
			out ColorGroupArea createColorGroupAreaControl)
		{
			Result res = Result.Success;

			createColorGroupAreaControl = new ColorGroupArea();
			createColorGroupAreaControl.ID = controlID;
			createColorGroupAreaControl.Title = title;
			if (titleBarColor == ColorGroupArea.TitleBarColor.None)
			{
				titleBarColor = ColorGroupArea.TitleBarColor.PlatinumLtMd;
			}

			createColorGroupAreaControl.TitleColor = titleBarColor;
			createColorGroupAreaControl.BorderStyle = BorderStyle.Groove;
			createColorGroupAreaControl.Width = Unit.Pixel(790);
			createColorGroupAreaControl.BorderWidth = 0;
			createColorGroupAreaControl.FollowsRightEdge = true;
			createColorGroupAreaControl.DebugShowTableLines = false;
			createColorGroupAreaControl.HeaderButtonOffset = 2;
			createColorGroupAreaControl.HeaderButtonStrings = "btnLearnMore";

			return res;
		}

		/// <summary>
		/// Only constructs and configures the button; the caller adds it to a container and sets
		/// any rule parameter.
		/// </summary>
		private Result CreateButton(
			string controlID,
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
			Result res = Result.Success;

			buttonControl = new Button();
			buttonControl.ID = controlID;
			buttonControl.ButtonText = buttonText;
			buttonControl.ClickRuleId = clickRuleId;
			buttonControl.ValidatesPageControls = validatePageControls;
			buttonControl.Style["Left"] = leftPixs;
			buttonControl.DownImageUrl = downImageUrl;
			buttonControl.OverImageUrl = overImageUrl;
			buttonControl.UpImageUrl = upImageUrl;
			buttonControl.ToolTip = toolTip;

			return res;
		}

		/// <summary>
		/// Defines the table layout that BuildMoveOutRequest fills and that the render and detail
		/// methods read by column name.
		/// </summary>
		private Result CreateMoveOutRequest(out DataTable moveOutRequestDataTable)
		{
			Result res = Result.Success;

			moveOutRequestDataTable = new DataTable();

			try
			{
				moveOutRequestDataTable.Columns.Add(new DataColumn("AccountServiceKey", typeof(System.Int32)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("ServiceOptionKey", typeof(System.Int32)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("ServiceRequestNumber", typeof(System.Int32)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("WorkOrderNumber", typeof(System.Int32)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("MoveOutReading", typeof(System.Boolean)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("MoveOutEstimatedReading", typeof(System.Boolean)));
				moveOutRequestDataTable.Columns.Add(new DataColumn("MoveOutRequestType", typeof(System.String)));
			}
			catch (Exception ex)
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Could not create the move-out requests datatable in CreateMoveOutRequest().",
					ex);
			}

			return res;
		}

		/// <summary>
		/// Looks up the message by resource id and shows it either as a message box, when the
		/// control id is the empty default, or as a validation message on the named control. A
		/// failed lookup or empty text gives UNABLEToReadResourceFile; when the string table itself
		/// is null nothing is shown and Success is returned.
		/// </summary>
		private Result DisplayMessage(string p_sMsgID, string p_sControlID)
		{
			Result res = Result.Success;

			if (ServerApplication.Strings != null)
			{
				string sResMessage = NullDefault.StringDefault;

				// Both a failed result and an empty string count as a missing resource below.
				res += ServerApplication.Strings.LoadLocalString(ref sResMessage, this, p_sMsgID);
				//Check for resource string
				if (res.IsSuccess && sResMessage != null && sResMessage.Length > NullDefault.IntDefault)
				{
					//Display description as a Message Box
					if (p_sControlID.Equals(NullDefault.StringDefault))
					{
						res += OpenMessageBox(
							sResMessage,
							CmdShowMessageBox.MessageBoxType.YesNo,
							ServerApplication.Strings.LoadLocalString("Title", this),
							NullDefault.StringDefault);
					}
					else
					{
						//Display description as a validation message
						res += Page.AddCommand(new CmdSetValidationMsg(p_sControlID, sResMessage));
					}
				}
				else
				{
					//resource string not found
					res += new Result(
						this,
						ResultCodesApplet.UNABLEToReadResourceFile,
						ResultSeverity.Error,
						"Unable to read resource file in DisplayMessage().");
				}
			}

			return res;
		}

		/// <summary>
		/// Returns the asset currently installed at the address and position for the asset type
		/// through the Asset Management location history. Without that license, or when no current
		/// asset is found, assetKey stays 1 and the request searches receive that value.
		/// </summary>
		private Result GetAsset(int addressKey, int position, ServiceDefinitionAssetType assetType, out int assetKey)
		{
			Result res = Result.Success;

			assetKey = 1;

			if (CurrentUser.HasLicense("Asset Management"))
			{
				ILocationHistory locationHistory = ServerApplication.NewComponent("Welririx.AssetManagement.LocationHistory", CurrentUser) as ILocationHistory;
				if (locationHistory != null)
				{
					res += locationHistory.GetCurrentAsset(addressKey, position, (int)assetType);
					if (res.IsSuccess && !res.IsNoDataFound)
					{
						assetKey = locationHistory.Asset.AssetKey;
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"LocationHistory component is null in GetAsset().");
				}
			}

			return res;
		}

		/// <summary>
		/// Finds the account contact whose identity is the responsible party and loads that
		/// contact. If no contact matches, ContactKey keeps its previous value when LoadByKey runs.
		/// </summary>
		private Result LoadAccountContact(IAccount account, IContact contact)
		{
			Result res = Result.Success;

			// Responsible party info
			int respPartyId = account.ResponsibleParty.IdentityKey;
			// A responsible party key of 1 or less is reported as NODATAFound and no contact is
			// loaded.
			if (respPartyId > 1)
			{
				foreach (IAccountContact accountContact in account.Contacts)
				{
					if (accountContact.Identity.IdentityKey == respPartyId)
					{
						contact.ContactKey = accountContact.Contact.ContactKey;
						break;
					}
				}

				res += contact.LoadByKey();
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NODATAFound,
					ResultSeverity.Error,
					"Resposible party is not defined for the account in LoadAccountContact().");
			}

			return res;
		}

		/// <summary>
		/// One row opens the CRM service request viewer directly for its number. Several rows load
		/// each request into the shared SERVICEREQUESTS collection and open the list page, saving
		/// SERVICEREQUESTS_PAGE in state. A missing or failed request adds an error but the loop
		/// carries on with the rest.
		/// </summary>
		private Result LoadAccountServiceServiceRequests(DataRow[] moveOutRequestDataRows)
		{
			Result res = Result.Success;

			if (moveOutRequestDataRows.Length == 1)
			{
				res += CallChildApplet(
					"Welririx.CRM.SRInfoViewerChildApplet",
					null,
					new object[] { Converter.CastToInt(moveOutRequestDataRows[0]["ServiceRequestNumber"]) });
			}
			else
			{
				IServiceRequestCollection srCollection = CompList.GetByID(SERVICEREQUESTS) as IServiceRequestCollection;
				if (srCollection != null)
				{
					res += srCollection.Clear();

					if (res.IsSuccess)
					{
						Result loadResult;
						IServiceRequest serviceRequest;
						foreach (DataRow moveOutRequestDataRow in moveOutRequestDataRows)
						{
							loadResult = Result.Success;

							serviceRequest = ServerApplication.NewComponent(SERVICEREQUEST_MONIKER, CurrentUser) as IServiceRequest;
							if (serviceRequest != null)
							{
								serviceRequest.ServiceRequestNumber =
									Converter.CastToInt(moveOutRequestDataRow["ServiceRequestNumber"]);

								loadResult += serviceRequest.LoadByKey();
								if (loadResult.IsSuccess)
								{
									if (!loadResult.IsNoDataFound)
									{
										loadResult += srCollection.Add(serviceRequest);
									}
									else
									{
										res += new Result(
											this,
											ResultCodesApplet.NODATAFound,
											ResultSeverity.Error,
											"ServiceRequest record not found in LoadAccountServiceServiceRequests().");
									}
								}
								else
								{
									res += new Result(
										this,
										ResultCodesApplet.FAILEDLoad,
										ResultSeverity.Error,
										"ServiceRequest could not be loadded in LoadAccountServiceServiceRequests().");
								}
							}
							else
							{
								res += new Result(
									this,
									ResultCodesApplet.NULLComponent,
									ResultSeverity.Error,
									"ServiceRequest component is null in LoadAccountServiceServiceRequests().");
							}

							// Folds each request's load and add outcome into the overall result,
							// so one failed add also keeps the list window from opening.
							res += loadResult;
						}
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"ServiceRequest Collection component is null in LoadAccountServiceServiceRequests().");
				}

				// The list window opens only when every request was loaded and added.
				if (res.IsSuccess)
				{
					res += OpenModalWindow(
						PagePath + @"/" + SERVICEREQUESTS_PAGE,
						691,
						211,
						ServerApplication.Strings.LoadLocalString("ServiceRequestsTitle", this));

					SaveStateValue(PAGE_STATEVALUE, SERVICEREQUESTS_PAGE);
				}
			}

			return res;
		}

		/// <summary>
		/// Same as the service request version: one row opens the work order viewer, several rows
		/// fill the shared WORKORDERS collection and open the work order list page.
		/// </summary>
		private Result LoadAccountServiceWorkOrders(DataRow[] moveOutRequestDataRows)
		{
			Result res = Result.Success;

			if (moveOutRequestDataRows.Length == 1)
			{
				res += CallChildApplet(
					"Welririx.WorkManagement.WorkOrderViewerApplet",
					null,
					new object[] { Converter.CastToInt(moveOutRequestDataRows[0]["WorkOrderNumber"]) });
			}
			else
			{
				IWorkOrderCollection woCollection = CompList.GetByID(WORKORDERS) as IWorkOrderCollection;
				if (woCollection != null)
				{
					res += woCollection.Clear();

					if (res.IsSuccess)
					{
						Result loadResult;
						IWorkOrder workOrder;
						foreach (DataRow moveOutRequestDataRow in moveOutRequestDataRows)
						{
							loadResult = Result.Success;

							workOrder = ServerApplication.NewComponent(WORKORDER_MONIKER, CurrentUser) as IWorkOrder;
							if (workOrder != null)
							{
								workOrder.WorkOrderNumber =
									Converter.CastToInt(moveOutRequestDataRow["WorkOrderNumber"]);

								loadResult += workOrder.LoadByKey();
								if (loadResult.IsSuccess)
								{
									if (!loadResult.IsNoDataFound)
									{
										loadResult += woCollection.Add(workOrder);
									}
									else
									{
										res += new Result(
											this,
											ResultCodesApplet.NODATAFound,
											ResultSeverity.Error,
											"WorkOrder record not found in LoadAccountServiceWorkOrders().");
									}
								}
								else
								{
									res += new Result(
										this,
										ResultCodesApplet.FAILEDLoad,
										ResultSeverity.Error,
										"WorkOrder could not be loadded in LoadAccountServiceWorkOrders().");
								}
							}
							else
							{
								res += new Result(
									this,
									ResultCodesApplet.NULLComponent,
									ResultSeverity.Error,
									"WorkOrder component is null in LoadAccountServiceWorkOrders().");
							}

							// Folds each work order's load and add outcome into the overall
							// result, so any failure keeps the list window closed.
							res += loadResult;
						}
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"WorkOrder Collection component is null in LoadAccountServiceWorkOrders().");
				}

				if (res.IsSuccess)
				{
					res += OpenModalWindow(
						PagePath + @"/" + WORKORDERS_PAGE,
						692,
						211,
						ServerApplication.Strings.LoadLocalString("WorkOrdersTitle", this));

					SaveStateValue(PAGE_STATEVALUE, WORKORDERS_PAGE);
				}
			}

			return res;
		}

		/// <summary>
		/// Loads all move-out setup records and copies the first into the MOVEOUTSETUP component in
		/// CompList, where the render methods read it. An empty collection is treated as a load
		/// failure.
		/// </summary>
		private Result LoadMoveOutSetup()
		{
			Result res = Result.Success;

			IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				IMoveOutSetupCollection moveOutSetupCollection = NewComponent(MOVEOUTSETUPS_MONIKER, CurrentUser) as IMoveOutSetupCollection;

				if (moveOutSetupCollection != null)
				{
					res += moveOutSetupCollection.Load();
					if (res.IsSuccess)
					{
						if (moveOutSetupCollection.Count > 0)
						{
							res += moveOutSetup.CopyFrom(moveOutSetupCollection[0] as IMoveOutSetup);
						}
						else
						{
							res += new Result(
								this,
								ResultCodesApplet.FAILEDLoad,
								ResultSeverity.Error,
								"Unable to load Move Out Setup Collection in LoadMoveOutSetup().");
						}
					}
					else
					{
						res += new Result(
							this,
							ResultCodesApplet.FAILEDLoad,
							ResultSeverity.Error,
							"Unable to load Move Out Setup Collection in LoadMoveOutSetup().");
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"Move Out Setup component is null in LoadMoveOutSetup().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Move Out Setup component is null in LoadMoveOutSetup().");
			}

			return res;
		}

		/// <summary>
		/// Renders the contact and services sections in the order the setup assigns: the loop
		/// visits positions 1 and 2 and draws whichever section has that order. Contact order 2
		/// with services order 1 draws services first; a section with an order other than 1 or 2 is
		/// not drawn.
		/// </summary>
		private Result RenderConfigurableSections(IAccount account, DateTime modifiedMoveOutDate, ModifyMoveOutExceptionType modifyMoveOutExceptionType)
		{
			Result res = Result.Success;

			IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				// Used to render the configurable update sections
				for (int moveOutSectionOrder = 1; moveOutSectionOrder <= 2; moveOutSectionOrder++)
				{
					if (res.IsSuccess && moveOutSectionOrder == moveOutSetup.ModifyMoveOutContactSectionOrder)
					{
						res += RenderModifyContact(account, moveOutSetup, modifyMoveOutExceptionType);
					}

					if (res.IsSuccess && moveOutSectionOrder == moveOutSetup.ModifyServicesSectionOrder)
					{
						res += RenderModifyServices(account, moveOutSetup, modifiedMoveOutDate, modifyMoveOutExceptionType);
					}

					if (!res.IsSuccess)
					{
						break;
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"MoveInSetup component is null in RenderConfigurableSections().");
			}

			return res;
		}

		/// <summary>
		/// The contact section appears only when the setup enables it and there is no exception. It
		/// is loaded and swapped in only while the CONTACT component has no key above 1, so a later
		/// date change keeps the contact already shown; otherwise the contact is cleared and its
		/// section blanked.
		/// </summary>
		private Result RenderModifyContact(IAccount account, IMoveOutSetup moveOutSetup, ModifyMoveOutExceptionType modifyMoveOutExceptionType)
		{
			Result res = Result.Success;

			IContact contact = CompList.GetByID(CONTACT) as IContact;
			if (contact != null)
			{
				if (moveOutSetup.ShowConfirmContactInformationSection &&
					modifyMoveOutExceptionType == ModifyMoveOutExceptionType.None)
				{
					if (contact.ContactKey <= 1)
					{
						res += LoadAccountContact(account, contact);
						if (res.IsSuccess)
						{
							// The container id is built from the section order, matching the
							// container RenderConfigurableSections visited.
							res += SwapView("uccModifyConfigurableSection" + moveOutSetup.ModifyMoveOutContactSectionOrder, PagePath + @"/MoveOutAccountModifyContact.ascx");
						}

						if (res.IsSuccess)
						{
							res += RenderModifyContactHeading();
						}
					}
				}
				else
				{
					res += contact.Clear();
					if (res.IsSuccess)
					{
						res += SwapView("uccModifyConfigurableSection" + moveOutSetup.ModifyMoveOutContactSectionOrder, PagePath + @"/MoveOutAccountBlank.ascx");
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Contact component is null in RenderModifyContact().");
			}

			return res;
		}

		/// <summary>
		/// Rebuilds the bold contact heading in its group area and appends the configured help
		/// links to the same template.
		/// </summary>
		private Result RenderModifyContactHeading()
		{
			Result res = Result.Success;

			GroupArea uiGroupArea = FindControl("gaConfirmContactInformationHeading") as GroupArea;
			if (uiGroupArea != null)
			{
				// Starts with one placeholder for the heading; RenderModifyHelpLinks adds one more
				// per help link and writes the longer text back.
				string ttHelpLink = "{0}";
				uiGroupArea.Controls.Clear();

				DynamicGUI dynamicGUI = new DynamicGUI(uiGroupArea);
				dynamicGUI.SetToDefaultParent();

				res += dynamicGUI.AddTextTemplate(
					"ttModifyContactHeading",
					@"{0}",
					600,
					DynamicGUI.ControlAlignment.Left,
					true);

				if (res.IsSuccess)
				{
					dynamicGUI.SetParent("ttModifyContactHeading");
					res += dynamicGUI.AddLabel(
						"lblModifyContactHeading",
						"<b>" + ServerApplication.Strings.LoadLocalString("ConfirmContactInformation", this) + "</b>",
						NullDefault.StringDefault,
						true,
						DynamicGUI.ControlAlignment.Left,
						false,
						0,
						NullDefault.StringDefault,
						true);
				}

				if (res.IsSuccess)
				{
					res += RenderModifyHelpLinks(
						dynamicGUI,
						"ttModifyContactHeading",
						ttHelpLink,
						MoveOutHelpLines.ModifyContactInformation);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Could not find the contact heading grouparea in RenderModifyContactHeading().");
			}

			return res;
		}

		/// <summary>
		/// Each help record adds a green link label and a numbered placeholder, so with two links
		/// {0} becomes {0} {1} {2}. The label id ends with the knowledge base key, which
		/// OnClickHelpLink reads back from the source id. The template text changes only when at
		/// least one link exists.
		/// </summary>
		private Result RenderModifyHelpLinks(DynamicGUI dynamicGUI, string textTemplateID, string templateText, MoveOutHelpLines moveOutHelpLines)
		{
			Result res = Result.Success;

			IMoveOutHelpCollection moveOutHelps = NewComponent(MOVEOUTHELPS_MONIKER, CurrentUser) as IMoveOutHelpCollection;
			if (moveOutHelps != null)
			{
				res += moveOutHelps.LoadMoveOutHelp(moveOutHelpLines);
				if (res.IsSuccess)
				{
					int lineNumber = 1;

					foreach (IMoveOutHelp moveOutHelp in moveOutHelps)
					{
						templateText = templateText + @" {" + lineNumber + @"}";
						res += dynamicGUI.AddLabel(
							"lblHelpLink" + moveOutHelp.MoveOutHelpKey + "_" + moveOutHelp.KnowledgeBase.KnowledgeBaseKey,
							@"<font color=Green>" + moveOutHelp.HelpLinkText + "</font>",
							"OnClickHelpLink",
							true,
							DynamicGUI.ControlAlignment.Center,
							false,
							0,
							"Help Link",
							true);

						lineNumber++;
					}
				}

				if (res.IsSuccess && moveOutHelps.Count > 0)
				{
					res += dynamicGUI.SetTextTemplateText(textTemplateID, templateText);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Null MoveOutHelpCollection component in RenderModifyHelpLinks().");
			}

			return res;
		}

		/// <summary>
		/// Swaps the date entry control into its container; this is shown only when no
		/// administrative hold blocks the change.
		/// </summary>
		private Result RenderModifyMoveOutDate(IAccount account)
		{
			Result res = Result.Success;

			// Show the modify move-out date
			res += SwapView("uccModifyMoveOutDate", PagePath + @"/MoveOutAccountModifyEnterDate.ascx");

			return res;
		}

		/// <summary>
		/// With an exception type, swaps the exception control into the given container, writes the
		/// message for that type and sets the MoveOutException flag so Done simply closes the
		/// dialog. With None, it clears the flag and blanks the container. The modify page uses
		/// uccMoveOutException1 and the date handler uccMoveOutException2.
		/// </summary>
		private Result RenderModifyMoveOutException(IAccount account, string uccContainer, ModifyMoveOutExceptionType modifyMoveOutExceptionType, string activeAcctNo, DateTime newMoveOutDate)
		{
			Result res = Result.Success;

			if (modifyMoveOutExceptionType != ModifyMoveOutExceptionType.None)
			{
				// Show the error message
				res += SwapView(uccContainer, PagePath + @"/MoveOutAccountModifyException.ascx");

				if (res.IsSuccess)
				{
					GroupArea uiGroupArea = FindControl("gaModifyAccountException") as GroupArea;
					if (uiGroupArea != null)
					{
						uiGroupArea.Controls.Clear();

						DynamicGUI dynamicGUI = new DynamicGUI(uiGroupArea);
						dynamicGUI.SetToDefaultParent();

						res += dynamicGUI.AddTextTemplate(
							"ttModifyMoveOutException",
							@"{0}",
							800,
							DynamicGUI.ControlAlignment.Left,
							true);

						if (res.IsSuccess)
						{
							string exceptionMessage = NullDefault.StringDefault;
							if (modifyMoveOutExceptionType == ModifyMoveOutExceptionType.AdministrativeHold)
							{
								string holdReason = NullDefault.StringDefault;
								// The hold reason falls back to its code when it has no
								// description.
								if (account.MoveOutAdministrativeHoldReason.Description.Length > 0)
								{
									holdReason = account.MoveOutAdministrativeHoldReason.Description;
								}
								else
								{
									holdReason = account.MoveOutAdministrativeHoldReason.Code;
								}

								exceptionMessage = ServerApplication.Strings.LoadLocalString(
									"AdministrationHold",
																								this,
																								new string[]
																									{
																										account.MoveOutAdministrativeHoldDateTime.ToShortDateString(),
																										account.MoveOutAdministrativeHoldBy.Name,
																										holdReason
																									}
									);
							}
							else if (modifyMoveOutExceptionType == ModifyMoveOutExceptionType.FinalBillAlreadyCreated)
							{
								exceptionMessage = ServerApplication.Strings.LoadLocalString("FinalBillAlreadyCreated", this);
							}
							else if (modifyMoveOutExceptionType == ModifyMoveOutExceptionType.AlreadyExistsAccount)
							{
								// The message uses the occupant in lower case, the new date in
								// long form and the other active account's number from
								// ValidateExistingOccupant.
								exceptionMessage = ServerApplication.Strings.LoadLocalString(
									"AlreadyExistsAccount",
																								 this,
																								 new string[]
																									 {
																										 account.Occupant.ToLower(),
																										 newMoveOutDate.ToLongDateString(),
																										 activeAcctNo
																									 }
									);
							}

							// The flag is stored before the label is added, so it is true even if
							// adding the label fails.
							SaveStateValue(MOVEOUTEXCEPTION_STATEVALUE, true);
							dynamicGUI.SetParent("ttModifyMoveOutException");

							res += dynamicGUI.AddLabel(
								"lblModifyMoveOutException",
								exceptionMessage,
								NullDefault.StringDefault,
								true,
								DynamicGUI.ControlAlignment.Left,
								false,
								0,
								NullDefault.StringDefault,
								true);
						}
					}
					else
					{
						res += new Result(
							this,
							ResultCodesApplet.NOTFOUNDControl,
							ResultSeverity.Error,
							"Could not find the modify move-out exception grouparea in RenderModifyMoveOutException().");
					}
				}
			}
			else
			{
				SaveStateValue(MOVEOUTEXCEPTION_STATEVALUE, false);
				res += SwapView(uccContainer, PagePath + @"/MoveOutAccountBlank.ascx");
			}

			return res;
		}

		private Result RenderModifyMoveOutPage()
		{
			Result res = Result.Success;

			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			if (account != null)
			{
				// The setup is loaded first because RenderConfigurableSections and the scenario
				// rules read it from CompList later.
				res += LoadMoveOutSetup();
				if (res.IsSuccess)
				{
					res += RenderServiceAddress(account);
				}

				if (res.IsSuccess)
				{
					res += RenderMoveOutDate(account);
				}

				if (res.IsSuccess)
				{
					string activeAcctNo = NullDefault.StringDefault;
					DateTime newMoveOutDate = NullDefault.DateTimeDefault;

					// An active account already marked for move-out under an administrative hold
					// gets only the hold message and no date entry; any other account gets a blank
					// exception area and the date entry control.
					if (account.Status == AccountStatus.Active &&
						account.MoveOutStatus == MoveOutStatus.MoveOut &&
						account.MoveOutException == MoveOutExceptionType.AdministrativeHold)
					{
						res += RenderModifyMoveOutException(account, "uccMoveOutException1", ModifyMoveOutExceptionType.AdministrativeHold, activeAcctNo, newMoveOutDate);
					}
					else
					{
						res += RenderModifyMoveOutException(account, "uccMoveOutException1", ModifyMoveOutExceptionType.None, activeAcctNo, newMoveOutDate);
						if (res.IsSuccess)
						{
							res += RenderModifyMoveOutDate(account);
						}
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Unable to retrieve the Account component from complist in RenderModifyMoveOutPage().");
			}

			return res;
		}

		/// <summary>
		/// Dispatches one cached row by its stored request type: Finalized goes to the reading
		/// scenarios, ServiceRequest to the service request loader, and anything else, including
		/// WorkOrder, to the work order loader.
		/// </summary>
		private Result RenderModifyServiceMoveOutRequest(IAccountService accountService, IMoveOutSetup moveOutSetup, DataRow moveOutRequestDataRow, DynamicGUI dynamicGUI, DateTime modifiedMoveOutDate)
		{
			Result res = Result.Success;

			// Enum.Parse throws on a name that is not a RequestType member; BuildMoveOutRequest
			// writes only member names into this column.
			RequestType moveOutRequestType = (RequestType)Enum.Parse(typeof(RequestType), Converter.CastToString(moveOutRequestDataRow["MoveOutRequestType"]));
			if (moveOutRequestType == RequestType.Finalized)
			{
				// The last handle in the concept of finalizing a move-out service
				res += RenderModifyServiceReadingRequest(
					accountService,
					(bool)moveOutRequestDataRow["MoveOutReading"],
					(bool)moveOutRequestDataRow["MoveOutEstimatedReading"],
					modifiedMoveOutDate,
					dynamicGUI);
			}
			else if (moveOutRequestType == RequestType.ServiceRequest)
			{
				res += RenderModifyServiceServiceRequest(
					accountService,
					moveOutSetup,
					Converter.CastToInt(moveOutRequestDataRow["ServiceRequestNumber"]),
					modifiedMoveOutDate,
					dynamicGUI);
			}
			else
			{
				res += RenderModifyServiceWorkOrder(
					accountService,
					moveOutSetup,
					Converter.CastToInt(moveOutRequestDataRow["WorkOrderNumber"]),
					modifiedMoveOutDate,
					dynamicGUI);
			}

			return res;
		}

		private Result RenderModifyServiceReadingRequest(
			IAccountService accountService,
			bool noReading,
			bool estimateReading,
			DateTime modifiedMoveOutDate,
			DynamicGUI dynamicGUI)
		{
			// Estimation wins when both flags are true; a row only exists when at least one flag
			// was set, so the else branch means noReading.
			Result res = Result.Success;
			if (estimateReading)
			{
				// Estimate a mater reading
				res += RenderModifyMoveOutRequestScenarioG(
					accountService,
					modifiedMoveOutDate,
					dynamicGUI);
			}
			else
			{
				// No reading can be generated or estimated on the move-out date
				res += RenderModifyMoveOutRequestScenarioF(
					accountService,
					modifiedMoveOutDate,
					dynamicGUI);
			}

			return res;
		}

		/// <summary>
		/// Decides whether to reuse or rebuild the cached request table, then draws or blanks the
		/// services section. The table is rebuilt when none is cached, when the account is final
		/// and the new date is before today, or when the last build was for readings and this one
		/// is for requests. With an exception the section is blanked and the cache left alone.
		/// </summary>
		private Result RenderModifyServices(IAccount account, IMoveOutSetup moveOutSetup, DateTime modifiedMoveOutDate, ModifyMoveOutExceptionType modifyMoveOutExceptionType)
		{
			Result res = Result.Success;

			if (modifyMoveOutExceptionType == ModifyMoveOutExceptionType.None)
			{
				// Load the move out service requests
				int currentScenario = (int)GetStateValue(TABLESCENARIO_STATEVALUE);
				if (account.Status == AccountStatus.Final &&
					modifiedMoveOutDate < ServerApplication.GetDateToday())
				{
					SaveStateValue(MOVEOUTREQUEST_STATEVALUE, null);
					SaveStateValue(TABLESCENARIO_STATEVALUE, TABLESCENARIO_READINGS);
				}
				else
				{
					// Request rows do not depend on the new date, so a requests table is reused
					// across date changes; only a readings table is dropped here.
					if (currentScenario == TABLESCENARIO_READINGS)
					{
						SaveStateValue(MOVEOUTREQUEST_STATEVALUE, null);
					}

					SaveStateValue(TABLESCENARIO_STATEVALUE, TABLESCENARIO_REQUESTS);
				}

				DataTable moveOutRequestDataTable = (DataTable)GetStateValue(MOVEOUTREQUEST_STATEVALUE);
				if (moveOutRequestDataTable == null)
				{
					res += CreateMoveOutRequest(out moveOutRequestDataTable);
					if (res.IsSuccess)
					{
						res += BuildMoveOutRequests(account, modifiedMoveOutDate, ref moveOutRequestDataTable);
					}

					if (res.IsSuccess)
					{
						SaveStateValue(MOVEOUTREQUEST_STATEVALUE, moveOutRequestDataTable);
					}
				}

				// Render the modify services
				if (res.IsSuccess)
				{
					// An empty table means no service has anything to show, so the section is
					// blanked rather than drawn with only a heading.
					if (moveOutRequestDataTable.Rows.Count > 0)
					{
						res += RenderModifyServicesSection(account, moveOutSetup, moveOutRequestDataTable, modifiedMoveOutDate);
					}
					else
					{
						res += SwapView("uccModifyConfigurableSection" + moveOutSetup.ModifyServicesSectionOrder, PagePath + @"/MoveOutAccountBlank.ascx");
					}
				}
			}
			else
			{
				res += SwapView("uccModifyConfigurableSection" + moveOutSetup.ModifyServicesSectionOrder, PagePath + @"/MoveOutAccountBlank.ascx");
			}

			return res;
		}

		/// <summary>
		/// Draws one colour group area per account service that has cached rows, in the account's
		/// service order, with an optional Learn More button, and renders the first row for each.
		/// Services without rows are skipped and not marked as rendered.
		/// </summary>
		private Result RenderModifyServices(IAccount account, IMoveOutSetup moveOutSetup, DataTable moveOutRequestDataTable, System.DateTime modifiedMoveOutDate)
		{
			Result res = Result.Success;

			GroupArea uiGroupArea = this.FindControl("gaModifyServices") as GroupArea;
			if (uiGroupArea != null)
			{
				uiGroupArea.Controls.Clear();

				DynamicGUI dynamicGUI = new DynamicGUI(uiGroupArea);

				int accountServiceKey;
				DataRow[] selectedRows;

				ColorGroupArea uiCGA;
				Button uiButton;

				foreach (IAccountService accountService in account.AccountServices)
				{
					accountServiceKey = accountService.AccountServiceKey;
					// The filter is built from an int key, so the expression is a plain numeric
					// comparison.
					selectedRows = moveOutRequestDataTable.Select("AccountServiceKey = " + accountServiceKey);
					if (selectedRows != null && selectedRows.Length > 0)
					{
						uiCGA = null;

						res += CreateColorGroupArea(
							"cgaModifyService" + accountServiceKey,
							accountService.ServiceOptions.ServiceDefinition.Service,
							(ColorGroupArea.TitleBarColor)accountService.ServiceOptions.TitleBarColor,
							out uiCGA);

						// The Learn More button is set up with the OnClickHelpLink rule and the
						// knowledge base key as its rule parameter.
						if (res.IsSuccess && accountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey > 1)
						{
							uiButton = null;

							res += CreateButton(
								"btnModifyServiceLearnMore" + accountServiceKey,
								NullDefault.StringDefault,
								"OnClickHelpLink",
								false,
								NullDefault.StringDefault,
								@"Billing\Account\Move Out Account\LearnMore.gif",
								@"Billing\Account\Move Out Account\LearnMore_mouseover.gif",
								@"Billing\Account\Move Out Account\LearnMore.gif",
								"Learn More Help Link on this Service",
								out uiButton);

							if (res.IsSuccess)
							{
								uiButton.ServerRuleParameter =
									Converter.CastToString(accountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey);

								uiCGA.PositionedControls.Add(uiButton);
								uiCGA.HeaderButtons.Add(uiButton.ID);
							}
						}

						if (res.IsSuccess)
						{
							dynamicGUI.SetToDefaultParent();
							// The group area is added at the default parent and then made the
							// parent, so the scenario labels land inside it.
							res += dynamicGUI.AddColorGroupArea(uiCGA);
							dynamicGUI.SetParent(uiCGA.ID);
						}

						if (res.IsSuccess)
						{
							// Only selectedRows[0] is rendered, even when several positions
							// produced rows for the service.
							res += RenderModifyServiceMoveOutRequest(
								accountService,
								moveOutSetup,
								selectedRows[0],
								dynamicGUI,
								modifiedMoveOutDate);
						}

						if (res.IsSuccess)
						{
							accountService.IsRendered = true;
						}
					}

					if (!res.IsSuccess)
					{
						break;
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Could not find the modify services grouparea in RenderModifyServices().");
			}

			return res;
		}

		/// <summary>
		/// Same pattern as the contact heading, with the Services title and the ModifyServices help
		/// lines.
		/// </summary>
		private Result RenderModifyServicesHeading()
		{
			Result res = Result.Success;

			GroupArea uiGroupArea = this.FindControl("gaModifyServicesHeading") as GroupArea;
			if (uiGroupArea != null)
			{
				string ttHelpLink = "{0}";
				uiGroupArea.Controls.Clear();

				DynamicGUI dynamicGUI = new DynamicGUI(uiGroupArea);
				dynamicGUI.SetToDefaultParent();

				res += dynamicGUI.AddTextTemplate(
					"ttModifyServicesHeading",
					@"{0}",
					600,
					DynamicGUI.ControlAlignment.Left,
					true);

				if (res.IsSuccess)
				{
					dynamicGUI.SetParent("ttModifyServicesHeading");
					res += dynamicGUI.AddLabel(
						"lblModifyServicesHeading",
						"<b>" + ServerApplication.Strings.LoadLocalString("Services", this) + "</b>",
						NullDefault.StringDefault,
						true,
						DynamicGUI.ControlAlignment.Left,
						false,
						0,
						NullDefault.StringDefault,
						true);
				}

				if (res.IsSuccess)
				{
					res += RenderModifyHelpLinks(
						dynamicGUI,
						"ttModifyServicesHeading",
						ttHelpLink,
						MoveOutHelpLines.ModifyServices);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Could not find the modify services heading grouparea in RenderModifyServicesHeading().");
			}

			return res;
		}

		/// <summary>
		/// Mirrors RenderModifyServiceServiceRequest for work orders, using the completion date in
		/// place of the resolution date and the scheduled date for pending work; the same date
		/// rules choose scenarios A to E.
		/// </summary>
		private Result RenderModifyServiceWorkOrder(IAccountService accountService, IMoveOutSetup moveOutSetup, int workOrderNumber, DateTime modifiedMoveOutDate, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			IWorkOrder workOrder = ServerApplication.NewComponent(WORKORDER_MONIKER, CurrentUser) as IWorkOrder;
			if (workOrder != null)
			{
				workOrder.WorkOrderNumber = workOrderNumber;
				res += workOrder.LoadByKey();

				if (res.IsSuccess)
				{
					if (!res.IsNoDataFound)
					{
						if (workOrder.IsCompleted)
						{
							if (workOrder.CompletedDateTime.Date > modifiedMoveOutDate)
							{
								res += RenderModifyMoveOutRequestScenarioB(
									accountService,
									workOrder.CompletedDateTime.Date,
									modifiedMoveOutDate,
									dynamicGUI);
							}
							else
							{
								TimeSpan dayInterval = modifiedMoveOutDate.Subtract(workOrder.CompletedDateTime.Date);
								if (dayInterval.Days > moveOutSetup.ModifyMaxIntervalForNewRequests)
								{
									res += RenderModifyMoveOutRequestScenarioA(
										accountService,
										workOrder.CompletedDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else
								{
									res += RenderModifyMoveOutRequestScenarioB(
										accountService,
										workOrder.CompletedDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
							}
						}
						else
						{
							DateTime requestScheduledDate = workOrder.ScheduledDateTime;
							if (requestScheduledDate.Date <= ServerApplication.GetDateToday())
							{
								if (ServerApplication.GetDateToday().AddDays(1) >= modifiedMoveOutDate)
								{
									res += RenderModifyMoveOutRequestScenarioD(
										accountService,
										workOrder.ScheduledDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else if (modifiedMoveOutDate.Subtract(ServerApplication.GetDateToday().Date).Days > moveOutSetup.ModifyMaxIntervalForNewRequests)
								{
									res += RenderModifyMoveOutRequestScenarioC(
										accountService,
										workOrder.ScheduledDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
								else
								{
									res += RenderModifyMoveOutRequestScenarioD(
										accountService,
										workOrder.ScheduledDateTime.Date,
										modifiedMoveOutDate,
										dynamicGUI);
								}
							}
							else
							{
								res += RenderModifyMoveOutRequestScenarioE(
									accountService,
									workOrder.ScheduledDateTime.Date,
									modifiedMoveOutDate,
									dynamicGUI);
							}
						}
					}
					else
					{
						res += new Result(
							this,
							ResultCodesApplet.NODATAFound,
							ResultSeverity.Error,
							"Could not retrieve WorkOrder record in RenderModifyServiceWorkOrder().");
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDLoad,
						ResultSeverity.Error,
						"Load failed for WorkOrder component in RenderModifyServiceWorkOrder().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"WorkOrder component is null in RenderModifyServiceWorkOrder().");
			}

			return res;
		}

		/// <summary>
		/// Builds the heading for the current move-out date: to-move-out wording for active
		/// accounts and moved-out wording otherwise, then Yesterday, Today or Tomorrow in bold when
		/// the date matches, or On and the long date. An active account moving out tomorrow shows
		/// the ToMoveOutDateText string followed by bold Tomorrow.
		/// </summary>
		private Result RenderMoveOutDate(IAccount account)
		{
			Result res = Result.Success;

			Label uiMoveOutDate = FindControl("lblMoveOutDate1") as Label;
			if (uiMoveOutDate != null)
			{
				MoveOutDay moveOutDay = MoveOutDay.None;

				if (account.MoveOutDate.CompareTo(ServerApplication.GetDateToday().AddDays(-1)) == 0)
				{
					moveOutDay = MoveOutDay.Yesterday;
				}
				else if (account.MoveOutDate.CompareTo(ServerApplication.GetDateToday()) == 0)
				{
					moveOutDay = MoveOutDay.Today;
				}
				else if (account.MoveOutDate.CompareTo(ServerApplication.GetDateToday().AddDays(1)) == 0)
				{
					moveOutDay = MoveOutDay.Tomorrow;
				}

				if (account.Status == AccountStatus.Active)
				{
					uiMoveOutDate.Text = ServerApplication.Strings.LoadLocalString("ToMoveOutDateText", this);
				}
				else
				{
					uiMoveOutDate.Text = ServerApplication.Strings.LoadLocalString("MovedOutDateText", this);
				}

				if (moveOutDay == MoveOutDay.None)
				{
					uiMoveOutDate.Text = uiMoveOutDate.Text + ServerApplication.Strings.LoadLocalString("On", this);
					uiMoveOutDate.Text = uiMoveOutDate.Text + @"<b>" + account.MoveOutDate.ToLongDateString() + @"</b>";
				}
				else
				{
					uiMoveOutDate.Text = uiMoveOutDate.Text + @"<b>" +ServerApplication.Strings.LoadLocalString(moveOutDay.ToString(), this) + @"</b>";
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Could not find the move-out date label in RenderMoveOutDate().");
			}

			return res;
		}

		private Result RenderServiceAddress(IAccount account)
		{
			Result res = Result.Success;

			Label uiServiceAddress = FindControl("lblServiceAddress2") as Label;
			if (uiServiceAddress != null)
			{
				string strAddress = NullDefault.StringDefault;
				// The address text is HTML-encoded before being wrapped in bold tags, because the
				// label text carries markup.
				res += account.Address.AsString(ref strAddress);
				if (res.IsSuccess)
				{
					uiServiceAddress.Text = @"<b>" + System.Web.HttpUtility.HtmlEncode(strAddress) + @"</b>";
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Could not find the service address label in RenderServiceAddress().");
			}

			return res;
		}

		/// <summary>
		/// Swaps the services control into the container chosen by ModifyServicesSectionOrder
		/// first; the heading and service group areas are found with FindControl only after this
		/// swap.
		/// </summary>
		private Result RenderModifyServicesSection(IAccount account, IMoveOutSetup moveOutSetup, DataTable moveOutRequestDataTable, System.DateTime modifiedMoveOutDate)
		{
			Result res = Result.Success;

			// Show the move-out request dates
			res += SwapView("uccModifyConfigurableSection" + moveOutSetup.ModifyServicesSectionOrder, PagePath + @"/MoveOutAccountModifyServices.ascx");

			if (res.IsSuccess)
			{
				res += RenderModifyServicesHeading();
			}

			if (res.IsSuccess)
			{
				res += RenderModifyServices(account, moveOutSetup, moveOutRequestDataTable, modifiedMoveOutDate);
			}

			return res;
		}

		/// <summary>
		/// Shared by the four option handlers: parses the account service key from the end of the
		/// clicked control's id, stores the chosen action on that service, and redraws the services
		/// with MODIFYACCOUNT's date and no exception. A key matching no service changes nothing
		/// but still redraws.
		/// </summary>
		private Result UpdateMoveOutRequestStatus(AccountServiceAction accountServiceAction)
		{
			Result res = Result.Success;

			string[] srcId = VContext.SourceID.Split('_');
			int accountServiceKey = 1;

			if (srcId.Length > 0)
			{
				accountServiceKey = Converter.CastToInt(srcId[srcId.Length - 1]);
			}

			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			if (account != null)
			{
				foreach (IAccountService accountService in account.AccountServices)
				{
					if (accountService.AccountServiceKey.Equals(accountServiceKey))
					{
						accountService.PerformAction = accountServiceAction;
						break;
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Account component is null in UpdateMoveOutRequestStatus().");
			}

			if (res.IsSuccess)
			{
				// Both components are checked before the redraw, and each missing one adds its own
				// error.
				IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
				IAccount modifyAccount = CompList.GetByID(MODIFYACCOUNT) as IAccount;

				if (moveOutSetup == null)
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"MoveOutSetup component is null in UpdateMoveOutRequestStatus().");
				}

				if (modifyAccount == null)
				{
					res += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"Account component is null in UpdateMoveOutRequestStatus().");
				}

				if (res.IsSuccess)
				{
					res += RenderModifyServices(
						account,
						moveOutSetup,
						modifyAccount.MoveOutDate,
						ModifyMoveOutExceptionType.None);
				}
			}

			return res;
		}

		/// <summary>
		/// Loads active accounts at the same address for the same occupant and flags
		/// AlreadyExistsAccount when the first one moved in before the new date, returning its
		/// number. If another account moved in on the 15th, a new date of the 20th is flagged and
		/// the 15th is not. Only the first account in the loaded order is compared.
		/// </summary>
		private Result ValidateExistingOccupant(IAccount account, DateTime newMoveOutDate, out ModifyMoveOutExceptionType modifyMoveOutExceptionType, out string anotherAccountNumber)
		{
			Result res = Result.Success;

			modifyMoveOutExceptionType = ModifyMoveOutExceptionType.None;
			anotherAccountNumber = NullDefault.StringDefault;

			IAccountCollection accountCollection = ServerApplication.NewComponent(ACCOUNTS_MONIKER, CurrentUser) as IAccountCollection;
			if (accountCollection != null)
			{
				res += accountCollection.LoadAccountOnAddress(account.Address.AddressKey, account.Occupant, AccountStatus.Active);
				if (res.IsSuccess && accountCollection.Count > 0 && newMoveOutDate > ((IAccount)accountCollection[0]).MoveInDate)
				{
					modifyMoveOutExceptionType = ModifyMoveOutExceptionType.AlreadyExistsAccount;
					anotherAccountNumber = ((IAccount)accountCollection[0]).Number;
				}
			}

			return res;
		}

		#endregion Private Methods

		#region Event Handlers

		/// <summary>
		/// Event handler for cancel confirmation method.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickCancelConfirmation()
		{
			// Closes the confirmation view; nothing is passed to ProcessModifyMoveOut.
			Result res = Result.Success;
			res += CloseView(false);

			return res;
		}

		/// <summary>
		/// Event handler for continue confirmation method.
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickContinueConfirmation()
		{
			// Applies the change by passing the base account's services, each carrying the
			// PerformAction chosen on the modify page, with MODIFYACCOUNT's date and the contact
			// to ProcessModifyMoveOut. On success the modal closes through
			// OnCloseModifyMoveOutAccount with the account; on failure the error is shown and the
			// modal closes with the error text.
			Result res = Result.Success;

			//Retrieve the account information
			IAccount baseAcct = CompList.GetByID(ACCOUNT) as IAccount;
			IAccount modifyAccount = CompList.GetByID(MODIFYACCOUNT) as IAccount;
			IContact baseContact = CompList.GetByID(CONTACT) as IContact;

			if (baseAcct != null && modifyAccount != null && baseContact != null)
			{
				res += baseAcct.ProcessModifyMoveOut(baseAcct.AccountServices, modifyAccount.MoveOutDate, baseContact);

				if (res.IsSuccess)
				{
					res += CloseModalView("OnCloseModifyMoveOutAccount", baseAcct);
				}
				else
				{
					//display error
					res += OpenMessageBox(res.Description, CmdShowMessageBox.MessageBoxType.YesNo, "Modify Move-Out Account", NullDefault.StringDefault);
					res += CloseModalView("OnCloseModifyMoveOutAccount", res.Description);
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Account/Contact component is null in OnClickContinueConfirmation().");
			}

			return res;
		}

		/// <summary>
		/// Event handler for close modify move-out account method.
		/// </summary>
		/// <param name="account">Account component.</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnCloseModifyMoveOutAccount(params object[] account)
		{
			// Closes the remaining modal and passes on whatever it received, the account or an
			// error description.
			Result res = Result.Success;

			if (account != null && account.Length > 0)
			{
				res += CloseModalView(true, account);
			}
			else
			{
				res += CloseModalView(true, account);
			}
			return res;
		}

		#endregion

		#region Private Method

		//Render the confirmation page
		private Result RenderConfirmationPage()
		{
			// Builds the confirmation summary in order: old and new dates with the address, one
			// line per service with a pending action, then the configured confirmation message.
			// Each step runs only after the previous one succeeds.
			Result res = Result.Success;

			//Retrieve the account information
			IAccount account = CompList.GetByID(ACCOUNT) as IAccount;
			IAccount modifyAccount = CompList.GetByID(MODIFYACCOUNT) as IAccount;
			if (account != null && modifyAccount != null)
			{
				GroupArea uiGroupArea = FindControl("gaModifyConfirmationMessage") as GroupArea;
				if (uiGroupArea != null)
				{
					uiGroupArea.Controls.Clear();

					DynamicGUI dynamicGUI = new DynamicGUI(uiGroupArea);
					dynamicGUI.SetToDefaultParent();
					dynamicGUI.SetParent(uiGroupArea.ID);

					//Render the move-out dates
					res += RenderConfirmationMoveOutDate(
						dynamicGUI,
						account,
						modifyAccount);

					//Render the service requests
					if (res.IsSuccess)
					{
						res += RenderConfirmationServices(
							dynamicGUI,
							uiGroupArea.ID,
							account,
							modifyAccount);
					}

					//Render the confirmation statement
					if (res.IsSuccess)
					{
						// The parent goes back to the group area so the message does not nest
						// inside the last service template.
						dynamicGUI.SetParent(uiGroupArea.ID);

						res += RenderConfirmationMessage(dynamicGUI);
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.NOTFOUNDControl,
						ResultSeverity.Error,
						"Could not find the confirmation page grouparea in RenderConfirmationPage().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Account component is null in RenderConfirmationPage().");
			}
			return res;
		}

		//Render the confirmation statement
		private Result RenderConfirmationMessage(DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			// The whole message block is skipped when the setup text is empty.
			IMoveOutSetup moveOutSetup = CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				if (moveOutSetup.ModifyConfirmationMessage.Text.Length > 0)
				{
					res += dynamicGUI.AddTextTemplate(
						"ttModifyConfirmationMessage",
						@"{0}",
						540,
						DynamicGUI.ControlAlignment.Center,
						true);

					if (res.IsSuccess)
					{
						dynamicGUI.SetParent("ttModifyConfirmationMessage");
						res += dynamicGUI.AddLabel(
							"lblModifyConfirmationMessage",
							moveOutSetup.ModifyConfirmationMessage.Text + "<br><br>",
							NullDefault.StringDefault,
							true,
							DynamicGUI.ControlAlignment.Left,
							true,
							0,
							NullDefault.StringDefault,
							true);
					}
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"MoveOutSetup component is null in RenderConfirmationMessage().");
			}

			return res;
		}

		//Render the move-out dates
		private Result RenderConfirmationMoveOutDate(DynamicGUI dynamicGUI, IAccount account, IAccount modifyAccount)
		{
			// ACCOUNT still holds the original date and MODIFYACCOUNT the new one, so the sentence
			// shows both; the address is HTML-encoded while the dates are wrapped in bold tags.
			Result res = Result.Success;

			string strAddress = NullDefault.StringDefault;
			res += account.Address.AsString(ref strAddress);
			if (res.IsSuccess)
			{
				res += dynamicGUI.AddTextTemplate(
					"ttConfirmationModifyMoveOutDate",
					@"{0}",
					540,
					DynamicGUI.ControlAlignment.Center,
					true);
			}

			if (res.IsSuccess)
			{
				dynamicGUI.SetParent("ttConfirmationModifyMoveOutDate");

				//Display original and modified move-out date
				string modifyMoveOutDateMessage = ServerApplication.Strings.LoadLocalString(
					"ConfirmationModifyMoveOutDate",
												 this,
												 new string[] {
																 @"<b>" + account.MoveOutDate.ToLongDateString() + @"</b>",
																 @"<b>" + modifyAccount.MoveOutDate.ToLongDateString() + @"</b>",
																 System.Web.HttpUtility.HtmlEncode(strAddress)
															 }
					);

				res += dynamicGUI.AddLabel(
					"lblConfirmationModifyMoveOutDate",
					modifyMoveOutDateMessage + @"<br>",
					NullDefault.StringDefault,
					true,
					DynamicGUI.ControlAlignment.Left,
					false,
					0,
					NullDefault.StringDefault,
					true);
			}

			return res;
		}

		//Render the impact of date changes for service with "Renquest"
		private Result RenderConfirmationServices(DynamicGUI dynamicGUI, string parentGroupAreaID, IAccount account, IAccount modifyAccount)
		{
			// Lists only services whose action is Reschedule, RestopStartDayAfter or Stop;
			// services left at None by scenarios B, D and G, or at Restop after the do-not link,
			// are left out. Each listed service gets its own template under the group area.
			Result res = Result.Success;

			foreach (IAccountService accountService in account.AccountServices)
			{
				if (accountService.PerformAction == AccountServiceAction.Reschedule ||
					accountService.PerformAction == AccountServiceAction.RestopStartDayAfter ||
					accountService.PerformAction == AccountServiceAction.Stop)
				{
					//Display the text template container
					string ttConfirmationMessage = @"ttConfirmationService" + accountService.AccountServiceKey;

					dynamicGUI.SetParent(parentGroupAreaID);
					res += dynamicGUI.AddTextTemplate(
						ttConfirmationMessage,
						@"{0}",
						540,
						DynamicGUI.ControlAlignment.Center,
						true);

					if (res.IsSuccess)
					{
						dynamicGUI.SetParent(ttConfirmationMessage);

						// The wording follows the service options rather than the row type: a
						// request type or activity gives request wording, otherwise reading
						// wording.
						if (accountService.ServiceOptions.MoveOutRequestType.RequestTypeKey > 1 ||
							accountService.ServiceOptions.MoveOutWOActivity.ActivityDefinitionKey > 1)
						{
							res += RenderConfirmationMoveOutRequest(
								accountService,
								modifyAccount,
								dynamicGUI);
						}
						else
						{
							res += RenderConfirmationReadingRequest(
								accountService,
								modifyAccount,
								dynamicGUI);
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Picks the sentence by action: Reschedule reports the new date, RestopStartDayAfter a
		/// separate start tomorrow and stop on the new date, and Stop the same-request restop, the
		/// last two through DetermineResourceString variants.
		/// </summary>
		private Result RenderConfirmationMoveOutRequest(IAccountService accountService, IAccount modifyAccount, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			string serviceRequestConfirmText = NullDefault.StringDefault;

			//Rescheduling event
			if (accountService.PerformAction == AccountServiceAction.Reschedule)
			{
				serviceRequestConfirmText = ServerApplication.Strings.LoadLocalString(
					"ConfirmationReschedule",
					this,
					new string[]
						{
							accountService.ServiceOptions.MoveOutRequestText,
							modifyAccount.MoveOutDate.ToShortDateString(),
							accountService.ServiceOptions.ServiceDefinition.Service
						});
			}
			else if (accountService.PerformAction == AccountServiceAction.RestopStartDayAfter)
			{
				//Event value 1 - 1: Different Start/Stop 2: Estimate Reading
				serviceRequestConfirmText = ServerApplication.Strings.LoadLocalString(
					DetermineResourceString(accountService, "ConfirmationDifferentStartStop"),
					this,
					new string[] {
									accountService.ServiceOptions.MoveInRequestText,
									ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this),
									accountService.ServiceOptions.MoveOutRequestText,
									modifyAccount.MoveOutDate.ToShortDateString(),
									accountService.ServiceOptions.ServiceDefinition.Service
								}
					);
			}
			else
			{
				//Event value 2 - 1: Restop 2: Estimate Reading
				serviceRequestConfirmText = ServerApplication.Strings.LoadLocalString(
					DetermineResourceString(accountService, "ConfirmationSameRestop"),
					this,
					new string[]
						{
							accountService.ServiceOptions.MoveOutRequestText,
							modifyAccount.MoveOutDate.ToShortDateString(),
							accountService.ServiceOptions.ServiceDefinition.Service
						}
					);
			}

			res += dynamicGUI.AddLabel(
				"lblConfirmationMoveOutRequest_" + accountService.AccountServiceKey,
				serviceRequestConfirmText + "<BR>",
				NullDefault.StringDefault,
				true,
				DynamicGUI.ControlAlignment.Center,
				false,
				0,
				NullDefault.StringDefault,
				true);

			return res;
		}

		/// <summary>
		/// The reading date is worded as Tomorrow, followed by the service name.
		/// </summary>
		private Result RenderConfirmationReadingRequest(IAccountService accountService, IAccount modifyAccount, DynamicGUI dynamicGUI)
		{
			Result res = Result.Success;

			//Reading event value 1 - Estimate Reading
			string readingConfirmText = ServerApplication.Strings.LoadLocalString(
				"ConfirmationScheduleReading",
				this,
				new string[] { accountService.ServiceOptions.MoveOutRequestText,
								 ServerApplication.Strings.LoadLocalString(MoveOutDay.Tomorrow.ToString(), this),
								 accountService.ServiceOptions.ServiceDefinition.Service }
				);

			res += dynamicGUI.AddLabel(
				"lblConfirmationReadingRequest_" + accountService.AccountServiceKey,
				readingConfirmText + "<br>",
				NullDefault.StringDefault,
				false,
				DynamicGUI.ControlAlignment.Center,
				true,
				0,
				NullDefault.StringDefault,
				true);

			return res;
		}

		#endregion Private Method

		#region Help Links Methods

		/// <summary>
		/// Service Event handler for OnClick on the Help Link
		/// </summary>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickHelpLink()
		{
			// Reads the knowledge base key from the last underscore-separated part of the clicked
			// id, so lblHelpLink7_15 gives 15, and skips keys of 0 and 1.
			Result res = Result.Success;
			string[] splits = VContext.SourceID.Split('_');

			int iID = Converter.CastToInt(splits[splits.Length - 1]);
			if (iID != 1 && iID != 0)
			{
				res += DisplayKnowledgebaseDetails(iID);
			}
			return res;
		}

		/// <summary>
		/// Service Event handler for OnClick on the Help Link
		/// </summary>
		/// <param name="p_sKnowledgeBaseKey">Knowledgebase key</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the
		/// function.</returns>
		public Result OnClickHelpLink(string p_sKnowledgeBaseKey)
		{
			// Used with a rule parameter such as the Learn More button's knowledge base key; only
			// 1 is skipped here.
			Result res = Result.Success;

			int iID = Converter.CastToInt(p_sKnowledgeBaseKey);
			if (iID != 1)
			{
				res += DisplayKnowledgebaseDetails(iID);
			}

			return res;
		}

		/// <summary>
		/// Loads the knowledge base record and opens it by type; a record not found is reported as
		/// an error instead of doing nothing.
		/// </summary>
		private Result DisplayKnowledgebaseDetails(int p_iKnowledgeBaseKey)
		{
			Result res = Result.Success;

			IKnowledgeBase knowledgeBase = NewComponent(KNOWLEDGEBASE_MONIKER, CurrentUser) as IKnowledgeBase;
			if (knowledgeBase != null)
			{
				knowledgeBase.KnowledgeBaseKey = p_iKnowledgeBaseKey;
				res += knowledgeBase.LoadByKey();
				if (res.IsSuccess)
				{
					if (!res.IsNoDataFound)
					{
						res += OpenKnowledgeBaseHelpLink(ref knowledgeBase);
					}
					else
					{
						res += new Result(
							this,
							ResultCodesApplet.NODATAFound,
							ResultSeverity.Error,
							"No data found for knowledgebase in DisplayKnowledgebaseDetails().");
					}
				}
				else
				{
					res += new Result(
						this,
						ResultCodesApplet.FAILEDLoad,
						ResultSeverity.Error,
						"Load failed for knowledgebase in DisplayKnowledgebaseDetails().");
				}
			}
			else
			{
				res += new Result(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Null component for KnowledgeBase in DisplayKnowledgebaseDetails().");
			}

			return res;
		}


		/// <summary>
		/// Open knowledge base help link.
		/// </summary>
		/// <param name="p_objKnowledgeBase">Knowledge base object.</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the function.</returns>
		private Result OpenKnowledgeBaseHelpLink(ref IKnowledgeBase p_objKnowledgeBase)
		{
			// Web sites open as given; files and intranet links are trimmed and have backslashes
			// turned into forward slashes; messages are filtered and shown in a message box. Types
			// not listed leave the switch and return Success with nothing opened.
			Result res = Result.Success;

			switch (p_objKnowledgeBase.Type)
			{
					//URL
				case CRM.Type.WebSite:
					res += OpenBrowserWindow(p_objKnowledgeBase.AttachedData);
					break;

					//File or Link
				case CRM.Type.File:
				case CRM.Type.Intranet:
					res += OpenBrowserWindow(
						p_objKnowledgeBase.AttachedData.Trim().Replace(@"\", @"/")
						);
					break;

					//Text
				case CRM.Type.Message:
					p_objKnowledgeBase.Text = p_objKnowledgeBase.GetFilteredText();
					res += OpenTextWindow(p_objKnowledgeBase.Text);
					break;
			}

			return res;
		}

		/// <summary>
		/// Open external browser window.
		/// </summary>
		/// <param name="p_sKnowledgeBaseURL">Knowledgebase URL.</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the function.</returns>
		private Result OpenBrowserWindow(string p_sKnowledgeBaseURL)
		{
			Result res = Result.Success;

			// Queues a client command for an 800 by 600 child browser window.
			res += Page.AddCommand(new CmdOpenChildBrowser(p_sKnowledgeBaseURL, 800, 600));

			return res;
		}

		/// <summary>
		/// Open modal message box.
		/// </summary>
		/// <param name="p_sKnowledgeBaseText">Knowledge base text.</param>
		/// <returns>A <see cref="T:Result"></see> object that represents the result of the function.</returns>
		private Result OpenTextWindow(string p_sKnowledgeBaseText)
		{
			Result res = Result.Success;

			// Shows the text in an 800 by 600 OK message box titled Move Out Account.
			res += OpenMessageBox(p_sKnowledgeBaseText, CmdShowMessageBox.MessageBoxType.OK, 800, 600, true, "Move Out Account", NullDefault.StringDefault);

			return res;
		}

		#endregion Help Links Methods
	}
}
