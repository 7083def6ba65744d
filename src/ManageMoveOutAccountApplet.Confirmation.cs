/*
 * Runs the confirmation step of the move-out account applet. It checks the chosen garbage items
 * against per-item and per-field quantity limits, handles the buttons that open, save and close
 * the change-date modal windows, and builds the dynamic confirmation page. Rendering starts in
 * RenderConfirmationPageDetails. That method draws the move-out address, date and final-bill name,
 * then reads the int array kept in state under m_SVSELECTEDVALUESSTATUSArray to choose either the
 * full move-in section or the added-services-only section, and finally the deposit and
 * confirmation messages. The date buttons work in threes: a Change handler opens a modal page, the
 * matching Save handler reads the stored date and closes the modal by naming a Close handler, and
 * that Close handler writes the date string into a label. Each method sums Results with += and
 * checks IsSuccess, so later steps are skipped once one fails.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing {
  public partial class ManageMoveOutAccountApplet : ChildVisualApplet {
    #region Validate Garbage Fields and Items min and max number
    /// <summary>
    ///    method checks to see if Garbage Fields and Garbage Items that were selected meet the min and max number criteria.
    ///    Returns an error and does not allow the move in into the next page if the min or max number crieteria is not met.
    /// </summary>
    private Welririx.Core.Result ValidateGarbageFieldAndItems(DataTable p_dtAddedGarbage, IGarbageFieldCollection p_objGarbageFields,
                                                            IGarbageItemCollection p_objGarbageItems, ref bool p_bContinue)
    {
      // Load results and validation-message results are all added into this one value, so the
      // IsSuccess test for each field also sees every failure added while checking earlier fields.
      Welririx.Core.Result result = Welririx.Core.Result.Success;

      // loop through all the garbage fields
      foreach (IGarbageField objGarbageField in p_objGarbageFields)
      {
        // The same item collection is reused for every field: the field key and the DisplayOrder
        // sort are set before Load, so the inner loop walks the items loaded for the current
        // field.
        p_objGarbageItems.GarbageField = objGarbageField.GarbageFieldKey;
        // sort collection based upon Display Order
        p_objGarbageItems.SetOrderBy(new object[] { "DisplayOrder", OrderByDirection.Ascending });
        // Because result is cumulative, a failed load here, or any failure added earlier, makes
        // every remaining field skip its checks while the outer loop keeps running.
        result += p_objGarbageItems.Load();
        if (result.IsSuccess)
        {
          // Item-level min and max messages collect here and are shown together in one Yes/No
          // message box after all items of the field have been checked.
          StringBuilder sbErrorListGarbage = new StringBuilder();
          // Running list of every item of the field with its count, for example 'Bags(2)<BR>',
          // used only as the body of a field-level min or max message.
          StringBuilder sbErrorListField = new StringBuilder();
          // Sum of NumericTotal over the field's items; only Numeric fields add to it.
          int iFieldQuantity = NullDefault.IntDefault;
          // loop through all the garbage items for a particular garbage field
          foreach (IGarbageItem objGarbageItem in p_objGarbageItems)
          {
            // get all the selected garbage for a particular garbage field
            DataRow[] drFieldType = p_dtAddedGarbage.Select(
                                                     "FieldKey = '" + Converter.CastToInt(objGarbageField.GarbageFieldKey) +
                                                     "' AND ItemKey = '" + objGarbageItem.GarbageItemKey + "' AND FieldType = 'G'");
            // check to see if minimum Quantity is met
            if (objGarbageField.PromptType == MoveInItemPromptType.Text &&
                drFieldType.Length < objGarbageItem.MinimumQuantity)
            {
              // For Text prompts the quantity is the number of matching rows; for example two rows
              // for an item whose MinimumQuantity is 3 fails, and the message text starts with '2
              // - ' followed by the quoted description.
              result += GetValidationMessage("InvalidGarbageItemMinQty", drFieldType.Length + " - '" + objGarbageItem.Description +
                                                                         "'", objGarbageItem.MinimumQuantity,
                                             sbErrorListGarbage);
              // The cleared flag goes back to the caller through ref, and it also triggers the
              // message box and the loop exit once this field's items are done.
              p_bContinue = false;
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Radio &&
                     drFieldType.Length < objGarbageItem.MinimumQuantity)
            {
              // Radio prompts use the same row count as Text but name the item by its
              // RadioButtonText.
              result += GetValidationMessage("InvalidGarbageItemMinQty", drFieldType.Length + " - '" +
                                                                         objGarbageItem.RadioButtonText +
                                                                         "'", objGarbageItem.MinimumQuantity,
                                             sbErrorListGarbage);
              p_bContinue = false;
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Numeric &&
                     Converter.CastToInt(drFieldType[0]["NumericTotal"]) < objGarbageItem.MinimumQuantity)
            {
              // Numeric prompts keep their quantity in the NumericTotal column of the first
              // matching row, not in the row count; for example NumericTotal 5 with
              // MinimumQuantity 6 fails here.
              result += GetValidationMessage("InvalidGarbageItemMinQty",
                                             Converter.CastToInt(drFieldType[0]["NumericTotal"]) + " - '" +
                                             objGarbageItem.NumericFieldText +
                                             "'", objGarbageItem.MinimumQuantity,
                                             sbErrorListGarbage);
              p_bContinue = false;
            }
            // check to see if maximum Quantity is met - greater than 0
            if (objGarbageField.PromptType == MoveInItemPromptType.Text && objGarbageItem.MaximumQuantity > 0 &&
                drFieldType.Length > objGarbageItem.MaximumQuantity)
            {
              // A MaximumQuantity of zero or less turns the upper limit off, because each max
              // branch requires it to be greater than 0. Min and max are separate chains, so one
              // item can add both messages.
              result += GetValidationMessage("InvalidGarbageItemMaxQty", drFieldType.Length + " - '" + objGarbageItem.Description +
                                                                         "'", objGarbageItem.MaximumQuantity,
                                             sbErrorListGarbage);
              p_bContinue = false;
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Radio &&
                     objGarbageItem.MaximumQuantity > 0 && drFieldType.Length > objGarbageItem.MaximumQuantity)
            {
              // Radio maximum check, again counting rows and naming the item by its
              // RadioButtonText.
              result += GetValidationMessage("InvalidGarbageItemMaxQty", drFieldType.Length + " - '" +
                                                                         objGarbageItem.RadioButtonText + "'",
                                             objGarbageItem.MaximumQuantity, sbErrorListGarbage);
              p_bContinue = false;
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Numeric &&
                     objGarbageItem.MaximumQuantity > 0 &&
                     Converter.CastToInt(drFieldType[0]["NumericTotal"]) > objGarbageItem.MaximumQuantity)
            {
              // Numeric maximum check, reading the same first-row NumericTotal as the minimum
              // check.
              result += GetValidationMessage("InvalidGarbageItemMaxQty",
                                             Converter.CastToInt(drFieldType[0]["NumericTotal"]) + " - '" +
                                             objGarbageItem.NumericFieldText + "'", objGarbageItem.MaximumQuantity,
                                             sbErrorListGarbage);
              p_bContinue = false;
            }

            // show the selected garbage field item and the entered number - for error display purpose only
            if (objGarbageField.PromptType == MoveInItemPromptType.Text)
            {
              // This summary is built for every item, passing or not, so a field-level message
              // lists every item of the field with its count.
              sbErrorListField.Append(objGarbageItem.Description + "(" + drFieldType.Length + ")");
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Radio)
            {
              sbErrorListField.Append(objGarbageItem.RadioButtonText + "(" + drFieldType.Length + ")");
            }
            else if (objGarbageField.PromptType == MoveInItemPromptType.Numeric)
            {
              sbErrorListField.Append(objGarbageItem.NumericFieldText + "(" +
                                            Converter.CastToInt(drFieldType[0]["NumericTotal"]) + ")");
              // Only Numeric fields accumulate here, so the field-level check below compares
              // summed totals for Numeric fields and raw row counts for the others.
              iFieldQuantity += Converter.CastToInt(drFieldType[0]["NumericTotal"]);
            }
            // AppendFormat with a string that has no braces adds it unchanged, so each item ends
            // with a line break.
            sbErrorListField.AppendFormat("<BR>");
          }
          // p_bContinue is only ever set to false in this method. If the caller passes true, one
          // message box opens for the first field with item errors, and the break then leaves the
          // outer field loop, so later fields are not checked.
          if (p_bContinue == false)
          {
            result += OpenMessageBox(sbErrorListGarbage.ToString(), CmdShowMessageBox.MessageBoxType.YesNo, "Move Out Account");
            break;
          }
          else
          {
            // Counts every 'G' row of this field across all of its items; for example items with 2
            // and 1 rows give 3, which is compared with the field's own limits.
            DataRow[] drFieldOnly = p_dtAddedGarbage.Select(
                                                     "FieldKey = '" + Converter.CastToInt(objGarbageField.GarbageFieldKey) +
                                                     "' AND FieldType = 'G'");

            // Numeric fields are limited by the summed totals; the other prompt types are limited
            // by the number of rows.
            if (objGarbageField.PromptType == MoveInItemPromptType.Numeric)
            {
              if (iFieldQuantity < objGarbageField.MinimumQuantity)
              {
                // The separator and the total go under the item list, so the message shows each
                // item count and then the sum, for example 'Bags(2)<BR>Cans(1)<BR>----<BR>3'.
                sbErrorListField.AppendFormat("---------------------------------------------------------<BR>" +
                                              iFieldQuantity);
                result += DisplayMessage("InvalidGarbageFieldMinQty", sbErrorListField.ToString(),
                                         objGarbageField.MinimumQuantity);
                p_bContinue = false;
                // Field-level failures use DisplayMessage instead of the Yes/No box, and the break
                // stops checking any further fields.
                break;
              }
              else if (objGarbageField.MaximumQuantity > 0 && iFieldQuantity > objGarbageField.MaximumQuantity)
              {
                sbErrorListField.AppendFormat("---------------------------------------------------------<BR>" +
                                              iFieldQuantity);
                result += DisplayMessage("InvalidGarbageFieldMaxQty", sbErrorListField.ToString(),
                                         objGarbageField.MaximumQuantity);
                p_bContinue = false;
                break;
              }
            }
            else
            {
              // Text and Radio fields compare the total row count; for example a field
              // MinimumQuantity of 4 with 3 rows fails with InvalidGarbageFieldMinQty.
              if (drFieldOnly.Length < objGarbageField.MinimumQuantity)
              {
                sbErrorListField.AppendFormat("---------------------------------------------------------<BR>" +
                                              drFieldOnly.Length);
                result += DisplayMessage("InvalidGarbageFieldMinQty", sbErrorListField.ToString(),
                                         objGarbageField.MinimumQuantity);
                p_bContinue = false;
                break;
              }
              else if (objGarbageField.MaximumQuantity > 0 && drFieldOnly.Length > objGarbageField.MaximumQuantity)
              {
                // Same layout as the minimum message, with the row count as the total under the
                // separator.
                sbErrorListField.AppendFormat("---------------------------------------------------------<BR>" +
                                              drFieldOnly.Length);
                result += DisplayMessage("InvalidGarbageFieldMaxQty", sbErrorListField.ToString(),
                                         objGarbageField.MaximumQuantity);
                p_bContinue = false;
                break;
              }
            }
          }
        }
      }
      // Callers need both this result and p_bContinue to decide whether to move on, because a
      // quantity failure always clears the flag.
      return result;
    }

    #endregion

    #region Request Handlers

    #region OnClickCancelConfirmation()
    /// <summary>
    /// OnClickCancelConfirmation():  This is called when the Cancel button is clicked from
    /// Move Out Confirmation. Closes the Change Move Out Date window.
    /// </summary> 
    public Result OnClickCancelConfirmation() {
      Result result = Result.Success;

      // Nothing is saved here; the result of closing the window is returned as is.
      result += CloseWindow();
      return result;
    }
    #endregion

    #region OnClickSaveChangeMoveOutDate
    /// <summary>
    /// OnClickSaveChangeMoveOutDate(): This is called when the save button is clicked on the
    /// change move out date page - the state value (SVPageType) indicates that this request 
    /// has been made from the Move Out Confirmation page
    /// </summary> 
    public Result OnClickSaveChangeMoveOutDate(params object[] objParam) {
      Result result = Result.Success;

      // Reads the move-out date from the account contact component in CompList. If that component
      // is missing, the modal is not closed and a success result is returned.
      IAccountContact objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
      if (objAccountContact != null) {
        // ToLongDateString gives the current culture's long date form, and that exact string is
        // what the Close handler puts into the label.
        string sConfirmationDate = Converter.CastToString(
                                                 objAccountContact.Account.MoveOutDate
                                                                  .ToLongDateString());
        // CloseModalView names OnClickCloseChangeMoveOutDate as the handler to run for this applet
        // instance and moniker, passing the date string as its only argument.
        result += CloseModalView(VContext.InstanceId, VContext.Moniker.MonikerName,
                                  "OnClickCloseChangeMoveOutDate",
                                  new object[] {sConfirmationDate});
      }
      return result;
    }
    #endregion

    #region OnClickCloseChangeMoveOutDate
    /// <summary>
    /// OnClickCloseChangeMoveOutDate(): OnClickCloseChangeMoveOutDate is called 
    /// when the modal page (ModifyMoveOutDate) is closed from the Move Out Confirmation. 
    /// It will update the Consumer Confirmation screen to reflect the change in move out date. 
    /// Move Out date format (MM/dd/yyyy). 
    /// </summary> 
    public Result OnClickCloseChangeMoveOutDate(params object[] objParam) {
      Result result = Result.Success;

      // A close with no argument leaves the label unchanged; only the first element is used.
      if (objParam != null && objParam.Length > 0) {
        result += SetControlValueContaining(m_CONFIRMATIONDATELabel, objParam[0]);
      }

      return result;
    }
    #endregion

    #region OnClickChangeMoveOutDate
    /// <summary>
    /// OnClickChangeMoveOutDate(): This is called when the Change button is clicked on
    /// the move out confirmation page.  The ModifyMoveOutDate dialog will be displayed.
    /// </summary>
    public Result OnClickChangeMoveOutDate() {
      Result result = Result.Success;

      // The page-type value is stored before the modal opens, so it is already in state when the
      // modal's save request comes back.
      SaveStateValue(m_SVPAGEType, m_MOVEOUTDATEPageUrl);
      // The URL is PagePath and the configured page name joined by '/'; size and title come from
      // the m_MOVEOUTDATE fields.
      result += OpenModalWindow(PagePath + "/" + m_MOVEOUTDATEPageUrl
                                , m_MOVEOUTDATEWidth, m_MOVEOUTDATEHeight
                                , m_MOVEOUTDATEPageTitle);
      return result;
    }
    #endregion

    #region OnClickSaveChangeMoveInDate
    /// <summary>
    /// OnClickSaveChangeMoveInDate(): This is called when the save button is clicked on the
    /// change move in date page - the state value (SVPageType) indicates that this request 
    /// has been made from the Move Out Confirmation page
    /// </summary>
    public Result OnClickSaveChangeMoveInDate(params object[] objParam) {
      Result result = Result.Success;

      //change move in date
      IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
      // The move-in date comes from the move-to account component, not the account contact. A
      // missing component leaves the modal open and returns success.
      if (objMoveToAccount != null) {
        string sConfirmationDate = Converter.CastToString(objMoveToAccount.MoveInDate
                                                                          .ToLongDateString());
        // Names OnClickCloseChangeMoveInDate as the callback, with the long date string as its
        // argument.
        result += CloseModalView(VContext.InstanceId, VContext.Moniker.MonikerName
                                  , "OnClickCloseChangeMoveInDate", new object[] {sConfirmationDate});
      }
      return result;
    }
    #endregion

    #region OnClickCloseChangeMoveInDate
    /// <summary>
    /// OnClickCloseChangeMoveInDate(): This is called when the modal
    /// page (MoveOutAccountModifyMoveInDate) is closed from the Move Out 
    /// Confirmation. It will update the Consumer Confirmation 
    /// screen to reflect the change in move in date. 
    /// Move In date format (MM/dd/yyyy). 
    /// </summary> 
    public Result OnClickCloseChangeMoveInDate(params object[] objParam) {
      Result result = Result.Success;

      if (objParam != null && objParam.Length > 0) {
        // The move-in label is found by the literal name lblMoveIndate rather than a field, so
        // renaming that control stops this update.
        result += SetControlValueContaining("lblMoveIndate", objParam[0]);
      }
      return result;
    }
    #endregion

    #region OnClickChangeMoveInDate
    /// <summary>
    /// OnClickChangeMoveInDate(): This is called when the Change button is clicked on
    /// the move out confirmation page.  The MoveOutAccountModifyMoveInDate dialog will be displayed.
    /// </summary>
    public Result OnClickChangeMoveInDate() {
      Result result = Result.Success;

      // Stores the same page-type value as the move-out Change button, so both date modals leave
      // the same state behind.
      SaveStateValue(m_SVPAGEType, m_MOVEOUTDATEPageUrl);
      // The page name is written out here, while width and height are shared with the move-out
      // date modal; only the title field differs.
      result += OpenModalWindow(PagePath + "/MoveOutAccountModifyMoveInDate.aspx"
                                , m_MOVEOUTDATEWidth, m_MOVEOUTDATEHeight
                                , m_MOVEINDATEPageTitle);
      return result;
    }
    #endregion

    #region OnClickCloseWindow()             --- ** FOR CONSUMER ** ---
    /// <summary>
    /// OnClickCloseWindow():  This is called after the confirmation has been completed.
    /// Closes the Move Out Account window.
    /// </summary> 
    public Result OnClickCloseWindow() {
      Result result = Result.Success;

      // Same close as the cancel button, used once the confirmation is finished.
      result += CloseWindow();
      return result;
    }
    #endregion
    #endregion

    #region Confirmation Page

    #region RenderConfirmationPageDetails 
    /// <summary>
    /// RenderConfirmationPageDetails(): This method is called from the Render method on the Move
    /// Out Confirmation page ONLY(to update the display before the user submits the request)
    /// </summary>
    private Result RenderConfirmationPageDetails() {
      Result result = Result.Success;

      //Controltag'MoveOutMailingAddress'
      result += RenderMoveOutConfirmationDetails();

      // The move-out details render first, and every later section runs only if they succeed.
      if (result.IsSuccess) {
        // The link-status array holds one int per LinksClicked value, indexed by casting the enum.
        // Without it only the move-out part is drawn and no confirmation message appears.
        object objSelectedValuesStatus = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
        if (objSelectedValuesStatus != null) {
          int[] arSelectedValuesStatus = objSelectedValuesStatus as int[];

          // If selection Link's - I am staying in one of Citys service areas and  Requiested service move-in date
          // are both clicked - all selection links have been clicked
          if (arSelectedValuesStatus[Converter.CastToInt(LinksClicked.StayingInArea)] == m_YesLinkClicked && arSelectedValuesStatus[Converter.CastToInt(LinksClicked.CreateAccount)] == m_YesLinkClicked) {
            // Both the staying-in-area and the create-account entries must equal m_YesLinkClicked
            // for the full move-in section to be drawn.
            result += RenderMoveInAccountConfirmationDetails();

            // at least one of these two checkboxes is unchecked - show no new account message
          } else if (arSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] != 0) {
            // Otherwise a nonzero OccupantType entry draws only the added services into the
            // move-in area; with zero, that area is not touched.
            result += RenderNoNewAccountMessage();
          }

          if (result.IsSuccess) {
            // The deposit and confirmation messages follow whichever branch ran, as long as every
            // earlier step succeeded.
            result += RenderConfirmationMessage();
          }
        }
      }
      return result;
    }
    #endregion

    #region RenderNoNewAccountMessage
    /// <summary>
    /// Alternative to RenderMoveInAccountConfirmationDetails for the same group area: it empties
    /// the move-in confirmation area and draws only the added services there, so repeated renders
    /// replace the content instead of stacking it.
    /// </summary>
    private Result RenderNoNewAccountMessage() {
      Result result = Result.Success;

      GroupArea gaMoveInConfirmationAddress = (GroupArea)FindControl(m_MOVEINCONFIRMATIONADDRESSGroupArea);
      if (gaMoveInConfirmationAddress != null) {
        gaMoveInConfirmationAddress.Controls.Clear();
        DynamicGUI dgMoveInConformationAddress = new DynamicGUI(gaMoveInConfirmationAddress);
        dgMoveInConformationAddress.SetToDefaultParent();
        if (dgMoveInConformationAddress != null) {
          result += RenderAddedServices(dgMoveInConformationAddress);
        }
      }
      return result;
    }
    #endregion

    #region RenderConfirmationMessage
    /// <summary>
    /// This method will display the Confirmation message for the move out Account page
    /// </summary>
    private Result RenderConfirmationMessage() {
      Result result = Result.Success;

      // Nothing is drawn if the move-out setup component is missing or the group area is not
      // found, and both cases return success.
      IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
      if (objMoveOutSetup != null) {
        // The group area is found by the literal id 'gaCOnfirmationMessage', with that exact
        // casing.
        GroupArea gaConfirmationMessage = FindControl("gaCOnfirmationMessage") as GroupArea;
        if (gaConfirmationMessage != null) {
          // Clearing first keeps repeated renders from adding a second set of labels with the same
          // ids.
          gaConfirmationMessage.Controls.Clear();

          DynamicGUI dgConfirmationMessage = new DynamicGUI(gaConfirmationMessage);
          if (dgConfirmationMessage != null) {
            String sDepositChargeMessage = NullDefault.StringDefault;
            /*******************************
             * Deposit Charge
             *******************************/
            result += RenderDepositChargeMessage(out sDepositChargeMessage);
            // The deposit block is added only when RenderDepositChargeMessage succeeded and
            // produced something other than the default string.
            if (result.IsSuccess && sDepositChargeMessage != NullDefault.StringDefault) {
              result += dgConfirmationMessage.AddTextTemplate("ttDepositCharge"
                                                , "{0}", 600, DynamicGUI.ControlAlignment.Left
                                                , true);
              if (result.IsSuccess) {
                // After SetParent, the label below is added inside the ttDepositCharge template
                // just created.
                dgConfirmationMessage.SetParent("ttDepositCharge");
              }
              result += dgConfirmationMessage.AddLabel("lblDepositChargeMessage", sDepositChargeMessage, NullDefault.StringDefault
                                                      , true, DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault
                                                      , true);
            }
            
            if (result.IsSuccess) {
              // Resetting to the default parent puts the confirmation template beside the deposit
              // template rather than inside it.
              dgConfirmationMessage.SetToDefaultParent();
            }

            /*********************************
             * Confirmation Message 
             *********************************/
            result += dgConfirmationMessage.AddTextTemplate("ttConfirmationAddress"
                                              , "{0}", 600, DynamicGUI.ControlAlignment.Left
                                              , true);
            // The confirmation label is added only if its template was created, so it always lands
            // inside ttConfirmationAddress.
            if (result.IsSuccess) {
              dgConfirmationMessage.SetParent("ttConfirmationAddress");

              // The setup's confirmation text is padded with a leading &nbsp; and a trailing <BR>.
              result += dgConfirmationMessage.AddLabel("lblConfirmationAddress"
                                                      , "&nbsp;" + objMoveOutSetup.ConfirmationMessage + "<BR>"
                                                      , NullDefault.StringDefault
                                                      , true, DynamicGUI.ControlAlignment.Left, false
                                                      , 0, NullDefault.StringDefault, true);
            }
          }
        }
      }
      return result;
    }
    #endregion

    #region RenderConfirmCreateNewAccountAddress
    /// <summary>
    /// Adds the new-bill mailing address to the move-in area. It writes a heading, then the address
    /// built by LoadNewBillingAddress from the CopyContacts and ForwardingAddress entries. When
    /// copy-contacts and create-account are both yes, it also adds a note that contacts carry over,
    /// followed by an empty spacer label.
    /// </summary>
    private Result RenderConfirmCreateNewAccountAddress(DynamicGUI p_dgMoveInConformationAddress) {
      Result result = Result.Success;

      object objSelectedValuesStatus = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
      if (objSelectedValuesStatus != null) {
        int[] arSelectedValuesStatus = objSelectedValuesStatus as int[];

        string sAddress = NullDefault.StringDefault;
        result += LoadNewBillingAddress(arSelectedValuesStatus[Converter.CastToInt(LinksClicked.CopyContacts)],
                                        arSelectedValuesStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)],
                                        out sAddress);

        // Resets the parent so these labels go at the top level of the area, whatever parent
        // earlier render steps left set.
        p_dgMoveInConformationAddress.SetToDefaultParent();
        // The heading is added even if building the address failed; the address label after it is
        // skipped in that case.
        result += p_dgMoveInConformationAddress.AddLabel("MoveInConformationAddress1"
                                                        , "<BR>&nbsp;Your new bill will be mailed as", NullDefault.StringDefault, true
                                                        , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
        if (result.IsSuccess) {
          result += p_dgMoveInConformationAddress.AddLabel("MoveInConformationAddress2"
                                                          , sAddress + "<BR>"
                                                          , NullDefault.StringDefault, true
                                                          , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
        }

        // The carry-over note needs both entries to equal m_YesLinkClicked; copy-contacts alone is
        // not enough.
        if (result.IsSuccess &&
            arSelectedValuesStatus[Converter.CastToInt(LinksClicked.CopyContacts)] == m_YesLinkClicked && 
            arSelectedValuesStatus[Converter.CastToInt(LinksClicked.CreateAccount)] == m_YesLinkClicked) {
          result += p_dgMoveInConformationAddress.AddLabel("lblBringForwardConfirmation",
                                                    "&nbsp;All contacts from your current account are brought forward to the new account.", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left
                                                    , true, 0, NullDefault.StringDefault, true);
          if (result.IsSuccess) {
            // The blank label adds spacing after the note.
            result += p_dgMoveInConformationAddress.AddLabel("lblConfirmationBlank", NullDefault.StringDefault, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left
                                                    , true, 0, NullDefault.StringDefault, true);
          }
        }
      }
      return result;
    }
    #endregion

    #region LoadNewBillingAddress
    /// <summary>
    /// This method builds the new billing address text based upon the link and radio button selection made on the move out confirmation page
    /// </summary>
    private Result LoadNewBillingAddress(int p_iCopyContacts, int p_iForwardingInformation, out string p_sAddress) {
      Result result = Result.Success;

      // The out value starts as the default string, so a caller gets a defined value even when a
      // component is missing.
      p_sAddress = NullDefault.StringDefault;
      string sCity = NullDefault.StringDefault;
      string sState = NullDefault.StringDefault;
      string sPostalCode = NullDefault.StringDefault;

      // Both the account contact and the move-to account must be present; each missing one adds
      // its own NULLComponent error below.
      IAccountContact objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
      if (objAccountContact != null) {
        IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
        if (objMoveToAccount != null) {
          string sStreetForContacts = NullDefault.StringDefault;
          string sStreetForLine2 = NullDefault.StringDefault;
          // Splits the move-to street into a first line and an optional second line; when the
          // second comes back as the default string, it is left out of the address.
          result += objMoveToAccount.Address.ConvertStreetToContactStrings(ref sStreetForContacts,
                                                                                ref sStreetForLine2);
          if (result.IsSuccess) {

            // if customer(Copy Contacts) is not copying over his responsible party we will do the same
            if (p_iCopyContacts == 0) {
              // With CopyContacts zero, the bill is addressed to the responsible party by name at
              // the move-to address.
              result += GetAddressAttributes(objMoveToAccount.Address, out sCity, out sState,
                                             out sPostalCode);
              if (result.IsSuccess) {
                // Each line is indented with a run of &nbsp;, ends in <BR>, and the block is
                // wrapped in bold; every data value is HTML-encoded before it is joined in.
                p_sAddress = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<B>" +
                             HttpUtility.HtmlEncode(objAccountContact.Account.ResponsibleParty.FullName) + "<BR>" +
                             "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sStreetForContacts) + "<BR>" +
                             (sStreetForLine2 == NullDefault.StringDefault ? NullDefault.StringDefault :
                                              "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                              HttpUtility.HtmlEncode(sStreetForLine2) + "<BR>") +
                             "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                             HttpUtility.HtmlEncode(sCity) + ", " + HttpUtility.HtmlEncode(sState) + " " +
                             HttpUtility.HtmlEncode(sPostalCode) + "</B>";
              }
            } else if (objAccountContact.Account.CurrentSendBillTo.AddressContact.Identity.IdentityKey ==
                       objAccountContact.Account.ResponsibleParty.IdentityKey) {
              // When the current send-bill-to contact is the responsible party, its send-to name
              // lines are kept, and only the street part depends on the forwarding choice.
              p_sAddress = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<B>" +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.SendToLine1) + "<BR>" +
                           (objAccountContact.Account.CurrentSendBillTo.SendToLine2 ==
                            NullDefault.StringDefault
                              ? NullDefault.StringDefault
                              : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.SendToLine2) + "<BR>");

              // A forwarding value of zero uses the move-to premises address; any other value
              // keeps the current send-bill-to address lines.
              if (p_iForwardingInformation == 0) {
                // City, state and postal code are taken from the move-to address in the same way
                // as in the first branch.
                result += GetAddressAttributes(objMoveToAccount.Address, out sCity, out sState
                                               , out sPostalCode);
                p_sAddress += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<B>" +
                              HttpUtility.HtmlEncode(sStreetForContacts) + "<BR>" +
                              (sStreetForLine2 == NullDefault.StringDefault
                                 ? NullDefault.StringDefault
                                 : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                   HttpUtility.HtmlEncode(sStreetForLine2) + "<BR>") +
                              "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                              HttpUtility.HtmlEncode(sCity) + ", " + HttpUtility.HtmlEncode(sState) + " " +
                              HttpUtility.HtmlEncode(sPostalCode) + "</B>";
              } else {
                p_sAddress += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                              HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.AddressLine1) + "<BR>" +
                              (objAccountContact.Account.CurrentSendBillTo.AddressLine2 ==
                               NullDefault.StringDefault
                                 ? NullDefault.StringDefault
                                 : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                   HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.AddressLine2) + "<BR>") +
                              "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                              HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.City) + ", " +
                              HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.State) + " " +
                              HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.PostalCode) + "</B>";
              }
            } else { // THIS IS THE DEFAULT CASE - Show their send Bill to, not their responsible party
              // In every other case the whole current send-bill-to block is reused: send-to lines,
              // address lines, then city, state and postal code.
              p_sAddress = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<B>" +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.SendToLine1) + "<BR>" +
                           (objAccountContact.Account.CurrentSendBillTo.SendToLine2 ==
                            NullDefault.StringDefault
                              ? NullDefault.StringDefault
                              : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.SendToLine2) + "<BR>") +
                           "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.AddressLine1) + "<BR>" +
                           (objAccountContact.Account.CurrentSendBillTo.AddressLine2 ==
                            NullDefault.StringDefault
                              ? NullDefault.StringDefault
                              : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                 HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.AddressLine2) + "<BR>") +
                           "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.City) + ", " +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.State) + " " +
                           HttpUtility.HtmlEncode(objAccountContact.Account.CurrentSendBillTo.PostalCode) + "</B>";
            }
          }
        } else {
          // Missing components become NULLComponent errors; the message text names the caller
          // RenderConfirmCreateNewAccountAddress.
          result += new Result(this, ResultCodesApplet.NULLComponent
                               , ResultSeverity.Error
                               , "Account class component is null in RenderConfirmCreateNewAccountAddress().");
        }
      } else {
        result += new Result(this, ResultCodesApplet.NULLComponent
                             , ResultSeverity.Error
                             , "Account Contact Collection component is null in RenderConfirmCreateNewAccountAddress().");
      }
      return result;
    }
    #endregion

    #region RenderMoveOutConfirmationDetails
    /// <summary>
    /// RenderMoveOutConfirmationDetails(): This method is called from 
    /// RenderConfirmationPageDetails method to render the move out address, 
    /// move out date and final bill mailing address
    /// </summary>
    private Result RenderMoveOutConfirmationDetails() {
      Result result = Result.Success;

      // Address, date and final-bill name are drawn in that order, and each later step runs only
      // if every earlier one succeeded.
      result += RenderConfirmationMoveOutAddress();

      if (result.IsSuccess) {
        result += RenderConfirmationMoveOutDate();
      }

      if (result.IsSuccess) {
        result += RenderConfirmationMoveOutCustomerAddress();
      }

      return result;
    }
    #endregion

    #region RenderMoveInAccountConfirmationDetails
    /// <summary>
    /// RenderMoveInAccountConfirmationDetails(): This method is called from 
    /// RenderConfirmationPageDetails method when both Checkbox's selections 
    /// on the confirmation page are selected
    /// </summary>
    private Result RenderMoveInAccountConfirmationDetails() {
      Result result = Result.Success;

      // This area is cleared first, so switching between this view and the no-new-account view
      // replaces the content.
      GroupArea gaMoveInConfirmationAddress = (GroupArea)FindControl(m_MOVEINCONFIRMATIONADDRESSGroupArea);
      if (gaMoveInConfirmationAddress != null) {
        gaMoveInConfirmationAddress.Controls.Clear();
        DynamicGUI dgMoveInConformationAddress = new DynamicGUI(gaMoveInConfirmationAddress);
        dgMoveInConformationAddress.SetToDefaultParent();
        if (dgMoveInConformationAddress != null) {
          // Move-to address, move-to date, added services, new billing address and direct debit
          // message follow in that order, each gated on the previous result.
          result += RenderConfirmationMoveToAddress(dgMoveInConformationAddress);

          if (result.IsSuccess) {
            result += RenderConfirmationMoveToDate(dgMoveInConformationAddress);
          }

          if (result.IsSuccess) {
            result += RenderAddedServices(dgMoveInConformationAddress);
          }
          
          if (result.IsSuccess) {
            result += RenderConfirmCreateNewAccountAddress(dgMoveInConformationAddress);
          }

          if (result.IsSuccess) {
            result += RenderDirectDebitConfirmationMessage(dgMoveInConformationAddress);
          }
        }
      }

      return result;
    }
    #endregion

    #region ConfirmationCustomerAddress
    /// <summary>
    /// Adds the final-bill heading and the bold name to the move-out mailing area. The name comes
    /// from one of three loaders, chosen by the ForwardingAddress entry in the link-status array.
    /// </summary>
    private Result RenderConfirmationMoveOutCustomerAddress() {
      Result result = Result.Success;

      GroupArea gaMoveOutMailingAddress = (GroupArea)FindControl(m_MOVEOUTMAILINGADDRESSGroupArea);
      if (gaMoveOutMailingAddress != null) {
        // This area is not cleared before labels are added.
        DynamicGUI dgMoveOutMailingAddress = new DynamicGUI(gaMoveOutMailingAddress);
        if (dgMoveOutMailingAddress != null) {
          object objSelectedValuesStatus = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
          if (objSelectedValuesStatus != null) {
            int[] arSelectedValuesStatus = objSelectedValuesStatus as int[];

            string sName = NullDefault.StringDefault;
            // A value of 1 picks the second-option loader.
            if (arSelectedValuesStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] == 1) {
              result += LoadConfirmForwardingInformationForSecondOption(ref sName);
            } else if (arSelectedValuesStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] == 0) {
              // A value of 0 uses the no-link loader, which is told whether the staying-in-area
              // entry equals m_YesLinkClicked.
              if (arSelectedValuesStatus[Converter.CastToInt(LinksClicked.StayingInArea)] == m_YesLinkClicked) {
                result += LoadConfirmForwardingInformationForNoLinkClicked(ref sName, true);
              } else {
                result += LoadConfirmForwardingInformationForNoLinkClicked(ref sName, false);
              }
            } else {
              // Any other value goes to the first-option loader, which receives the value itself;
              // for example 2 is passed on as 2.
              result += LoadConfirmForwardingInformationForFirstOptionSelected(
                         ref sName, Converter.CastToInt(arSelectedValuesStatus[(int)LinksClicked.ForwardingAddress]));
            }

            if (result.IsSuccess) {
              // The heading is added only if the chosen loader succeeded, so a failed lookup
              // leaves the area without a half-built block.
              result += dgMoveOutMailingAddress.AddLabel(m_CONFIRMATIONPART3Label, "<BR>&nbsp;Your final bill will be mailed to"
                                                       , NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left
                                                       , true, 0, NullDefault.StringDefault, true);
            }

            if (result.IsSuccess) {
              // The name is placed after eleven &nbsp; of indent, wrapped in bold tags, exactly as
              // the loader returned it.
              result += dgMoveOutMailingAddress.AddLabel(m_CONFIRMATIONNAMELabel, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<B>" + sName + "</B><BR>"
                                                       , NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left
                                                       , true, 0, NullDefault.StringDefault, true);
            }
          }
        }
      }
      // If the state array is missing, nothing is added and success is returned.
      return result;
    }
    #endregion  // RenderConfirmationMoveOutCustomerAddress()
    #endregion  // Confimation Page
  }
}
