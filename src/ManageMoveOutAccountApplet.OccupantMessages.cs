/*
 * Builds the occupant-related parts of the move-out account view. Three message renderers swap an
 * occupant message user control into the m_MoveOutAccountUCC5 slot, rebuild the gaOccupantMessage
 * group area with one centered label taken from the move-in setup component, and save that text
 * under m_SVServices. RenderOwnerMovingIn scans accounts at an address and, when it finds a
 * pending owner, shows the second-owner message and clears the caller's proceed flag.
 * RenderOccupantPrompt adds an optional business type box, the occupant prompt and Owner/Tenant
 * links chosen from the latest account on the address. RenderAddressAlerts lists the move-to
 * address alerts in effect today, inside a slot whose name prefix comes from GetDecoratorID. Each
 * method folds errors into the Result it returns, and most steps run only while that Result is
 * still a success.
 */
#region Using directives
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Property;
using Welririx.Billing;
using Welririx.Resources;
#endregion

namespace Welririx.Billing
{
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet 
	{
	
		#region Private Method(s)
	
		/// <summary>
		/// Shows the move-in setup's second-tenant message. The user control is swapped in first
		/// and the gaOccupantMessage group area is searched only after that swap succeeds. If the
		/// swap fails, its error is returned and nothing else runs.
		/// </summary>
		private Result RenderSecondTenantMessage ()
		{
			Result l_result = Result.Success;
			StringBuilder l_sbAddServicesMessage = new StringBuilder();
			l_result += SwapView (m_MoveOutAccountUCC5, this.PagePath + "/MoveOutAccountOccupantMessage.ascx");
			if (l_result.IsSuccess) 
			{
				IMoveInSetup l_iMoveInSetup = CompList.GetByID(m_MOVEINSETUP) as IMoveInSetup;
				if (l_iMoveInSetup != null)
				{
					GroupArea l_gaOccupantMessage = (GroupArea)FindControl("gaOccupantMessage");
					if (l_gaOccupantMessage != null) 
					{
						// Clearing the group area drops controls from an earlier render, so a
						// repeat call does not stack a second template and label with the same
						// fixed IDs.
						l_gaOccupantMessage.Controls.Clear();
						DynamicGUI l_dgMessageDetail = new DynamicGUI(l_gaOccupantMessage);
						if (l_dgMessageDetail != null) 
						{
							l_dgMessageDetail.SetToDefaultParent();
							// The "{0}" template has a single slot, 760 wide and left aligned. The
							// label added after SetParent is placed under this template.
							l_result += l_dgMessageDetail.AddTextTemplate(m_OCCUPANTMESSAGETextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Left, true);
							if (l_result.IsSuccess) 
							{
								l_dgMessageDetail.SetParent(m_OCCUPANTMESSAGETextTemplate);
								//Secondary Message
								l_result += l_dgMessageDetail.AddLabel(m_OCCUPANTMESSAGELabel,Converter.CastToString(l_iMoveInSetup.SecondTenantMessage.Text),NullDefault.StringDefault ,true,DynamicGUI.ControlAlignment.Center,false, 0,NullDefault.StringDefault ,true);
								if (l_result.IsSuccess) 
								{
									// The text is saved as a StringBuilder under m_SVServices only
									// when the label was added. The state therefore holds the
									// message last shown by whichever of the three renderers ran
									// most recently.
									l_sbAddServicesMessage.Append (Converter.CastToString(l_iMoveInSetup.SecondTenantMessage.Text));
									SaveStateValue(m_SVServices,l_sbAddServicesMessage);
								}
							}
						}
						else
						{
							l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderSecondTenantMessage().");
						}
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderSecondTenantMessage().");
					}
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveInSetup component in RenderSecondTenantMessage().");
				}
			}
			return l_result;
		}

		/// <summary>
		/// Runs the same steps as RenderSecondTenantMessage but shows SecondOwnerMessage.
		/// RenderOwnerMovingIn calls it when a pending owner account is found at the address.
		/// </summary>
		private Result RenderSecondOwnerMessage()
		{
			Result l_result = Result.Success;
			StringBuilder l_sbAddServicesMessage = new StringBuilder();
			l_result += SwapView (m_MoveOutAccountUCC5, this.PagePath + "/MoveOutAccountOccupantMessage.ascx");
			if (l_result.IsSuccess) 
			{
				IMoveInSetup l_iMoveInSetup = CompList.GetByID(m_MOVEINSETUP) as IMoveInSetup;
				if (l_iMoveInSetup != null)
				{
					GroupArea l_gaOccupantMessage = (GroupArea)FindControl("gaOccupantMessage");
					if (l_gaOccupantMessage != null) 
					{
						l_gaOccupantMessage.Controls.Clear();
						DynamicGUI l_dgMessageDetail = new DynamicGUI(l_gaOccupantMessage);
						if (l_dgMessageDetail != null) 
						{
							l_dgMessageDetail.SetToDefaultParent();
							l_result += l_dgMessageDetail.AddTextTemplate(m_OCCUPANTMESSAGETextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Left, true);
							if (l_result.IsSuccess) 
							{
								l_dgMessageDetail.SetParent(m_OCCUPANTMESSAGETextTemplate);
								//Secondary Message
								l_result += l_dgMessageDetail.AddLabel(m_OCCUPANTMESSAGELabel,Converter.CastToString(l_iMoveInSetup.SecondOwnerMessage.Text),NullDefault.StringDefault ,true,DynamicGUI.ControlAlignment.Center,false, 0,NullDefault.StringDefault ,true);
								if (l_result.IsSuccess) 
								{
									// Like the tenant variant, this overwrites m_SVServices with
									// the owner message text.
									l_sbAddServicesMessage.Append (Converter.CastToString(l_iMoveInSetup.SecondOwnerMessage.Text));
									SaveStateValue(m_SVServices,l_sbAddServicesMessage);
								}
							}
						}
						else
						{
							l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderSecondOwnerMessage().");
						}
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderSecondOwnerMessage().");
					}
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in RenderSecondOwnerMessage().");
				}
			}
			return l_result;
		}

		/// <summary>
		/// Runs the same swap, clear and label steps as the other two renderers, using the move-in
		/// setup's TenantNoOwnerMessage as the text.
		/// </summary>
		private Result RenderNoOwnerExistsOrMovingInMessage()
		{
			Result l_result = Result.Success;
			StringBuilder l_sbAddServicesMessage = new StringBuilder();
			l_result += SwapView (m_MoveOutAccountUCC5, this.PagePath + "/MoveOutAccountOccupantMessage.ascx");
			if (l_result.IsSuccess) 
			{
				IMoveInSetup l_iMoveInSetup = CompList.GetByID(m_MOVEINSETUP) as IMoveInSetup;
				if (l_iMoveInSetup != null)
				{
					GroupArea l_gaOccupantMessage = (GroupArea)FindControl("gaOccupantMessage");
					if (l_gaOccupantMessage != null) 
					{
						l_gaOccupantMessage.Controls.Clear();
						DynamicGUI l_dgMessageDetail = new DynamicGUI(l_gaOccupantMessage);
						if (l_dgMessageDetail != null) 
						{
							l_dgMessageDetail.SetToDefaultParent();
							l_result += l_dgMessageDetail.AddTextTemplate(m_OCCUPANTMESSAGETextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Left, true);
							if (l_result.IsSuccess) 
							{
								l_dgMessageDetail.SetParent(m_OCCUPANTMESSAGETextTemplate);
								//Secondary Message
								l_result += l_dgMessageDetail.AddLabel(m_OCCUPANTMESSAGELabel,Converter.CastToString(l_iMoveInSetup.TenantNoOwnerMessage.Text),NullDefault.StringDefault ,true,DynamicGUI.ControlAlignment.Center,false, 0,NullDefault.StringDefault ,true);
								if (l_result.IsSuccess) 
								{
									l_sbAddServicesMessage.Append (Converter.CastToString(l_iMoveInSetup.TenantNoOwnerMessage.Text));
									SaveStateValue(m_SVServices,l_sbAddServicesMessage);
								}
							}
						}
						else
						{
							l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderNoOwnerExistsOrMovingInMessage().");
						}
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderNoOwnerExistsOrMovingInMessage().");
					}
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in RenderNoOwnerExistsOrMovingInMessage().");
				}
			}
			return l_result;
		}

		/// <summary>
		/// Sets p_bCanProceedFurther from the accounts at p_iAddressKey. Each account that is not a
		/// Pending OWNER sets it true; a Pending OWNER sets it false and renders the second-owner
		/// message. Once that render succeeds, the loop breaks and the flag stays false. Example:
		/// [Active TENANT, Pending OWNER] gives true, then false, then break, so the result is
		/// false. If the render fails, the loop goes on and a later non-owner account turns the
		/// flag back to true. If the collection cannot be created, the flag keeps the caller's
		/// value.
		/// </summary>
		private Result RenderOwnerMovingIn(int p_iAddressKey,ref bool p_bCanProceedFurther)
		{
			Result l_result = Result.Success;
			// now check if new owner is already moving in.

			IAccountCollection l_iAccounts = NewComponent(m_ACCOUNTSMoniker, CurrentUser) as IAccountCollection;
			if(l_iAccounts != null) 
			{
				// Accounts are loaded with AccountStatus.Move. Of what comes back, only accounts
				// whose Status is Pending can block the move.
				l_result += l_iAccounts.LoadAccountOnAddress (p_iAddressKey,NullDefault.StringDefault , AccountStatus.Move);
				// A failed load also lands in the else branch, so the flag becomes true while the
				// returned Result carries the load error.
				if (l_result.IsSuccess && l_iAccounts.Count > 0)
				{
					foreach (IAccount l_iAccount in l_iAccounts) 
					{
						// ToUpper makes the occupant check ignore case, so "Owner" and "owner"
						// both match.
						if (l_iAccount.Status == AccountStatus.Pending && 
							l_iAccount.Occupant.ToUpper() == "OWNER")
						{
							//If the incoming account is owner for the address.
							p_bCanProceedFurther = false;
							l_result += RenderSecondOwnerMessage();
							if (l_result.IsSuccess)
							{
								break;
							}
						}
						else 
						{
							p_bCanProceedFurther = true;
						}
					}
				}
				else
				{
					p_bCanProceedFurther = true;
				}
			}
			else 
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create AccountCollection component in RenderOwnerMovingIn().");
			}
			return l_result;
		}

