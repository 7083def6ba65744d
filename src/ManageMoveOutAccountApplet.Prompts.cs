/*
 * Builds the prompts and sections of the move-out screen. Each prompt method clears a named
 * GroupArea and wraps it in a DynamicGUI, then adds a text template and parents labels, radio
 * buttons and help links to it. Whole sections are placed with SwapView into numbered user-control
 * slots named "UCC" plus a count. RenderBottomSections walks the configured section orders to
 * decide which slot each section gets and whether it is rendered or blanked. Methods accumulate a
 * Result with +=, and most later steps are gated on IsSuccess, so after a failure the remaining
 * gated work is skipped and the combined Result is returned.
 */
using System;
using System.Drawing;

#region welririx custom namespace
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Applet that renders the sections used when moving out of an account.
	/// </summary>
	public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
	{

        #region private RenderAccountPreferencesPrompt

        /// <summary>
        /// Render the prompt in Account Preferences section
        /// </summary>
        /// <returns>Result</returns>
        private Result RenderAccountPreferencesPrompt(IMoveOutSetup p_objMoveOutSetup)
        {
            // Builds the direct debit question: a 700-wide text template holding a title label,
            // Yes and No links, an extra previous-account link when the old account already pays
            // by direct debit, and help lines. It then blanks the direct debit details slot and
            // clears the direct debit and banking components.
            Result ret = Result.Success;
            GroupArea objAccountPreferencesPrompt = (GroupArea)this.FindControl(m_ACCOUNTPREFERENCESPROMPTGroupArea);

            if (objAccountPreferencesPrompt != null)
            {
                // Removing the existing children lets the section be rebuilt from scratch each
                // time this runs, since every control below is added again with a fixed ID.
                objAccountPreferencesPrompt.Controls.Clear();
                DynamicGUI objDynamicGUI = new DynamicGUI(objAccountPreferencesPrompt);

                if (objDynamicGUI != null)
                {
                    objDynamicGUI.SetToDefaultParent();
                    bool bAlreadyOnDirectDebit = NullDefault.BoolDefault;
                    // CheckExistingDirectDebit fills the flag by reference, starting from
                    // NullDefault.BoolDefault; if that check fails, nothing below is rendered.
                    ret += CheckExistingDirectDebit (ref bAlreadyOnDirectDebit);

                    if (ret.IsSuccess)
                    {
                        ret += objDynamicGUI.AddTextTemplate(m_ACCOUNTPREFERENCESPROMPTTextTemplate, "{0}", 700,
                                                             DynamicGUI.ControlAlignment.Left, true);

                        if (ret.IsSuccess)
                        {
                            // Labels added from here on are placed inside the text template rather
                            // than directly in the group area.
                            objDynamicGUI.SetParent (m_ACCOUNTPREFERENCESPROMPTTextTemplate);
                            // The title comes from the setup's DirectDebitPrompt when the old
                            // account is on direct debit; otherwise a fixed question is shown.
                            if (bAlreadyOnDirectDebit) {
                                ret += objDynamicGUI.AddLabel(m_ACCOUNTPREFERENCESPROMPTTITLELabel,
                                                              p_objMoveOutSetup.DirectDebitPrompt, NullDefault.StringDefault, true,
                                                              DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
                            }
                            else
                            {
                                ret += objDynamicGUI.AddLabel (m_ACCOUNTPREFERENCESPROMPTTITLELabel,
                                                              "Do you want your new account to be on direct debit?",
                                                               NullDefault.StringDefault, true,
                                                              DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);

                            }

                            if (ret.IsSuccess)
                            {
                                ret += objDynamicGUI.AddLabel(m_DirectDebitYes, "Yes", "OnclickDirectDebitYes",
                                                              true,
                                                              DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
                            }

                            if (ret.IsSuccess)
                            {
                                // The label is looked up after it is added so its colour and
                                // InfoViewerEnabled can be set; if the lookup returns null, the
                                // styling is skipped without recording an error.
                                Welririx.UI.Web.Controls.Label objlblDirectDebitYes = (Welririx.UI.Web.Controls.Label) FindControl(m_DirectDebitYes);

                                if (objlblDirectDebitYes != null)
                                {
                                    objlblDirectDebitYes.ForeColor = Color.Blue;
                                    objlblDirectDebitYes.InfoViewerEnabled = true;
                                }

                            }

                            if (ret.IsSuccess)
                            {
                                ret += objDynamicGUI.AddLabel(m_DirectDebitNo, "No", "OnclickDirectDebitNo", true,
                                                              DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
                            }

                            if (ret.IsSuccess)
                            {
                                Welririx.UI.Web.Controls.Label objlblDirectDebitNo = (Welririx.UI.Web.Controls.Label) FindControl(m_DirectDebitNo);

                                if (objlblDirectDebitNo != null)
                                {
                                    objlblDirectDebitNo.ForeColor = Color.Blue;
                                    // No differs from Yes by having InfoViewerEnabled off and the
                                    // BoldBlueText class, the same contrast
                                    // RenderMoveInAddressPromptHeading draws between its two
                                    // options.
                                    objlblDirectDebitNo.InfoViewerEnabled = false;
                                    objlblDirectDebitNo.CssClass = "BoldBlueText";
                                }
                            }

                            // The third choice is added only when CheckExistingDirectDebit
                            // reported an existing direct debit, and only if everything before
                            // succeeded.
                            if (ret.IsSuccess && bAlreadyOnDirectDebit)
                            {
                                ret += objDynamicGUI.AddLabel (m_DirectDebitPrevious, "Yes, use direct debit info from your previous account",
                                                               "OnClickPreviouslDirectDebit", true, DynamicGUI.ControlAlignment.Right,
                                                               false, 0, NullDefault.StringDefault, true);

                                if (ret.IsSuccess)
                                {
                                    Welririx.UI.Web.Controls.Label objlblDirectDebitPrevious = (Welririx.UI.Web.Controls.Label)FindControl(m_DirectDebitPrevious);

                                    if (objlblDirectDebitPrevious != null)
                                    {
                                        objlblDirectDebitPrevious.ForeColor = Color.Blue;
                                        objlblDirectDebitPrevious.InfoViewerEnabled = true;
                                    }
                                }
                            }

                            //Load help
                            if (ret.IsSuccess)
                            {
                                // Both calls read help lines from AccountPreferencesNonHotLink
                                // into the same template; the count passed is 4 when the
                                // previous-account option is present and 3 otherwise.
                                if (bAlreadyOnDirectDebit)
                                {
                                    ret += this.LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.AccountPreferencesNonHotLink, 4, m_ACCOUNTPREFERENCESPROMPTTextTemplate);
                                }
                                else ret += this.LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.AccountPreferencesNonHotLink, 3, m_ACCOUNTPREFERENCESPROMPTTextTemplate);
                            }

                            string strDecoratorID;

                            // The decorator ID of the heading-space area becomes the prefix of the
                            // details slot name, so the swap below addresses that slot within this
                            // applet's naming.
                            ret += GetDecoratorID("gaAccountPreferencesHeadingSpace", out strDecoratorID);

                            if (ret.IsSuccess)
                            {
                                // Swapping the direct debit details slot to the blank control
                                // removes any details form shown before the prompt was rebuilt.
                                ret += SwapView (strDecoratorID + "UCCDirectDebitDetails", PagePath + @"/MoveOutAccountBlank.ascx");
                            }

                            IAccountDirectDebit objAccountDirectDebit = CompList.GetByID(m_ACCOUNTDIRECTDEBIT) as IAccountDirectDebit;

                            if (objAccountDirectDebit != null)
                            {
                                // The direct debit component is cleared whenever it exists, while
                                // the identity banking clear below runs only if every earlier step
                                // succeeded.
                                ret += objAccountDirectDebit.Clear();
                            }
                            if (ret.IsSuccess)
                            {
                                IIdentityBanking objIdentityBanking = CompList.GetByID(m_IDENTITYBANKING) as IIdentityBanking;

                                if (objIdentityBanking != null)
                                {
                                    ret += objIdentityBanking.Clear();
                                }
                            }
                        }
                    }
                }
                else
                {
                    ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderAccountPreferencesPrompt().");
                }
            }
            else
            {
                // A missing group area produces an error Result with the NULLComponent code
                // instead of an exception, and the caller sees it through the returned value.
                ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderAccountPreferencesPrompt().");
            }
            return ret;
        }

        #endregion

        #region private RenderForwardingInformationPrompt

        /// <summary>
        /// Render the prompt in Forwarding Information section
        /// </summary>
        /// <returns>Result</returns>
		private Result RenderForwardingInformationPrompt(IMoveOutSetup p_objMoveOutSetup)
		{
			// Renders only the forwarding-information title: a 760-wide template holding one label
			// whose text comes from the setup, with no help links.
			Result ret = Result.Success;
			GroupArea objForwardingInformationPrompt = (GroupArea)this.FindControl(m_FORWARDINGINFORMATIONPROMPTGroupArea);

			if ( objForwardingInformationPrompt != null )
			{
				objForwardingInformationPrompt.Controls.Clear();
			    DynamicGUI objDynamicGUI = new DynamicGUI(objForwardingInformationPrompt);
				
				if ( objDynamicGUI != null )
				{
				    objDynamicGUI.SetToDefaultParent();
				    
				    ret += objDynamicGUI.AddTextTemplate(m_FORWARDINGINFORMATIONPROMPTTextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Left, true);
				    
					if (ret.IsSuccess)
					{
					    objDynamicGUI.SetParent (m_FORWARDINGINFORMATIONPROMPTTextTemplate);
					    ret += objDynamicGUI.AddLabel(m_FORWARDINGINFORMATIONPROMPTTITLELabel, p_objMoveOutSetup.ForwardingInformationPrompt, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
					}
				}
				else
				{
					ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderForwardingInformationPrompt().");
				}
			}
			else
			{
				ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderForwardingInformationPrompt().");
			}
			return ret;
		}
		
		#endregion

        #region private RenderForwardingInformationOptions

        /// <summary>
        /// Render the options in the Forwarding Information Section for users to select from
        /// </summary>
        /// <returns>Result</returns>
		private Result RenderForwardingInformationOptions(string p_sAddress1, string p_sAddress2)
		{
			// Adds one or two radio buttons in the group rbOptions, one for each forwarding
			// address supplied.
			Result ret = Result.Success;
			GroupArea objForwardingInformationOptions = (GroupArea)this.FindControl(m_FORWARDINGINFORMATIONOPTIONSGroupArea);
			if( objForwardingInformationOptions != null )
			{
				objForwardingInformationOptions.Controls.Clear();
			    DynamicGUI objDynamicGUI = new DynamicGUI(objForwardingInformationOptions);

				if ( objDynamicGUI != null )
				{
				    objDynamicGUI.SetToDefaultParent();

				    if ( ret.IsSuccess )
					{
						// p_sAddress1 is split on '|' into text and a number, for example "12 Main
						// St|4". Element 0 becomes the caption, and element 1 is appended to the
						// option-1 ID to give that ID plus "|4". A value with no '|' makes the
						// index-1 access throw.
						string[] saAddress1 = p_sAddress1.Split('|');
                        ret += objDynamicGUI.AddRadioButton(m_FORWARDINGINFORMATIONOPTION1RadioButton + '|' + saAddress1[1], saAddress1[0], 450, true, "OnSelectForwardingInformationOption", "rbOptions", DynamicGUI.ControlAlignment.Right, true);

						if (ret.IsSuccess) 
						{
							
							// The number after the '|' is converted to an int and recorded as the
							// ForwardingAddress entry, so 4 in the example above.
							ret += KeepSelectedValuesStatus (LinksClicked.ForwardingAddress, Converter.CastToInt(saAddress1[1]));
 
						}

                        // The second option is added only when p_sAddress2 differs from
                        // NullDefault.StringDefault. Its ID always ends in "|1", and it is passed
                        // false where the first option was passed true.
                        if (ret.IsSuccess && p_sAddress2 != NullDefault.StringDefault)
					    {
					        ret += objDynamicGUI.AddRadioButton("rbForwardingInformationOption2" + '|' + '1', p_sAddress2, 450, false, "OnSelectForwardingInformationOption","rbOptions",DynamicGUI.ControlAlignment.Right, true);
					    }
					    
				    }
				}
				else
				{
					ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderForwardingInformationOptions().");
				}
			}
			else
			{
				ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderForwardingInformationOptions().");
			}
			return ret;
        }
        #endregion

        #region private RenderMoveToAddressPromptHeading

        /// <summary>
        /// Render the prompt in MoveToAddressSelection section
        /// </summary>
        /// <returns>Result</returns>
        private Result RenderMoveToAddressPromptHeading(IMoveOutSetup p_objMoveOutSetup)
		{
			// Follows the same template-then-label build as the forwarding prompt, then adds one
			// help line from MoveToAddressPromptHeadingNonHotLink if that succeeded.
			Result ret = Result.Success;
			GroupArea objMoveToAddressPromptHeading = (GroupArea)this.FindControl(m_MOVETOADDRESSPROMPTHEADINGGroupArea);

			if ( objMoveToAddressPromptHeading != null )
			{
				objMoveToAddressPromptHeading.Controls.Clear();
			    DynamicGUI objDynamicGUI = new DynamicGUI(objMoveToAddressPromptHeading);
				
				if ( objDynamicGUI != null )
				{
				    objDynamicGUI.SetToDefaultParent();

				    ret += objDynamicGUI.AddTextTemplate(m_MOVETOADDRESSPROMPTHEADINGTextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Left, true);

					if (ret.IsSuccess)
					{
					    objDynamicGUI.SetParent (m_MOVETOADDRESSPROMPTHEADINGTextTemplate);
					    ret += objDynamicGUI.AddLabel(m_MOVETOADDRESSPROMPTHEADINGLabel, p_objMoveOutSetup.MoveToAddressPrompt, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
					}
					//Load the help link
					if (ret.IsSuccess)
					{
					    ret += this.LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveToAddressPromptHeadingNonHotLink, 1, m_MOVETOADDRESSPROMPTHEADINGTextTemplate);
					}
					
				}
				else
				{
					ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderMoveToAddressPromptHeading().");
				}
			}
			else
			{
				ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderMoveToAddressPromptHeading().");
			}
			return ret;
		}
		
		#endregion

        #region private ToggleAddressControlState
        /// <summary>
        /// Toggle the address control state to enabled or disabled
        /// </summary>
        /// <returns>Result</returns>
		private Result ToggleAddressControlState(bool p_bEnable)
		{
			// Enables or disables inputs of the AddressFullApplet child by walking the keys of its
			// ControlValues and setting the enabled attribute on each matching key.
			Result ret = Result.Success;
			VisualApplet objChildApplet = null;
			
			ret += this.GetChildApplet("Welririx.Property.AddressFullApplet",out objChildApplet);
			// The loop never checks ret, so every matching key is attempted even after one
			// SetControlAttribute fails, and all the results are combined.
			System.Collections.IDictionaryEnumerator enumerator = objChildApplet.ControlValues.GetEnumerator();
			
			while (enumerator.MoveNext())
			{
				// IndexOf greater than zero matches keys that contain "SearchEdit" or "cbExpired"
				// after at least one leading character; all other keys are left untouched.
				if (enumerator.Key.ToString().IndexOf("SearchEdit",0) > 0)
				{
					ret += this.SetControlAttribute(enumerator.Key.ToString(), "enabled", p_bEnable);
				}
				else if (enumerator.Key.ToString().IndexOf("cbExpired",0) > 0)
				{
					ret += this.SetControlAttribute(enumerator.Key.ToString(), "enabled", p_bEnable);
				}
				
			}
			return ret;
		}
		
		#endregion

        #region private ChangeLoadButtonText

        /// <summary>
	    /// Change the button text depending on the address
	    /// </summary>
		/// <returns>Result</returns>
		private Result ChangeLoadButtonText()
		{
		    
			Result ret = Result.Success;
			// The label's current text decides the direction. When it reads the localized "Load",
			// it becomes "Edit" and the address inputs are disabled. Any other text, including
			// "Edit", switches it back to "Load" and re-enables them.
			if (GetControlValue(GetDecoratedName("lblLoad")).Equals(ServerApplication.Strings.LoadLocalString("Load", this)))
			{
				ret += SetControlValue(GetDecoratedName("lblLoad"), ServerApplication.Strings.LoadLocalString("Edit", this));
				if (ret.IsSuccess)
				{
					ret += ToggleAddressControlState(false);
				}
			}
			else
			{
				ret += SetControlValue(GetDecoratedName("lblLoad"), ServerApplication.Strings.LoadLocalString("Load", this));
				if (ret.IsSuccess)
				{
					ret += ToggleAddressControlState(true);
				}
			}

            return ret;
		}
		#endregion

        #region private RenderMoveInAddressPromptHeading

        /// <summary>
        /// Render the prompt in MoveInAddressSelection
        /// </summary>
        /// <returns>Result</returns>
        private Result RenderMoveInAddressPromptHeading(IMoveOutSetup p_objMoveOutSetup)
		{
			// Builds the create-account question for the move-to address, with Yes and No links
			// whose styling depends on the setup default.
			Result ret = Result.Success;
			GroupArea objCreateAccountPrompt = FindControl(m_CREATEACCOUNTPROMPTGroupArea) as GroupArea;
				
			if ( objCreateAccountPrompt != null )
			{
				objCreateAccountPrompt.Controls.Clear();
			    DynamicGUI objDynamicGUI = new DynamicGUI(objCreateAccountPrompt);
				
				if ( objDynamicGUI != null )
				{
				    // Unlike the other prompts, this uses an overload with a three-slot format and
				    // makes no SetToDefaultParent call; three labels are then added under it.
				    ret += objDynamicGUI.AddTextTemplate(m_CREATEACCOUNTTextTemplate, "{0} {1} {2}", 760, false, 0, 0);
					if ( ret.IsSuccess )
					{
						TextTemplate objCreateAccountTextTemplate = (TextTemplate)this.FindControl(m_CREATEACCOUNTTextTemplate);
						// If the template is not found, the parent is left unchanged and no error
						// is recorded.
						if ( objCreateAccountTextTemplate != null )
						{
						    objDynamicGUI.SetParent (m_CREATEACCOUNTTextTemplate);
						}
					}
					
					Label objYesCreateAccount = null;
					Label objNoCreateAccount = null;
					
					// The move-to account must be present in CompList; without it, nothing is
					// added after the template and an error Result is returned.
					IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
					string sAddress = NullDefault.StringDefault;
					if ( objMoveToAccount != null )
					{
						if ( ret.IsSuccess )
						{
							ret += objMoveToAccount.Address.AsString(ref sAddress);
						}
						
						if ( ret.IsSuccess )
						{
						    // The [ADDRESS] token in the setup text is replaced by the
						    // HTML-encoded address wrapped in bold tags, so characters such as <
						    // show as text. For example, the address A & B gives " <B>A &amp;
						    // B</B> ".
						    ret += objDynamicGUI.AddLabel(m_CREATEACCOUNTPROMPTLabel, p_objMoveOutSetup.CreateAccountPrompt.Replace("[ADDRESS]", " <B>" + System.Web.HttpUtility.HtmlEncode(sAddress) + "</B> "), NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Right, false, 0, "Move To Address Prompt", true);
						}
						
						// When the setup default is to create an account, Yes is bold black with
						// InfoViewerEnabled off and No has it on; otherwise the two roles are
						// swapped.
						if (p_objMoveOutSetup.CreateAccountDefault)
						{
						    if (ret.IsSuccess)
						    {
						        ret += objDynamicGUI.AddLabel(m_YESCREATEACCOUNTLabel, "Yes", "OnClickYesCreateAccount", true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
						    }
						    
						    if ( ret.IsSuccess )
						    {
						        objYesCreateAccount = (Label)this.FindControl(m_YESCREATEACCOUNTLabel);
						        if (objYesCreateAccount != null)
						        {
						            objYesCreateAccount.CssClass = "BoldBlackText";
						        }
						    }
							
						    if ( ret.IsSuccess )
						    {
						        objYesCreateAccount.InfoViewerEnabled = false;
						        ret += objDynamicGUI.AddLabel(m_NOCREATEACCOUNTLabel, "No", "OnClickNoCreateAccount", true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
						    }
						    
						    if ( ret.IsSuccess )
						    {
						        objNoCreateAccount = (Label)this.FindControl(m_NOCREATEACCOUNTLabel);
						        if ( objNoCreateAccount != null )
						        {
						            objNoCreateAccount.InfoViewerEnabled = true;
						        }
						    }
						}
						else
						{
						    if (ret.IsSuccess)
						    {
						        ret += objDynamicGUI.AddLabel(m_YESCREATEACCOUNTLabel, "Yes", "OnClickYesCreateAccount", true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
						    }
						    
						    if ( ret.IsSuccess )
						    {
						        objYesCreateAccount = (Label)this.FindControl(m_YESCREATEACCOUNTLabel);
						        if (objYesCreateAccount != null)
						        {
						            objYesCreateAccount.InfoViewerEnabled = true;
						        }
						    }
						    
						    if ( ret.IsSuccess )
						    {
						        ret += objDynamicGUI.AddLabel(m_NOCREATEACCOUNTLabel, "No", "OnClickNoCreateAccount", true, DynamicGUI.ControlAlignment.Right, false, 0, NullDefault.StringDefault, true);
						    }
						    
						    if ( ret.IsSuccess )
						    {
						        objNoCreateAccount = (Label)this.FindControl(m_NOCREATEACCOUNTLabel);
						        if ( objNoCreateAccount != null )
						        {
						            objNoCreateAccount.InfoViewerEnabled = false;
						            objNoCreateAccount.CssClass = "BoldBlackText";
						        }
						    }
						}
						
						if ( ret.IsSuccess )
						{
						    // Three help lines from CreateAccountNonHotLink are added to the
						    // create-account template after both links are in place.
						    ret += this.LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.CreateAccountNonHotLink, 3, m_CREATEACCOUNTTextTemplate);
						}
					}
					else
					{
						ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveToAccount component in RenderMoveInAddressPromptHeading().");
					}
				}
				else
				{
					ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderMoveInAddressPromptHeading().");
				}
				
			}
			else
			{
				ret += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderMoveInAddressPromptHeading().");
			}
		    return ret;
		}

        #endregion

        #region private RenderBottomSections

        /// <summary>
	    /// Render all the bottom section
	    /// </summary>
	    /// <returns>Result</returns>
		private Result RenderBottomSections(IMoveOutSetup p_objMoveOutSetup, bool p_bClickedYesLink, bool p_bClearMoveInDateSection)
		{
		    // Assigns numbered UCC slots to sections in the order set by the setup, and renders or
		    // blanks the sections this method handles.
		    Result ret = Result.Success;
		    // The counter starts at 5 and rises once for each position from 1 to 6 that matches a
		    // section. With ConfirmContactSectionOrder 1 and AccountPreferencesSectionOrder 2, the
		    // preferences section lands in UCC7. A position that matches no section does not
		    // advance the counter.
		    int iGroupAreaCount = 5;
			for(int i = 1;i<=6; i++)
			{
			    // Because this is an else-if chain, a position shared by two sections is counted
			    // once, for the first section in the chain. Confirm-contact,
			    // forwarding-information and forwarding-contact positions only advance the
			    // counter, and their slots are left unchanged here.
			    if (i == p_objMoveOutSetup.ConfirmContactSectionOrder)
			    {
					iGroupAreaCount++;
				}
				else if (i == p_objMoveOutSetup.AccountPreferencesSectionOrder)
				{
					iGroupAreaCount++;
					// Account preferences and new services are rendered only after the Yes link
					// was clicked; otherwise their slots get the blank control.
					if (p_bClickedYesLink)
					{
						ret += RenderAccountPreferencesSection(p_objMoveOutSetup, iGroupAreaCount);
					}
					else
					{
                        ret += SwapView ("UCC" + iGroupAreaCount, PagePath + @"/MoveOutAccountBlank.ascx");
                    }
				}
				else if (i == p_objMoveOutSetup.ForwardingInformationSectionOrder)
				{
					iGroupAreaCount++;
				}
				else if (i == p_objMoveOutSetup.MoveOutInstructionsSectionOrder)
				{
					iGroupAreaCount++;
					// Move-out instructions are rendered whether or not the Yes link was clicked.
					ret += RenderMoveOutInstructionSection(p_objMoveOutSetup, iGroupAreaCount);
				}
				else if (i == p_objMoveOutSetup.NewAccountServicesSectionOrder)
				{
					iGroupAreaCount++;
					if(p_bClickedYesLink)
					{
						ret += RenderNewServicesSection(iGroupAreaCount);
					}
					else
					{
						ret += SwapView ("UCC" + iGroupAreaCount, PagePath + @"/MoveOutAccountBlank.ascx");
					}
				}
				else if (i == p_objMoveOutSetup.FowardingContactSectionOrder)
				{
					iGroupAreaCount++;
				}
			}

		    if (ret.IsSuccess)
		    {
				// The slot named by m_MoveOutAccountUCC5 is blanked only when requested, and only
				// if all the section work above succeeded.
				if(p_bClearMoveInDateSection)
			    {
                    ret += SwapView(m_MoveOutAccountUCC5, PagePath + @"/MoveOutAccountBlank.ascx");
			    }
		    }
		    return ret;
		}
		#endregion

        #region private RenderBottomSectionsWhenUserNotMovingIn

        /// <summary>
        /// Render the specified sections from the bottom as configured in the setup.
        /// </summary>
        /// <returns>Result</returns>
        private Result RenderBottomSectionsWhenUserNotMovingIn(IMoveOutSetup p_objMoveOutSetup, bool p_bMakeServicesSectionBlank)
		{
		    // Used when the user is not moving in. The same counter scheme assigns slots, and both
		    // the account preferences slot and the new services slot receive the blank control.
		    Result ret = Result.Success;
		    int iGroupAreaCount = 5;
			for(int i = 1;i<=6; i++)
			{
				if (i == p_objMoveOutSetup.ConfirmContactSectionOrder)
				{
					iGroupAreaCount++;
				}
				// This is a separate if rather than an else-if, so when the confirm-contact and
				// account-preferences positions are equal, the counter rises twice for that
				// position.
				if (i == p_objMoveOutSetup.AccountPreferencesSectionOrder)
				{
					iGroupAreaCount++;
					ret += SwapView ("UCC" + iGroupAreaCount, PagePath + @"/MoveOutAccountBlank.ascx");
				}
				else if (i == p_objMoveOutSetup.ForwardingInformationSectionOrder)
				{
					iGroupAreaCount++;
				}
				else if (i == p_objMoveOutSetup.NewAccountServicesSectionOrder)
				{
					iGroupAreaCount++;
					if(p_bMakeServicesSectionBlank)
					{
						ret += SwapView ("UCC" + iGroupAreaCount, PagePath + @"/MoveOutAccountBlank.ascx");
					}
					else
					{
						ret += SwapView ("UCC" + iGroupAreaCount, PagePath + @"/MoveOutAccountBlank.ascx");
					}
				}
				else if (i == p_objMoveOutSetup.MoveOutInstructionsSectionOrder)
				{
					// Unlike in RenderBottomSections, move-out instructions are not rendered here;
					// their position only advances the counter.
					iGroupAreaCount++;
				}
				else if (i == p_objMoveOutSetup.FowardingContactSectionOrder)
				{
					iGroupAreaCount++;
				}
			}
		    return ret;
		}
		#endregion

        #region private RenderMoveOutInstructionSection

        /// <summary>
        /// Render the MoveOut Instructions section
        /// </summary>
        /// <returns>Result</returns>
		private Result RenderMoveOutInstructionSection(IMoveOutSetup p_objMoveOutSetup, int p_iGroupAreaCount)
		{
			Result ret = Result.Success;
            // The instructions control is swapped into the given slot first, and
            // RenderMoveOutInstructions fills it only if the swap succeeded.
            ret += SwapView ("UCC" + p_iGroupAreaCount, PagePath + @"/MoveOutAccountMoveOutInstructions.ascx");

			if (ret.IsSuccess)
			{
				ret += RenderMoveOutInstructions();
			}
			return ret;
		}
		#endregion

        #region private RenderNewServicesSection

        /// <summary>
	    /// Render the New Services Section
	    /// </summary>
	    /// <returns>Result</returns>
		private Result RenderNewServicesSection(int p_iGroupAreaCount)
		{
			Result ret = Result.Success;
			
			// The occupant choice is read from the selected-values state array at index
			// LinksClicked.OccupantType. If the state is missing or is not an int array, nothing
			// is rendered and Success is returned.
			object obj = GetStateValue (m_SVSELECTEDVALUESSTATUSArray);
			if (obj != null) 
			{
				int[] linksClicked = obj as int[];

				if (linksClicked != null) 
				{
					// An owner gets the new-services control swapped into the slot before owner
					// services are loaded. A tenant only triggers LoadMoveInTenantServices with a
					// flag that starts true, and the slot is not swapped here. Any other value
					// does nothing.
					if (linksClicked[(Int32) LinksClicked.OccupantType] == m_OwnerSelected) 
					{
                        ret += SwapView ("UCC" + p_iGroupAreaCount, PagePath + @"/MoveOutAccountNewServices.ascx");
						if (ret.IsSuccess)
						{
							ret += LoadMoveInOwnerServices();
						}
															
					}
					else if (linksClicked[(Int32) LinksClicked.OccupantType] == m_TenantSelected)
					{
						bool bCanProceedFurther = true;
						ret += LoadMoveInTenantServices(ref bCanProceedFurther);
					}
				}
			}
			
			return ret;
		}
		#endregion

        #region private RenderAccountPreferencesSection

        /// <summary>
	    /// Render the Account Preferences Section
	    /// </summary>
	    /// <returns>Result</returns>
		private Result RenderAccountPreferencesSection(IMoveOutSetup p_objMoveOutSetup, int p_iGroupAreaCount)
		{
			Result ret = Result.Success;
		    bool bShowAccountPreferenceSection = NullDefault.BoolDefault;
			// ShowAccountPreferenceSection sets the flag to true, so the section is shown whenever
			// that call succeeds.
			ret += ShowAccountPreferenceSection(ref bShowAccountPreferenceSection);
		    if (ret.IsSuccess)
		    {
		        if (bShowAccountPreferenceSection)
		        {
                    // The preferences control is swapped in first, then the heading and then the
                    // prompt are rendered, each only if the previous step succeeded.
                    ret += SwapView ("UCC" + p_iGroupAreaCount, PagePath + @"/MoveOutAccountAccountPreferences.ascx");
		            if (ret.IsSuccess)
		            {
		                ret += RenderAccountPreferencesHeading();
		            }
                	if (ret.IsSuccess)
                	{
                        ret += RenderAccountPreferencesPrompt(p_objMoveOutSetup);
                	}

		        }
		    }

		    return ret;
		}
		#endregion

	    #region private ShowAccountPreferenceSection

        /// <summary>
        /// A method to determine if the Account Preference section should be shown
        /// </summary>
        /// <param name="p_bShowAccountPreferenceSection">returns whether the Account Preferences Section
        /// should be shown</param>
	    /// <returns>Result</returns>
        private Result ShowAccountPreferenceSection(ref bool p_bShowAccountPreferenceSection)
	    {
	        Result ret = Result.Success;
	        // The flag is set to true unconditionally, and the returned Result is always Success.
	        p_bShowAccountPreferenceSection = true;
	        return ret;
	    }
        #endregion
    }
}
