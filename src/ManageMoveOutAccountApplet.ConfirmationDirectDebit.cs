/*
 * Builds the confirmation content of a move-out flow and runs the direct-debit choice panel.
 * Render methods look up business components in CompList by id (the account contact being moved
 * out, the move-to account, identity banking). They either set text on labels already on the page
 * or append labels into a DynamicGUI container that the caller passes in. The three direct-debit
 * click handlers clear or copy banking data, swap a user control into one details slot, fill the
 * cycle drop-down, and restyle and enable the Yes, No and Previous links. Nearly every method
 * threads one Result through its steps: each step adds its own result, and later steps are skipped
 * once the combined result is no longer a success.
 */
using System;
using Welririx.UI.Web;

namespace Welririx.Billing
{
	/// <summary>
	/// A Manage Move Out applet.</summary>
	public partial class ManageMoveOutAccountApplet
	{
        #region CommandLinks Methods
        /// <summary>
        /// <para>Used to Load ConfirmForwardingInformation message.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        /// <param name="p_sForwardingInformation">The resulting string.</param>
        private Welririx.Core.Result LoadConfirmForwardingInformationForSecondOption(ref string p_sForwardingInformation)
        {
            // Starts as success; each later call is added with + and guarded by IsSuccess, so the
            // first failure stops the remaining steps but is still returned.
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            // The city, state and postal code are declared outside the component check, but only
            // the branch below fills and reads them.
            string sCity = Welririx.Core.Business.NullDefault.StringDefault;
            string sState = Welririx.Core.Business.NullDefault.StringDefault; 
            string sPostalCode = Welririx.Core.Business.NullDefault.StringDefault;

            // If the move-to account is not in CompList, or is not an IAccount, the method returns
            // success and leaves p_sForwardingInformation as the caller passed it.
            Welririx.Billing.IAccount MoveToAccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            if (MoveToAccountComponent != null)
            {
                string sStreetLine1 = Welririx.Core.Business.NullDefault.StringDefault;
                string sStreetLine2 = Welririx.Core.Business.NullDefault.StringDefault;
                // Fills the two street lines by ref from the move-to address; the city part is
                // only fetched if this succeeds.
                result = result + MoveToAccountComponent.Address.ConvertStreetToContactStrings(ref sStreetLine1, ref sStreetLine2);

                if (result.IsSuccess)
                {
                    // GetAddressAttributes supplies city, state and postal code through out
                    // parameters from the same address.
                    result = result + GetAddressAttributes(MoveToAccountComponent.Address, out sCity, out sState, out sPostalCode);
                }

                if (result.IsSuccess)
                {
                    // Builds an HTML fragment. The two street lines are joined with no separator,
                    // then a <BR> and eleven non-breaking spaces indent the second line, then
                    // "City, State" and the postal code joined by a non-breaking space. For
                    // example, "1 Main St", "", "Springfield", "IL" and "62701" become "1 Main
                    // St<BR>" plus the spaces plus "Springfield, IL&nbsp;62701".
                    p_sForwardingInformation = sStreetLine1 + sStreetLine2 + "<BR> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + sCity + ", " + sState + "&nbsp;" + sPostalCode;
                }
            }

            return result;
        }
        #endregion CommandLinks Methods

        #region RenderConfirm Methods
        /// <summary>
        /// <para>Used to Render Confirm MOve Out date.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderConfirmationMoveOutDate()
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            // The account contact's Account supplies the move-out date shown on the confirmation
            // page.
            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (AccountContactComponent != null)
            {
                //Set Confrimation MOve Out Date Label
                Welririx.UI.Web.Controls.Label lblConfirmationDate = FindControl(m_CONFIRMATIONDATELabel) as Welririx.UI.Web.Controls.Label;
                // If the label is not on the page nothing is written, and the result stays
                // success.
                if (lblConfirmationDate != null)
                {
                    // ToLongDateString formats with the current culture's long date pattern, so
                    // the wording follows the server's culture settings.
                    lblConfirmationDate.Text = AccountContactComponent.Account.MoveOutDate.ToLongDateString();
                }
            }
            else
            {
                // A missing account contact is a FatalError with the NULLComponent code, unlike a
                // missing label above, which is silently skipped.
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null AccountContact object in RenderConfirmationMoveOutDate().");
            }
            return result;
        }

