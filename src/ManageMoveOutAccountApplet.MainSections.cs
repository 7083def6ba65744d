using System;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.CRM;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Billing;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet
	{
		#region Private Methods
		/// <summary>
		/// Handles a click on an address. A failed service load stops everything, because each
		/// later step runs only on success. An address is used only when its services load and
		/// ValidateMoveToAddress keeps the flag set. Otherwise the sections are blanked, the state
		/// is recorded as CreateAccount and the move-to account is cleared.
		/// </summary>
		private Result OnClickLoadLink(int p_iAddressKey)
		{
			Result resReturn = Result.Success;
			bool bValidAddress = NullDefault.BoolDefault;

			resReturn += LoadServicesOnAddress(p_iAddressKey, out bValidAddress);
		
			if (resReturn.IsSuccess)
			{
				if (bValidAddress)
				{
					// Runs only when services loaded; the flag is passed by ref so this check can
					// still reject the address.
					resReturn += ValidateMoveToAddress(p_iAddressKey, ref bValidAddress);
				}
			}

			if (resReturn.IsSuccess)
			{
				if (bValidAddress)
				{
					//Execute normal functionality of the Load Link
					resReturn += OnClickLoadOrEditLink();
				}
				else
				{
					//The Address entered by the user does not have and services, So this is blank.
					resReturn += SwapBlankForInvalidAddress();

					if (resReturn.IsSuccess)
					{
						//Address is clicked and user cannot move to this address, so this is a create account. This should 
						//be kept in the state of create account.
						resReturn += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
					}

					//Clear the Move To Account which will be used by the user moving to
					if (resReturn.IsSuccess)
					{
						IAccount objAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

						if (objAccount != null)
						{
							resReturn += objAccount.Clear();
						}
					}
				}	
			}

			return resReturn;
		}
		
		/// <summary>
		/// Clear the UC's for display of invalid address. Address which could be intered and has no services.
		/// </summary>
		/// <returns></returns>
		private Result SwapBlankForInvalidAddress()
		{
			Result resReturn = Result.Success;

			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

			if (objMoveOutSetup != null)
			{
				// Only UCC3 to UCC11 are blanked here, built as "UCC" plus the index. The one at
				// MoveOutInstructionsSectionOrder + 5 keeps its view; for example, an order of 2
				// leaves UCC7 alone. UCC1 and UCC2 are never touched by this loop.
				for (int i = 3; i <= 11; i++)
				{
					if (objMoveOutSetup.MoveOutInstructionsSectionOrder + 5 != i)
					{
						resReturn += SwapView("UCC" + i, PagePath + "/MoveOutAccountBlank.ascx");
					}
				}
			}
			return resReturn;
		}

		/// <summary>
		/// Load services at the given address, determine whether it is a valid location in the area.
		/// </summary>
		/// <param name="p_iAddressKey"></param>
		/// <param name="p_bValidAddress"></param>
		/// <returns></returns>
		private Result LoadServicesOnAddress(int p_iAddressKey, out bool p_bValidAddress)
		{
			Result resReturn = Result.Success;
			// The out flag must be set on every path. It stays at the default when the component
			// cannot be created or Load fails, and becomes true only after a successful Load. The
			// number of services found is never checked here.
			p_bValidAddress = NullDefault.BoolDefault;
			
			IAddressServiceCollection objAddressServices = NewComponent(m_ADDRESSSERVICESMoniker, CurrentUser) as IAddressServiceCollection;

			if (objAddressServices != null)
			{
				objAddressServices.Address = p_iAddressKey;
				resReturn += objAddressServices.Load();

				if (resReturn.IsSuccess)
				{
					//a valid location
					p_bValidAddress = true;
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AddressServicesCollection component in LoadServicesOnAddress().");
			}

			return resReturn;
		}
		
		/// <summary>
		/// Render the move out address.
		/// </summary>
		/// <param name="p_objMoveOutSetup"></param>
		/// <returns></returns>
		private Result RenderMoveOutAddress(IMoveOutSetup p_objMoveOutSetup)
		{
			Result resReturn = Result.Success;

			GroupArea objGroupArea = FindControl(m_MOVEOUTADDRESSGroupArea) as GroupArea;
						
			if (objGroupArea != null)
			{							

				// The area is cleared first, so rendering again does not add a second set of
				// controls with the same ids.
				objGroupArea.Controls.Clear();


				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{	
					
					IAccountContact objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

					//Render if the Account Contact is not null.
					if (objAccountContact != null)
					{
						string sCombinedAddress = NullDefault.StringDefault;

						//Combine the Address and get just the Address edit box data.
						if (resReturn.IsSuccess)
						{
							resReturn += objAccountContact.Account.Address.AsString(ref sCombinedAddress);
						}

						//Display the label of the address
						if (resReturn.IsSuccess)
						{
							// The label text holds raw <B> markup, so only the address itself is
							// HTML-encoded. Address text is then shown as text and cannot add
							// markup.
							resReturn += objDynamicGUI.AddLabel(m_MOVEOUTADDRESSLabel, "Service address is <B> " + System.Web.HttpUtility.HtmlEncode(sCombinedAddress) + " </B>", true, "Address", NullDefault.StringDefault, true, 0, 0, 0);
						}
					}
					else
					{
						resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact component in RenderMoveOutAddress().");
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderMoveOutAddress().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderMoveOutAddress().");
			}

			return resReturn;
		}

		/// <summary>
		/// Render the move out section.
		/// </summary>
		/// <param name="p_objMoveOutSetup"></param>
		/// <returns></returns>
		private Result RenderMoveOutDateSection(IMoveOutSetup p_objMoveOutSetup)
		{
			Result resReturn = Result.Success;

			GroupArea objGroupArea = FindControl(m_MOVEOUTDATEGroupArea) as GroupArea;
						
			if (objGroupArea != null)
			{							
				objGroupArea.Controls.Clear();

				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{

					//Control added the the move out date
					resReturn += objDynamicGUI.AddEditBox(
						m_MOVEOUTDATEEditBox,										// identifier
						NullDefault.StringDefault,									// boundproperty key
						false,										// multiline
						10,											// maximum
						NullDefault.StringDefault,								// mask
						"AccountContact.Account.MoveOutDate",		// bound property name
						EditBox.TextFormats.Normal,					// text
						true,										// allow editing
						true,										// allow required,
						(p_objMoveOutSetup.MoveOutDatePrompt.Length * 7) + 99,								// control width
						"99/99/9999",								// editmask
						"1/1/1753",									// validation mask
						NullDefault.StringDefault,								//Mandatory message.
						NullDefault.StringDefault,								// validation error message
						p_objMoveOutSetup.MoveOutDatePrompt,		// tool tip text
						"Move Out Date",								// tool tip title
						p_objMoveOutSetup.MoveOutDatePrompt.Length * 7,										// label width (parameter not used, will be removed)
						false,										// display on separate line (parameter not used, will be removed)
						0,											// label id
						0);										// object id

					//Adding the Text Template which can have given width.
					if (resReturn.IsSuccess)
					{
						// "ttMoveOutDate" is used three times: created here, made parent next, and
						// passed to LoadHelpLinks. All three must match.
						resReturn += objDynamicGUI.AddTextTemplate("ttMoveOutDate", "{0}", m_MOVEOUTDATEWidth, DynamicGUI.ControlAlignment.Left, false );
					}

					//Setting Text template as parent
					if (resReturn.IsSuccess)
					{
						// From here on the spacer label and the help links are added inside the
						// template instead of the group area.
						objDynamicGUI.SetParent("ttMoveOutDate");
					}

					//Adding a space between the Move Out Date and the Help links.
					if (resReturn.IsSuccess)
					{
						resReturn += objDynamicGUI.AddLabel("lblMoveOutDateSpace", "&nbsp;", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault);
					}

					//Load Help Links 
					if (resReturn.IsSuccess)
					{
						resReturn += LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveOutHelpLine, 1, "ttMoveOutDate" );
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderMoveOutDateSection().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderMoveOutDateSection().");
			}
			
			return resReturn;
		}

	
		/// <summary>
		/// Load the move in setup
		/// </summary>
		/// <returns></returns>
		private Result LoadMoveInSetup()
		{
			Result resReturn = Result.Success;

			IMoveInSetupCollection objMoveInSetups = NewComponent(m_MOVEINSETUPSMoniker,CurrentUser) as IMoveInSetupCollection;

			if (objMoveInSetups != null)
			{
				resReturn += objMoveInSetups.Load();
						
				if (resReturn.IsSuccess)
				{
					// With no move-in setup the user gets a message and the modal view is closed,
					// but only if the message was shown without error.
					if (objMoveInSetups.Count > 0)
					{
						IMoveInSetup objMoveInSetup = CompList.GetByID(m_MOVEINSETUP) as IMoveInSetup;

						if (objMoveInSetup != null)
						{								
							// The first setup is copied into the component held in CompList, so
							// other sections read the same values. Empty prompts are filled only
							// after the copy has succeeded.
							resReturn += objMoveInSetup.CopyFrom(objMoveInSetups[0] as IMoveInSetup);

							if (resReturn.IsSuccess)
							{
								//Treat empty prompts and return the updated prompts.
								resReturn += SetMoveInSetupPrompts(ref objMoveInSetup);
							}

						}
						else
						{
							resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveInSetup component in LoadMoveInSetup().");
						}
					}
					else
					{
						resReturn += DisplayMessage("RequiredMoveInSetup", NullDefault.StringDefault); 
						if (resReturn.IsSuccess)
						{
							resReturn += CloseModalView();
						}
					}
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveInSetup component in LoadMoveInSetup().");
			}

			return resReturn;
		}

		/// <summary>
		/// Load the move out setup
		/// </summary>
		/// <param name="p_objMoveOutSetup">Object to return of type Move Out Setup</param>
		/// <returns></returns>
		private Result LoadMoveOutSetup(IMoveOutSetup p_objMoveOutSetup)
		{
			Result resReturn = Result.Success;

			IMoveOutSetupCollection objMoveOutSetupCollection = NewComponent(m_MOVEOUTSETUPSMoniker,CurrentUser) as IMoveOutSetupCollection;

			if (objMoveOutSetupCollection != null)
			{
				resReturn += objMoveOutSetupCollection.Load();					

				if (resReturn.IsSuccess)
				{
					if (objMoveOutSetupCollection.Count > 0)
					{
						resReturn += p_objMoveOutSetup.CopyFrom(objMoveOutSetupCollection[0] as IMoveOutSetup);

						if (resReturn.IsSuccess)
						{
							//Treat empty prompts and return the updated prompts.
							resReturn += SetMoveOutSetupPrompts(ref p_objMoveOutSetup);
						}

					}
					else
					{
						// Same handling as move-in: without any setup the view closes once the
						// message succeeds.
						resReturn += DisplayMessage("RequiredMoveOutSetup", NullDefault.StringDefault); 
						if (resReturn.IsSuccess)
						{
							resReturn += CloseModalView();
						}
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load Move Out Setup Collection in LoadMoveOutSetup().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Move Out Setup Collection component is null in LoadMoveOutSetup().");
			}
			
			return resReturn;
		}

		/// <summary>
		/// Render the move out setup prompts with given MoveOutSetup.
		/// </summary>
		/// <param name="p_objMoveOutSetup">MoveOutSetup component to use to render the prompts.</param>
		/// <param name="p_bRenderStayingInAreaSection">Flag to indicate whether the Staying in Area Selection should happen.</param>
		/// <returns></returns>
		private Result RenderMoveOutSetup(IMoveOutSetup p_objMoveOutSetup, bool p_bRenderStayingInAreaSection)
		{
			// Order matters. Address, date and the optional staying-in-area prompt are built
			// first, then RenderUserControls runs. The configuration swaps come last, after
			// whatever that call sets up.
			Result resReturn = Result.Success;

			//Render Move Out Address.
			resReturn += RenderMoveOutAddress(p_objMoveOutSetup);

			//Start date.
			if (resReturn.IsSuccess)
			{
				resReturn += RenderMoveOutDateSection(p_objMoveOutSetup);
			}
			
			if (resReturn.IsSuccess)
			{
				if (p_bRenderStayingInAreaSection)
				{
					resReturn += RenderStayingInAreaPrompt(p_objMoveOutSetup);
				}
			}

			//Display the UC's.
			if (resReturn.IsSuccess)
			{
				resReturn += RenderUserControls();
			}
			
			if (resReturn.IsSuccess)
			{
				// If the staying-in-area section is not rendered, the default setting is never
				// looked at.
				if (!p_bRenderStayingInAreaSection)
				{
					resReturn += RenderWithoutStayingInAreaConfiguration();
				}
				else if (p_objMoveOutSetup.StayInAreaDefault)
				{
					resReturn += RenderStayingInAreaDefaultYesConfigurationSetting();
				}
				else
				{
					resReturn += RenderStayingInAreaDefaultNoConfigurationSetting();
				}
			}
		
			return resReturn;
		}

		/// <summary>
		/// Renders based on the "No" click.
		/// </summary>
		/// <param name="p_bNoLinkClicked"></param>
		/// <returns></returns>
		private Result RenderNoStayingInAreaConfiguration(bool p_bNoLinkClicked)
		{
			Result resReturn = Result.Success;

			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

			if (objMoveOutSetup != null)
			{	
				// Every UC is blanked before the chosen views are swapped back in, so no view from
				// the Yes configuration stays on screen.
				resReturn += SwapBlankPage();	
				
				if (resReturn.IsSuccess)
				{

					//Clear the forwarding Address & Go to account must be cleared which are set for Yes config.
					if (resReturn.IsSuccess)
					{
						IAccountContact objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

						if (objAccountContact != null)
						{
							// Forwarding data set while the Yes configuration was shown is cleared
							// before the No layout is built.
							resReturn += ClearForwardingContactInformation(objAccountContact);						
						}
					}



					//Render according to the Orders.
					if (objMoveOutSetup.FowardingContactSectionOrder < objMoveOutSetup.MoveOutInstructionsSectionOrder)
					{
						resReturn += SwapView(m_MoveOutAccountUCC1, PagePath + "/MoveOutAccountForwardingContactInformation.ascx");
							
						if (resReturn.IsSuccess)
						{
							resReturn += RenderForwardingContactInformationHeading();							
						}

						if (resReturn.IsSuccess)
						{
							resReturn += RenderMoveOutInstructionSection(objMoveOutSetup, 2);
						}
					}
					else
					{
						resReturn += RenderMoveOutInstructionSection(objMoveOutSetup, 1);
						
						if (resReturn.IsSuccess)
						{
							resReturn += SwapView(m_MoveOutAccountUCC2, PagePath + "/MoveOutAccountForwardingContactInformation.ascx");
							
							if (resReturn.IsSuccess)
							{
								resReturn += RenderForwardingContactInformationHeading();
							}
						}
					}

					if (resReturn.IsSuccess)
					{
						// The link title changes only when this came from a click on the No link,
						// not when it is called for rendering alone.
						if (p_bNoLinkClicked)
						{
							resReturn += ChangeYesNoStayingInAreaLinkTitle(true);
						}
					}

					//Set the Forwading address to 1 to enable a valid Forwarding contact displayed-
					//unless user selects options to create a new address.
					if (resReturn.IsSuccess)
					{
						IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

						if (objMoveToAccount != null)
						{
							objMoveToAccount.Address.AddressKey = 1;//Load Forwarding address with Character Address
						}
					}
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in RenderNoStayingInAreaConfiguration().");
			}

			return resReturn;
		}

		/// <summary>
		/// Renders without the staying in area configuration.
		/// </summary>
		/// <returns></returns>
		private Result RenderWithoutStayingInAreaConfiguration()
		{
			//This method is used to Set the Other UC's based on the order of the No and Yes.
			//This does not have a link since it is a From a Existing Move Out Setup.

			Result resReturn = Result.Success;

			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

			if (objMoveOutSetup != null)
			{
				resReturn += SwapBlankPage();

				if (resReturn.IsSuccess)
				{
					//Render according to the Orders.

					if (objMoveOutSetup.FowardingContactSectionOrder < objMoveOutSetup.MoveOutInstructionsSectionOrder)
					{
						resReturn += SwapView(m_MoveOutAccountUCC1, PagePath + "/MoveOutAccountForwardingContactInformation.ascx");

						if (resReturn.IsSuccess)
						{
							resReturn += RenderForwardingContactInformationHeading();
						}

						if (resReturn.IsSuccess)
						{
							resReturn += RenderMoveOutInstructionSection(objMoveOutSetup, 2);
						}

					}
					else
					{
						resReturn += RenderMoveOutInstructionSection(objMoveOutSetup, 1);

						if (resReturn.IsSuccess)
						{
							resReturn += SwapView(m_MoveOutAccountUCC2, PagePath + "/MoveOutAccountForwardingContactInformation.ascx");
						}

						if (resReturn.IsSuccess)
						{
							resReturn += RenderForwardingContactInformationHeading();
						}
					}
					//Set the Forwading address to 1 to enable a valid Forwarding contact displayed.
					if (resReturn.IsSuccess)
					{
						IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

						if (objMoveToAccount != null)
						{
							// Runs on every call, so any address key set earlier on the move-to
							// account is replaced.
							objMoveToAccount.Address.AddressKey = 1;//Load Forwarding address with Character Address
						}
					}
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in RenderWithoutStayingInAreaConfiguration().");
			}

			return resReturn;
		}

		/// <summary>
		/// Switches all UCs of the component to a blank UC.
		/// </summary>
		/// <returns></returns>
		private Result SwapBlankPage()
		{
			Result resReturn = Result.Success;

			resReturn += SwapView(m_MoveOutAccountUCC1, PagePath + "/MoveOutAccountBlank.ascx");
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC2, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC3, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC4, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC5, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC6, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC7, PagePath + "/MoveOutAccountBlank.ascx");
			}
			
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC8, PagePath + "/MoveOutAccountBlank.ascx");
			}
			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC9, PagePath + "/MoveOutAccountBlank.ascx");
			}

			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC10, PagePath + "/MoveOutAccountBlank.ascx");
			}

			if (resReturn.IsSuccess)
			{
				resReturn += SwapView(m_MoveOutAccountUCC11, PagePath + "/MoveOutAccountBlank.ascx");
			}

			return resReturn;
		}

		/// <summary>
		/// Load the knowledgebase item with knowledgebasekey.
		/// </summary>
		/// <param name="p_iKnowledgeBaseKey"></param>
		/// <returns></returns>
		private Result DisplayKnowledgebaseDetails(int p_iKnowledgeBaseKey)
		{
			Result resReturn = Result.Success;

			IKnowledgeBase objKnowledgeBase = NewComponent(m_KNOWLEDGEBASEMoniker, CurrentUser) as IKnowledgeBase;

			if (objKnowledgeBase != null)
			{
				objKnowledgeBase.KnowledgeBaseKey = p_iKnowledgeBaseKey;

				resReturn += objKnowledgeBase.LoadByKey();

				if (resReturn.IsSuccess)
				{
					if (!resReturn.IsNoDataFound)
					{
						//Display the knowledgebase details.
						resReturn += OpenKnowledgeBaseHelpLink(ref objKnowledgeBase);
					}
					else
					{
						resReturn += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "No data found for knowledgebase in DisplayKnowledgebaseDetails().");
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load failed for knowledgebase in DisplayKnowledgebaseDetails().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null component for KnowledgeBase in DisplayKnowledgebaseDetails().");
			}

			return resReturn;
		}

		/// <summary>
		/// Opens a new browser window for the help window
		/// </summary>
		/// <param name="p_sKnowledgeBaseURL"></param>
		/// <returns></returns>
		private Result OpenBrowserWindow(string p_sKnowledgeBaseURL)
		{
			Result resReturn = Result.Success;

			// The help window opens at a fixed 800 by 600.
			resReturn += Page.AddCommand(new CmdOpenChildBrowser(p_sKnowledgeBaseURL, 800, 600));

			return resReturn;
		}

		/// <summary>
		/// Opens the help link according to the type of the knowledgebase item.
		/// </summary>
		/// <param name="p_objKnowledgeBase"></param>
		/// <returns></returns>
		private Result OpenKnowledgeBaseHelpLink(ref IKnowledgeBase p_objKnowledgeBase)
		{
			// Website data is opened as given. File and intranet paths are trimmed and backslashes
			// become forward slashes, so "a\b.txt" opens as "a/b.txt". Messages are filtered,
			// written back to Text, then shown. Any other type does nothing and returns success.
			Result resReturn = Result.Success;
		
			//Switch based on the type of link clicked
			switch(p_objKnowledgeBase.Type)
			{
				case Welririx.CRM.Type.WebSite:
					resReturn += OpenBrowserWindow(p_objKnowledgeBase.AttachedData);
					break;
				case Welririx.CRM.Type.File:
				case Welririx.CRM.Type.Intranet:
					resReturn += OpenBrowserWindow(p_objKnowledgeBase.AttachedData.Trim().Replace(@"\", "/"));
					break;
				case Welririx.CRM.Type.Message:
					p_objKnowledgeBase.Text = p_objKnowledgeBase.GetFilteredText();
					resReturn += OpenTextWindow(p_objKnowledgeBase.Text);
					break;
			}
			return resReturn;
		}

		/// <summary>
		/// Opens a Message Box window to display the text in the KnowlegeBase.
		/// </summary>
		/// <param name="p_sKnowledgeBaseText"></param>
		/// <returns></returns>
		private Result OpenTextWindow(string p_sKnowledgeBaseText)
		{
			Result resReturn = Result.Success;
			
			resReturn += OpenMessageBox(p_sKnowledgeBaseText, CmdShowMessageBox.MessageBoxType.OK,800,600,true,"Move Out Account", NullDefault.StringDefault );
			
			return resReturn;
		}

		/// <summary>
		/// Renders the Forwarding Contact Information heading.
		/// </summary>
		/// <returns></returns>
		private Result RenderForwardingContactInformationHeading()
		{
			Result resReturn = Result.Success;

			// This direct cast throws if the control is of another type; only a missing control
			// reaches the else branch.
			GroupArea objGroupArea = (GroupArea)FindControl(m_FORWARDINGCONTACTINFORMATIONHEADINGGroupArea);
						
			if (objGroupArea != null)
			{							
				objGroupArea.Controls.Clear();

				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{
					// Parent is reset first so the template lands in the group area, and it then
					// becomes the parent of the title and help links.
					objDynamicGUI.SetToDefaultParent();

					resReturn += objDynamicGUI.AddTextTemplate( m_FORWARDINGCONTACTINFORMATIONHEADINGTextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Strech, true);

					if (resReturn.IsSuccess)
					{
						objDynamicGUI.SetParent(m_FORWARDINGCONTACTINFORMATIONHEADINGTextTemplate);

						resReturn += objDynamicGUI.AddLabel(m_FORWARDINGCONTACTINFORMATIONTITLELabel, "<B>FORWARDING CONTACT INFORMATION</B>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault);

						if (resReturn.IsSuccess)
						{
							resReturn += LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveOutHelpLine7, 1, m_FORWARDINGCONTACTINFORMATIONHEADINGTextTemplate );
						}
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderForwardingContactInformationHeading().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderForwardingContactInformationHeading().");
			}

			return resReturn;
		}

		/// <summary>
		/// Renders the Confirm Contact Information heading for Account Contact Information.
		/// </summary>
		/// <returns></returns>
		private Result RenderConfirmContactInformationHeading()
		{
			Result resReturn = Result.Success;

			GroupArea objGroupArea = (GroupArea)FindControl(m_CONFIRMCONTACTINFORMATIONHEADINGGroupArea);
						
			if (objGroupArea != null)
			{							
				objGroupArea.Controls.Clear();

				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{
					objDynamicGUI.SetToDefaultParent();

					resReturn += objDynamicGUI.AddTextTemplate( m_CONFIRMCONTACTINFORMATIONHEADINGTextTemplate, "{0}", 760, DynamicGUI.ControlAlignment.Strech, true);

					if (resReturn.IsSuccess)
					{
						objDynamicGUI.SetParent(m_CONFIRMCONTACTINFORMATIONHEADINGTextTemplate);

						resReturn += objDynamicGUI.AddLabel(m_CONFIRMCONTACTINFORMATIONTITLELabel, "<B>CONFIRM CONTACT INFORMATION</B>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault);

						if (resReturn.IsSuccess)
						{
							resReturn += LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveOutHelpLine8, 1, m_CONFIRMCONTACTINFORMATIONHEADINGTextTemplate );
						}
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderConfirmContactInformationHeading().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderConfirmContactInformationHeading().");
			}

			return resReturn;
			
		}

		/// <summary>
		/// Builds the account preferences heading like the other headings, but its template is 700
		/// wide instead of 760.
		/// </summary>
		private Result RenderAccountPreferencesHeading()
		{
			Result resReturn = Result.Success;

			GroupArea objGroupArea = (GroupArea)FindControl(m_ACCOUNTPREFERENCESHEADINGGroupArea);
						
			if (objGroupArea != null)
			{							
				objGroupArea.Controls.Clear();

				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{
					objDynamicGUI.SetToDefaultParent();

					resReturn += objDynamicGUI.AddTextTemplate( m_ACCOUNTPREFERENCESHEADINGTextTemplate, "{0}",700,  DynamicGUI.ControlAlignment.Strech, true);

					if (resReturn.IsSuccess)
					{
						objDynamicGUI.SetParent(m_ACCOUNTPREFERENCESHEADINGTextTemplate);

						resReturn += objDynamicGUI.AddLabel(m_ACCOUNTPREFERENCESTITLELabel, "<B>ACCOUNT PREFERENCES</B>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault);

						if (resReturn.IsSuccess)
						{
							resReturn += LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveOutHelpLine11, 1, m_ACCOUNTPREFERENCESHEADINGTextTemplate );
						}

					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderAccountPreferencesHeading().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderAccountPreferencesHeading().");
			}

			return resReturn;
			
		}

		/// <summary>
		/// Renders the Forwarding Information heading for Recurring Schedule.
		/// </summary>
		/// <returns></returns>
		private Result RenderForwardingInformationHeading()
		{
			Result resReturn = Result.Success;

			GroupArea objGroupArea = (GroupArea)FindControl(m_FORWARDINGINFORMATIONGroupArea);
						
			if (objGroupArea != null)
			{							
				objGroupArea.Controls.Clear();

				DynamicGUI objDynamicGUI = new DynamicGUI(objGroupArea);

				if (objDynamicGUI != null)
				{
					objDynamicGUI.SetToDefaultParent();

					resReturn += objDynamicGUI.AddTextTemplate( m_FORWARDINGINFORMATIONHEADINGTextTemplate, "{0}",760,  DynamicGUI.ControlAlignment.Strech, true);

					if (resReturn.IsSuccess)
					{
						objDynamicGUI.SetParent(m_FORWARDINGINFORMATIONHEADINGTextTemplate);

						resReturn += objDynamicGUI.AddLabel(m_FORWARDINGINFORMATIONTITLELabel, "<B>FORWARDING INFORMATION</B>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault);

						if (resReturn.IsSuccess)
						{
							resReturn += LoadHelpLinks(objDynamicGUI, MoveOutHelpLines.MoveOutHelpLine10, 1, m_FORWARDINGINFORMATIONHEADINGTextTemplate );
						}
					}
				}
				else
				{
					resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderForwardingInformationHeading().");
				}
			}
			else
			{
				resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderForwardingInformationHeading().");
			}

			return resReturn;
			
		}
		#endregion
	}
}
