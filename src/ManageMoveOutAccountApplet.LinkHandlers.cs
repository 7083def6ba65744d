/*
 * Handles the move-out account page's link, button and popup events, plus the helpers that create
 * controls, show messages and add initial deposit charges to a new account. Each handler reads
 * shared components from CompList by moniker (move-out setup, move-to account, account contact),
 * swaps user-control views, renders sections and records the chosen link through
 * KeepSelectedValuesStatus. Results are combined with +=, and nearly every later step runs only
 * while IsSuccess still holds, so the first failure skips the remaining work and is returned to
 * the caller. Throughout, keys of 1 or less are treated as not set: only keys above 1 are loaded
 * or searched, and 1 is written back to clear a link.
 */
using System;
using Welririx.UI.Web;

namespace Welririx.Billing
{
public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet {

    /// <summary>
    /// Builds the initial deposit charges for p_objNewAccount and adds them to its DepositCharges.
    /// The previous account is found as the second-latest account at the new account's address and
    /// is passed to each line item's calculation. Every charge setup yields one DepositCharge with
    /// its own key and a calculation-detail collection. The collections go into a table that
    /// ManageDepositCharge receives once the loop finishes. If the total is above zero, the user
    /// sees an information box with the sum formatted as currency.
    /// </summary>
    private Welririx.Core.Result ManagesInitialDepositCharge(Welririx.Billing.IAccount p_objNewAccount) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      // The old account component is only created here. LoadSecondLatestAccountOnAddress then
      // fills it in from the new account's address key.
      Welririx.Billing.IAccount objOldAccount = this.NewComponent(m_ACCOUNTMoniker, this.CurrentUser) as Welririx.Billing.IAccount;
      if (objOldAccount != null) {
        objResult += objOldAccount.LoadSecondLatestAccountOnAddress(p_objNewAccount.Address.AddressKey, Welririx.Core.Business.NullDefault.StringDefault);
        if (objResult.IsSuccess) {
          Welririx.Billing.ILineItemSetupCollection objLineItemSetups = this.NewComponent("Welririx.Billing.LineItemSetupCollection", this.CurrentUser) as Welririx.Billing.ILineItemSetupCollection;
          if (objLineItemSetups != null) {
            // Maps each deposit charge key to the calculation details built for it, so
            // ManageDepositCharge can match details to charges.
            System.Collections.Hashtable lineItemTable = new System.Collections.Hashtable(objLineItemSetups.Count);
            objResult += p_objNewAccount.LoadInitialDepositChargeSetups(ref objLineItemSetups);
            if (objResult.IsSuccess) {
              // Keys are assigned in order starting at 100 and go up by one per line item. With
              // three setups, the charges get keys 100, 101 and 102.
              int depositChargeKey = 100;
              decimal depAmount = Convert.ToDecimal(0.0);
              foreach (Welririx.Billing.ILineItemSetup objLineItem in objLineItemSetups) {
                // These three values are passed by ref to CalculateInitialDepositCharge, which
                // fills them in. They are reset on every pass so no value carries over from the
                // previous line item.
                double previousValue = 0.0;
                string previousUom = Welririx.Core.Business.NullDefault.StringDefault;
                decimal previousSubtotal = Convert.ToDecimal(0.0);
                // A fresh detail collection is created per line item. Sharing one would mix the
                // calculation steps of different charges under a single key in lineItemTable.
                Welririx.Resources.RateTable.ICalculationDetailCollection calculationDetails = this.NewComponent(m_CALCDETAILSMoniker, this.CurrentUser) as Welririx.Resources.RateTable.ICalculationDetailCollection;
                if (calculationDetails != null) {
                  Welririx.Billing.IDepositCharge objCharge = this.NewComponent("Welririx.Billing.DepositCharge", this.CurrentUser) as Welririx.Billing.IDepositCharge;
                  if (objCharge != null) {
                    objCharge.LineItemSetup.LineItemSetupKey = objLineItem.LineItemSetupKey;
                    // The setup is loaded only for a real key above 1. A key of 1 or less leaves
                    // the charge's LineItemSetup as it was created.
                    if (objCharge.LineItemSetup.LineItemSetupKey > 1) {
                      objResult += objCharge.LineItemSetup.LoadByKey();
                    }
                    if (objResult.IsSuccess) {
                      objCharge.ChargedBy.EmployeeID = this.CurrentUser.Employee.EmployeeID;
                      objCharge.ChargedDateTime = Welririx.Core.ServerApplication.GetDateNow();
                      objCharge.Account.AccountKey = p_objNewAccount.AccountKey;
                      objCharge.Quantity = (double)objLineItem.DefaultQuantity;
                      // The line item works out the charge's value, unit of measure and subtotal
                      // from the new and old accounts, and records its steps in
                      // calculationDetails.
                      objResult += objLineItem.CalculateInitialDepositCharge(p_objNewAccount, objOldAccount, ref previousValue, ref previousUom, ref previousSubtotal, ref calculationDetails);
                    }
                    if (objResult.IsSuccess) {
                      objCharge.Value = previousValue;
                      objCharge.UnitOfMeasure = previousUom;
                      objCharge.Subtotal = previousSubtotal;
                    }
                    // The current Amount is only the starting value. RoundedAmount overwrites
                    // chargeAmount through ref with the rounded subtotal × quantity. For example,
                    // a subtotal of 12.50 and a quantity of 2 pass 25.0 to the rounding.
                    double chargeAmount = Welririx.Core.Converter.CastToDouble(objCharge.Amount);
                    objResult += objLineItem.RoundedAmount(Welririx.Core.Converter.CastToDouble(objCharge.Subtotal) * objCharge.Quantity, ref chargeAmount);
                    try
                    {
                    if (objResult.IsSuccess) {
                      objCharge.Amount = Convert.ToDecimal(chargeAmount);
                      // The key is set before Add, so the charge in the collection and the
                      // lineItemTable entry below share the same key.
                      objCharge.DepositChargeKey = depositChargeKey;
                      objResult += p_objNewAccount.DepositCharges.Add(objCharge);
                    }
                    if (objResult.IsSuccess) {
                      lineItemTable.Add(depositChargeKey, calculationDetails);
                      // The total counts only charges that were both added and recorded. It
                      // decides whether the summary message appears.
                      depAmount += objCharge.Amount;
                    }
                    }
		    catch (Exception ex)
                    {
			// An exception while adding or recording a charge is turned into a Severe result
			// carrying the exception text, instead of being thrown out of the method.
			objResult += new Welririx.Core.Result(this, ResultCodesApplet.UNHANDLEException, Welririx.Core.ResultSeverity.Severe, "Unhandle exception occurred in ManagesInitialDepositCharge(). " + ex.ToString());
	            }
                  }else{
                    objResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, Welririx.Core.ResultSeverity.Severe, "Unable to create component in ManagesInitialDepositCharge().");
                  }
                }
                // The first failure stops the loop. The key increment below then happens only
                // after a line item that did not fail.
                if (!objResult.IsSuccess) {
                  break;
                }
                depositChargeKey += 1;
              }
              if (objResult.IsSuccess) {
                // Runs only after every line item succeeded, and hands over the full
                // key-to-details table at once.
                objResult += p_objNewAccount.DepositCharges.ManageDepositCharge(false, Welririx.Core.Business.NullDefault.StringDefault, lineItemTable);
                if (objResult.IsSuccess && depAmount > Convert.ToDecimal(0)) {
                  string messageString = Welririx.Core.Business.NullDefault.StringDefault;
                  string messageTitle = Welririx.Core.Business.NullDefault.StringDefault;
                  // The "DepositChargeForNewAccount" string receives the total formatted with the
                  // current culture's currency format ("C").
                  objResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref messageString, this, "DepositChargeForNewAccount", depAmount.ToString("C"));
                  if (objResult.IsSuccess) {
                    objResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref messageTitle, this, "DepositChargeForNewAccountTitle");
                  }
                  if (objResult.IsSuccess) {
                    objResult += this.OpenMessageBox(messageString, Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxType.Information, messageTitle, Welririx.Core.Business.NullDefault.StringDefault, null, null);
                  }
                }
              }
            }
          }else{
            objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Unable to create component in ManagesInitialDepositCharge().");
          }
        }
      }else{
        objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Unable to create component in ManagesInitialDepositCharge().");
      }
      return objResult;
    }

    /// <summary>
    /// Shows the localized string p_sMsgID. When p_sControlID equals the default string, the text
    /// goes into a "Move Out Account" message box. Otherwise it becomes a validation message on
    /// that control.
    /// </summary>
    private Welririx.Core.Result DisplayMessage(string p_sMsgID, string p_sControlID) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      // When no string table is available, nothing is shown and Success is returned.
      if (Welririx.Core.ServerApplication.Strings != null) {
        string sMessage = Welririx.Core.Business.NullDefault.StringDefault;
        objResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);
        // A load failure, a null text or an empty text all end in the same Severe "unable to read
        // resource file" result.
        if (objResult.IsSuccess && sMessage != null && sMessage.Length > Welririx.Core.Business.NullDefault.IntDefault) {
          if (p_sControlID.Equals(Welririx.Core.Business.NullDefault.StringDefault)) {
            objResult += this.OpenMessageBox(sMessage, Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxType.Information, "Move Out Account", Welririx.Core.Business.NullDefault.StringDefault, null, null);
          } else {
            objResult += this.Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetValidationMsg(p_sControlID, sMessage));
          }
        } else {
          objResult += new Welririx.Core.Result(this, ResultCodesApplet.UNABLEToReadResourceFile, Welririx.Core.ResultSeverity.Severe, "Unable to read resource file in\tDisplayMessage().");
        }
      }
      return objResult;
    }

    /// <summary>
    /// Like the two-argument DisplayMessage, but the loaded text is a format string. {0} is
    /// replaced by p_sService and {1} by p_MinMaxQty. The result always goes to a message box,
    /// never to a control.
    /// </summary>
    private Welririx.Core.Result DisplayMessage(string p_sMsgID, string p_sService, int p_MinMaxQty) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      if (Welririx.Core.ServerApplication.Strings != null) {
        string sMessage = Welririx.Core.Business.NullDefault.StringDefault;
        objResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);
        if (objResult.IsSuccess && sMessage != null && sMessage.Length > Welririx.Core.Business.NullDefault.IntDefault) {
          sMessage = string.Format(sMessage, p_sService, p_MinMaxQty);
          objResult += this.OpenMessageBox(sMessage, Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxType.Information, "Move Out Account", Welririx.Core.Business.NullDefault.StringDefault, null, null);
        } else {
          objResult += new Welririx.Core.Result(this, ResultCodesApplet.UNABLEToReadResourceFile, Welririx.Core.ResultSeverity.Severe, "Unable to read resource file in\tDisplayMessage().");
        }
      }
      return objResult;
    }

    /// <summary>
    /// Creates a ColorGroupArea with a fixed look: 790 px wide, no border width, a "btLearnMore"
    /// header button, and placed relative, 28 px from the left. The new control is returned through
    /// p_cgaServices and is not added to any parent here.
    /// </summary>
    private Welririx.Core.Result CreateColorGroupArea(string p_sID, string p_sTitle, Welririx.UI.Web.Controls.ColorGroupArea.TitleBarColor p_eTitleBarColor, out Welririx.UI.Web.Controls.ColorGroupArea p_cgaServices) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      p_cgaServices = new Welririx.UI.Web.Controls.ColorGroupArea();
      p_cgaServices.ID = p_sID;
      p_cgaServices.Title = p_sTitle;
      // new TitleBarColor() is the enum's zero value. A caller passing that value gets Lemon
      // instead.
      if (p_eTitleBarColor == new Welririx.UI.Web.Controls.ColorGroupArea.TitleBarColor()) {
        // defaulting to Lemon.
        p_eTitleBarColor = Welririx.UI.Web.Controls.ColorGroupArea.TitleBarColor.Lemon;
      }
      p_cgaServices.TitleColor = p_eTitleBarColor;
      p_cgaServices.BorderStyle = System.Web.UI.WebControls.BorderStyle.Groove;
      p_cgaServices.Width = System.Web.UI.WebControls.Unit.Pixel(790);
      p_cgaServices.BorderWidth = System.Web.UI.WebControls.Unit.Pixel(0);
      p_cgaServices.FollowsRightEdge = true;
      p_cgaServices.DebugShowTableLines = false;
      p_cgaServices.HeaderButtonOffset = 2;
      p_cgaServices.HeaderButtonStrings = "btLearnMore";
      p_cgaServices.Style.Add("Position", "relative");
      p_cgaServices.Style.Add("Left", "28px");
      return objResult;
    }

    /// <summary>
    /// Copies the given ID, text, click rule, validation flag, left offset, three state images and
    /// tooltip onto a new Button returned through p_btServices. The button is not added to the page
    /// and Success is always returned.
    /// </summary>
    private Welririx.Core.Result CreateButton(string p_sID, string p_sText, string p_sRuleId, bool p_bValidatePageControls, string p_sLeftPixs, string p_sDownImageUrl, string p_sOverImageUrl, string p_sUpImageUrl, string p_sToolTip, out Welririx.UI.Web.Controls.Button p_btServices) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      p_btServices = new Welririx.UI.Web.Controls.Button();
      p_btServices.ID = p_sID;
      p_btServices.ButtonText = p_sText;
      p_btServices.ClickRuleId = p_sRuleId;
      p_btServices.ValidatesPageControls = p_bValidatePageControls;
      p_btServices.Style["Left"] = p_sLeftPixs;
      p_btServices.DownImageUrl = p_sDownImageUrl;
      p_btServices.OverImageUrl = p_sOverImageUrl;
      p_btServices.UpImageUrl = p_sUpImageUrl;
      p_btServices.ToolTip = p_sToolTip;
      return objResult;
    }

    /// <summary>
    /// Rebuilds the "staying in area" prompt inside its group area as one text template holding the
    /// prompt text followed by Yes and No labels. The label matching StayInAreaDefault is shown
    /// bold and not clickable. The other label stays clickable and calls its handler by name.
    /// </summary>
    public Welririx.Core.Result RenderStayingInAreaPrompt(Welririx.Billing.IMoveOutSetup p_objMoveOutSetup) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      Welririx.UI.Web.Controls.GroupArea gaParent = this.FindControl(m_STAYINGINAREAPROMPTGroupArea) as Welririx.UI.Web.Controls.GroupArea;
      if (gaParent != null) {
        // The old controls are cleared first, so rendering again replaces the prompt instead of
        // adding a second copy.
        gaParent.Controls.Clear();
        DynamicGUI dgui = new DynamicGUI(gaParent);
        if (dgui != null) {
          // The three placeholders are filled by the three labels added next, in order: prompt,
          // Yes, No. SetParent makes the template their container.
          objResult += dgui.AddTextTemplate(m_STAYINGINAREATextTemplate, "{0} {1} {2}", 700, false, 0, 0);
          dgui.SetParent(m_STAYINGINAREATextTemplate);
          if (objResult.IsSuccess) {
            objResult += dgui.AddLabel(m_STAYINGINAREAPROMPTLabel, p_objMoveOutSetup.StayInAreaPrompt, Welririx.Core.Business.NullDefault.StringDefault, true, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, false, 0, "Staying In Area Prompt", true);
          }
          if (objResult.IsSuccess) {
            objResult += dgui.AddLabel(m_YESSTAYINGINAREALabel, "Yes", "OnClickYesStayingInArea", true, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
          }
          if (objResult.IsSuccess) {
            objResult += dgui.AddLabel(m_NOSTAYINGINAREALabel, "No", "OnClickNoStayingInArea", true, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
          }
          if (objResult.IsSuccess) {
            Welririx.UI.Web.Controls.Label lbl = (Welririx.UI.Web.Controls.Label)FindControl(m_YESSTAYINGINAREALabel);
            if (lbl != null) {
              // With StayInAreaDefault set, Yes is the preselected answer: it is bolded and its
              // click turned off.
              if (p_objMoveOutSetup.StayInAreaDefault) {
                lbl.InfoViewerEnabled = false;
                lbl.CssClass = "BoldBlackText";
              }else{
                lbl.InfoViewerEnabled = true;
              }
            }
          }
          if (objResult.IsSuccess) {
            Welririx.UI.Web.Controls.Label lbl = (Welririx.UI.Web.Controls.Label)FindControl(m_NOSTAYINGINAREALabel);
            if (lbl != null) {
              // The mirror of the Yes label. No is clickable when the default is Yes, and is the
              // bold, disabled choice otherwise.
              if (p_objMoveOutSetup.StayInAreaDefault) {
                lbl.InfoViewerEnabled = true;
              }else{
                lbl.InfoViewerEnabled = false;
                lbl.CssClass = "BoldBlackText";
              }
            }
          }
          if (objResult.IsSuccess) {
            // Help links are added inside the same template as the prompt.
            objResult += this.LoadHelpLinks(dgui, MoveOutHelpLines.StayingInArea, 3, m_STAYINGINAREATextTemplate);
          }
        }else{
          objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Unable to create DynamicGUI object in RenderStayingInAreaPrompt().");
        }
      }else{
        objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Could not find control in RenderStayingInAreaPrompt().");
      }
      return objResult;
    }

    /// <summary>
    /// Runs when the user clicks Yes on the staying-in-area prompt. It loads the account contact,
    /// blanks both content views, records Yes and shows the search-by-address view. It then links
    /// the move-to account to the contact's account as the account being moved out of.
    /// </summary>
    public Welririx.Core.Result OnClickYesStayingInArea() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.LoadAccountContact(Welririx.Core.Business.NullDefault.IntDefault);
      if (objResult.IsSuccess) {
        Welririx.Billing.IMoveOutSetup objMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as Welririx.Billing.IMoveOutSetup;
        if (objMoveOutSetup != null) {
          objResult += this.SwapBlankToForwardingContactInformationSection(objMoveOutSetup);
          if (objResult.IsSuccess) {
            // The choice is recorded before rendering. The rendered configuration can then see Yes
            // as the current selection.
            objResult += this.KeepSelectedValuesStatus(LinksClicked.StayingInArea, m_YesLinkClicked);
          }
          if (objResult.IsSuccess) {
            objResult += this.RenderYesStayingInAreaConfiguration(true, objMoveOutSetup);
          }
          if (objResult.IsSuccess) {
            Welririx.Billing.IAccount objAccount = this.CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
            Welririx.Billing.IAccountContact objAccountContact = this.CompList.GetByID(m_ACCOUNTCONTACT) as Welririx.Billing.IAccountContact;
            if (objAccount != null && objAccountContact != null) {
              // Done only after rendering succeeds. It ties the new account to the account being
              // vacated.
              objAccount.MovedOutAccount.AccountKey = objAccountContact.Account.AccountKey;
            }else{
              objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null Account or AccountContact component in OnClickYesStayingInArea().");
            }
          }
        }else{
          objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null MoveOutSetup component in OnClickYesStayingInArea().");
        }
      }
      return objResult;
    }

    /// <summary>
    /// Handles the load/search button, whose label text switches between the localized "Load" and
    /// another text. While it reads "Load", child applets are validated and the account at the
    /// entered address is loaded. Otherwise the label is set back to "Load" and the address
    /// controls are enabled again.
    /// </summary>
    public Welririx.Core.Result OnSearchAccounts() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      if (GetControlValue(this.GetDecoratedName("lblLoad")).Equals(Welririx.Core.ServerApplication.Strings.LoadLocalString("Load", this))) {
        objResult += this.ValidateChildApplets();
        // Both tests are needed: a result can succeed yet still carry Error severity, and in that
        // case the search must not go ahead.
        if (objResult.IsSuccess && objResult.Severity != Welririx.Core.ResultSeverity.Error) {
          Welririx.Billing.IAccount objAccount = this.CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
          if (objAccount != null) {
            // An address key of 1 or less means no street was picked, so a "StreetNameRequired"
            // message box is shown instead of a load.
            if (objAccount.Address.AddressKey > 1) {
              objResult += this.OnClickLoadLink(objAccount.Address.AddressKey);
            } else {
              objResult += this.DisplayMessage("StreetNameRequired", Welririx.Core.Business.NullDefault.StringDefault);
            }
          }
        } else {
          // Stores this handler's name so CheckContinue, below, can resume the search from the
          // address delegate's chosen key.
          CheckContinueMethod = "OnSearchAccounts";
        }
      } else {
        objResult += this.SetControlValue(this.GetDecoratedName("lblLoad"), Welririx.Core.ServerApplication.Strings.LoadLocalString("Load", this));
        if (objResult.IsSuccess) {
          objResult += this.ToggleAddressControlState(true);
        }
      }
      return objResult;
    }

    /// <summary>
    /// Resumes work left pending by OnSearchAccounts. The stored method name is cleared first, so
    /// the resume runs at most once. The first contained child delegate is used as the address
    /// picker. A positive pick is bound into the component and loaded.
    /// </summary>
    protected override Welririx.Core.Result CheckContinue() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      if (this.CheckContinueMethod.Equals("OnSearchAccounts")) {
        this.CheckContinueMethod = Welririx.Core.Business.NullDefault.StringDefault;
        Welririx.UI.Web.VisualDelegate address = null;
        foreach (Welririx.UI.Web.VisualDelegate visualDelegate in this.ChildDelegates) {
          if (visualDelegate is Welririx.UI.Web.ContainedVisualDelegate) {
            address = visualDelegate;
            break;
          }
        }
        if (address != null) {
          object primaryKeyObj = this.GetDelegateProperty(address, "PrimaryKey");
          // The key is used only when it is a boxed int above 1 and the delegate has a non-empty
          // Bind path to write it to.
          if (primaryKeyObj is int && Welririx.Core.Converter.CastToInt(primaryKeyObj) > 1 && address.Bind != null && address.Bind.Length > 0) {
            objResult += this.SetComponentProperty(address.Bind, Welririx.Core.Converter.CastToInt(primaryKeyObj));
            if (objResult.IsSuccess) {
              objResult += this.OnClickLoadLink(Welririx.Core.Converter.CastToInt(primaryKeyObj));
            }
          }
          if (objResult.IsSuccess) {
            // The delegate's key is reset to "1", the not-set value, even when nothing was loaded.
            // A later resume then cannot reuse an old pick.
            objResult += this.SetDelegateProperty(address, "PrimaryKey", "1");
          }
        }
      }
      return objResult;
    }

    /// <summary>
    /// Shows the search-by-address view in the second content slot, with its heading and the
    /// move-out instructions. The Yes/No link title changes only when p_bYesLinkClicked is set.
    /// </summary>
    public Welririx.Core.Result RenderYesStayingInAreaConfiguration(bool p_bYesLinkClicked, Welririx.Billing.IMoveOutSetup p_objMoveOutSetup) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.SwapView(m_MoveOutAccountUCC2, base.PagePath + "/MoveOutAccountSearchByAddress.ascx");
      if (objResult.IsSuccess) {
        objResult += this.RenderMoveToAddressPromptHeading(p_objMoveOutSetup);
      }
      if (objResult.IsSuccess) {
        if (p_bYesLinkClicked) {
          objResult += this.ChangeYesNoStayingInAreaLinkTitle(false);
        }
      }
      if (objResult.IsSuccess) {
        // Sections are placed at the setup's configured order plus 5. For example, an instructions
        // order of 10 renders at position 15. The other section renderers in this file use the
        // same +5 offset.
        objResult += this.RenderMoveOutInstructionSection(p_objMoveOutSetup, p_objMoveOutSetup.MoveOutInstructionsSectionOrder + 5);
      }
      return objResult;
    }

    /// <summary>
    /// Puts the blank view into both the first and second content slots, removing whatever section
    /// either one showed.
    /// </summary>
    public Welririx.Core.Result SwapBlankToForwardingContactInformationSection(Welririx.Billing.IMoveOutSetup p_objMoveOutSetup) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.SwapView(m_MoveOutAccountUCC1, base.PagePath + "/MoveOutAccountBlank.ascx");
      if (objResult.IsSuccess) {
        objResult += this.SwapView(m_MoveOutAccountUCC2, base.PagePath + "/MoveOutAccountBlank.ascx");
      }
      return objResult;
    }

    /// <summary>
    /// Runs when the user clicks No on the staying-in-area prompt. Child applets are cancelled, No
    /// is recorded, the occupant type is reset to none selected, and the contact is reloaded before
    /// the "not staying" layout is rendered.
    /// </summary>
    public Welririx.Core.Result OnClickNoStayingInArea() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.CancelChildApplets();
      if (objResult.IsSuccess) {
        objResult += this.KeepSelectedValuesStatus(LinksClicked.StayingInArea, m_NoLinkClicked);
      }
      if (objResult.IsSuccess) {
        objResult += this.KeepSelectedValuesStatus(LinksClicked.OccupantType, m_NoOwnerOrTenantSelected);
      }
      if (objResult.IsSuccess) {
        objResult += this.LoadAccountContact(Welririx.Core.Business.NullDefault.IntDefault);
      }
      if (objResult.IsSuccess) {
        objResult += this.RenderNoStayingInAreaConfiguration(true);
      }
      if (objResult.IsSuccess) {
        Welririx.Billing.IAccount objAccount = this.CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
        if (objAccount != null) {
          // 1 is the not-set key, so this removes any moved-out account link made by an earlier
          // Yes click.
          objAccount.MovedOutAccount.AccountKey = 1;
        }else{
          objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null Account component in OnClickNoStayingInArea().");
        }
      }
      return objResult;
    }

    /// <summary>
    /// Reads the knowledge base key from the clicked control's ID, taking the text after the last
    /// underscore: "help_42" gives 42. Keys 0 and 1 are treated as empty, and nothing is displayed
    /// for them.
    /// </summary>
    public Welririx.Core.Result OnClickHelpLink() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      string sourceId = base.VContext.SourceID;
      string[] strSplit = sourceId.Split('_');
      int iKnowledgeBaseKey = Welririx.Core.Converter.CastToInt(strSplit[strSplit.Length - 1]);
      if (iKnowledgeBaseKey != 1 && iKnowledgeBaseKey != 0) {
        objResult += this.DisplayKnowledgebaseDetails(iKnowledgeBaseKey);
      }
      return objResult;
    }

    /// <summary>
    /// Takes the key as text. Unlike the parameterless overload, only 1 is skipped here, so 0
    /// reaches DisplayKnowledgebaseDetails.
    /// </summary>
    public Welririx.Core.Result OnClickHelpLink(string p_sKnowledgeBaseKey) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      int iKnowledgeBaseKey = Welririx.Core.Converter.CastToInt(p_sKnowledgeBaseKey);
      if (iKnowledgeBaseKey != 1) {
        objResult += this.DisplayKnowledgebaseDetails(iKnowledgeBaseKey);
      }
      return objResult;
    }

    /// <summary>
    /// Runs when the user chooses Yes for creating an account. RenderOccupantPromptSection reports
    /// through moveOutInDateRendered whether the move-in date was rendered. The recorded answer
    /// follows that flag rather than the click.
    /// </summary>
    public Welririx.Core.Result OnClickYesCreateAccount() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      Welririx.Billing.IMoveOutSetup objMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as Welririx.Billing.IMoveOutSetup;
      if (objMoveOutSetup != null) {
        bool moveOutInDateRendered = Welririx.Core.Business.NullDefault.BoolDefault;
        if (objResult.IsSuccess) {
          objResult += this.RenderOccupantPromptSection(objMoveOutSetup, true, ref moveOutInDateRendered);
        }
        // Without a move-in date, the bottom sections are not rendered and the selection is stored
        // as No, even though Yes was clicked.
        if (moveOutInDateRendered) {
          if (objResult.IsSuccess) {
            objResult += this.RenderBottomSections(objMoveOutSetup, true, false);
          }
          if (objResult.IsSuccess) {
            objResult += this.KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_YesLinkClicked);
          }
        }else if(objResult.IsSuccess) {
          objResult += this.KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
        }
        if (objResult.IsSuccess) {
          objResult += this.ChangeYesNoCreateAccountLinkTitle(false);
        }
      }else{
        objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null MoveOutSetup component in OnClickYesCreateAccount().");
      }

      return objResult;
    }

    /// <summary>
    /// Runs when the user chooses No for creating an account. It renders the occupant prompt and
    /// move-in date sections in their "not creating" form and the bottom sections for a user who is
    /// not moving in. It then records No and resets the occupant type to none selected.
    /// </summary>
    public Welririx.Core.Result OnClickNoCreateAccount() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      Welririx.Billing.IMoveOutSetup objMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as Welririx.Billing.IMoveOutSetup;
      if (objMoveOutSetup != null) {
        bool moveOutInDateRendered = Welririx.Core.Business.NullDefault.BoolDefault;
        if (objResult.IsSuccess) {
          objResult += this.RenderOccupantPromptSection(objMoveOutSetup, false, ref moveOutInDateRendered);
        }
        if (objResult.IsSuccess) {
          objResult += this.RenderMoveInDateSection(objMoveOutSetup, false);
        }

        if (objResult.IsSuccess) {
          objResult += this.RenderBottomSectionsWhenUserNotMovingIn(objMoveOutSetup, true);
        }
        if (objResult.IsSuccess) {
          objResult += this.ChangeYesNoCreateAccountLinkTitle(true);
        }
        if (objResult.IsSuccess) {
          objResult += this.KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
        }
        if (objResult.IsSuccess) {
          objResult += this.KeepSelectedValuesStatus(LinksClicked.OccupantType, m_NoOwnerOrTenantSelected);
        }
      }else{
        objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null MoveOutSetup component in OnClickNoCreateAccount().");
      }
      return objResult;
    }

    /// <summary>
    /// Clears the seasonal address section.
    /// </summary>
    public Welririx.Core.Result OnClickClearLink() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.ClearSeasonalAddressSection();
      return objResult;
    }

    /// <summary>
    /// The option value is taken from the text after the first '|' in the source control ID:
    /// "opt|3" stores 3. An ID without a '|' would throw at the index.
    /// </summary>
    public Welririx.Core.Result OnSelectForwardingInformationOption() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.KeepSelectedValuesStatus(LinksClicked.ForwardingAddress, Welririx.Core.Converter.CastToInt(base.VContext.SourceID.Split('|')[1]));
      return objResult;
    }

    /// <summary>
    /// Builds the page after an address is loaded or edited. It shows the move-in address view and
    /// heading, then the occupant prompt preset from CreateAccountDefault, then the forwarding and
    /// confirm-contact sections, then the bottom sections, and finally updates the load button
    /// text.
    /// </summary>
    public Welririx.Core.Result OnClickLoadOrEditLink() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      Welririx.Billing.IMoveOutSetup objMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as Welririx.Billing.IMoveOutSetup;
      if (objMoveOutSetup != null) {
        objResult += this.SwapView(m_MoveOutAccountUCC3, base.PagePath + "/MoveOutAccountMoveInAddress.ascx");
        if (objResult.IsSuccess) {
          objResult += this.RenderMoveInAddressPromptHeading(objMoveOutSetup);
        }
        bool moveOutInDateRendered = Welririx.Core.Business.NullDefault.BoolDefault;
        if (objResult.IsSuccess) {
          if (objMoveOutSetup.CreateAccountDefault) {
            objResult += this.RenderOccupantPromptSection(objMoveOutSetup, true, ref moveOutInDateRendered);
          } else {
            objResult += this.RenderOccupantPromptSection(objMoveOutSetup, false, ref moveOutInDateRendered);
          }
        }
        if (objResult.IsSuccess) {
          objResult += this.RenderForwardingInformationSection(objMoveOutSetup, objMoveOutSetup.ForwardingInformationSectionOrder + 5);
        }
        if (objResult.IsSuccess) {
          objResult += this.RenderConfirmContactSection(objMoveOutSetup, objMoveOutSetup.ConfirmContactSectionOrder + 5);
        }
        if (objResult.IsSuccess) {
          // With a move-in date rendered, the two bottom-section flags follow
          // CreateAccountDefault: (true, false) for create, (false, true) otherwise. Without a
          // date, both flags are false and the create-account choice is forced to No.
          if (moveOutInDateRendered) {
            if (objMoveOutSetup.CreateAccountDefault) {
              objResult += this.RenderBottomSections(objMoveOutSetup, true, false);
            } else {
              objResult += this.RenderBottomSections(objMoveOutSetup, false, true);
            }
          } else {
            objResult += this.RenderBottomSections(objMoveOutSetup, false, false);
            if (objResult.IsSuccess) {
              objResult += this.KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
            }
          }
        }
        if (objResult.IsSuccess) {
          objResult += this.ChangeLoadButtonText();
        }
      } else {
        objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Severe, "Null MoveOutSetup component in OnClickLoadOrEditLink().");
      }
      return objResult;
    }

    /// <summary>
    /// Records No for bringing contacts forward. The true argument matches what the other No
    /// handlers pass to their ChangeYesNo helpers.
    /// </summary>
    public Welririx.Core.Result OnClickNoBringForwardContacts() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.ChangeYesNoBringForwardContacts(true);
      if (objResult.IsSuccess) {
        objResult += this.KeepSelectedValuesStatus(LinksClicked.CopyContacts, m_NoLinkClicked);
      }
      return objResult;
    }

    /// <summary>
    /// Records Yes for bringing contacts forward. The false argument matches what the other Yes
    /// handlers pass to their ChangeYesNo helpers.
    /// </summary>
    public Welririx.Core.Result OnClickYesBringForwardContacts() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      objResult += this.ChangeYesNoBringForwardContacts(false);
      if (objResult.IsSuccess) {
        objResult += this.KeepSelectedValuesStatus(LinksClicked.CopyContacts, m_YesLinkClicked);
      }
      return objResult;
    }

    public Welririx.Core.Result OnClickAccountNumberLink() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      object[] aobjArgs = new object[1];
      string sLinkId = base.VContext.SourceID;
      // The account key is the text after the last "Account" in the link ID; 7 is the length of
      // "Account". For example, "lnkAccount57" gives "57", which is passed on as a string.
      string sAccountKey = sLinkId.Substring(sLinkId.LastIndexOf("Account") + 7);
      aobjArgs[0] = sAccountKey;
      objResult += this.CallChildApplet("Welririx.Billing.AccountInformationViewerApplet", null, aobjArgs);
      return objResult;
    }

    public Welririx.Core.Result OnClickBusinessTypePopup() {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      // Opens the generic search window and registers OnCloseBusinessTypePopup as the callback
      // that receives the selection.
      objResult += this.OpenGenericSearchWindow(new Welririx.UI.Web.Events.EventDelegate(OnCloseBusinessTypePopup), true, true);
      return objResult;
    }

    /// <summary>
    /// Applies the business type picked in the search popup. The first argument must be a GridState
    /// with at least one selected row. Only the first selected row's "Code" cell is used.
    /// </summary>
    public Welririx.Core.Result OnCloseBusinessTypePopup(params object[] args) {
      Welririx.Core.Result objResult = Welririx.Core.Result.Success;
      if (args != null && args.Length > 0) {
        Welririx.UI.Web.Controls.GridState objSearchResults = args[0] as Welririx.UI.Web.Controls.GridState;
        if (objSearchResults != null && objSearchResults.SelectedRows.Count > 0) {
          Welririx.Billing.IAccount objAccount = this.CompList.GetByID(m_MOVETOACCOUNT) as Welririx.Billing.IAccount;
          if (objAccount != null) {
            string selectedBusinessType = Welririx.Core.Business.NullDefault.StringDefault;
            selectedBusinessType = Welririx.Core.Converter.CastToString(objSearchResults.SelectedRows[0].Cells.GetByInternalColumnID("Code").Value);
            // A change is applied only when the code differs. In that case the edit box is
            // updated, the account's code is set, and the new-services section is re-rendered.
            // Picking the same code again does nothing.
            if (objAccount.BusinessType.Code != selectedBusinessType) {
              objResult += this.SetControlValueContaining(GetDecoratedName(m_BUSINESSTYPEEditBox), Welririx.Core.Converter.CastToString(selectedBusinessType));
              if (objResult.IsSuccess) {
                Welririx.Billing.IMoveOutSetup objMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as Welririx.Billing.IMoveOutSetup;
                objAccount.BusinessType.Code = selectedBusinessType;
                if (objMoveOutSetup != null) {
                  // The new-services section depends on the business type, so it is rendered again
                  // at its order plus 5. This is skipped silently if no move-out setup is found.
                  objResult += this.RenderNewServicesSection(objMoveOutSetup.NewAccountServicesSectionOrder + 5);
                }
              }
            }
          }
        }
      }
      return objResult;
    }
  }
}
