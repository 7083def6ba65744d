/*
 * Builds and tracks the Yes/No choice links of the move-out account applet.
 * RenderBringForwardContactsPrompt draws one prompt with its two links into a text template, then
 * LoadHelpLinks appends help labels and rewrites that template's placeholder string. The chosen
 * state of each link group is held in a seven-slot int array saved under
 * m_SVSELECTEDVALUESSTATUSArray. SetDefaultMoveOutSetupConfiguration seeds that array from the
 * move-out setup defaults, and KeepSelectedValuesStatus updates it after a click, resetting
 * dependent slots. The ChangeYesNo methods swap CSS class and info-viewer state between a pair of
 * labels, and GetEffectiveDate copies seasonal month/day entries onto the account contact.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Drawing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Resources;
using Welririx.Billing;
using Welririx.CRM;


namespace Welririx.Billing
{
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet
	{
		/// <summary>
		/// Clears the bring-forward-contacts group area and rebuilds the prompt label plus Yes and
		/// No labels inside a text template, then appends help links; each step after the template
		/// runs only while the accumulated result is still a success.
		/// </summary>
		private Result RenderBringForwardContactsPrompt(IMoveOutSetup p_objMoveOutSetup)
		{
			Result l_resResult = Result.Success;
			
			GroupArea l_gaControl = FindControl(m_BRINGFORWARDCONTACTSGroupArea) as GroupArea;
			if (l_gaControl != null)
			{
				l_gaControl.Controls.Clear();
				DynamicGUI l_dgDynamicGUI = new DynamicGUI(l_gaControl);
				if (l_dgDynamicGUI != null)
				{
					// Three placeholders at width 760 hold the prompt, Yes and No labels.
					// LoadHelpLinks later replaces this string with one that also covers the help
					// labels.
					l_resResult += l_dgDynamicGUI.AddTextTemplate(m_BRINGFORWARDCONTACTSTextTemplate, "{0} {1} {2}", 760);
					if (l_resResult.IsSuccess)
					{
						TextTemplate l_ControlSetParent = (TextTemplate)FindControl(m_BRINGFORWARDCONTACTSTextTemplate);
						// SetParent is called only when the template control can be found;
						// otherwise a critical result is added and the label steps below that
						// check IsSuccess are skipped.
						if (l_ControlSetParent != null)
							l_dgDynamicGUI.SetParent(m_BRINGFORWARDCONTACTSTextTemplate);
						else
							l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 
					}
					Label l_lYesLabel = null;
					Label l_lNoLabel = null;
					// The prompt label is added without an IsSuccess check, so it is attempted
					// even when template setup failed.
					l_resResult += l_dgDynamicGUI.AddLabel(m_BRINGFORWARDCONTACTSPROMPTLabel, p_objMoveOutSetup.CopyContactsPrompt, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, "Bring FOrward Contacts Prompt", true);
					// The configured default decides the styling: the default option gets the
					// BoldBlueText class with its info viewer disabled, while the other option
					// keeps its info viewer enabled.
					if (p_objMoveOutSetup.CopyContactsDefault == true)
					{
						if (l_resResult.IsSuccess)
							l_resResult += l_dgDynamicGUI.AddLabel(m_YESBRINGFORWARDCONTACTSLabel, "Yes", "OnClickYesBringForwardContacts");
						if (l_resResult.IsSuccess)
						{
							l_lYesLabel = (Label)FindControl(m_YESBRINGFORWARDCONTACTSLabel);	
							if (l_lYesLabel != null)
								l_lYesLabel.ForeColor = Color.Blue;
							else
								l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 
						}
						// l_lYesLabel is used here without its own null check, so this step
						// depends on a failed lookup above having made the result unsuccessful.
						if (l_resResult.IsSuccess)
						{
							l_lYesLabel.InfoViewerEnabled = false;
							l_lYesLabel.CssClass = "BoldBlueText";
							l_resResult += l_dgDynamicGUI.AddLabel(m_NOBRINGFORWARDCONTACTSLabel, "No", "OnClickNoBringForwardContacts");	
							if (l_resResult.IsSuccess)
							{
								l_lNoLabel = (Label)FindControl(m_NOBRINGFORWARDCONTACTSLabel);	
								if (l_lNoLabel != null)
								{
									l_lNoLabel.ForeColor = Color.Blue;
									l_lNoLabel.InfoViewerEnabled = true;
								}
								else
									l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 
							}
						}
					}
					else
					{
						if (l_resResult.IsSuccess)
							l_resResult += l_dgDynamicGUI.AddLabel(m_YESBRINGFORWARDCONTACTSLabel, "Yes", "OnClickYesBringForwardContacts");
						if (l_resResult.IsSuccess)
						{
							l_lYesLabel = (Label)FindControl(m_YESBRINGFORWARDCONTACTSLabel);	
							if (l_lYesLabel != null)
							{
								l_lYesLabel.ForeColor = Color.Blue;
								l_lYesLabel.InfoViewerEnabled = true;
							}
							else
								l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 
						}
						if (l_resResult.IsSuccess)
							l_resResult += l_dgDynamicGUI.AddLabel(m_NOBRINGFORWARDCONTACTSLabel, "No", "OnClickNoBringForwardContacts");	
						if (l_resResult.IsSuccess)
						{
							l_lNoLabel = (Label)FindControl(m_NOBRINGFORWARDCONTACTSLabel);	
							if (l_lNoLabel != null)
							{
								l_lNoLabel.ForeColor = Color.Blue;
								l_lNoLabel.InfoViewerEnabled = false;
								l_lNoLabel.CssClass = "BoldBlueText";
							}
							else
								l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 
						}
					}
					// Start index 3 matches the three placeholders already used by the prompt, Yes
					// and No labels, so help labels take placeholder 3 onward.
					if (l_resResult.IsSuccess)
						l_resResult += LoadHelpLinks(l_dgDynamicGUI, MoveOutHelpLines.AccountPreferences, 3, m_BRINGFORWARDCONTACTSTextTemplate);		
				}
				else
					l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Unable to create DynamicGUI object in RenderBringForwardContactsPrompt()."); 
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderBringForwardContactsPrompt()."); 			
			return l_resResult;
		}

		/// <summary>
		/// Seeds the saved status array from the setup defaults, one slot per LinksClicked value
		/// used as an index. Slots not assigned here keep the int default of 0.
		/// </summary>
		private Result SetDefaultMoveOutSetupConfiguration(IMoveOutSetup p_objMoveOutSetup)
		{
			Result l_resResult = Result.Success;

			const int NUMBER_OF_STATUSARRAYELEMENTS = 7;
			int[] l_arrStatus = new int[NUMBER_OF_STATUSARRAYELEMENTS];		
			l_arrStatus[Converter.CastToInt(LinksClicked.StayingInArea)] = ((p_objMoveOutSetup.StayInAreaDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);
			l_arrStatus[Converter.CastToInt(LinksClicked.CreateAccount)] = ((p_objMoveOutSetup.CreateAccountDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);
			l_arrStatus[Converter.CastToInt(LinksClicked.CopyContacts)] = ((p_objMoveOutSetup.CopyContactsDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);			
			// The array element is passed by ref so the helper writes the yes/no code straight
			// into the AccountPreferences slot; if the helper fails, the slot stays 0.
			l_resResult += SetAccountPreferencesStatus(ref l_arrStatus[Converter.CastToInt(LinksClicked.AccountPreferences)]);
			// The occupant slot starts as "no owner or tenant selected" whatever the setup says,
			// and the forwarding address slot starts at 0.
			l_arrStatus[Converter.CastToInt(LinksClicked.OccupantType)] = m_NoOwnerOrTenantSelected;					
			l_arrStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] = 0;		
			// The array is saved whether or not the account-preferences step succeeded; only the
			// returned result reports the failure.
			SaveStateValue(m_SVSELECTEDVALUESSTATUSArray, l_arrStatus);
			return l_resResult;
		}

		/// <summary>
		/// Asks ShowAccountPreferenceSection whether direct debit from account config is enabled
		/// and maps true to m_YesLinkClicked and false to m_NoLinkClicked. On failure the caller's
		/// value is left unchanged.
		/// </summary>
		private Result SetAccountPreferencesStatus(ref int p_iAccountPreferenceStatus)
		{
			Result l_resResult = Result.Success;

			bool l_bDirectDebitFromAccountConfigEnabled = NullDefault.BoolDefault;
				
			l_resResult += ShowAccountPreferenceSection(ref l_bDirectDebitFromAccountConfigEnabled);			
			if (l_resResult.IsSuccess)
				p_iAccountPreferenceStatus	= ((l_bDirectDebitFromAccountConfigEnabled == true) ? m_YesLinkClicked : m_NoLinkClicked);		
			return l_resResult;
		}

		/// <summary>
		/// Records a click in the saved status array and cascades it to dependent slots. Example: a
		/// No on StayingInArea forces CreateAccount, CopyContacts and AccountPreferences to
		/// m_NoLinkClicked and ForwardingAddress to 0. A Yes restores those slots from the setup
		/// defaults.
		/// </summary>
		private Result KeepSelectedValuesStatus(LinksClicked p_LinkClicked, int p_iLinkStatus)
		{

			Result l_resResult = Result.Success;
			// The converted value is used directly as an array index, so it must fall inside the
			// seven-element array.
			int l_iLinkClicked = Converter.CastToInt(p_LinkClicked);
			
			// When no status array has been saved yet, the method returns success without
			// recording anything.
			object l_objState = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);	
			if (l_objState != null)
			{
				IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;	
		
				if (l_objMoveOutSetup != null)
				{
					int[] l_arrStatus = l_objState as int[];
					// The clicked slot is written only when the saved state really is an int
					// array; the changes go into the array object returned by GetStateValue.
					if (l_arrStatus != null)
						l_arrStatus[l_iLinkClicked] = p_iLinkStatus;
					if (l_iLinkClicked == Converter.CastToInt(LinksClicked.StayingInArea))                 //configure based on whether yes or no was clicked on staying in area
					{
						if (p_iLinkStatus == m_NoLinkClicked)
						{
							l_arrStatus[Converter.CastToInt(LinksClicked.CreateAccount)] = m_NoLinkClicked;
							l_arrStatus[Converter.CastToInt(LinksClicked.CopyContacts)] = m_NoLinkClicked;
							l_arrStatus[Converter.CastToInt(LinksClicked.AccountPreferences)] = m_NoLinkClicked;
							l_arrStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] = 0;
						}
						else
						{
							// Choosing Yes on staying in area does not keep earlier answers for
							// the dependent links; it reapplies the setup defaults and recomputes
							// account preferences.
							l_arrStatus[Converter.CastToInt(LinksClicked.CreateAccount)] = ((l_objMoveOutSetup.CreateAccountDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);
							l_arrStatus[Converter.CastToInt(LinksClicked.CopyContacts)] = ((l_objMoveOutSetup.CopyContactsDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);
							l_resResult += SetAccountPreferencesStatus(ref l_arrStatus[Converter.CastToInt(LinksClicked.AccountPreferences)]);
						}
					}
					if (l_iLinkClicked == Converter.CastToInt(LinksClicked.CreateAccount))      //configure based on whether yes or no was clicked on create account
					{
						// A No on CreateAccount clears only CopyContacts and AccountPreferences;
						// StayingInArea and ForwardingAddress are left as they were.
						if (p_iLinkStatus == m_NoLinkClicked)
						{
							l_arrStatus[Converter.CastToInt(LinksClicked.CopyContacts)] = m_NoLinkClicked;
							l_arrStatus[Converter.CastToInt(LinksClicked.AccountPreferences)] = m_NoLinkClicked;
						}
						else
						{
							l_arrStatus[Converter.CastToInt(LinksClicked.CopyContacts)] = ((l_objMoveOutSetup.CopyContactsDefault == true) ? m_YesLinkClicked : m_NoLinkClicked);
							l_resResult += SetAccountPreferencesStatus(ref l_arrStatus[Converter.CastToInt(LinksClicked.AccountPreferences)]);
						}
					}
				}
				else
					l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null MoveOutSetup component in KeepSelectedValuesStatus()."); 
			}

			return l_resResult;
		}		

		/// <summary>
		/// Renders the "not staying in area" configuration, passing false to
		/// RenderNoStayingInAreaConfiguration.
		/// </summary>
		private Result RenderStayingInAreaDefaultNoConfigurationSetting()
		{
			Result l_resResult = Result.Success;
			l_resResult += RenderNoStayingInAreaConfiguration(false);		
			return l_resResult;
		}

		/// <summary>
		/// The Yes configuration needs the move-out setup component, so a missing component becomes
		/// a critical result and nothing is rendered.
		/// </summary>
		private Result RenderStayingInAreaDefaultYesConfigurationSetting()
		{
			Result l_resResult = Result.Success;
			IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;	
			if (l_objMoveOutSetup != null)
			{
				l_resResult += RenderYesStayingInAreaConfiguration(false, l_objMoveOutSetup);
				
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null MoveOutSetup component in RenderStayingInAreaDefault()."); 
			return l_resResult;
		}

		/// <summary>
		/// Styles the staying-in-area pair so exactly one label is an HtmlLink with its info viewer
		/// enabled and the other is BoldBlueText with it disabled. Passing false gives Yes the same
		/// bold, info-viewer-off look that RenderBringForwardContactsPrompt gives a default of Yes.
		/// </summary>
		private Result ChangeYesNoStayingInAreaLinkTitle(bool p_bEnableYesInfoviewer)
		{			
			Result l_resResult = Result.Success;
			
			if(p_bEnableYesInfoviewer == true)
			{
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESSTAYINGINAREALabel), "LabelClass", "HtmlLink");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOSTAYINGINAREALabel), "LabelClass", "BoldBlueText");
			}
			else
			{			
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESSTAYINGINAREALabel), "LabelClass", "BoldBlueText");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOSTAYINGINAREALabel), "LabelClass", "HtmlLink");
			}
			// The info-viewer flags are always set as opposites, so both labels never end up
			// enabled or disabled together.
			l_resResult += SetControlAttribute(GetDecoratedName(m_YESSTAYINGINAREALabel), "InfoViewerEnable", p_bEnableYesInfoviewer);
			l_resResult += SetControlAttribute(GetDecoratedName(m_NOSTAYINGINAREALabel), "InfoViewerEnable", !p_bEnableYesInfoviewer);
			return l_resResult;
		}		


		/// <summary>
		/// Same HtmlLink/BoldBlueText swap as the staying-in-area pair, applied to the
		/// bring-forward-contacts Yes and No labels.
		/// </summary>
		private Result ChangeYesNoBringForwardContacts(bool p_bEnableYesInfoviewer)
		{			
			Result l_resResult = Result.Success;
			
			if(p_bEnableYesInfoviewer == true)
			{
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESBRINGFORWARDCONTACTSLabel), "LabelClass", "HtmlLink");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOBRINGFORWARDCONTACTSLabel), "LabelClass", "BoldBlueText");
			}
			else
			{			
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESBRINGFORWARDCONTACTSLabel), "LabelClass", "BoldBlueText");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOBRINGFORWARDCONTACTSLabel), "LabelClass", "HtmlLink");
			}
			l_resResult += SetControlAttribute(GetDecoratedName(m_YESBRINGFORWARDCONTACTSLabel), "InfoViewerEnable", p_bEnableYesInfoviewer);
			l_resResult += SetControlAttribute(GetDecoratedName(m_NOBRINGFORWARDCONTACTSLabel), "InfoViewerEnable", !p_bEnableYesInfoviewer);
			return l_resResult;
		}		

		/// <summary>
		/// Here the Yes label is paired with the cancel-direct-debit label rather than a No label;
		/// true makes Yes the HtmlLink with its info viewer enabled.
		/// </summary>
		private Result ChangeYesNoAccountPreferences(bool p_bEnableYesInfoviewer)
		{			
			Result l_resResult = Result.Success;
			
			if(p_bEnableYesInfoviewer == true)
			{
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESACCOUNTPREFERENCESLabel), "LabelClass", "HtmlLink");
				l_resResult += SetControlAttribute(GetDecoratedName(m_CANCELDIRECTDEBITACCOUNTPREFERENCESLabel), "LabelClass", "BoldBlueText");
			}
			else
			{			
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESACCOUNTPREFERENCESLabel), "LabelClass", "BoldBlueText");
				l_resResult += SetControlAttribute(GetDecoratedName(m_CANCELDIRECTDEBITACCOUNTPREFERENCESLabel), "LabelClass", "HtmlLink");
			}
			l_resResult += SetControlAttribute(GetDecoratedName(m_YESACCOUNTPREFERENCESLabel), "InfoViewerEnable", p_bEnableYesInfoviewer);
			l_resResult += SetControlAttribute(GetDecoratedName(m_CANCELDIRECTDEBITACCOUNTPREFERENCESLabel), "InfoViewerEnable", !p_bEnableYesInfoviewer);
			return l_resResult;
		}		


		/// <summary>
		/// Owner and tenant labels follow the same pattern: true makes the owner label the HtmlLink
		/// with its info viewer enabled and the tenant label bold with it disabled.
		/// </summary>
		private Result ChangeTenantOwnerLinksOccupantPrompt(bool p_bEnableOwnerInfoviewer)
		{			
			Result l_resResult = Result.Success;
			
			if(p_bEnableOwnerInfoviewer == true)
			{
				l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTOWNERLabel), "LabelClass", "HtmlLink");
				l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTTENANTLabel), "LabelClass", "BoldBlueText");
			}
			else
			{			
				l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTOWNERLabel), "LabelClass", "BoldBlueText");
				l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTTENANTLabel), "LabelClass", "HtmlLink");
			}
			l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTOWNERLabel), "InfoViewerEnable", p_bEnableOwnerInfoviewer);
			l_resResult += SetControlAttribute(GetDecoratedName(m_OCCUPANTPROMPTTENANTLabel), "InfoViewerEnable", !p_bEnableOwnerInfoviewer);
			return l_resResult;
		}		
		
		/// <summary>
		/// Same swap for the create-account Yes and No labels.
		/// </summary>
		private Result ChangeYesNoCreateAccountLinkTitle(bool p_bEnableYesInfoviewer)
		{
			Result l_resResult = Result.Success;
			
			if(p_bEnableYesInfoviewer == true)
			{
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESCREATEACCOUNTLabel), "LabelClass", "HtmlLink");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOCREATEACCOUNTLabel), "LabelClass", "BoldBlueText");
			}
			else
			{			
				l_resResult += SetControlAttribute(GetDecoratedName(m_YESCREATEACCOUNTLabel), "LabelClass", "BoldBlueText");
				l_resResult += SetControlAttribute(GetDecoratedName(m_NOCREATEACCOUNTLabel), "LabelClass", "HtmlLink");
					
			}
			l_resResult += SetControlAttribute(GetDecoratedName(m_YESCREATEACCOUNTLabel), "InfoViewerEnable", p_bEnableYesInfoviewer);
			l_resResult += SetControlAttribute(GetDecoratedName(m_NOCREATEACCOUNTLabel), "InfoViewerEnable", !p_bEnableYesInfoviewer);
			return l_resResult;
		}	
		/// <summary>
		/// Clears the user-control group area and adds eleven containers, UCC1 to UCC11 in that
		/// order, each 600 wide with height 0 and resizing to content, then calls SwapBlankPage.
		/// </summary>
		private Result RenderUserControls()
		{
			Result l_resResult = Result.Success;
			
			GroupArea l_gaControl = FindControl(m_UCCCONTAINERGroupArea) as GroupArea;
			if (l_gaControl != null)
			{
				l_gaControl.Controls.Clear();
				DynamicGUI l_dgDynamicGUI = new DynamicGUI(l_gaControl);
				if (l_dgDynamicGUI != null)
				{
					UserControlContainer l_UCC1 = CreateUserControl(m_MoveOutAccountUCC1, 600, 0, true, true, "0px");		 
					if (l_UCC1 != null)
						l_gaControl.PositionedControls.Add(l_UCC1);
						
					// Nothing in these blocks changes l_resResult, so each IsSuccess check sees
					// the value set at the start of the method.
					if (l_resResult.IsSuccess)
					{
						UserControlContainer l_UCC2 = CreateUserControl(m_MoveOutAccountUCC2, 600, 0, true, true, "0px");		 
						if (l_UCC2 != null)
							l_gaControl.PositionedControls.Add(l_UCC2);		
					}
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC3 = CreateUserControl(m_MoveOutAccountUCC3, 600, 0, true, true, "0px");		 
						if (l_UCC3 != null)
							l_gaControl.PositionedControls.Add(l_UCC3);		
					}		
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC4 = CreateUserControl(m_MoveOutAccountUCC4, 600, 0, true, true, "0px");		 
						if (l_UCC4 != null)
							l_gaControl.PositionedControls.Add(l_UCC4);		
					}
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC5 = CreateUserControl(m_MoveOutAccountUCC5, 600, 0, true, true, "0px");		 
						if (l_UCC5 != null)
							l_gaControl.PositionedControls.Add(l_UCC5);		
					}
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC6 = CreateUserControl(m_MoveOutAccountUCC6, 600, 0, true, true, "0px");		 
						if (l_UCC6 != null)
							l_gaControl.PositionedControls.Add(l_UCC6);		
					}
					if (l_resResult.IsSuccess)
					{
						UserControlContainer l_UCC7 = CreateUserControl(m_MoveOutAccountUCC7, 600, 0, true, true, "0px");		 
						if (l_UCC7 != null)
							l_gaControl.PositionedControls.Add(l_UCC7);				
					}
					
					if (l_resResult.IsSuccess)
					{
						UserControlContainer l_UCC8 = CreateUserControl(m_MoveOutAccountUCC8, 600, 0, true, true, "0px");		 
						if (l_UCC8 != null)
							l_gaControl.PositionedControls.Add(l_UCC8);				
					}
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC9 = CreateUserControl(m_MoveOutAccountUCC9, 600, 0, true, true, "0px");		 
						if (l_UCC9 != null)
							l_gaControl.PositionedControls.Add(l_UCC9);		
					}		
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC10 = CreateUserControl(m_MoveOutAccountUCC10, 600, 0, true, true, "0px");		 
						if (l_UCC10 != null)
							l_gaControl.PositionedControls.Add(l_UCC10);		
					}
					if (l_resResult.IsSuccess)
					{						
						UserControlContainer l_UCC11 = CreateUserControl(m_MoveOutAccountUCC11, 600, 0, true, true, "0px");		 
						if (l_UCC11 != null)
							l_gaControl.PositionedControls.Add(l_UCC11);		
					}		
					// SwapBlankPage runs only after all containers have been added, so any
					// blank-page handling sees the full set.
					if (l_resResult.IsSuccess)
						l_resResult += SwapBlankPage();			
				}
				else
					l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Unable to create DynamicGUI object in RenderUserControl()."); 
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Could not find control in RenderUserControl()."); 		
			return l_resResult;
		}
		
		/// <summary>
		/// Builds a new container from the ID, width, height and resize flag through an object
		/// initializer. Because each call creates a new instance, the callers' null checks never
		/// fail.
		/// </summary>
		private UserControlContainer CreateUserControl(string p_ID, int p_Width, int p_Height, bool p_ResizeToContent, bool p_FollowsRightEdge, string p_left)
		{
			return new UserControlContainer
			{
				ID = p_ID,
				Width = p_Width,
				Height = p_Height,
				ResizesToContent = p_ResizeToContent
			};
		}

		/// <summary>
		/// Creates a help collection for the current user, loads the entries for the given help
		/// line and adds one green help label per entry, wired to OnClickHelpLink. It counts each
		/// label on top of p_iLabelStartFrom and then writes a placeholder string covering every
		/// label. Example: start 3 and two entries gives "{0} {1} {2} {3} {4} " with a trailing
		/// space.
		/// </summary>
		private Result LoadHelpLinks(DynamicGUI p_dgDynamicGUI, MoveOutHelpLines p_iMoveOutLine, int p_iLabelStartFrom, string p_sTextTemplateID)
		{
			Result l_resResult = Result.Success;	
			IMoveOutHelpCollection l_icMoveOutHelpCollection = NewComponent(m_MOVEOUTHELPSMoniker, CurrentUser) as IMoveOutHelpCollection;
			if (l_icMoveOutHelpCollection != null)
			{
				l_resResult += l_icMoveOutHelpCollection.LoadMoveOutHelp(p_iMoveOutLine);
				if (l_resResult.IsSuccess)
				{
					foreach (IMoveOutHelp l_imMoveOutHelp in l_icMoveOutHelpCollection)
					{	                    
						p_iLabelStartFrom += 1;
						// The label ID joins the help key and knowledge-base key with an
						// underscore, so each key pair yields a distinct control ID within the
						// group.
						l_resResult += p_dgDynamicGUI.AddLabel(m_MOVEOUTHELPLabel + l_imMoveOutHelp.MoveOutHelpKey + "_" + l_imMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, "<font color=Green>"+l_imMoveOutHelp.HelpLinkText+"</font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Left, false, 0, "Help Link", true);
					}					
				}				
				// If loading or any AddLabel failed, the template text is not rewritten and keeps
				// its previous placeholders.
				if (l_resResult.IsSuccess)
				{
					StringBuilder l_sbTemplateString = new StringBuilder();
					for (int iTempCount = 0; iTempCount < p_iLabelStartFrom; iTempCount++)
					{
						l_sbTemplateString.Append("{" + iTempCount + "} ");
					}
					l_resResult += p_dgDynamicGUI.SetTextTemplateText(p_sTextTemplateID, l_sbTemplateString.ToString());
				}		
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null MoveOutHelpCollection object in LoadHelpLinks()."); 
			return l_resResult;
		}
		/// <summary>
		/// Same as LoadHelpLinks, but it reads move-in help lines and uses the move-in label
		/// prefix; it is used for the occupant prompt.
		/// </summary>
		private Result LoadHelpLinksForOccupant(DynamicGUI p_dgDynamicGUI, MoveInHelpLines p_iMoveInLine, int p_iLabelStartFrom, string p_sTextTemplateID)
		{
			Result l_resResult = Result.Success;	
			IMoveInHelpCollection l_icMoveInHelpCollection = NewComponent(m_MOVEINHELPSMoniker, CurrentUser) as IMoveInHelpCollection;
			if (l_icMoveInHelpCollection != null)
			{
				l_resResult += l_icMoveInHelpCollection.LoadMoveInHelp(p_iMoveInLine);
				if (l_resResult.IsSuccess)
				{
					foreach (IMoveInHelp l_imMoveInHelp in l_icMoveInHelpCollection)
					{	                    
						p_iLabelStartFrom += 1;
						l_resResult += p_dgDynamicGUI.AddLabel(m_MOVEINHELPLabel + l_imMoveInHelp.MoveInHelpKey + "_" + l_imMoveInHelp.KnowledgeBase.KnowledgeBaseKey, "<font color=Green>"+l_imMoveInHelp.HelpLinkText+"</font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Left, false, 0, "Help Link", true);
					}					
				}				
				if (l_resResult.IsSuccess)
				{
					StringBuilder l_sbTemplateString = new StringBuilder();
					for (int iTempCount = 0; iTempCount < p_iLabelStartFrom; iTempCount++)
					{
						l_sbTemplateString.Append("{" + iTempCount + "} ");
					}
					l_resResult += p_dgDynamicGUI.SetTextTemplateText(p_sTextTemplateID, l_sbTemplateString.ToString());
				}		
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null MoveInHelpCollection object in LoadHelpLinksForOccupant()."); 
			return l_resResult;
		}

		/// <summary>
		/// Copies the seasonal effective-from and effective-to entries onto the account contact's
		/// Contact. A null control value leaves the property untouched, and an empty string stores
		/// the default DateTime. Text that does not parse shows an InValidDate message on that box
		/// and sets the flag to false. The flag is never set to true here, so the caller must
		/// initialise it.
		/// </summary>
		private Result GetEffectiveDate(ref bool p_bValidateEffectiveDates)
		{
			Result l_resResult = Result.Success;
			IAccountContact l_iAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;	
			if (l_iAccountContact != null)
			{
				object l_objEffectiveFromValue = GetControlValueContaining(m_SAEFFECTIVEFROMEditBox);    
				if (l_objEffectiveFromValue != null)
				{
					if (Converter.CastToString(l_objEffectiveFromValue) != NullDefault.StringDefault)
					{
						DateTime l_dtParsedEffectiveFrom;

						try
						{
							// The entry is treated as month/day and completed with "/" and the
							// current year before DateTime.Parse, which uses the current culture.
							// For example, "3/15" becomes "3/15/" followed by the four-digit
							// current year.
							l_dtParsedEffectiveFrom = DateTime.Parse(Converter.CastToString(l_objEffectiveFromValue) + "/" + DateTime.Today.Year);
							l_iAccountContact.Contact.SeasonalEffectiveFrom = l_dtParsedEffectiveFrom;
						}
						catch
						{
							// The bare catch turns any parse exception into a user message instead
							// of letting it escape the page.
							l_resResult += DisplayMessage("InValidDate", GetDecoratedName(m_SAEFFECTIVEFROMEditBox));
							p_bValidateEffectiveDates = false;
						}
					}
					else
						l_iAccountContact.Contact.SeasonalEffectiveFrom = NullDefault.DateTimeDefault;
				}
				// The effective-to box is read only while the result is still a success, so a
				// failed message display for the from date skips it.
				if (l_resResult.IsSuccess)
				{
					object l_objEffectiveToValue = GetControlValueContaining(m_SAEFFECTIVETOEditBox);    
					if (l_objEffectiveToValue != null)
					{
						if (Converter.CastToString(l_objEffectiveToValue) != NullDefault.StringDefault)
						{
							DateTime l_dtParsedEffectiveTo;

							try
							{
								// Both dates get the current year, whatever order the from and to
								// values are in.
								l_dtParsedEffectiveTo = DateTime.Parse(Converter.CastToString(l_objEffectiveToValue) + "/" + DateTime.Today.Year);
								l_iAccountContact.Contact.SeasonalEffectiveTo = l_dtParsedEffectiveTo;
							}
							catch
							{
								l_resResult += DisplayMessage("InValidDate", GetDecoratedName(m_SAEFFECTIVETOEditBox));
								p_bValidateEffectiveDates = false;
							}
						}
						else
							l_iAccountContact.Contact.SeasonalEffectiveTo = NullDefault.DateTimeDefault;
					}
				}
			}
			else
				l_resResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null AccountContact component in GetEffectiveDate()."); 

			// Returns the accumulated result; a date that did not parse still leaves the result
			// successful unless DisplayMessage reported a failure, so callers must also check
			// p_bValidateEffectiveDates.
			return l_resResult;
		}
	}
}
