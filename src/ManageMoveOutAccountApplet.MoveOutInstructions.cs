/*
 * Builds the move-out instructions section of the move-out account applet and supplies helpers for
 * address fields, validation messages and default prompt text. RenderMoveOutInstructions loads the
 * account's services, highest AccountServiceKey first. It hands the services to
 * RenderProvidedInstructions and RenderOptionalInstructions in an order set by the move-out setup.
 * Those two methods filter out services that are not currently active. They then call the
 * per-service note renderers, which share a title flag and a color-area flag passed by ref. The
 * title flag makes CreateMoveOutInstructionsTitle run at most once per pass. If it is still false
 * at the end, nothing was rendered and a blank view is swapped in.
 */
namespace Welririx.Billing
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using Welririx.Core;
	using Welririx.Core.Data;
	using Welririx.Property;
	using Welririx.CRM;
	using Welririx.WorkManagement;
	using Welririx.Billing;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
	{
		/// <summary>
		/// Splits an address into city, state and postal code for whichever national format
		/// LoadAddressFields reports. For example, a "GBAddress" yields Town, County and PostCode.
		/// All three outputs start at the NullDefault string and keep it if the load fails or the
		/// type matches no case.
		/// </summary>
		private Result GetAddressAttributes(IAddress p_objAddress, out string p_sCity, out string p_sState, out string p_sZip)
		{
			Result result = Result.Success;
			p_sCity = Welririx.Core.Business.NullDefault.StringDefault;
			p_sState = Welririx.Core.Business.NullDefault.StringDefault;
			p_sZip = Welririx.Core.Business.NullDefault.StringDefault;

			AddressFields fields = new AddressFields();
			// The out parameters are already set above, so an early failure here still leaves the
			// caller with defined values.
			result += p_objAddress.LoadAddressFields(ref fields);
			if (result.IsSuccess)
			{	
				switch (fields.AddressType)
				{
					case "USAddress":
						p_sCity = fields.City;
						p_sState = fields.State;
						p_sZip = fields.ZIP;
						break;
						
					case "CAAddress":
						p_sCity = fields.City;
						p_sState = fields.Province;
						p_sZip = fields.PostalCode;
						break;
						
					case "GBAddress":
						p_sCity = fields.Town;
						p_sState = fields.County;
						p_sZip = fields.PostCode;
						break;
						
					case "AUAddress":   // note there is no break for this section 
					case "NZAddress":
						p_sCity = fields.Suburb;
						p_sState = fields.State;
						p_sZip = fields.PostalCode;
						break;
						
					case "JPAddress":
						p_sCity = fields.CityName;
						p_sState = fields.State;
						p_sZip = fields.PostalCode;
						break;

					// Only the city is mapped for this format, so the state and zip outputs keep
					// their NullDefault values.
					case "ZAAddress":
                        p_sCity = fields.TownShip;
                        break;
				}
			}
			return result;
		}

		/// <summary>
		/// Loads the localized message p_sMsgID and formats it with the service name as {0} and the
		/// quantity as {1}. The formatted text and an HTML line break are appended to the caller's
		/// builder, so repeated calls build a list with one line per failing service. If the string
		/// table is absent, the load fails, or the text is null or too short, nothing is appended.
		/// </summary>
		private Result GetValidationMessage(string p_sMsgID, string p_sService, int p_MinMaxQty, StringBuilder p_sItemsErrorMessage)
		{
			Result result = Result.Success;
			if (ServerApplication.Strings != null)
			{
				string sMessage = Welririx.Core.Business.NullDefault.StringDefault;
				result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);
				if (result.IsSuccess)
				{
					if (sMessage != null)
					{
						// Text whose length is not greater than NullDefault.IntDefault is skipped,
						// so no blank line with only a break is added.
						if (sMessage.Length > Welririx.Core.Business.NullDefault.IntDefault)
						{
							// This string returned will have the name of the service, along with 
							// its minimum and maximum, if appropriate
							sMessage = string.Format(sMessage, p_sService, p_MinMaxQty);
							p_sItemsErrorMessage.Append(sMessage);
							p_sItemsErrorMessage.AppendFormat("<BR>");
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Fills each move-out prompt that still equals the NullDefault string from the localized
		/// string table, in a fixed sequence. Prompts that already hold text are never overwritten.
		/// Once any load fails, result stops being successful and all later prompts are left as
		/// they are. The setup object is changed in place, so the caller sees the new prompt text.
		/// </summary>
		private Result SetMoveOutSetupPrompts(ref IMoveOutSetup p_objMoveOutSetup)
		{
			Result result = Result.Success;
			if (p_objMoveOutSetup.MoveOutDatePrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
			{
				string sMoveOutDatePrompt = Welririx.Core.Business.NullDefault.StringDefault;
				result += ServerApplication.Strings.LoadLocalString(ref sMoveOutDatePrompt, this, "MoveOutDatePrompt");
				p_objMoveOutSetup.MoveOutDatePrompt = sMoveOutDatePrompt;
			}

			if (result.IsSuccess)
			{
				if (p_objMoveOutSetup.StayInAreaPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
				{
					string sStayInAreaPrompt = Welririx.Core.Business.NullDefault.StringDefault;
					result += ServerApplication.Strings.LoadLocalString(ref sStayInAreaPrompt, this, "StayInAreaPrompt");
					p_objMoveOutSetup.StayInAreaPrompt = sStayInAreaPrompt;
				}

				if (result.IsSuccess)
				{
					if (p_objMoveOutSetup.MoveToAddressPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
					{
						string sMoveToAddressPrompt = Welririx.Core.Business.NullDefault.StringDefault;
						result += ServerApplication.Strings.LoadLocalString(ref sMoveToAddressPrompt, this, "MoveToAddressPrompt");
						p_objMoveOutSetup.MoveToAddressPrompt = sMoveToAddressPrompt;
					}

					// From here on each prompt sits in its own sibling block, but each still
					// checks the accumulated result first, so a failure still halts every later
					// load.
					if (result.IsSuccess)
					{
						if (p_objMoveOutSetup.CreateAccountPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sCreateAccountPrompt = Welririx.Core.Business.NullDefault.StringDefault;
							result += ServerApplication.Strings.LoadLocalString(ref sCreateAccountPrompt, this, "CreateAccountPrompt");
							p_objMoveOutSetup.CreateAccountPrompt = sCreateAccountPrompt;
						}
					}

					if (result.IsSuccess)
					{
						if (p_objMoveOutSetup.MoveInDatePrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sMoveInDatePrompt = Welririx.Core.Business.NullDefault.StringDefault;
							result += ServerApplication.Strings.LoadLocalString(ref sMoveInDatePrompt, this, "MoveInDatePrompt");
							p_objMoveOutSetup.MoveInDatePrompt = sMoveInDatePrompt;
						}
					}

					if (result.IsSuccess)
					{
						if (p_objMoveOutSetup.CopyContactsPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sCopyContactsPrompt = Welririx.Core.Business.NullDefault.StringDefault;
							// The string key here differs from the property name; the value comes
							// from whatever the table stores under "CopyContactsDefault".
							result += ServerApplication.Strings.LoadLocalString(ref sCopyContactsPrompt, this, "CopyContactsDefault");
							p_objMoveOutSetup.CopyContactsPrompt = sCopyContactsPrompt;
						}
					}

					if (result.IsSuccess)
					{
						if (p_objMoveOutSetup.DirectDebitPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sDirectDebitPrompt = Welririx.Core.Business.NullDefault.StringDefault;
							result += ServerApplication.Strings.LoadLocalString(ref sDirectDebitPrompt, this, "DirectDebitPrompt");
							p_objMoveOutSetup.DirectDebitPrompt = sDirectDebitPrompt;
						}
					}

					if (result.IsSuccess)
					{
						if (p_objMoveOutSetup.ForwardingInformationPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sForwardingInformationPrompt = Welririx.Core.Business.NullDefault.StringDefault;
							result += ServerApplication.Strings.LoadLocalString(ref sForwardingInformationPrompt, this, "ForwardingInformationPrompt");
							p_objMoveOutSetup.ForwardingInformationPrompt = sForwardingInformationPrompt;
						}
					}
				}
			}

			return result;
		}
				
		/// <summary>
		/// Does the same for the move-in setup: any prompt or message still equal to the
		/// NullDefault string is filled from the localized strings, and the first failed load stops
		/// the rest. The three messages are stored in the Text property of child objects rather
		/// than directly on the setup.
		/// </summary>
		private Result SetMoveInSetupPrompts(ref IMoveInSetup p_objMoveInSetup)
		{
			Result result = Result.Success;	

			if (p_objMoveInSetup.MoveInDatePrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
			{
				string sMoveInDatePrompt = Welririx.Core.Business.NullDefault.StringDefault;
				result += ServerApplication.Strings.LoadLocalString(ref sMoveInDatePrompt, this, "MoveInDatePrompt");
				p_objMoveInSetup.MoveInDatePrompt = sMoveInDatePrompt;
			}

			if(result.IsSuccess)
			{
				if (p_objMoveInSetup.OccupantPrompt.Equals(Welririx.Core.Business.NullDefault.StringDefault))
				{
					string sOccupantPrompt = Welririx.Core.Business.NullDefault.StringDefault;
					result += ServerApplication.Strings.LoadLocalString(ref sOccupantPrompt, this, "OccupantAccountPrompt");
					p_objMoveInSetup.OccupantPrompt = sOccupantPrompt;
				}

				if (result.IsSuccess)
				{
					if (p_objMoveInSetup.SecondTenantMessage.Text.Equals(Welririx.Core.Business.NullDefault.StringDefault))
					{
						string sSecondTenantMessage = Welririx.Core.Business.NullDefault.StringDefault;
						result += ServerApplication.Strings.LoadLocalString(ref sSecondTenantMessage, this, "SecondTenantMessage");
						p_objMoveInSetup.SecondTenantMessage.Text = sSecondTenantMessage;
					}

					if (result.IsSuccess)
					{
						if (p_objMoveInSetup.SecondOwnerMessage.Text.Equals(Welririx.Core.Business.NullDefault.StringDefault))
						{
							string sSecondOwnerMessage = Welririx.Core.Business.NullDefault.StringDefault;
							result += ServerApplication.Strings.LoadLocalString(ref sSecondOwnerMessage, this, "SecondOwnerMessage");
							p_objMoveInSetup.SecondOwnerMessage.Text = sSecondOwnerMessage;
						}	

						if (result.IsSuccess)
						{
							if (p_objMoveInSetup.TenantNoOwnerMessage.Text.Equals(Welririx.Core.Business.NullDefault.StringDefault))
							{
								string sNoOwnerMessage = Welririx.Core.Business.NullDefault.StringDefault;
								result += ServerApplication.Strings.LoadLocalString(ref sNoOwnerMessage, this, "NoOwnerMessage");
								p_objMoveInSetup.TenantNoOwnerMessage.Text = sNoOwnerMessage;
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Checks whether the chosen move-to address is the account's current address, matched by
		/// AddressKey. On a match it clears p_bValidAddress and shows the "InvalidMoveOutAddress"
		/// message. It never sets the flag to true, so the caller must start it as true. If the
		/// AccountContact component is missing, the flag is left untouched and a critical result is
		/// returned.
		/// </summary>
		private Result ValidateMoveToAddress(Int32 p_iAddressKey, ref bool p_bValidAddress)
		{
			Result result = Result.Success;
			IAccountContact iAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
			if(iAccountContact != null)
			{
				if(iAccountContact.Account.Address.AddressKey == p_iAddressKey)
				{
					p_bValidAddress	= false;
					result += DisplayMessage("InvalidMoveOutAddress", Welririx.Core.Business.NullDefault.StringDefault);
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null AccountContact component " +
					"in ValidateMoveToAddress().");
			}
			return result;
		}
			
		#region	Render Move Out Instructions

		/// <summary>
		/// Rebuilds the move-out instructions area for the current account. A missing setup
		/// component makes the method return success without doing anything. A missing service
		/// collection or contact component adds a critical result and skips all rendering.
		/// </summary>
		public Result RenderMoveOutInstructions()
		{
			Result result = Result.Success;
			
			IMoveOutSetup iMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if (iMoveOutSetup != null)
			{
				IAccountServiceCollection iAccountServices= ServerApplication.NewComponent(m_ACCOUNTSERVICESMoniker,	base.CurrentUser) 
					as IAccountServiceCollection;
				if (iAccountServices != null)
				{
					IAccountContact iAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
					if (iAccountContact != null)
					{
						iAccountServices.Account = iAccountContact.Account.AccountKey;
						// Descending key order means that when several services share a
						// ServiceOptionsKey, the renderers see the highest-keyed one first and
						// keep only that one.
						result += iAccountServices.SetOrderBy("AccountServiceKey", OrderByDirection.Descending);
						result += iAccountServices.Load();	
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "AccountContact component is null in RenderMoveOutInstructions().");					
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "AccountServiceCollection component is null in RenderMoveOutInstructions().");
				}

				if(result.IsSuccess)
				{
					// The selected-values status array, held in state, records which link the user
					// clicked in each question section; it is indexed by LinksClicked values.
					object svArray = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
					if (svArray != null)
					{
						int[] arrSelectedValuesStatus = svArray as int[];
						// When the load found no services, no instructions are attempted and the
						// branch below goes straight to swapping in the blank view.
						if (!result.IsNoDataFound)
						{
							// Shared by both renderers through ref: it is still false at the end
							// only if neither rendered any notes, so the title was never created.
							bool bTitleInstructionsFlag = Welririx.Core.Business.NullDefault.BoolDefault;
								
							// When provided services are flagged to come first, they are rendered
							// before optional ones; otherwise the order is reversed. Both passes
							// add to the same group area, so this decides the on-screen order.
							if(iMoveOutSetup.MoveOutServiceInstructionFlag == MoveServiceCategory.Provided)
							{
								//needed to clear up when refreshing the arrow.
								GroupArea gaMoveOutInstructions = FindControl(m_MOVEOUTINSTRUCTIONSGroupArea) as GroupArea;
								if (gaMoveOutInstructions != null)
								{
									gaMoveOutInstructions.Controls.Clear();
								}
					
								result += RenderProvidedInstructions(iAccountServices, ref bTitleInstructionsFlag);									

								if (result.IsSuccess)
								{
									result += RenderOptionalInstructions(iAccountServices, ref bTitleInstructionsFlag);
								}
							}
							else
							{
								//needed to clear up when refreshing the arrow.
								GroupArea gaMoveOutInstructions = FindControl(m_MOVEOUTINSTRUCTIONSGroupArea) as GroupArea;
								if (gaMoveOutInstructions != null)
								{
									gaMoveOutInstructions.Controls.Clear();
								}
								
								result += RenderOptionalInstructions(iAccountServices, ref bTitleInstructionsFlag);
								
								if (result.IsSuccess)
								{
									result += RenderProvidedInstructions(iAccountServices, ref bTitleInstructionsFlag);
								}
							}

							// With nothing rendered, a blank control replaces the instructions
							// view. The target slot is chosen the same way as in the no-data
							// branch below.
							if(!bTitleInstructionsFlag)
							{
								if (arrSelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.StayingInArea)] == m_YesLinkClicked)
								{
									// Staying in the area shifts the instructions slot by five.
									// For example, a section order of 2 gives the slot name
									// "UCC7".
									result += this.SwapView("UCC" + Convert.ToInt32(iMoveOutSetup.MoveOutInstructionsSectionOrder + 5), PagePath + "/MoveOutAccountBlank.ascx");												
								}
								else if (iMoveOutSetup.FowardingContactSectionOrder < iMoveOutSetup.MoveOutInstructionsSectionOrder)
								{
									result += this.SwapView(m_MoveOutAccountUCC2, PagePath + "/MoveOutAccountBlank.ascx");
								}
								else
								{
									result += this.SwapView(m_MoveOutAccountUCC1, PagePath + "/MoveOutAccountBlank.ascx");
								}
							}
						}
						else   //Data not found
						{
							if (arrSelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.StayingInArea)] == m_YesLinkClicked)
							{
								result += this.SwapView("UCC" + Convert.ToInt32(iMoveOutSetup.MoveOutInstructionsSectionOrder + 5), PagePath + "/MoveOutAccountBlank.ascx");												
							}
							else if (iMoveOutSetup.FowardingContactSectionOrder < iMoveOutSetup.MoveOutInstructionsSectionOrder)
							{
								result += this.SwapView(m_MoveOutAccountUCC2, PagePath + "/MoveOutAccountBlank.ascx");
							}
							else
							{
								result += this.SwapView(m_MoveOutAccountUCC1, PagePath + "/MoveOutAccountBlank.ascx");
							}
						}
					}
				}
			}	
			return result;
		}

		/// <summary>
		/// Renders notes for services whose options are Provided and that are active now. Active
		/// means the start is not in the future and the stop is either in the future or still at
		/// the NullDefault date. Each ServiceOptionsKey is examined only once. Its key is recorded
		/// after the first service with that key, whether or not that service qualified, so later
		/// services with the same options are always skipped.
		/// </summary>
		private Result RenderProvidedInstructions(IAccountServiceCollection p_objAccountServices, ref bool p_bTitleInstructionsFlag)
		{
			Result result = Result.Success;

			IList<int> ServiceOptionsKeyList = new List<int>();

			GroupArea gaMoveOutInstructions = FindControl(m_MOVEOUTINSTRUCTIONSGroupArea) as GroupArea;
			if (gaMoveOutInstructions != null)
			{
				DynamicGUI gui = new DynamicGUI(gaMoveOutInstructions);
				if (gui != null)
				{
					// Resets the insertion point to the group area itself, so each service's color
					// area is added at the top level.
					gui.SetToDefaultParent();

					foreach(IAccountService iAccountService in p_objAccountServices)
					{
						if(!ServiceOptionsKeyList.Contains(iAccountService.ServiceOptions.ServiceOptionsKey))
						{
							if(iAccountService.ServiceOptions.Availability == ServiceAvailability.Provided &&
								iAccountService.StartDateTime <= Welririx.Core.ServerApplication.GetDateNow())
							{
								if((iAccountService.StopDateTime > Welririx.Core.ServerApplication.GetDateNow()) ||
									(iAccountService.StopDateTime == Welririx.Core.Business.NullDefault.DateTimeDefault))
								{
									// Reset for each service, so every service gets its own color
									// area; the title flag carries across services.
									bool bColorGroupAreaFlag = Welririx.Core.Business.NullDefault.BoolDefault;
									// The four note renderers run in order, and each runs only if
									// everything before it succeeded. Later ones can reuse the
									// color area that an earlier one created.
									result += RenderServiceOptionsMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
										ref bColorGroupAreaFlag);

									if(result.IsSuccess)
									{
										result += RenderServiceFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}

									if(result.IsSuccess)
									{
										result += RenderQuantityFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}
							
									if(result.IsSuccess)
									{
										result += RenderGarbageFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}
								}
							}
							ServiceOptionsKeyList.Add(iAccountService.ServiceOptions.ServiceOptionsKey);
						}
					}
				}	
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Critical, "MoveOutInstructions " +
					"Group Area not found in RenderProvidedInstructions().");			
			}
			return result;
		}

		/// <summary>
		/// Mirrors RenderProvidedInstructions for Optional services, with one difference. Here a
		/// ServiceOptionsKey is recorded only after a service with that key has been rendered. A
		/// skipped service, for example one already stopped, therefore still lets a later service
		/// with the same options be rendered.
		/// </summary>
		private Result RenderOptionalInstructions(IAccountServiceCollection p_objAccountServices, ref bool p_bTitleInstructionsFlag)
		{
			Result result = Result.Success;

			IList<int> ServiceOptionsKeyList = new List<int>();

			GroupArea gaMoveOutInstructions = FindControl(m_MOVEOUTINSTRUCTIONSGroupArea) as GroupArea;
			if(gaMoveOutInstructions != null)
			{
				DynamicGUI gui = new DynamicGUI(gaMoveOutInstructions);
				if(gui != null)
				{
					gui.SetToDefaultParent();
						
					foreach(IAccountService iAccountService in p_objAccountServices)
					{
						if(!ServiceOptionsKeyList.Contains(iAccountService.ServiceOptions.ServiceOptionsKey))
						{
							if(iAccountService.ServiceOptions.Availability == ServiceAvailability.Optional &&
								iAccountService.StartDateTime <= Welririx.Core.ServerApplication.GetDateNow())
							{
								if((iAccountService.StopDateTime > Welririx.Core.ServerApplication.GetDateNow()) ||
									(iAccountService.StopDateTime == Welririx.Core.Business.NullDefault.DateTimeDefault))
								{
									bool bColorGroupAreaFlag = Welririx.Core.Business.NullDefault.BoolDefault;
									result += RenderServiceOptionsMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
										ref bColorGroupAreaFlag);
									
									if(result.IsSuccess)
									{
										result += RenderServiceFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}

									if(result.IsSuccess)
									{
										result += RenderQuantityFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}
								
									if(result.IsSuccess)
									{
										result += RenderGarbageFieldMoveOutNotes(iAccountService, gui, ref p_bTitleInstructionsFlag, 
											ref bColorGroupAreaFlag);
									}
									ServiceOptionsKeyList.Add(iAccountService.ServiceOptions.ServiceOptionsKey);
								}
							}
						}
					}
				}	
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Critical, "Move Out Instructions "+ 
					"Group Area not found in RenderOptionalInstructions().");			
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the instructions title area. It adds a left-aligned text template 760 wide that
		/// holds the bold heading, followed by one green help link for each "Instructions" help
		/// line. The template text gains one placeholder per link. With two help entries it grows
		/// from "{0} " to "{0} {1} " and then to "{0} {1} {2} ", so the heading stays at {0}.
		/// </summary>
		private Result CreateMoveOutInstructionsTitle()
		{
			Result result = Result.Success;

			GroupArea gaMoveOutInstructionsTitle = FindControl(m_MOVEOUTINSTRUCTIONSTITLEGroupArea) as GroupArea;
			if (gaMoveOutInstructionsTitle != null)
			{
				// Clearing first keeps a re-render from adding a second heading and a second set
				// of help links.
				gaMoveOutInstructionsTitle.Controls.Clear();
				DynamicGUI gui = new DynamicGUI(gaMoveOutInstructionsTitle);
				if (gui != null)
				{
					result += gui.AddTextTemplate(m_MOVEOUTINSTRUCTIONSTextTemplate, @"{0} ", 760, 
						DynamicGUI.ControlAlignment.Left, true);
					if(result.IsSuccess)
					{
						// Points later additions at the text template, so the heading and help
						// labels become its children.
						gui.SetParent(m_MOVEOUTINSTRUCTIONSTextTemplate);

						result += gui.AddLabel (m_MOVEOUTINSTRUCTIONSTITLELabel, @"<B/>" + @"MOVE OUT INSTRUCTIONS " , 
							Welririx.Core.Business.NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, 
							Welririx.Core.Business.NullDefault.StringDefault, true);
					}
				}

				if (result.IsSuccess)
				{
					IMoveOutHelpCollection iMoveOutHelpCollection = CompList.GetByID(m_MOVEOUTHELPS) as 
						IMoveOutHelpCollection;
				
					if (iMoveOutHelpCollection != null)
					{
						result += iMoveOutHelpCollection.LoadMoveOutHelp(MoveOutHelpLines.Instructions);
						if (result.IsSuccess)
						{
							string sTextTemplateText = @"{0} ";
											
							int iCounter = 1;	
							foreach (IMoveOutHelp iMoveOutHelp in iMoveOutHelpCollection)
							{
								sTextTemplateText = sTextTemplateText + @"{" + iCounter + @"} ";
								iCounter += 1;
								
								// The template text is reset inside the loop before each label is
								// added, so the placeholder count always equals the number of
								// labels attached so far.
								result += gui.SetTextTemplateText(m_MOVEOUTINSTRUCTIONSTextTemplate, sTextTemplateText);
								// The label ID joins the help key and the knowledge base key with
								// an underscore. This keeps IDs unique and carries both keys to
								// the OnClickHelpLink handler.
								result += gui.AddLabel(m_MOVEOUTINSTRUCTIONSHELPLabel + iMoveOutHelp.MoveOutHelpKey + @"_" + 
									iMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, @"<Font Color = Green>" + iMoveOutHelp.HelpLinkText  
									+ @"</Font>", "OnClickHelpLink", true, Welririx.UI.Web.DynamicGUI.ControlAlignment.Center, false, 0, 
									"Move Out Instructions Help Link", true);
							}
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, 
							"MoveOutHelp Collection is null in CreateMoveOutInstructionsTitle().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Critical, "Move Out Instructions " +
					"title Group Area not found in CreateMoveOutInstructionsTitle().");
			}
			return result;
		}

		/// <summary>
		/// Creates the titled color panel for one account service and makes it the insertion point
		/// for that service's notes. The panel ID is a prefix followed by the AccountServiceKey,
		/// and its title is the service name. The stored TitleBarColor value is cast straight to
		/// the panel's color enum.
		/// </summary>
		private Result CreateInstructionsColorGroupArea(DynamicGUI p_dgMoveOutInstructions, IAccountService p_objAccountService)
		{
			Result result = Result.Success;

			ColorGroupArea iMoveOutInstructionsColorGroupArea = null;
						
			result += this.CreateColorGroupArea(m_MOVEOUTINSTRUCTIONSColorGroupArea 
				+ p_objAccountService.AccountServiceKey.ToString(), 
				p_objAccountService.ServiceOptions.ServiceDefinition.Service, 
				(ColorGroupArea.TitleBarColor)p_objAccountService.ServiceOptions.TitleBarColor,
				out iMoveOutInstructionsColorGroupArea);

			if(result.IsSuccess)
			{
				// A Learn More button is added only when the service's move-out knowledge base key
				// is greater than 1. The button uses the same click handler as the title help
				// links.
				if (p_objAccountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey > 1)
				{
					Button btLearnMore = null;
					result += this.CreateButton(m_MOVEOUTLEARNMOREButton + p_objAccountService.AccountServiceKey.ToString(), 
						Welririx.Core.Business.NullDefault.StringDefault, "OnClickHelpLink", false,
						Welririx.Core.Business.NullDefault.StringDefault,
						@"Billing\Account\Move Out Account\LearnMore.gif",
						@"Billing\Account\Move Out Account\LearnMore_mouseover.gif", 
						@"Billing\Account\Move Out Account\LearnMore.gif", 
						@"Learn More Help Link on this Service", out btLearnMore);						
					
					if (result.IsSuccess)
					{
						// The knowledge base key travels with the button as its server rule
						// parameter. Registering the button ID in HeaderButtons places it in the
						// panel header.
						btLearnMore.ServerRuleParameter = 
							Welririx.Core.Converter.CastToString(p_objAccountService.ServiceOptions.MoveOutKnowledgeBase.KnowledgeBaseKey);
						iMoveOutInstructionsColorGroupArea.PositionedControls.Add(btLearnMore);
						iMoveOutInstructionsColorGroupArea.HeaderButtons.Add(m_MOVEOUTLEARNMOREButton + 
							p_objAccountService.AccountServiceKey.ToString());
					}
				}
				
				if (result.IsSuccess)
				{
					// The panel is attached at the group area's top level. Parent is then switched
					// to the new panel so the caller's next controls land inside it; the ID must
					// match the one used at creation.
					p_dgMoveOutInstructions.SetToDefaultParent();
					result += p_dgMoveOutInstructions.AddColorGroupArea(iMoveOutInstructionsColorGroupArea);
					p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + 
						p_objAccountService.AccountServiceKey.ToString());
				}
			}
			return result;
		}
			
		/// <summary>
		/// Renders a service's free-text move-out notes when they differ from the NullDefault
		/// string. The first service with notes in a pass creates the shared title and sets the
		/// title flag, so later services do not create it again. This method also creates the
		/// service's color panel and sets the color flag. Inside the panel it places a template
		/// keyed by ServiceOptionsKey that holds a 700-wide label with the notes.
		/// </summary>
		private Result RenderServiceOptionsMoveOutNotes(IAccountService p_objAccountService, DynamicGUI p_dgMoveOutInstructions, 
			ref bool p_bTitleInstructionsFlag, ref bool p_bColorGroupAreaFlag)
		{
			Result result = Result.Success;
			if (p_objAccountService.ServiceOptions.MoveOutNotes != Welririx.Core.Business.NullDefault.StringDefault)
			{
				if (!p_bTitleInstructionsFlag)
				{
					result += CreateMoveOutInstructionsTitle();					
					p_bTitleInstructionsFlag = true;
				}
					
				if (result.IsSuccess)
				{
					result += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
					// Set right after the creation attempt, whether or not it succeeded; later
					// renderers for this service read it to decide whether a panel already exists.
					p_bColorGroupAreaFlag = true;
					if (result.IsSuccess)
					{
						p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea+p_objAccountService.AccountServiceKey.ToString());

						result += p_dgMoveOutInstructions.AddTextTemplate( m_MOVEOUTSERVICEOPTIONSTextTemplate + 
							p_objAccountService.ServiceOptions.ServiceOptionsKey, @"{0} ", 760, DynamicGUI.ControlAlignment.Left,true);

						// Parent moves again into the template just added, so the notes label is
						// nested inside it rather than directly in the panel.
						p_dgMoveOutInstructions.SetParent(m_MOVEOUTSERVICEOPTIONSTextTemplate + 
							p_objAccountService.ServiceOptions.ServiceOptionsKey);

						if (result.IsSuccess)
						{
							result += p_dgMoveOutInstructions.AddLabel(m_MOVEOUTINSTRUCTIONSTEXTLabel + 
								p_objAccountService.ServiceOptions.ServiceOptionsKey,
								p_objAccountService.ServiceOptions.MoveOutNotes, Welririx.Core.Business.NullDefault.StringDefault, false, 
								DynamicGUI.ControlAlignment.Left, true, 700, Welririx.Core.Business.NullDefault.StringDefault, true);
						}		
					}
				}				
			}							 	
			return result;
		}
		#endregion


	}
}