        /// <summary>
        /// <para>Render the Confirm move In Date.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderConfirmationMoveToDate(DynamicGUI p_dgMoveInConformationAddress)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            // The move-to account supplies MoveInDate; without it nothing is added to the
            // container and a FatalError is returned.
            Welririx.Billing.IAccount AccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            if (AccountComponent != null)
            {
                //Adding Move In Date
                p_dgMoveInConformationAddress.SetToDefaultParent();
                // The template id "ttMoveInDate" is reused below as a parent name and as part of
                // the layout. Its format has three placeholders, and three labels are added under
                // it in order: the lead-in text, the date, and the Change link. The container is
                // reset to its default parent first, so the template does not nest inside whatever
                // was added last.
                result = result + p_dgMoveInConformationAddress.AddTextTemplate("ttMoveInDate", "{0}{1} {2}", 550, DynamicGUI.ControlAlignment.Left, true);

                if (result.IsSuccess)
                {
                    // From here on AddLabel calls place their labels under the template; the
                    // parent stays set after this method returns, so later additions to the same
                    // container depend on the next method resetting it.
                    p_dgMoveInConformationAddress.SetParent("ttMoveInDate");
                    // Lead-in text; the nine non-breaking spaces keep the indent from collapsing
                    // in HTML.
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveIndateSpace", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; and moving in on&nbsp;", Welririx.Core.Business.NullDefault.StringDefault,
                        true, DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }

                if (result.IsSuccess)
                {
                    // The date label's text comes straight from MoveInDate in the current
                    // culture's long date form.
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveIndate", AccountComponent.MoveInDate.ToLongDateString(), Welririx.Core.Business.NullDefault.StringDefault,
                        false, DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }

                //set Confirm MOve Into Date
                if (result.IsSuccess)
                {
                    // Looks up the label just added by its literal id; if FindControl cannot see
                    // it, the date simply keeps its default style with no error.
                    Welririx.UI.Web.Controls.Label lblConfirmationDate = FindControl("lblMoveIndate") as Welririx.UI.Web.Controls.Label;
                    if (lblConfirmationDate != null)
                    {
                        lblConfirmationDate.CssClass = "LabelEmphasized";
                    }
                }

                //CHange Move In Date Link
                if (result.IsSuccess)
                {
                    // The Change link is a label whose text is raw HTML. It is the only label here
                    // that passes "OnClickChangeMoveInDate" and m_MOVEINDATEPageTitle instead of
                    // default strings in those argument positions.
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblChangeMoveInDate", "<Font Color = Blue>Change</Font>", "OnClickChangeMoveInDate", true,
                        DynamicGUI.ControlAlignment.Left, false, 0, m_MOVEINDATEPageTitle, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null Account object in RenderConfirmationMoveToDate().");
            }
            return result;
        }

        /// <summary>
        /// <para>Render the Confirm MOve Out Address.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderConfirmationMoveOutAddress()
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            // Stays at the default if the component is missing, but then the result has failed and
            // the label below is not set.
            string sConfirmationString = Welririx.Core.Business.NullDefault.StringDefault;

            //Get Floor, Unit, Cluster, House Number, Street and Suffix information of Move Out Account
            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (AccountContactComponent != null)
            {
                //Acquire the AccountContact Address
                result = result + AccountContactComponent.Account.Address.AsString(ref sConfirmationString);
            }
            else
            {
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null AccountContact object in RenderConfirmationMoveOutAddress().");
            }