		/// <summary>
		/// Builds the occupant prompt rows in order: an optional business type box, then the prompt
		/// template, then the help links. p_iOccupantCount is the row index. It is passed by value,
		/// so the bump after the business box moves only the prompt down a row. Example: count 2
		/// with a business class puts the box in row 2 and the prompt in row 3.
		/// p_OccupantTypeSelected reports which link was drawn as the current choice.
		/// </summary>
		private Result RenderOccupantPrompt(DynamicGUI p_dgOccupantDetail,int p_iAddressKey, int p_iOccupantCount, out string p_OccupantTypeSelected)
		{
			Result l_result = Result.Success;
			// The out value is set up front so every failure path returns it defined and empty.
			p_OccupantTypeSelected = NullDefault.StringDefault;
			p_dgOccupantDetail.SetToDefaultParent();
			IMoveInSetup l_iMoveInSetup = CompList.GetByID(m_MOVEINSETUP) as IMoveInSetup;
			if (l_iMoveInSetup != null)
			{
				// this function determines if the address resides in a commercial class account
				bool l_bBusinessType = NullDefault.BoolDefault;
				// If this lookup fails, the check before the prompt is false, so the whole prompt
				// and the help links are skipped. The business box appears only when the lookup
				// succeeds and reports a business class.
				l_result += getAccountClassBusinessInfomation (out l_bBusinessType);
				if (l_result.IsSuccess && l_bBusinessType)
				{
					// The widths come from the 27-character question: the box gets 27*6+99 = 261
					// and the caption gets 27*7 = 189.
					l_result += p_dgOccupantDetail.AddEditBox(m_BUSINESSTYPEEditBox,NullDefault.StringDefault ,false , 10, m_ACCOUNTMoniker , "Account.BusinessType.Code", EditBox.TextFormats.Normal, true ,false, ("What is your Business Type?".Length * 6) + 99 ,NullDefault.StringDefault  ,NullDefault.StringDefault ,NullDefault.StringDefault ,"OnClickBusinessTypePopup","What is your Business Type?","Business Type","What is your Business Type?".Length * 7 , false , 0 ,0 ,p_iOccupantCount);
					p_iOccupantCount++;
					if(l_result.IsSuccess)
					{
						//Making it required irrespective of whether param 707 is on only.
						EditBox l_ebBusinessType = FindControl(m_BUSINESSTYPEEditBox) as EditBox;
						if(l_ebBusinessType != null)
						{
							// These settings are applied to the control found by its ID right
							// after it is created. They hold no matter how AddEditBox set them.
							l_ebBusinessType.Required = true;
							l_ebBusinessType.ShowPopupWhenDisabled = true;
						}
					}
				}

				if (l_result.IsSuccess) 
				{
					// The three slots hold the labels added next under this template: the prompt,
					// then Owner, then Tenant. RenderTenantOwnerLinks always adds them in that
					// Owner-then-Tenant order.
					l_result += p_dgOccupantDetail.AddTextTemplate(m_OCCUPANTPROMPTTextTemplate,"{0} {1} {2}",700  ,false ,0, p_iOccupantCount);
					if (l_result.IsSuccess) 
					{
						//sets it as parent for the views that follow to have the parent as the text template.
						TextTemplate l_ttOccupantPrompt = (TextTemplate)FindControl(m_OCCUPANTPROMPTTextTemplate);
						if (l_ttOccupantPrompt != null) 
						{
							p_dgOccupantDetail.SetParent(m_OCCUPANTPROMPTTextTemplate);
						}
						else 
						{
							l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderOccupantPrompt().");
						}
						if (l_result.IsSuccess) 
						{
							l_result += p_dgOccupantDetail.AddLabel( m_OCCUPANTPROMPTLabel , l_iMoveInSetup.OccupantPrompt , NullDefault.StringDefault , true , DynamicGUI.ControlAlignment.Center , false , 0 , "Occupant Prompt" , true );
						}
						if (l_result.IsSuccess) 
						{
							IAccount l_iAccount = NewComponent(m_ACCOUNTMoniker, CurrentUser ) as IAccount;
							if (l_iAccount != null ) 
							{
								// The choice follows the latest account on the address. TENANT
								// selects the Tenant link; any other occupant, no loaded account,
								// or a failed load selects Owner. After a failed load the links
								// are still drawn, because RenderTenantOwnerLinks starts its own
								// Result. The out value stays empty, though, since the combined
								// Result is no longer a success.
								l_result += l_iAccount.LoadLatestAccountOnAddress(p_iAddressKey, NullDefault.StringDefault); 
								if (l_result.IsSuccess && l_iAccount.IsLoaded)
								{
									if(l_iAccount.Occupant.ToUpper() == "TENANT")
									{
										l_result += RenderTenantOwnerLinks(p_dgOccupantDetail , "TENANT");
										if (l_result.IsSuccess)
										{
											p_OccupantTypeSelected = "TENANT";
										}
									}
									else 
									{
										l_result += RenderTenantOwnerLinks(p_dgOccupantDetail , "OWNER");
										if (l_result.IsSuccess)
										{
											p_OccupantTypeSelected = "OWNER";
										}
									}
								}
								else
								{
									l_result += RenderTenantOwnerLinks(p_dgOccupantDetail , "OWNER");
									if (l_result.IsSuccess)
									{
										p_OccupantTypeSelected = "OWNER";
									}
								}
							}
							else 
							{
								l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create Account component in RenderOccupantPrompt().");
							}
						}
					}
				}

				if (l_result.IsSuccess) 
				{
					// Help links for ADD_OCCUPANT_PROMPT are attached under the prompt template.
					// They are added only when every step above succeeded.
					l_result += LoadHelpLinksForOccupant(p_dgOccupantDetail , MoveInHelpLines.ADD_OCCUPANT_PROMPT , 3 , m_OCCUPANTPROMPTTextTemplate);
				}
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveInSetup component in RenderOccupantPrompt().");
			}
			return l_result;
		}

			
		// this function finds the business class of the account
		private Result getAccountClassBusinessInfomation(out bool p_bIsBusiness)
		{
			// Reports whether the move-to account's address has a business account class. When the
			// fields load finds no data, the flag stays false and the Result stays a success. If
			// the fields component cannot be created, no error is added and the flag is false.
			Result l_result = Result.Success;
			p_bIsBusiness = NullDefault.BoolDefault;
			bool l_bIsBusiness = NullDefault.BoolDefault;
			IAccount l_iMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
			if (l_iMoveToAccount != null)
			{
				IAddressAccountFields l_iAddressAccountFields = NewComponent(m_ADDRESSACCOUNTFIELDSMoniker, CurrentUser) as IAddressAccountFields;
				if (l_iAddressAccountFields != null)
				{
					l_result += l_iAddressAccountFields.LoadAddressAccountFields(l_iMoveToAccount.Address.AddressKey);
					if (l_result.IsSuccess)
					{
						if (!l_result.IsNoDataFound)
						{
							l_bIsBusiness = l_iAddressAccountFields.AccountClass.IsBusiness;
						}
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null component AddressAccountFields in getAccountClassBusinessInfomation().");
					}
				}
			}
			else 
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null component Account in getAccountClassBusinessInfomation().");
			}
			// The out flag is assigned once here, so every path returns either the loaded value or
			// the default.
			p_bIsBusiness = l_bIsBusiness;
			return l_result;
		}
		
		/// <summary>
		/// Draws the Owner link, then the Tenant link, both blue and each with its click handler.
		/// The selected one gets InfoViewerEnabled false and the BoldBlueText class; the other
		/// keeps InfoViewerEnabled true. Only the exact strings "TENANT" and "OWNER" match. Any
		/// other value adds nothing and returns success.
		/// </summary>
		private Result RenderTenantOwnerLinks(DynamicGUI p_dgOccupantDetail, string p_OccupantTypeSelected)
		{
			Result l_result = Result.Success;
			Welririx.UI.Web.Controls.Label l_lbPromptOwner = null; 
			Welririx.UI.Web.Controls.Label l_lbPromptTenant = null;
		
			if(p_OccupantTypeSelected == "TENANT")
			{
				if(l_result.IsSuccess)
				{
					l_result += p_dgOccupantDetail.AddLabel(m_OCCUPANTPROMPTOWNERLabel ,"Owner" ,"OnClickOwnerLinkOccupantPrompt" ,true ,DynamicGUI.ControlAlignment.Center ,false  ,0 ,NullDefault.StringDefault ,true );
				}

				if(l_result.IsSuccess)
				{
					l_lbPromptOwner = (Welririx.UI.Web.Controls.Label)FindControl(m_OCCUPANTPROMPTOWNERLabel);	
					if(l_lbPromptOwner !=null )
					{
						l_lbPromptOwner.ForeColor = System.Drawing.Color.Blue;
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderTenantOwnerLinks().");
					}
				}

				if(l_result.IsSuccess)
				{
					// l_lbPromptOwner is non-null here, because a failed lookup in the block above
					// adds an error and stops this block from running.
					l_lbPromptOwner.InfoViewerEnabled = true; 
					l_result += p_dgOccupantDetail.AddLabel(m_OCCUPANTPROMPTTENANTLabel ,"Tenant" ,"OnClickTenantLinkOccupantPrompt" ,true ,DynamicGUI.ControlAlignment.Center ,false  ,0 ,NullDefault.StringDefault ,true );
					if(l_result.IsSuccess)
					{
						l_lbPromptTenant = (Welririx.UI.Web.Controls.Label)FindControl(m_OCCUPANTPROMPTTENANTLabel);	
						if(l_lbPromptTenant !=null )
						{
							l_lbPromptTenant.ForeColor = System.Drawing.Color.Blue;
							l_lbPromptTenant.InfoViewerEnabled = false; 
							l_lbPromptTenant.CssClass = "BoldBlueText";
						}
						else
						{
							l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderTenantOwnerLinks().");
						}
					}
				}
			}

			else if(p_OccupantTypeSelected == "OWNER") 
			{
				if(l_result.IsSuccess)
				{
					l_result += p_dgOccupantDetail.AddLabel(m_OCCUPANTPROMPTOWNERLabel ,"Owner" ,"OnClickOwnerLinkOccupantPrompt" ,true ,DynamicGUI.ControlAlignment.Center ,false  ,0 ,NullDefault.StringDefault ,true );
				}

				if(l_result.IsSuccess)
				{
					l_lbPromptOwner = (Welririx.UI.Web.Controls.Label)FindControl(m_OCCUPANTPROMPTOWNERLabel);	
					if(l_lbPromptOwner !=null )
					{
						l_lbPromptOwner.ForeColor = System.Drawing.Color.Blue;
						l_lbPromptOwner.InfoViewerEnabled = false; 
						l_lbPromptOwner.CssClass = "BoldBlueText";
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderTenantOwnerLinks().");
					}
				}

				if(l_result.IsSuccess)
				{
					l_result += p_dgOccupantDetail.AddLabel(m_OCCUPANTPROMPTTENANTLabel ,"Tenant" ,"OnClickTenantLinkOccupantPrompt" ,true ,DynamicGUI.ControlAlignment.Center ,false  ,0 ,NullDefault.StringDefault ,true );
				}

				if(l_result.IsSuccess)
				{
					l_lbPromptTenant = (Welririx.UI.Web.Controls.Label)FindControl(m_OCCUPANTPROMPTTENANTLabel);	
					if(l_lbPromptTenant !=null )
					{
						l_lbPromptTenant.ForeColor = System.Drawing.Color.Blue;
						l_lbPromptTenant.InfoViewerEnabled = true; 
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderTenantOwnerLinks().");
					}
				}
			}
			return l_result;
		}

		/// <summary>
		/// Loads the alerts for the move-to account's address, ordered by AddressAlertKey
		/// ascending. When any exist, the alerts control is swapped in and the active ones are
		/// listed; otherwise a blank control replaces it. The slot ID is
		/// m_ADDRESSALERTSUserControl, prefixed by the decorator ID unless that ID is just
		/// "gaTenantOrOwner". The branch is chosen on the loaded count, so if every alert is out of
		/// date the alerts control still appears with no rows.
		/// </summary>
		private Result RenderAddressAlerts()
		{
			Result l_result = Result.Success;
			IAccount l_iAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
			if (l_iAccount != null)
			{
				IAddressAlertCollection l_iAddressAlertCollection = NewComponent(m_ADDRESSALERTSMoniker ,CurrentUser ) as IAddressAlertCollection;
				if (l_iAddressAlertCollection != null) 
				{
					l_iAddressAlertCollection.Address=l_iAccount.Address.AddressKey;
					l_result += l_iAddressAlertCollection.SetOrderBy ("AddressAlertKey" ,OrderByDirection.Ascending);
					if (l_result.IsSuccess) 
					{
						l_result += l_iAddressAlertCollection.Load();
					}
					if (l_result.IsSuccess) 
					{
						String l_sDecoratorID = NullDefault.StringDefault;
						if (l_result.IsSuccess) 
						{
							l_result += GetDecoratorID("gaTenantOrOwner" ,out l_sDecoratorID);
						}
						if (l_iAddressAlertCollection.Count > 0) 
						{
							if (l_result.IsSuccess) 
							{
								// GetDecoratorID returns the name unchanged when it has no prefix.
								// In that case the undecorated slot ID is used.
								if (l_sDecoratorID == "gaTenantOrOwner") 
								{
									l_result += this.SwapView (m_ADDRESSALERTSUserControl , this.PagePath + "/MoveOutAccountMoveToAddressAlerts.ascx");
								}
								else 
								{
									l_result += SwapView (l_sDecoratorID + m_ADDRESSALERTSUserControl , this.PagePath + "/MoveOutAccountMoveToAddressAlerts.ascx");
								}
							}
							if (l_result.IsSuccess) 
							{

								GroupArea l_gMoveToAlert = FindControl(m_MOVETOADDRESSGroupArea) as GroupArea;
								if (l_gMoveToAlert != null) 
								{
									// Clearing first stops repeated renders from adding a second
									// set of templates with the same numbered IDs.
									l_gMoveToAlert.Controls.Clear();
									DynamicGUI l_dgMovetoAddressAlerts = new DynamicGUI(l_gMoveToAlert);
									if (l_dgMovetoAddressAlerts != null) 
									{
										if (l_result.IsSuccess) 
										{
											int l_iMoveTextCount = NullDefault.IntDefault;
											foreach (IAddressAlert alertCollectionItem in l_iAddressAlertCollection) 
											{
												// An alert shows when its effective date is set and
												// falls on or before today, and its expire date is
												// unset or not before today. Example: if today is
												// the 10th, an alert expiring the 10th still shows
												// and one expiring the 9th does not.
												if (alertCollectionItem.EffectiveDate.Date <= ServerApplication.GetDateToday().Date && alertCollectionItem.EffectiveDate != NullDefault.DateTimeDefault) 
												{
                                                    bool alertExpired = alertCollectionItem.ExpireDate != NullDefault.DateTimeDefault
                                                        && alertCollectionItem.ExpireDate.Date < ServerApplication.GetDateToday().Date;
                                                    if (!alertExpired)
                                                    {
                                                        // The counter counts only alerts that are shown.
                                                        // Templates get IDs ending 1, 2, 3 and so on, placed
                                                        // in rows 0, 1, 2, so skipped alerts leave no gaps.
                                                        l_iMoveTextCount++;
                                                        l_dgMovetoAddressAlerts.SetToDefaultParent();
                                                        // Each row puts the spacer label in {0}, a bullet
                                                        // image, and then the alert text in {1}. The labels
                                                        // use AddressAlertKey in their IDs to keep them
                                                        // unique across rows.
                                                        l_result += l_dgMovetoAddressAlerts.AddTextTemplate(m_MOVETOADDRESSTextTemplate + l_iMoveTextCount, "{0} {img:BulletImage.gif}{1}", 700, false, 0, l_iMoveTextCount - 1);
                                                        //sets it as parent for the views that follow to have the parent as the text template.
                                                        if (l_result.IsSuccess)
                                                        {
                                                            l_dgMovetoAddressAlerts.SetParent(m_MOVETOADDRESSTextTemplate + l_iMoveTextCount);
                                                            l_result += l_dgMovetoAddressAlerts.AddLabel(m_SPACERLabel + alertCollectionItem.AddressAlertKey, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                        }
                                                        if (l_result.IsSuccess)
                                                        {
                                                            // The first shown alert passes false as the sixth
                                                            // AddLabel argument and later alerts pass true. The
                                                            // rest of the call is identical.
                                                            if (l_iMoveTextCount == 1)
                                                            {
                                                                l_result += l_dgMovetoAddressAlerts.AddLabel(m_OCCUPANTPROMPTTEXTLabel + alertCollectionItem.AddressAlertKey, alertCollectionItem.AlertDefinition.Text, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                                            }
                                                            else
                                                            {
                                                                l_result += l_dgMovetoAddressAlerts.AddLabel(m_OCCUPANTPROMPTTEXTLabel + alertCollectionItem.AddressAlertKey, alertCollectionItem.AlertDefinition.Text, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                            }
                                                        }
                                                    }
                                                }
											}
										}
									}
									else
									{
										l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderAddressAlerts().");
									}
								}
								else
								{
									l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderAddressAlerts().");
								}
							}
						}
						else 
						{
							if (l_sDecoratorID == "gaTenantOrOwner") 
							{
								l_result += this.SwapView (m_ADDRESSALERTSUserControl , this.PagePath + "/MoveOutAccountBlank.ascx");
							}
							else 
							{
								l_result += SwapView (l_sDecoratorID + m_ADDRESSALERTSUserControl , this.PagePath + "/MoveOutAccountBlank.ascx");
							}
							
						}
					}
				}
				else 
				{
					l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create AddressAlerts component in RenderAddressAlerts().");
				}
			}
			else 
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveInAccount component in RenderAddressAlerts().");
			}
			return l_result;
		}

		/// <summary>
		/// Finds the prefix that GetDecoratedName puts in front of p_ControlName by cutting the
		/// decorated name where p_ControlName first appears. Example: "ctl1_gaTenantOrOwner" has
		/// the name at index 5, which yields "ctl1_". When the name is at index 0 or not found, the
		/// full decorated name is returned unchanged. A decorated name equal to
		/// NullDefault.StringDefault yields a FAILEDOperation error.
		/// </summary>
		private Result GetDecoratorID(string p_ControlName , out string p_sDecoratorID)
		{
			Result l_result = Result.Success;
			p_sDecoratorID = NullDefault.StringDefault;
			string l_sDecoratorID = NullDefault.StringDefault;

			l_sDecoratorID = GetDecoratedName (p_ControlName);
			if (l_sDecoratorID != NullDefault.StringDefault) 
			{
				int l_iIndex = l_sDecoratorID.IndexOf (p_ControlName);
				if (l_iIndex > 0) 
				{
					l_sDecoratorID = l_sDecoratorID.Substring(0 , l_iIndex);
				}
			}
			else 
			{
				l_result += new Result (this , ResultCodesApplet.FAILEDOperation , ResultSeverity.Error , "Unable to Get Decorator ID in GetDecoratorID().");
			}

			p_sDecoratorID = l_sDecoratorID;
			return l_result;
		}

		#endregion Private Method(s)
	}
}
