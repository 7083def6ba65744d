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
            Welririx.Core.Result result = Welririx.Core.Result.Success;            // The result object.

            string m_HouseNumber = Welririx.Core.Business.NullDefault.StringDefault;
            string m_Street = Welririx.Core.Business.NullDefault.StringDefault; 
            string m_Suffix = Welririx.Core.Business.NullDefault.StringDefault;

            Welririx.Billing.IAccount MofveToAccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            if (MofveToAccountComponent != null)
            {
                string m_HouseLine = Welririx.Core.Business.NullDefault.StringDefault;
                string m_StreetLine = Welririx.Core.Business.NullDefault.StringDefault;
                result = result + MofveToAccountComponent.Address.ConvertStreetToContactStrings(ref m_HouseLine, ref m_StreetLine);

                if (result.IsSuccess)
                {
                    result = result + GetAddressAttributes(MofveToAccountComponent.Address, out m_HouseNumber, out m_Street, out m_Suffix);
                }

                if (result.IsSuccess)
                {
                    p_sForwardingInformation = m_HouseLine + m_StreetLine + "<BR> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + m_HouseNumber + ", " + m_Street + "&nbsp;" + m_Suffix;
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

            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (AccountContactComponent != null)
            {
                //Set Confrimation MOve Out Date Label
                Welririx.UI.Web.Controls.Label lblConfirmationDate = FindControl(m_CONFIRMATIONDATELabel) as Welririx.UI.Web.Controls.Label;
                if (lblConfirmationDate != null)
                {
                    lblConfirmationDate.Text = AccountContactComponent.Account.MoveOutDate.ToLongDateString();
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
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

            Welririx.Billing.IAccount AccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            if (AccountComponent != null)
            {
                //Adding Move In Date
                p_dgMoveInConformationAddress.SetToDefaultParent();
                result = result + p_dgMoveInConformationAddress.AddTextTemplate("ttMoveInDate", "{0}{1} {2}", 550, DynamicGUI.ControlAlignment.Left, true);

                if (result.IsSuccess)
                {
                    p_dgMoveInConformationAddress.SetParent("ttMoveInDate");
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveIndateSpace", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; and moving in on&nbsp;", Welririx.Core.Business.NullDefault.StringDefault,
                        true, DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }

                if (result.IsSuccess)
                {
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveIndate", AccountComponent.MoveInDate.ToLongDateString(), Welririx.Core.Business.NullDefault.StringDefault,
                        false, DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }

                //set Confirm MOve Into Date
                if (result.IsSuccess)
                {
                    Welririx.UI.Web.Controls.Label lblConfirmationDate = FindControl("lblMoveIndate") as Welririx.UI.Web.Controls.Label;
                    if (lblConfirmationDate != null)
                    {
                        lblConfirmationDate.CssClass = "LabelEmphasized";
                    }
                }

                //CHange Move In Date Link
                if (result.IsSuccess)
                {
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblChangeMoveInDate", "<Font Color = Blue>Change</Font>", "OnClickChangeMoveInDate", true,
                        DynamicGUI.ControlAlignment.Left, false, 0, m_MOVEINDATEPageTitle, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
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

            string m_ConfirmationString = Welririx.Core.Business.NullDefault.StringDefault;

            //Get Floor, Unit, Cluster, House Number, Street and Suffix information of Move Out Account
            Welririx.Billing.IAccountContact AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (AccountContactComponent != null)
            {
                //Acquire the AccountContact Address
                result = result + AccountContactComponent.Account.Address.AsString(ref m_ConfirmationString);
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null AccountContact object in RenderConfirmationMoveOutAddress().");
            }

            //Set Confirmation Label
            if (result.IsSuccess)
            {
                Welririx.UI.Web.Controls.Label lblCustomaryUseForward = FindControl("lblConfirmationPart2") as Welririx.UI.Web.Controls.Label;
                if (lblCustomaryUseForward != null)
                {
                    lblCustomaryUseForward.Text = System.Web.HttpUtility.HtmlEncode(m_ConfirmationString);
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

            string m_ConfirmationString = Welririx.Core.Business.NullDefault.StringDefault;

            //Get Floor, Unit, Cluster, House Number, Street and Suffix information of Move To Account
            Welririx.Billing.IAccount AccountComponent = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            if (AccountComponent != null)
            {
                //Acquire the Account Address
                result = result + AccountComponent.Address.AsString(ref m_ConfirmationString);
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.FatalError, "Null AccountContact object in RenderConfirmationMoveToAddress().");
            }

            //Rendering Move into Address
            if (result.IsSuccess)
            {

                //Adding MoveIn Address
                result = result + p_dgMoveInConformationAddress.AddTextTemplate("ttMoveInAddress", "{0}", 600, DynamicGUI.ControlAlignment.Left, true);
                if (result.IsSuccess)
                {
                    p_dgMoveInConformationAddress.SetParent("ttMoveInAddress");
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblMoveInAddress", "You are creating a new account at <B>" + System.Web.HttpUtility.HtmlEncode(m_ConfirmationString) + "</B>",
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
            object p_AddedSVObject = GetStateValue(m_SVServices);

            if (p_AddedSVObject != null)
            {
                string p_AddedServices = Welririx.Core.Converter.CastToString(p_AddedSVObject);
                if (p_AddedServices != Welririx.Core.Business.NullDefault.StringDefault)
                {
                    p_dgMoveInConformationAddress.SetToDefaultParent();
                    result = result + p_dgMoveInConformationAddress.AddLabel("lblServices", "&nbsp;" + p_AddedServices, Welririx.Core.Business.NullDefault.StringDefault,
                          true, DynamicGUI.ControlAlignment.Left, true, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.FAILEDOperation,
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
            string m_DepositChargeMessage = Welririx.Core.Business.NullDefault.StringDefault;
            decimal m_itotDepositDemand = Welririx.Core.Business.NullDefault.DecimalDefault;

            Welririx.Billing.IAccount MoveToAccountComp = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            Welririx.Billing.IAccount currentAccountComp = NewComponent(m_ACCOUNTMoniker, CurrentUser) as Welririx.Billing.IAccount;

            //Calculation of the deposit
            if (MoveToAccountComp != null && currentAccountComp != null)
            {
                if (MoveToAccountComp.MovedOutAccount.AccountKey > Welririx.Core.Business.NullDefault.IntDefault)
                {
                    currentAccountComp.AccountKey = MoveToAccountComp.MovedOutAccount.AccountKey;
                    result = result + currentAccountComp.LoadByKey();
                    m_itotDepositDemand = currentAccountComp.DepositDemand;
                }

                if (result.IsSuccess && m_itotDepositDemand != Welririx.Core.Business.NullDefault.DecimalDefault)
                {
                    result = result + Welririx.Core.ServerApplication.Strings.LoadLocalString(ref m_DepositChargeMessage, this, "DepositChargeMessage", m_itotDepositDemand.ToString("C"));
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)Welririx.Billing.ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent,
                  Welririx.Core.ResultSeverity.FatalError, "Account component is NULL in RenderDepositChargeMessage().");
            }
            p_sDepositChargeMessage = m_DepositChargeMessage;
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
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Clear Input
            Welririx.Billing.IAccountDirectDebit m_AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
            if (m_AccountDDComponent != null)
            {
                result = result + m_AccountDDComponent.Clear();
            }

            //Clear up the identity banking component
            if (result.IsSuccess)
            {
                Welririx.Resources.IIdentityBanking m_IdentityBanking = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                if (m_IdentityBanking != null)
                {
                    result = result + m_IdentityBanking.Clear();
                }
            }

            //Retrive the decorator ID

            string p_sDecorator = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                result = result + GetDecoratorID(m_DirectDebitYes, out p_sDecorator);
            }

            if (result.IsSuccess)
            {
                result = result + SwapView(p_sDecorator + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountDirectDebitPageDetail.ascx");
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
            Welririx.Billing.IAccountDirectDebit m_AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
            if (m_AccountDDComponent != null)
            {
                result = result + m_AccountDDComponent.Clear();
            }

            //Clear up the identity banking component
            if (result.IsSuccess)
            {
                Welririx.Resources.IIdentityBanking m_IdentityBanking = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                if (m_IdentityBanking != null)
                {
                    result = result + m_IdentityBanking.Clear();
                }
            }

            //Retrive the decorator ID
            string p_sDecorator = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                result = result + GetDecoratorID(m_DirectDebitYes, out p_sDecorator);
            }

            if (result.IsSuccess)
            {
                result = result + SwapView(p_sDecorator + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountBlank.ascx");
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
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the AccountDirectDebitCollection and Copy the First 
            Welririx.Billing.IAccountContact m_AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (m_AccountContactComponent != null)
            {
                Welririx.Billing.IAccountDirectDebit m_AccountDDComponent = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as Welririx.Billing.IAccountDirectDebit;
                if (m_AccountDDComponent != null)
                {
                    Welririx.Billing.IAccountDirectDebitCollection m_AccountDDCollectionComponent = Welririx.Core.ServerApplication.NewComponent(m_ACCOUNTDIRECTDEBITSMoniker, CurrentUser.UserInfo)
                        as Welririx.Billing.IAccountDirectDebitCollection;
                    if (m_AccountDDCollectionComponent != null)
                    {
                        result = result + m_AccountDDCollectionComponent.LoadAccountDirectDebit(m_AccountContactComponent.Account.AccountKey);
                        if (result.IsSuccess)
                        {
                            if (m_AccountDDCollectionComponent.Count > 0)
                            {
                                DateTime p_dtTransmitDate = m_AccountDDComponent.TransmitDate;
                                result = result + m_AccountDDComponent.Clear();

                                if (result.IsSuccess)
                                {
                                    result = result + m_AccountDDComponent.CopyFrom((Welririx.Core.Business.IComponent)m_AccountDDCollectionComponent[0]);
                                }

                                if (result.IsSuccess)
                                {
                                    Welririx.Resources.IIdentityBanking m_IdentityBanking = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
                                    if (m_IdentityBanking != null)
                                    {
                                        result = result + m_IdentityBanking.Clear();
                                        if (result.IsSuccess)
                                        {
                                            result = result + m_IdentityBanking.CopyFrom(m_AccountDDComponent.IdentityBankingInformation);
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
                result = result + new Welririx.Core.Result(this, (long)2517999, Welririx.Core.ResultSeverity.FatalError,
                    "Account Contact is null in OnClickSelectContact().");
            }

            //Retrieve the decorator ID
            string p_sDecorator = Welririx.Core.Business.NullDefault.StringDefault;
            if (result.IsSuccess)
            {
                result = result + GetDecoratorID(m_DirectDebitYes, out p_sDecorator);
            }

            if (result.IsSuccess)
            {
                result = result + SwapView(p_sDecorator + "UCCDirectDebitDetails", PagePath + "/MoveOutAccountDirectDebitPageDetail.ascx");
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
            Welririx.Core.Result result = Welririx.Core.Result.Success;
            try
            {
                //get the select value of the Radio Button 
                int p_iDirectDebitCycleValue = Welririx.Core.Converter.CastToInt(GetControlValueContaining("ddbDirectDebitCycle"));

                string m_sDayofMonth = Welririx.Core.Business.NullDefault.StringDefault;
                string m_sEDDString = Welririx.Core.Business.NullDefault.StringDefault;

                if (p_iDirectDebitCycleValue != Welririx.Core.Business.NullDefault.IntDefault)
                {
                    if (p_iDirectDebitCycleValue == 1 || p_iDirectDebitCycleValue == 21)
                    {
                        m_sDayofMonth = p_iDirectDebitCycleValue.ToString() + "st";
                    }
                    else if (p_iDirectDebitCycleValue == 2 || p_iDirectDebitCycleValue == 22)
                    {
                        m_sDayofMonth = p_iDirectDebitCycleValue.ToString() + "nd";
                    }

                    else if (p_iDirectDebitCycleValue == 3 || p_iDirectDebitCycleValue == 23)
                    {
                        m_sDayofMonth = p_iDirectDebitCycleValue.ToString() + "rd";
                    }

                    else
                    {
                        m_sDayofMonth = p_iDirectDebitCycleValue.ToString() + "th";
                    }

                    m_sEDDString = Welririx.Core.ServerApplication.Strings.LoadLocalString("DirectDebitRunDayofMonth", this, m_sDayofMonth);

                    result = result + Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetControlAttribute(GetDecoratedName("lblDirectDebitRun"), "TextValue", m_sEDDString));
                }
                else
                {
                    m_sEDDString = Welririx.Core.ServerApplication.Strings.LoadLocalString("DirectDebitOnBillDueDate", this);
                    result = result + Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetControlAttribute(GetDecoratedName("lblDirectDebitRun"), "TextValue", m_sEDDString));
                }
            }
            catch (Exception oEx)
            {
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
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the AccountContact Info
            Welririx.Billing.IAccountContact m_AccountContactComponent = CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (m_AccountContactComponent != null && m_AccountContactComponent.Account.AccountKey > 1)
            {
                Welririx.Billing.IAccountDirectDebitCollection m_AccountDDCollectionComponent = NewComponent(m_ACCOUNTDIRECTDEBITSMoniker, CurrentUser) as Welririx.Billing.IAccountDirectDebitCollection;
                if (m_AccountDDCollectionComponent != null)
                {
                    result = result + m_AccountDDCollectionComponent.LoadAccountDirectDebit(m_AccountContactComponent.Account.AccountKey);
                    if (result.IsSuccess && m_AccountDDCollectionComponent.Count > Welririx.Core.Business.NullDefault.IntDefault)
                    {
                        p_bAlreadyOnDirectDebit = true;
                    }
                }
                else
                {
                    result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.FatalError,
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

            result = result + SetControlAttribute(this.GetDecoratedName(p_sControlName), "LabelClass", "BoldBlueText");
            return result;
        }

        /// <summary>
        /// Change TextView of Selected Yes  No Direct Debit Control
        /// </summary>
        private Welririx.Core.Result SetSelectedControlNormal(string p_sControlName)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            result = result + SetControlAttribute(GetDecoratedName(p_sControlName), "LabelClass", "HtmlLink");

            return result;
        }

        /// <summary>
        /// Change enable the controls link to yes or no direct debit link
        /// </summary>
        private Welririx.Core.Result ChangeYesNoDirectDebitLinks(string p_sLinkToDisable)
        {
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            switch (p_sLinkToDisable)
            {
                case m_DirectDebitYes:
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitYes), "InfoViewerEnable", false);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitNo), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitPrevious), "InfoViewerEnable", true);
                    break;

                case m_DirectDebitNo:
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitYes), "InfoViewerEnable", true);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitNo), "InfoViewerEnable", false);
                    result = result + SetControlAttribute(GetDecoratedName(m_DirectDebitPrevious), "InfoViewerEnable", true);
                    break;

                case m_DirectDebitPrevious:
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

            IFeatureSwitches p_IFSComp = (IFeatureSwitches)Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", CurrentUser);

            if (p_IFSComp != null)
            {

                result = result + p_IFSComp.LoadBySwitchType(BillingFeatureSwitches.DonationEnabled);
                if (p_IFSComp.IsActivated)
                {
                    Welririx.UI.Web.Controls.CheckBox p_CheckBoxIncludeDonation = FindControl("includeDonation") as Welririx.UI.Web.Controls.CheckBox;
                    if (p_CheckBoxIncludeDonation != null)
                    {
                        p_CheckBoxIncludeDonation.IsVisible = true;
                    }
                    Welririx.UI.Web.Controls.EditBox p_EditBoxDonationAmt = FindControl("donationAmount") as Welririx.UI.Web.Controls.EditBox;
                    if (p_EditBoxDonationAmt != null)
                    {
                        p_EditBoxDonationAmt.Visible = true;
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

            Welririx.UI.Web.Controls.DropDownBox p_DropDownBoxDDCycle = (Welririx.UI.Web.Controls.DropDownBox)FindControl("ddbDirectDebitCycle");

            if (p_DropDownBoxDDCycle != null)
            {
                IDirectDebitSetup p_iDDComp = (IDirectDebitSetup)Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.DirectDebitSetup", CurrentUser);

                if (p_iDDComp != null)
                {
                    //Setup One Operative to  Find DirectDebit Setup
                    Welririx.Core.Data.DBOperativeCollection p_IDBOpColl = new Welririx.Core.Data.DBOperativeCollection();
                    p_IDBOpColl.Add(new Welririx.Core.Data.IDOperativeByCommonID("Billing",
                        "DirectDebitSetup.DirectDebitSetupKey",
                        Welririx.Core.Data.ComparisonOperator.Equals, 1));

                    result = result + p_iDDComp.Load(p_IDBOpColl);
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (p_iDDComp.DirectDebitCycle1Day > 0)
                        {
                            p_DropDownBoxDDCycle.Visible = true;
                            p_DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem("0", "0", ""));
                            p_DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(p_iDDComp.DirectDebitCycle1Day.ToString(), p_iDDComp.DirectDebitCycle1Day.ToString(), ""));
                            if (p_iDDComp.DirectDebitCycle2Day > 0)
                            {
                                p_DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(p_iDDComp.DirectDebitCycle2Day.ToString(), p_iDDComp.DirectDebitCycle2Day.ToString(), ""));
                                if (p_iDDComp.DirectDebitCycle3Day > 0)
                                {
                                    p_DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(p_iDDComp.DirectDebitCycle3Day.ToString(), p_iDDComp.DirectDebitCycle3Day.ToString(), ""));
                                    if (p_iDDComp.DirectDebitCycle4Day > 0)
                                    {
                                        p_DropDownBoxDDCycle.Items.Add(new Welririx.UI.Web.Controls.DropDownItem(p_iDDComp.DirectDebitCycle4Day.ToString(), p_iDDComp.DirectDebitCycle4Day.ToString(), ""));
                                    }
                                }
                            }
                            p_DropDownBoxDDCycle.SelectedValue = "0";
                        }
                        else
                        {
                            p_DropDownBoxDDCycle.Visible = false;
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
                        result = OpenMessageBox("Direct Debit Setup does not exist and needs to be created prior to this operation",
                        UI.Web.Controls.CmdShowMessageBox.MessageBoxType.OkCancel);
                    }
                }
                else
                {
                    result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.FatalError,
                        "DirectDebitSetup component is null in LoadDDCycle().");
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.FatalError,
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

            Welririx.Resources.IIdentityBanking m_IdentityBanking = CompList.GetByID(m_IDENTITYBANKING) as Welririx.Resources.IIdentityBanking;
            if (m_IdentityBanking != null)
            {
                if (m_IdentityBanking.BankRoutingNumber != Welririx.Core.Business.NullDefault.StringDefault)
                {
                    result = result + p_dgConfirmation.AddLabel("lblDirectDebitConfirmation", "You are signed up on direct debit", Welririx.Core.Business.NullDefault.StringDefault,
                        true, DynamicGUI.ControlAlignment.Left, true, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                }
            }
            else
            {
                result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.FAILEDOperation,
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
            Welririx.UI.Web.Controls.GroupArea m_GA = FindControl(p_sGroupArea) as Welririx.UI.Web.Controls.GroupArea;

            if (m_GA != null)
            {
                foreach (System.Web.UI.Control m_Ctrl in m_GA.Controls)
                {
                    if (m_Ctrl is Welririx.UI.Web.Controls.GroupArea)
                    {
                        result = result + DisableControls(m_Ctrl.ID, p_bEnable);
                    }
                    else if (m_Ctrl is Welririx.UI.Web.Controls.EditBox)
                    {
                        Welririx.UI.Web.Controls.EditBox m_A = (Welririx.UI.Web.Controls.EditBox)m_Ctrl;
                        m_A.Enabled = p_bEnable;
                    }
                    else if (m_Ctrl is Welririx.UI.Web.Controls.DropDownBox)
                    {
                        Welririx.UI.Web.Controls.DropDownBox m_DropDownBox = (Welririx.UI.Web.Controls.DropDownBox)m_Ctrl;
                        m_DropDownBox.Enabled = p_bEnable;
                    }
                    else if (m_Ctrl is Welririx.UI.Web.Controls.CheckBox)
                    {
                        Welririx.UI.Web.Controls.CheckBox m_CheckBox = (Welririx.UI.Web.Controls.CheckBox)m_Ctrl;
                        m_CheckBox.Enabled = p_bEnable;
                    }
                    else if (m_Ctrl is Welririx.UI.Web.Controls.Grid)
                    {
                        Welririx.UI.Web.Controls.Grid m_Grid = (Welririx.UI.Web.Controls.Grid)m_Ctrl;
                        m_Grid.Enabled = p_bEnable;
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
            Welririx.Core.Result result = Welririx.Core.Result.Success;

            //Get the MoveToAccountComponent Info
            Welririx.Billing.IAccount m_MovetoAccount = CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            isAddrAcctFldsExist = true;

            if (m_MovetoAccount != null)
            {
                Welririx.Billing.IAddressAccountFields m_AddrAcctFldsComp = NewComponent(m_ADDRESSACCOUNTFIELDSMoniker, CurrentUser) as Welririx.Billing.IAddressAccountFields;
                if (m_AddrAcctFldsComp != null)
                {
                    result = result + m_AddrAcctFldsComp.LoadAddressAccountFields(m_MovetoAccount.Address.AddressKey);

                    if (result.IsSuccess)
                    {
                        if (result.IsNoDataFound)
                        {
                            isAddrAcctFldsExist = false;
                            //Message = The Address associated with this Account does not have Address Fields defined.
                            result = result + DisplayMessage("CreateAddressServiceRequired", Welririx.Core.Business.NullDefault.StringDefault);
                        }
                    }
                    else
                    {
                        result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.FAILEDLoad,
                            Welririx.Core.ResultSeverity.FatalError, "Unable to load AddressAccountFields Collection in CheckAddressAccountFieldsExist().");
                    }
                }
                else
                {
                    result = result + new Welririx.Core.Result(this, (long)ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.FatalError,
                        "AddressAccountFields component is null in CheckAddressAccountFieldsExist().");
                }
            }
            return result;
        }
        #endregion Other Methods

    }
}