            //Set Confirmation Label
            if (result.IsSuccess)
            {
                // The label is found by its literal id; a missing label is skipped without error.
                Welririx.UI.Web.Controls.Label lblConfirmationPart2 = FindControl("lblConfirmationPart2") as Welririx.UI.Web.Controls.Label;
                if (lblConfirmationPart2 != null)
                {
                    // The address is HTML-encoded, so characters such as & or < in address data
                    // show as text rather than markup.
                    lblConfirmationPart2.Text = System.Web.HttpUtility.HtmlEncode(sConfirmationString);
                }
            }
            return result;
        }

        /// <summary>
        /// <para>Render the Confirm move Into Address.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderConfirmationMoveToAddress(DynamicGUI p_dgMoveInConformationAddress)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            string sConfirmationString = Welririx.Core.Business.NullDefault.StringDefault;

            //Get Floor, Unit, Cluster, House Number, Street and Suffix information of Move To Account
            Welririx.Billing.IAccount AccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            // Same pattern as the move-out address, but it reads the move-to account and adds a
            // new label to the container instead of setting an existing one.
            if (AccountComponent != null)
            {
                //Acquire the Account Address
                result = result + AccountComponent.Address.AsString(ref sConfirmationString);
            }
            else
            {
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null AccountContact object in RenderConfirmationMoveToAddress().");
            }

            //Rendering Move into Address
            if (result.IsSuccess)
            {

                //Adding MoveIn Address
                result = result + p_dgMoveInConformationAddress.AddTextTemplate("ttMoveInAddress", "{0}", 600, DynamicGUI.ControlAlignment.Left, true);
                // This method does not call SetToDefaultParent, so the template is added under
                // whatever parent the DynamicGUI holds on entry; the order in which callers run
                // the render methods affects the layout.
                if (result.IsSuccess)
                {
                    // Makes the next label a child of "ttMoveInAddress", filling its single {0}
                    // placeholder.
                    p_dgMoveInConformationAddress.SetParent("ttMoveInAddress");
                    // Only the address is encoded; the surrounding fixed text and the <B> tags
                    // stay as markup, so the address renders in bold.
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveInAddress", "You are creating a new account at <B>" + System.Web.HttpUtility.HtmlEncode(sConfirmationString) + "</B>",
                        Welririx.Core.Business.NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);

                }

            }
            return result;
        }

        /// <summary>
        /// <para>Render the Added Services Instruction.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderAddedServices(DynamicGUI p_dgMoveInConformationAddress)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            //Retrieve the state Services
            object objAddedServices = GetStateValue(m_SVServices);

            // Services text is read from applet state under m_SVServices. A missing state value
            // (null) is a FatalError, while a value equal to StringDefault is treated as "no
            // services" and adds nothing.
            if (objAddedServices != null)
            {
                // CastToString converts the stored object; only a value different from
                // StringDefault produces a label.
                string sAddedServices = Welririx.Core.Converter.CastToString(objAddedServices);
                if (sAddedServices != Welririx.Core.Business.NullDefault.StringDefault)
                {
                    // Resets the parent so the services line is placed at the top level and not
                    // inside a template added by an earlier render call.
                    p_dgMoveInConformationAddress.SetToDefaultParent();
                    // The services text is added as it is, after one non-breaking space.
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblServices", "&nbsp;" + sAddedServices, Welririx.Core.Business.NullDefault.StringDefault,
                          true, DynamicGUI.ControlAlignment.Left, true, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.FAILEDOperation,
                  Welririx.Core.ResultSeverity.FatalError, "State value not found RenderAddedServices().");
            }
            return result;
        }

        /// <summary>
        /// <para>Render the Deposit Charge Message.</para>
        /// <para> Returns a Welririx.Core.Result containing any errors detected.</para>
        /// </summary>
        private Welririx.Core.Result RenderDepositChargeMessage(out string p_sDepositChargeMessage)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.
            string sDepositChargeMessage = Welririx.Core.Business.NullDefault.StringDefault;
            // DecimalDefault is used as a "no demand" value: if no moved-out account is loaded, it
            // stays unchanged and no message is built.
            decimal dcmTotalDepositDemand = Welririx.Core.Business.NullDefault.DecimalDefault;

            Welririx.Billing.IAccount MoveToAccountComp = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            // A separate account component is created by moniker and used only to load the
            // moved-out account's record by key; both components must exist or a FatalError is
            // returned.
            Welririx.Billing.IAccount currentAccountComp = NewComponent(m_ACCOUNTMoniker, CurrentUser) as Welririx.Billing.IAccount;

            //Calculation of the deposit
            if (MoveToAccountComp != null && currentAccountComp != null)
            {
                // Only loads when the move-to account links to a moved-out account whose key is
                // greater than IntDefault.
                if (MoveToAccountComp.MovedOutAccount.AccountKey > Welririx.Core.Business.NullDefault.IntDefault)
                {
                    currentAccountComp.AccountKey = MoveToAccountComp.MovedOutAccount.AccountKey;
                    result = result + currentAccountComp.LoadByKey();
                    // DepositDemand is read right after LoadByKey; if the load failed, the
                    // IsSuccess check below keeps that value from being used.
                    dcmTotalDepositDemand = currentAccountComp.DepositDemand;
                }

                // A demand equal to DecimalDefault counts as none, so the out message stays at
                // StringDefault.
                if (result.IsSuccess && dcmTotalDepositDemand != Welririx.Core.Business.NullDefault.DecimalDefault)
                {
                    // The demand is formatted as currency for the current culture (for example
                    // 150m becomes "$150.00" under en-US) and inserted into the localized
                    // "DepositChargeMessage" text.
                    result = result + Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sDepositChargeMessage, this, "DepositChargeMessage", dcmTotalDepositDemand.ToString("C"));
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                  Welririx.Core.ResultSeverity.FatalError, "Account component is NULL in RenderDepositChargeMessage().");
            }
            // The out parameter is always assigned, to StringDefault whenever no message was built
            // or an error occurred.
            p_sDepositChargeMessage = sDepositChargeMessage;
            return result;
        }
        #endregion RenderConfirm Methods

        #region DirectDebit Methods
        /// <summary>
        /// Clear up values in Module Page for Account Direct Debit Details if there are existing not take place and clear up
        /// </summary>
        /// <returns></returns>
        public Welririx.Core.Result OnclickDirectDebitYes()
        {
            // Handler for choosing direct debit. It wipes any earlier details, shows the detail
            // entry view, fills the cycle list, shows donation controls, then marks Yes as
            // selected.
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Clear Input
            Welririx.Billing.IAccountDirectDebit AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
            // A missing direct-debit component is skipped silently; the identity banking step
            // still runs.
            if (AccountDDComponent != null)
            {
                // Clearing discards details entered or copied earlier, for example by
                // OnClickPreviouslDirectDebit.
                result = result + AccountDDComponent.Clear();
            }

            //Clear up the identity banking component
            if (result.IsSuccess)
            {
                // Identity banking is cleared as well, so RenderDirectDebitConfirmationMessage,
                // which checks BankRoutingNumber, does not see an earlier routing number.
                Welririx.Resources.IIdentityBanking IdentityBankingComponent = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                if (IdentityBankingComponent != null)
                {
                    result = result + IdentityBankingComponent.Clear();
                }
            }

            //Retrive the decorator ID

            string sDecoratorID = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                // All three handlers derive the decorator from the Yes control, so they all
                // address the same "UCCDirectDebitDetails" slot whichever link was clicked.
                result = result + GetDecoratorID(m_DirectDebitYes, out sDecoratorID);
            }

            if (result.IsSuccess)
            {
                // Loads the direct-debit detail user control into the slot named by the decorator
                // plus "UCCDirectDebitDetails".
                result = result + SwapView(sDecoratorID + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountDirectDebitPageDetail.ascx");
            }

            if (result.IsSuccess)
            {
                // Must follow the swap: LoadDDCycle looks up "ddbDirectDebitCycle" and returns a
                // FatalError if it is not found, so it expects the detail view to be in place.
                result = result + LoadDDCycle();
            }

            if (result.IsSuccess)
            {
                // Also runs after the swap, since it looks up the donation controls with
                // FindControl and quietly skips any it cannot find.
                result = result + EnableDonation();
            }

            if (result.IsSuccess)
             {
                 // Yes is styled bold and the other two links are styled as normal links, so the
                 // styling marks the current choice.
                 result = result + SetSelectedControlBold(m_DirectDebitYes);
            }

            if (result.IsSuccess)
             {
                 result = result + SetSelectedControlNormal(m_DirectDebitPrevious);
            }

            if (result.IsSuccess)
             {
                 result = result + SetSelectedControlNormal(m_DirectDebitNo);
             }

            if (result.IsSuccess)
            {
                // Disables the Yes link and enables No and Previous, so the current choice cannot
                // be clicked again.
                result = result + ChangeYesNoDirectDebitLinks(m_DirectDebitYes);
            }

            return result;
        }

        /// <summary>
        /// Clear up values in Module Page for Account Direct Debit Details if there are existing not take place and clear up
        /// </summary>
        /// <returns></returns>
        public Welririx.Core.Result OnclickDirectDebitNo()
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Clear Input
            Welririx.Billing.IAccountDirectDebit AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
            if (AccountDDComponent != null)
            {
                // Same clearing as the Yes handler, so choosing No discards any direct-debit and
                // banking details held so far.
                result = result + AccountDDComponent.Clear();
            }

            //Clear up the identity banking component
            if (result.IsSuccess)
            {
                Welririx.Resources.IIdentityBanking IdentityBankingComponent = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                if (IdentityBankingComponent != null)
                {
                    result = result + IdentityBankingComponent.Clear();
                }
            }

            //Retrive the decorator ID
            string sDecoratorID = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                // Uses the Yes control's decorator, so the blank view replaces whatever the Yes or
                // Previous handler placed in the same slot.
                result = result + GetDecoratorID(m_DirectDebitYes, out sDecoratorID);
            }

            if (result.IsSuccess)
            {
                // Swaps in a blank control; no cycle list or donation controls are loaded for this
                // choice.
                result = result + SwapView(sDecoratorID + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountBlank.ascx");
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlBold(m_DirectDebitNo);
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlNormal(m_DirectDebitYes);
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlNormal(m_DirectDebitPrevious);
            }
            if (result.IsSuccess)
            {
                // Disables the No link and enables Yes and Previous.
                result = result + ChangeYesNoDirectDebitLinks(m_DirectDebitNo);
            }

            return result;
        }

        /// <summary>
        /// Clear up values in Module Page for Account Direct Debit Details if there are existing not take place and clear up
        /// </summary>
        /// <returns></returns>
        public Welririx.Core.Result OnClickPreviouslDirectDebit()
        {
            // Handler for reusing the move-out account's existing direct debit: copies its first
            // record into the working direct-debit component, shows the detail view, then disables
            // the fields for editing.
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the AccountDirectDebitCollection and Copy the First 
            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            // Only the account contact is required; a missing direct-debit component or collection
            // is skipped silently and the handler still goes on to show the detail view.
            if (AccountContactComponent != null)
            {
                Welririx.Billing.IAccountDirectDebit AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
                if (AccountDDComponent != null)
                {
                    // The collection is created through ServerApplication.NewComponent with
                    // CurrentUser.UserInfo, not through the applet's NewComponent used elsewhere.
                    Welririx.Billing.IAccountDirectDebitCollection AccountDDCollectionComponent = Welririx.Core.ServerApplication.NewComponent(m_ACCOUNTDIRECTDEBITSMoniker, CurrentUser.UserInfo)
                        as Welririx.Billing.IAccountDirectDebitCollection;
                    if (AccountDDCollectionComponent != null)
                    {
                        // Loads every direct-debit record for the move-out account's key.
                        result = result + AccountDDCollectionComponent.LoadAccountDirectDebit(AccountContactComponent.Account.AccountKey);
                        if (result.IsSuccess)
                        {
                            // With no records, nothing is cleared or copied, and the detail view
                            // appears with whatever the component already held.
                            if (AccountDDCollectionComponent.Count > 0)
                            {
                                DateTime dtTransmitDate = AccountDDComponent.TransmitDate;
                                // Clearing first means the component starts empty before the copy,
                                // instead of mixing old values with the copied ones.
                                result = result + AccountDDComponent.Clear();

                                if (result.IsSuccess)
                                {
                                    // Copies element 0; which record that is depends on the order
                                    // in which LoadAccountDirectDebit returns them.
                                    result = result + AccountDDComponent.CopyFrom((Welririx.Core.Business.IComponent)AccountDDCollectionComponent[0]);
                                }

                                if (result.IsSuccess)
                                {
                                    Welririx.Resources.IIdentityBanking IdentityBankingComponent = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                                    if (IdentityBankingComponent != null)
                                    {
                                        result = result + IdentityBankingComponent.Clear();
                                        if (result.IsSuccess)
                                        {
                                            // Identity banking is refilled from the copied
                                            // record's banking information, so the confirmation
                                            // check on BankRoutingNumber sees that record's
                                            // routing number.
                                            result = result + IdentityBankingComponent.CopyFrom(AccountDDComponent.IdentityBankingInformation);
                                        }
                                    }
                                }
                            }
                        }


                    }
                }
            }
            else
            {
                // A missing account contact returns a FatalError with the literal code 2517999
                // instead of a ResultCodesApplet value; the steps below are then skipped.
                result = result + new Welririx.Core.Result(this, 2517999, Welririx.Core.ResultSeverity.FatalError,
                    "Account Contact is null in OnClickSelectContact().");
            }

            //Retrieve the decorator ID
            string sDecoratorID = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                result = result + GetDecoratorID(m_DirectDebitYes, out sDecoratorID);
            }

            if (result.IsSuccess)
            {
                result = result + SwapView(sDecoratorID + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountDirectDebitPageDetail.ascx");
            }

            if (result.IsSuccess)
            {
                result = result + LoadDDCycle();
            }

            if (result.IsSuccess)
            {
                result = result + EnableDonation();
            }

            if (result.IsSuccess)
            {
                // Runs after the swap and cycle load so the controls exist. Passing false disables
                // the edit boxes, drop-downs, check boxes and grids in "gaDirectDebitMovein",
                // showing the copied details as read-only. If the group is not found, this does
                // nothing.
                result = result + DisableControls("gaDirectDebitMovein", false);
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlBold(m_DirectDebitPrevious);
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlNormal(m_DirectDebitYes);
            }

            if (result.IsSuccess)
            {
                result = result + SetSelectedControlNormal(m_DirectDebitNo);
            }

            if (result.IsSuccess)
            {
                // Disables the Previous link and enables Yes and No.
                result = result + ChangeYesNoDirectDebitLinks(m_DirectDebitPrevious);
            }

            return result;
        }

        /// <summary>
        /// Method to select DDCycle in Direct Debit Page
        /// </summary>
        /// <returns></returns>
        public Welririx.Core.Result OnSelectDDCycle()
        {
            // Updates the "run on" text when a cycle day is picked; any exception is turned into a
            // FatalError result instead of being thrown.
            Welririx.Core.Result result = Welririx.Core.Result.Success;
            try
            {
                //get the select value of the Radio Button 
                int iDirectDebitCycleValue = Welririx.Core.Converter.CastToInt(GetControlValueContaining("ddbDirectDebitCycle"));

                string sDayOfMonth = Welririx.Core.Business.NullDefault.StringDefault;
                string sDirectDebitRunText = Welririx.Core.Business.NullDefault.StringDefault;

                // A value equal to IntDefault shows the bill-due-date text. LoadDDCycle adds a "0"
                // item and selects it first, so which branch that item takes depends on the value
                // of NullDefault.IntDefault.
                if (iDirectDebitCycleValue != Welririx.Core.Business.NullDefault.IntDefault)
                {
                    // Chooses an English ordinal suffix: 1 and 21 take "st", 2 and 22 take "nd", 3
                    // and 23 take "rd", and every other value takes "th". For example, 12 becomes
                    // "12th" and 22 becomes "22nd".
                    if (iDirectDebitCycleValue == 1 || iDirectDebitCycleValue == 21)
                    {
                        sDayOfMonth = iDirectDebitCycleValue.ToString() + "st";
                    }
                    else if (iDirectDebitCycleValue == 2 || iDirectDebitCycleValue == 22)
                    {
                        sDayOfMonth = iDirectDebitCycleValue.ToString() + "nd";
                    }

                    else if (iDirectDebitCycleValue == 3 || iDirectDebitCycleValue == 23)
                    {
                        sDayOfMonth = iDirectDebitCycleValue.ToString() + "rd";
                    }

                    else
                    {
                        sDayOfMonth = iDirectDebitCycleValue.ToString() + "th";
                    }

                    // The ordinal day is inserted into the localized "DirectDebitRunDayofMonth"
                    // text.
                    sDirectDebitRunText = Welririx.Core.ServerApplication.Strings.LoadLocalString("DirectDebitRunDayofMonth", this, sDayOfMonth);

                    // The text is sent as a page command that sets the TextValue attribute of the
                    // decorated "lblDirectDebitRun" control, instead of assigning a control
                    // property directly.
                    result = result + Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetControlAttribute(GetDecoratedName("lblDirectDebitRun"), "TextValue", sDirectDebitRunText));
                }
                else
                {
                    sDirectDebitRunText = Welririx.Core.ServerApplication.Strings.LoadLocalString("DirectDebitOnBillDueDate", this);
                    result = result + Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetControlAttribute(GetDecoratedName("lblDirectDebitRun"), "TextValue", sDirectDebitRunText));
                }
            }
            catch (Exception oEx)
            {
                // Replaces, rather than adds to, any earlier result, and appends the method name
                // to the exception message.
                result = new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.FatalError, oEx.Message
                    + " Error in OnSelectDDCycle()");
            }

            return result;
        }

        /// <summary>
        /// Check if the move out account is already on direct debit
        /// </summary>
        private Welririx.Core.Result  CheckExistingDirectDebit(ref bool p_bAlreadyOnDirectDebit)
        {
            // Sets the flag to true when the move-out account has at least one direct-debit
            // record. It never sets the flag to false, so the caller must initialize it.
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the AccountContact Info
            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            // Accounts with a key of 1 or below, or a missing account contact, are skipped: the
            // flag is left untouched and the result is success.
            if (AccountContactComponent != null && AccountContactComponent.Account.AccountKey > 1)
            {
                Welririx.Billing.IAccountDirectDebitCollection AccountDDCollectionComponent = NewComponent(m_ACCOUNTDIRECTDEBITSMoniker, CurrentUser) as Welririx.Billing.IAccountDirectDebitCollection;
                if (AccountDDCollectionComponent != null)
                {
                    result = result + AccountDDCollectionComponent.LoadAccountDirectDebit(AccountContactComponent.Account.AccountKey);
                    // The count is compared against IntDefault, and the flag is set only when the
                    // load succeeded.
                    if (result.IsSuccess && AccountDDCollectionComponent.Count > Welririx.Core.Business.NullDefault.IntDefault)
                    {
                        p_bAlreadyOnDirectDebit = true;
                    }
                }
                else
                {
                    // Only a failure to create the collection component is reported; a failed load
                    // just leaves the flag unchanged and returns the failure.
                    result = result + new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.FatalError,
                        "Unable to create AccountDirectDebit Collection component in CheckExistingDirectDebit().");
                }
            }
            return result;
        }
        #endregion DirectDebit Methods

        #region Other Methods
        /// <summary>
        /// Change TextView of Selected Yes  No Direct Debit Control
        /// </summary>
        private Welririx.Core.Result SetSelectedControlBold(string p_sControlName)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            // Sets the "LabelClass" attribute of the decorated control to "BoldBlueText", the
            // style used for the currently chosen direct-debit link.
            result = result + SetControlAttribute(this.GetDecoratedName(p_sControlName), "LabelClass", "BoldBlueText");
            return result;
        }

        /// <summary>
        /// Change TextView of Selected Yes  No Direct Debit Control
        /// </summary>
        private Welririx.Core.Result SetSelectedControlNormal(string p_sControlName)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            // Sets "LabelClass" back to "HtmlLink", the style for links that are not selected.
            result = result + SetControlAttribute(GetDecoratedName(p_sControlName), "LabelClass", "HtmlLink");

            return result;
        }

        /// <summary>
        /// Change enable the controls link to yes or no direct debit link
        /// </summary>
        private Welririx.Core.Result ChangeYesNoDirectDebitLinks(string p_sLinkToDisable)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            // The case labels require m_DirectDebitYes, m_DirectDebitNo and m_DirectDebitPrevious
            // to be constants. Any other name matches no case, so nothing changes and success is
            // returned.
            switch (p_sLinkToDisable)
            {
                case m_DirectDebitYes:
                    // The three calls are not guarded by IsSuccess, so all three attributes are
                    // sent even if one call fails; the combined result carries any failure.
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitYes), "InfoViewerEnable", false);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitNo), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitPrevious), "InfoViewerEnable", true);
                    break;

                case m_DirectDebitNo:
                    // Disables the No link and enables Yes and Previous.
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitYes), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitNo), "InfoViewerEnable", false);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitPrevious), "InfoViewerEnable", true);
                    break;

                case m_DirectDebitPrevious:
                    // Disables the Previous link and enables Yes and No.
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitYes), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitNo), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitPrevious), "InfoViewerEnable", false);
                    break;
            }
            return result;
        }

        /// <summary>
        /// <para>Method to enable the donation control based on feature switch.</para>
        /// </summary>
        private Welririx.Core.Result EnableDonation()
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;     // The result object.

            // A direct cast is used here, so a component that does not implement IFeatureSwitches
            // throws InvalidCastException instead of giving null as the "as" casts elsewhere do.
            IFeatureSwitches FeatureSwitchesComp = (IFeatureSwitches)Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", CurrentUser);

            if (FeatureSwitchesComp != null)
            {

                // Loads the switch for DonationEnabled; IsActivated then decides whether the
                // donation controls are shown.
                result = result + FeatureSwitchesComp.LoadBySwitchType(BillingFeatureSwitches.DonationEnabled);
                // This method only ever makes the controls visible; it never hides them when the
                // switch is off.
                if (FeatureSwitchesComp.IsActivated)
                {
                    Welririx.UI.Web.Controls.CheckBox CheckBoxIncludeDonation = FindControl("includeDonation") as Welririx.UI.Web.Controls.CheckBox;
                    if (CheckBoxIncludeDonation != null)
                    {
                        CheckBoxIncludeDonation.IsVisible = true;
                    }
                    // Each donation control is optional; a missing check box or amount box is
                    // skipped without error.
                    Welririx.UI.Web.Controls.EditBox EditBoxDonationAmt = FindControl("donationAmount") as Welririx.UI.Web.Controls.EditBox;
                    if (EditBoxDonationAmt != null)
                    {
                        EditBoxDonationAmt.Visible = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Load Cycle for DDDetection Page
        /// </summary>
        private Welririx.Core.Result  LoadDDCycle()
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            // A direct cast: a control named "ddbDirectDebitCycle" of another type throws
            // InvalidCastException, while a missing control is reported as a FatalError below.
            Welririx.UI.Web.Controls.DropDownBox DropDownBoxDDCycle = (Welririx.UI.Web.Controls.DropDownBox)FindControl("ddbDirectDebitCycle");

            if (DropDownBoxDDCycle != null)
            {
                IDirectDebitSetup DDSetupComp = (IDirectDebitSetup)Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.DirectDebitSetup", CurrentUser);

                if (DDSetupComp != null)
                {
                    //Setup One Operative to  Find DirectDebit Setup
                    Welririx.Core.Data.DBOperativeCollection DBOperatives = new Welririx.Core.Data.DBOperativeCollection();
                    // A single filter selects the DirectDebitSetup row whose DirectDebitSetupKey
                    // equals 1.
                    DBOperatives.Add(new Welririx.Core.Data.IDOperativeByCommonID("Billing",
                        "DirectDebitSetup.DirectDebitSetupKey",
                        Welririx.Core.Data.ComparisonOperator.Equals, 1));

                    result = result + DDSetupComp.Load(DBOperatives);
                    // IsNoDataFound is checked separately from IsSuccess; a load with no matching
                    // row goes to the message box branch below.
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        // Cycle days are read in order, and each later day is considered only if
                        // the one before it is greater than zero, so the first zero ends the list.
                        // For example, days 5, 20, 0 and 15 give the items "0", "5" and "20".
                        if (DDSetupComp.DirectDebitCycle1Day > 0)
                        {
                            DropDownBoxDDCycle.Visible = true;
                            // A leading "0" item is always added before the configured days and is
                            // selected at the end.
                            DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem("0", "0", ""));
                            DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(DDSetupComp.DirectDebitCycle1Day.ToString(), DDSetupComp.DirectDebitCycle1Day.ToString(), ""));
                            if (DDSetupComp.DirectDebitCycle2Day > 0)
                            {
                                DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(DDSetupComp.DirectDebitCycle2Day.ToString(), DDSetupComp.DirectDebitCycle2Day.ToString(), ""));
                                if (DDSetupComp.DirectDebitCycle3Day > 0)
                                {
                                    DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(DDSetupComp.DirectDebitCycle3Day.ToString(), DDSetupComp.DirectDebitCycle3Day.ToString(), ""));
                                    if (DDSetupComp.DirectDebitCycle4Day > 0)
                                    {
                                        DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(DDSetupComp.DirectDebitCycle4Day.ToString(), DDSetupComp.DirectDebitCycle4Day.ToString(), ""));
                                    }
                                }
                            }
                            DropDownBoxDDCycle.SelectedValue = "0";
                        }
                        else
                        {
                            // With no first cycle day, the drop-down is hidden and the run text
                            // says the debit is taken on the bill due date.
                            DropDownBoxDDCycle.Visible = false;
                            // "lblDirectDebitRun" is looked up as an EditBox; if it is not one,
                            // the text is not set.
                            Welririx.UI.Web.Controls.EditBox l_lblDDRunCycle = FindControl("lblDirectDebitRun") as Welririx.UI.Web.Controls.EditBox;
                            if (l_lblDDRunCycle != null)
                            {
                                l_lblDDRunCycle.Text = Welririx.Core.ServerApplication.Strings.LoadLocalString("DirectDebitOnBillDueDate", this);
                                l_lblDDRunCycle.Left = "1";
                            }
                        }
                    }
                    else if (result.IsNoDataFound)
                    {
                        // Replaces the result with that of an OkCancel message box saying the
                        // setup must be created first. If the load failed for another reason,
                        // neither branch runs and the failure is returned.
                        result = OpenMessageBox("Direct Debit Setup does not exist and needs to be created prior to this operation",
                        UI.Web.Controls.CmdShowMessageBox.MessageBoxType.OkCancel);
                    }
                }
                else
                {
                    // A missing setup component is a FatalError; the drop-down keeps whatever
                    // items it already had.
                    result = result + new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.FatalError,
                        "DirectDebitSetup component is null in LoadDDCycle().");
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.FatalError,
                    "ddbDDCycle drop-down box is not found in LoadDDCycle().");
            }
            return result;
        }

        /// <summary>
        /// Render the On Direct Debit yes or No on MOve out Page
        /// </summary>
        private Welririx.Core.Result RenderDirectDebitConfirmationMessage(DynamicGUI p_dgConfirmation)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            // Adds the "signed up" label only when identity banking holds a routing number
            // different from StringDefault; the Yes and No handlers clear it, and the Previous
            // handler refills it.
            Welririx.Resources.IIdentityBanking IdentityBankingComponent = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
            if (IdentityBankingComponent != null)
            {
                if (IdentityBankingComponent.BankRoutingNumber != Welririx.Core.Business.NullDefault.StringDefault)
                {
                    // No parent reset is done here, so the label goes under whatever parent the
                    // container currently holds.
                    result = result + p_dgConfirmation.AddLabel("lblDirectDebitConfirmation", "You are signed up on direct debit", Welririx.Core.Business.NullDefault.StringDefault,
                        true, DynamicGUI.ControlAlignment.Left, true, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation,
                   Welririx.Core.ResultSeverity.FatalError, "Unable To Retrieve component in LoadDDCycle().");
            }
            return result;
        }

        /// <summary>
        /// Disable The  Contrl in the Direct debit Group Area
        /// </summary>
        private Welririx.Core.Result DisableControls(string p_sGroupArea, bool p_bEnable)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;
            // A group that is not found, or a control that is not a GroupArea, leaves everything
            // unchanged and returns success.
            Welririx.UI.Web.Controls.GroupArea objGroupArea = FindControl(p_sGroupArea) as Welririx.UI.Web.Controls.GroupArea;

            if (objGroupArea != null)
            {
                // Only direct children are visited; nested groups are handled by the recursive
                // call below.
                foreach (System.Web.UI.Control objControl in objGroupArea.Controls)
                {
                    if (objControl is Welririx.UI.Web.Controls.GroupArea)
                    {
                        // The nested group is found again by its ID through FindControl, so it has
                        // to be findable from this applet under that ID.
                        result = result + DisableControls(objControl.ID, p_bEnable);
                    }
                    else if (objControl is Welririx.UI.Web.Controls.EditBox)
                    {
                        Welririx.UI.Web.Controls.EditBox objEditBox = (Welririx.UI.Web.Controls.EditBox)objControl;
                        // Despite the method name, p_bEnable sets Enabled directly: true enables
                        // the controls and false disables them.
                        objEditBox.Enabled = p_bEnable;
                    }
                    else if (objControl is Welririx.UI.Web.Controls.DropDownBox)
                    {
                        Welririx.UI.Web.Controls.DropDownBox objDropDownBox = (Welririx.UI.Web.Controls.DropDownBox)objControl;
                        objDropDownBox.Enabled = p_bEnable;
                    }
                    else if (objControl is Welririx.UI.Web.Controls.CheckBox)
                    {
                        Welririx.UI.Web.Controls.CheckBox objCheckBox = (Welririx.UI.Web.Controls.CheckBox)objControl;
                        objCheckBox.Enabled = p_bEnable;
                    }
                    else if (objControl is Welririx.UI.Web.Controls.Grid)
                    {
                        // Control types other than group areas, edit boxes, drop-downs, check
                        // boxes and grids are left as they are.
                        Welririx.UI.Web.Controls.Grid objGrid = (Welririx.UI.Web.Controls.Grid)objControl;
                        objGrid.Enabled = p_bEnable;
                    }

                }

            }
            return result;
        }

        /// <summary>
        /// Check if AddressAccountFields are Saved else cancel maintain
        /// </summary>
        private Welririx.Core.Result CheckAddressAccountFieldsExist(ref bool isAddrAcctFldsExist)
        {
            // Reports whether address account fields exist for the move-to address; if none are
            // found it also shows the "CreateAddressServiceRequired" message.
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the MoveToAccountComponent Info
            Welririx.Billing.IAccount MoveToAccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            // The flag starts true and is set false only when the load finds no data, so a missing
            // move-to account counts as "fields exist" and returns success.
            isAddrAcctFldsExist = true;

            if (MoveToAccountComponent != null)
            {
                Welririx.Billing.IAddressAccountFields AddrAcctFldsComp = NewComponent(m_ADDRESSACCOUNTFIELDSMoniker, CurrentUser) as Welririx.Billing.IAddressAccountFields;
                if (AddrAcctFldsComp != null)
                {
                    // Loads by the move-to address's AddressKey.
                    result = result + AddrAcctFldsComp.LoadAddressAccountFields(MoveToAccountComponent.Address.AddressKey);

                    if (result.IsSuccess)
                    {
                        // An empty load still counts as success here; IsNoDataFound is the only
                        // sign that no fields exist.
                        if (result.IsNoDataFound)
                        {
                            // The flag is cleared before the message is shown, so the caller sees
                            // false even if displaying the message fails.
                            isAddrAcctFldsExist = false;
                            //Message = The Address associated with this Account does not have Address Fields defined.
                            result = result + DisplayMessage("CreateAddressServiceRequired", Welririx.Core.Business.NullDefault.StringDefault);
                        }
                    }
                    else
                    {
                        // A failed load adds a FatalError with the FAILEDLoad code and leaves the
                        // flag true.
                        result = result + new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad,
                            Welririx.Core.ResultSeverity.FatalError, "Unable to load AddressAccountFields Collection in CheckAddressAccountFieldsExist().");
                    }
                }
                else
                {
                    // A missing address account fields component is a FatalError with the
                    // NULLComponent code, and the flag stays true.
                    result = result + new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.FatalError,
                        "AddressAccountFields component is null in CheckAddressAccountFieldsExist().");
                }
            }
            return result;
        }
        #endregion Other Methods

    }
}
