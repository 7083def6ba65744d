/*
 * Builds the occupant part of the move-out screen and copies the user's earlier choices onto the
 * move-to account and the forwarding-address contact. RenderOccupantPromptSection swaps in the
 * occupant prompt control. RenderOccupantDetails then lists the accounts at the move-to address
 * and hands off to the tenant or owner check, which sets the proceed flag that decides whether the
 * move-in date section appears. The tenant and owner link handlers repeat that decision when the
 * user clicks a link. FillAccount and FillForwardingAddress read the int array kept in state under
 * m_SVSELECTEDVALUESSTATUSArray, indexing it by LinksClicked values, the same values these methods
 * pass to KeepSelectedValuesStatus. Components such as the move-to account, the account contact
 * and the move-out setup come from CompList by ID, and every step adds its outcome to one Result.
 */
using System;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// Contains all the methods required to set up the
	/// screen and act as the interface between the GUI for the
	/// users and business objects.
	/// </summary>
	/// <stereotype>Applet</stereotype>
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet
	{
		/// <summary>
		/// Renders the sections on the page if an urer makes sure whether a tenant or and owner will be moving in.
		/// </summary>
		/// <param name="p_objMoveOutSetup">A reference to the MoveOutSetup component.</param>
		/// <param name="p_bYesLinkSelected">A reference to a flag which informs which link was clicked.</param>
		/// <param name="p_bProceedFurther">A bool value, returned back to the calling method to inform whether to proceed rendering of the rest of the sections on the UI or not.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result RenderOccupantPromptSection(IMoveOutSetup p_objMoveOutSetup, bool p_bYesLinkSelected,
			ref bool p_bProceedFurther)
		{
			// Each step's outcome is added to this Result with +=, and later steps check
			// IsSuccess, so once a step fails the rendering after it is skipped and the
			// accumulated result is returned.
			Result lobjResult = Result.Success;
			
			// Only the yes choice builds the occupant prompt; any other choice puts the blank
			// control into the fourth user-control slot instead.
			if(p_bYesLinkSelected == true)
			{
				//check to see if address level account fields exist on id custom link. 
				bool lbAllFieldsExist = true;
				// The flag starts true and is passed by ref, so CheckAddressAccountFieldsExist is
				// the only thing here that can turn it false.
				lobjResult += CheckAddressAccountFieldsExist(ref lbAllFieldsExist);
				if(lobjResult.IsSuccess)
				{
					// When the address-level account fields are missing, the create-account choice
					// is recorded as no and the caller is told to stop, and the occupant view is
					// never swapped in.
					if(lbAllFieldsExist == false)
					{
						lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
						p_bProceedFurther = false;
					}
					else
					{
						// The prompt control is swapped in first because RenderOccupantDetails
						// locates the gaTenantOrOwner group area with FindControl, and that area
						// only exists once this view is loaded.
						lobjResult += SwapView(m_MoveOutAccountUCC4, PagePath + "/MoveOutAccountOccupantPrompt.ascx");
						if(lobjResult.IsSuccess)
						{
							// The tenant or owner check inside RenderOccupantDetails sets
							// p_bProceedFurther, which decides the branch taken below.
							lobjResult += RenderOccupantDetails(ref p_bProceedFurther);
						}
						// Address alerts are shown only when the move-out setup enables them, and
						// only if everything before them succeeded.
						if (p_objMoveOutSetup.ShowMoveInAddressAlerts && lobjResult.IsSuccess)
						{
							lobjResult += RenderAddressAlerts();
						}
						if(lobjResult.IsSuccess)
						{
							// When the occupant check allows it, the move-in date section is
							// rendered and create-account is recorded as yes. Otherwise
							// create-account is recorded as no and the move-in date slot is left
							// as it is.
							if(p_bProceedFurther == true)
							{
								lobjResult += RenderMoveInDateSection(p_objMoveOutSetup, true);
								if(lobjResult.IsSuccess)
								{
									lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_YesLinkClicked);
								}
							}
							else
							{
								lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
							}
						}
					}
				}
			}
			else
			{
				lobjResult += SwapView(m_MoveOutAccountUCC4, PagePath + "/MoveOutAccountBlank.ascx");
			}

			return lobjResult;
		}
		
		/// <summary>
		/// Renders the sections which are required only if an occupant is either a tenant or an owner moving in. Here Move In date is displayed.
		/// </summary>
		/// <param name="p_objMoveOutSetup">A reference to the MoveOutSetup component.</param>
		/// <param name="p_bYesLinkSelected">A reference to a flag which informs which link was clicked.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result RenderMoveInDateSection(IMoveOutSetup p_objMoveOutSetup, bool p_bYesLinkSelected)
		{
			// Called with false, this blanks the fifth slot, which the tenant link handler does
			// when tenant services stop the flow.
			Result lobjResult = Result.Success;
			
			if(p_bYesLinkSelected == true)
			{
				// The move-in date view goes in first, then its edit box is filled, then the
				// bring-forward-contacts prompt is rendered, and each later step runs only if the
				// earlier one succeeded.
				lobjResult += SwapView(m_MoveOutAccountUCC5, PagePath + "/MoveOutAccountMoveInDate.ascx");
				if(lobjResult.IsSuccess)
				{
					lobjResult += RenderMoveInDateEditBox(p_objMoveOutSetup);
				}
				if(lobjResult.IsSuccess)
				{
					lobjResult += RenderBringForwardContactsPrompt(p_objMoveOutSetup);
				}
			}
			else
			{
				lobjResult += SwapView(m_MoveOutAccountUCC5, PagePath + "/MoveOutAccountBlank.ascx");
			}

			return lobjResult;
		}
		
		/// <summary>
		/// Renders the details of the current tenant if any, and an actual prompt to ask who is moving In.
		/// </summary>
		/// <param name="p_bCanProceedFurther">A bool value, returned back to the calling method to inform whether to render rest of the sections.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result RenderOccupantDetails(ref bool p_bCanProceedFurther)
		{
			Result lobjResult = Result.Success;
			// The move-to account's address key decides which accounts are listed and is passed on
			// to the tenant or owner check.
			IAccount lobjMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
			//tenant id check
			if(lobjMoveToAccount != null)
			{
				//get the list of all tenants available on this particular address
				IAccountCollection lobjAccounts = NewComponent(m_ACCOUNTSMoniker, CurrentUser) as IAccountCollection;
				if(lobjAccounts != null)
				{
					if(lobjResult.IsSuccess)
					{
						// All account statuses are loaded, so pending, active and prospective
						// occupants at the address all get a row.
						lobjResult += lobjAccounts.LoadAccountOnAddress(lobjMoveToAccount.Address.AddressKey, NullDefault.StringDefault, (AccountStatus)Welririx.Constants.AccountStatus.All);
					}
					if(lobjResult.IsSuccess)
					{
						GroupArea galTenantOrOwner = FindControl("gaTenantOrOwner") as GroupArea;
						if(galTenantOrOwner != null)
						{
							// The group area is cleared first so that rendering again, for example
							// after a postback, does not add duplicate rows.
							galTenantOrOwner.Controls.Clear();
							DynamicGUI ldgOccupants = new DynamicGUI(galTenantOrOwner);
							if(ldgOccupants != null)
							{
								if(lobjResult.IsSuccess)
								{
									// Rows are numbered from 1, and liNumber is incremented once
									// per account. With two accounts, templates get suffixes 1 and
									// 2, liNumber ends at 3, and 2 is passed to
									// RenderOccupantPrompt as the row count.
									int liNumber = 1;
									//build the template with the list of active accounts or prospective tenants if any
									if(lobjAccounts.Count > 0)
									{
										foreach(IAccount lobjCurAccount in lobjAccounts)
										{
											// The parent is reset to the group area before each
											// row, because the SetParent call below sends every
											// later label into the previous row's template. The
											// spacer, prompt-text and account-number labels are
											// then added to the row in that order.
											ldgOccupants.SetToDefaultParent();
											//counter 
											lobjResult += ldgOccupants.AddTextTemplate(
												m_OCCUPANTDETAILSTextTemplate + liNumber.ToString(), 
												"{0} {img:BulletImage.gif}{1} {2}", 700, false, 0, liNumber -1);
											if(lobjResult.IsSuccess)
											{
												ldgOccupants.SetParent(m_OCCUPANTDETAILSTextTemplate + liNumber.ToString());
												lobjResult += ldgOccupants.AddLabel(m_SPACERLabel + lobjCurAccount.AccountKey, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;", 
													NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, true, 0, 
													NullDefault.StringDefault, true);
											}
											if(lobjResult.IsSuccess)
											{
												// When the current responsible party is empty, the
												// customer name is shown instead. The name is
												// HTML-encoded, while the surrounding markup is
												// written raw.
												string lsResponsibleParty = lobjCurAccount.CurrentResponsibleParty.ResponsibleParty;
												if(lsResponsibleParty.Length <= 0)
												{
													lsResponsibleParty = lobjCurAccount.Customer;
												}
												// A pending account is described as moving in as the
												// next occupant on its move-in date. Any other
												// status is described as the current occupant.
												if(lobjCurAccount.Status == AccountStatus.Pending)
												{												
													lobjResult += ldgOccupants.AddLabel(m_OCCUPANTPROMPTTEXTLabel + lobjCurAccount.AccountKey, 
														System.Web.HttpUtility.HtmlEncode(lsResponsibleParty) + " is moving in as the next &nbsp;<B>" 
														+ lobjCurAccount.Occupant.ToLower() + "</B> on " + lobjCurAccount.MoveInDate.ToLongDateString() 
														+ " - Account # ", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, 
														false, 0, NullDefault.StringDefault, true);
												}
												else
												{
													lobjResult += ldgOccupants.AddLabel(m_OCCUPANTPROMPTTEXTLabel + lobjCurAccount.AccountKey, 
														System.Web.HttpUtility.HtmlEncode(lsResponsibleParty) + " is the current &nbsp;<B>" + lobjCurAccount.Occupant.ToLower() 
														+ "</B> - Account # ", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, 
														false, 0, NullDefault.StringDefault, true);
												}
											}
											if (lobjResult.IsSuccess)
											{
												// The label ID built here must match the one looked
												// up below. The account number is shown as a label
												// that is given the OnClickAccountNumberLink handler
												// name, and is then coloured blue.
												lobjResult += ldgOccupants.AddLabel("lblOccupantPromptTextAccount" + lobjCurAccount.AccountKey, Converter.CastToString(lobjCurAccount.Number), "OnClickAccountNumberLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
											}
											if(lobjResult.IsSuccess)
											{
												Label lblAccountNumber = this.FindControl("lblOccupantPromptTextAccount" + lobjCurAccount.AccountKey) as Label;
												if(lblAccountNumber != null)
												{
													lblAccountNumber.ForeColor = System.Drawing.Color.Blue;
												}
											}
											liNumber ++;
										}
									}
									
									{
										// This block runs even when the address has no accounts,
										// so the who-is-moving-in prompt is still rendered with a
										// row count of zero.
										string lsPromptWho;
										if(lobjResult.IsSuccess)
										{						
											lsPromptWho = NullDefault.StringDefault;
											// Only an exact "TENANT" answer takes the tenant path.
											// Any other value, including the empty default, takes
											// the owner path, and the matching occupant type is
											// then recorded.
											lobjResult += RenderOccupantPrompt(ldgOccupants, lobjMoveToAccount.Address.AddressKey, liNumber - 1, out lsPromptWho);
											if(lobjResult.IsSuccess)
											{
												if(lsPromptWho == "TENANT")
												{
													lobjResult += RenderTenantMovingIn(lobjMoveToAccount.Address.AddressKey, ref p_bCanProceedFurther);
													if(lobjResult.IsSuccess)
													{
														lobjResult += KeepSelectedValuesStatus(LinksClicked.OccupantType, m_TenantSelected);
													}
												}
												else
												{												
													lobjResult += RenderOwnerMovingIn(lobjMoveToAccount.Address.AddressKey, ref p_bCanProceedFurther);
													if(lobjResult.IsSuccess)
													{
														lobjResult += KeepSelectedValuesStatus(LinksClicked.OccupantType, m_OwnerSelected);
													}
												}
											}
										}
									}
								}
							}
							else
							{
								// Reported when the DynamicGUI for the group area comes back null.
								lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderOccupantDetails().");
							}
						}
						else
						{
							// Reported when the gaTenantOrOwner group area is not present in the
							// current view.
							lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
								"Could not find control in RenderOccupantDetails().");
						}
					}
				}
				else
				{
					lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						"Unable to create Account Collection component in RenderOccupantDetails().");
				}
			}
			else
			{
				// Without the move-to account, nothing is rendered and p_bCanProceedFurther keeps
				// the caller's value.
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null MoveToAccount component in RenderOccupantDetails().");
			}	
			return lobjResult;
		}
		
		/// <summary>
		/// Fills Account Information based on the previously made choices for occupant.
		/// </summary> 
		/// <param name="p_iMoveOutIdentitykey">A reference to the Move Out Account Identify Key.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result FillAccount(int p_iMoveOutIdentitykey)
		{
			Result lobjResult = Result.Success;
			// Works on the move-to account held in CompList, and changes it directly rather than
			// returning values.
			IAccount lobjAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
			if(lobjAccount != null)
			{
				object lobjSelectedValues = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
				if(lobjSelectedValues != null)
				{
					// If the state value is missing or is not an int array, the occupant is left
					// unchanged, but the customer is still copied below.
					int[] larrSelectedValuesStatus = lobjSelectedValues as int[];
					if(larrSelectedValuesStatus != null)
					{
						// The occupant type is applied only when the user both stays in the area
						// and chose to create an account.
						if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.StayingInArea)] == m_YesLinkClicked &&
							larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.CreateAccount)] == m_YesLinkClicked)
						{
							if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] == m_OwnerSelected)
							{
								lobjAccount.Occupant = "OWNER";
							}
							else if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] == m_TenantSelected)
							{
								lobjAccount.Occupant = "TENANT";
							}
							else if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] == m_NoOwnerOrTenantSelected)
							{
								// When neither owner nor tenant was selected, the occupant is
								// cleared and the array's create-account entry is set back to no.
								lobjAccount.Occupant = NullDefault.StringDefault;
								larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.CreateAccount)] = m_NoLinkClicked;
							}
						}
					}
				}
				
				if(lobjResult.IsSuccess)
				{
					// The customer is copied from the account contact's account. A missing account
					// contact is not treated as an error here.
					IAccountContact lobjAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
					if (lobjAccountContact != null)
					{
						lobjAccount.Customer =
							lobjAccountContact.Account.Customer;
					}
					
				}
			}
			else
			{
				// Only a missing move-to account is reported; FillAccount has no other error path.
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveToAccount component in FillAccount().");
			}
			return lobjResult;
		}

		/// <summary>
		/// Fills the forwarding address with a previously selected forwarding address option.
		/// </summary>
		/// <param name="p_objForwardingAddress">A reference to forwarding address information.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result FillForwardingAddress(IAccountContact p_objForwardingAddress)
		{
			Result lobjResult = Result.Success;
			
			// Fills the caller's contact object in place from the account contact in CompList; the
			// Result only reports a missing component or an address lookup failure.
			IAccountContact lobjAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
			if(lobjAccountContact != null)
			{
				// The account is assigned first because the last branch reads
				// p_objForwardingAddress.Account.CurrentSendBillTo.
				p_objForwardingAddress.Account = lobjAccountContact.Account;
				
				object lobjSelectedValues = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
				if(lobjSelectedValues != null)
				{
					int[] larrSelectedValuesStatus = lobjSelectedValues as int[];
					if(larrSelectedValuesStatus != null)
					{
						// When the user is not staying in the area, the whole address and every
						// phone and email field are copied from the current contact. The identity
						// comes from the account's responsible party.
						if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.StayingInArea)] == m_NoLinkClicked)
						{
							p_objForwardingAddress.Contact.Identity.IdentityKey = lobjAccountContact.Account.ResponsibleParty.IdentityKey;
							p_objForwardingAddress.Contact.ContactType.Code = lobjAccountContact.Contact.ContactType.Code;
							
							p_objForwardingAddress.Contact.AddressLine1 = lobjAccountContact.Contact.AddressLine1;
							p_objForwardingAddress.Contact.AddressLine2 = lobjAccountContact.Contact.AddressLine2;
							p_objForwardingAddress.Contact.City = lobjAccountContact.Contact.City;
							p_objForwardingAddress.Contact.State = lobjAccountContact.Contact.State;
							p_objForwardingAddress.Contact.PostalCode = lobjAccountContact.Contact.PostalCode;
							p_objForwardingAddress.Contact.Country = lobjAccountContact.Contact.Country;
							p_objForwardingAddress.Contact.DayPhone = lobjAccountContact.Contact.DayPhone;
							p_objForwardingAddress.Contact.EveningPhone = lobjAccountContact.Contact.EveningPhone;
							p_objForwardingAddress.Contact.FaxNumber = lobjAccountContact.Contact.FaxNumber;
							p_objForwardingAddress.Contact.PagerNumber = lobjAccountContact.Contact.PagerNumber;
							p_objForwardingAddress.Contact.PagerPIN = lobjAccountContact.Contact.PagerPIN;
							p_objForwardingAddress.Contact.MobileNumber = lobjAccountContact.Contact.MobileNumber;
							p_objForwardingAddress.Contact.EMailAddress = lobjAccountContact.Contact.EMailAddress;
						}
						else
						{
							// When the user is staying, the identity and contact type come from
							// the current send-bill-to contact, and the phones are still copied
							// from the current contact. The street address is chosen further down.
							p_objForwardingAddress.Contact.Identity.IdentityKey = lobjAccountContact.Account.CurrentSendBillTo.AddressContact.Identity.IdentityKey;
							p_objForwardingAddress.Contact.ContactType.Code = lobjAccountContact.Account.CurrentSendBillTo.AddressContact.ContactType.Code;
													
							p_objForwardingAddress.Contact.DayPhone = lobjAccountContact.Contact.DayPhone;
							p_objForwardingAddress.Contact.EveningPhone = lobjAccountContact.Contact.EveningPhone;
							p_objForwardingAddress.Contact.FaxNumber = lobjAccountContact.Contact.FaxNumber;
							p_objForwardingAddress.Contact.PagerNumber = lobjAccountContact.Contact.PagerNumber;
							p_objForwardingAddress.Contact.PagerPIN = lobjAccountContact.Contact.PagerPIN;
							p_objForwardingAddress.Contact.MobileNumber = lobjAccountContact.Contact.MobileNumber;
							p_objForwardingAddress.Contact.EMailAddress = lobjAccountContact.Contact.EMailAddress;
							
							// Seasonal fields are copied unless both seasonal address lines equal
							// NullDefault.StringDefault, so one filled line is enough to copy all
							// of them.
							if (!(lobjAccountContact.Contact.SeasonalAddressLine1 == NullDefault.StringDefault
								&& lobjAccountContact.Contact.SeasonalAddressLine2 == NullDefault.StringDefault))
							{
								p_objForwardingAddress.Contact.SeasonalAddressLine1 = lobjAccountContact.Contact.SeasonalAddressLine1;
								p_objForwardingAddress.Contact.SeasonalAddressLine2 = lobjAccountContact.Contact.SeasonalAddressLine2;
								p_objForwardingAddress.Contact.SeasonalCity = lobjAccountContact.Contact.SeasonalCity;
								p_objForwardingAddress.Contact.SeasonalState = lobjAccountContact.Contact.SeasonalState;
								p_objForwardingAddress.Contact.SeasonalPostalCode = lobjAccountContact.Contact.SeasonalPostalCode;
								p_objForwardingAddress.Contact.SeasonalCountry = lobjAccountContact.Contact.SeasonalCountry;
								p_objForwardingAddress.Contact.SeasonalDayPhone = lobjAccountContact.Contact.SeasonalDayPhone;
								p_objForwardingAddress.Contact.SeasonalEveningPhone = lobjAccountContact.Contact.SeasonalEveningPhone;
								p_objForwardingAddress.Contact.SeasonalFaxNumber = lobjAccountContact.Contact.SeasonalFaxNumber;
							}
							
							// A ForwardingAddress entry of 0 or 1 builds the address from the
							// move-to account's service address. Any other value uses the
							// account's current send-bill-to address.
							if(larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] == 0 
								|| larrSelectedValuesStatus[Converter.CastToInt(LinksClicked.ForwardingAddress)] == 1)
							{
								// If the move-to account is missing in this branch, the address
								// fields keep their earlier values and no error is added.
								IAccount lobjAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
								if(lobjAccount != null)
								{
									string lsAddressLine1 = NullDefault.StringDefault;
									string lsAddressLine2 = NullDefault.StringDefault;
									// The street is split into two contact lines through the ref
									// strings. City, state and postal code come from
									// GetAddressAttributes only if that split succeeded.
									lobjResult += lobjAccount.Address.ConvertStreetToContactStrings(ref lsAddressLine1, ref lsAddressLine2);
									if(lobjResult.IsSuccess)
									{
										p_objForwardingAddress.Contact.AddressLine1 = lsAddressLine1;
										p_objForwardingAddress.Contact.AddressLine2 = lsAddressLine2;
										string lsCity = NullDefault.StringDefault;
										string lsState = NullDefault.StringDefault;
										string lsPostalCode = NullDefault.StringDefault;
										lobjResult += GetAddressAttributes(lobjAccount.Address, out lsCity, out lsState, out lsPostalCode);
										if(lobjResult.IsSuccess)
										{
											p_objForwardingAddress.Contact.City = lsCity;
											p_objForwardingAddress.Contact.State = lsState;
											p_objForwardingAddress.Contact.PostalCode = lsPostalCode;
										}
									}
								}
							}
							else
							{
								// Country is copied only in this branch, along with the other
								// send-bill-to address fields.
								p_objForwardingAddress.Contact.AddressLine1 = p_objForwardingAddress.Account.CurrentSendBillTo.AddressLine1;
								p_objForwardingAddress.Contact.AddressLine2 = p_objForwardingAddress.Account.CurrentSendBillTo.AddressLine2;
								p_objForwardingAddress.Contact.City = p_objForwardingAddress.Account.CurrentSendBillTo.City;
								p_objForwardingAddress.Contact.State = p_objForwardingAddress.Account.CurrentSendBillTo.State;
								p_objForwardingAddress.Contact.Country = p_objForwardingAddress.Account.CurrentSendBillTo.Country;
								p_objForwardingAddress.Contact.PostalCode = p_objForwardingAddress.Account.CurrentSendBillTo.PostalCode;
							}
						}
					}
				}
			}
			else
			{
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact component in FillForwardingAddress().");
			}
			return lobjResult;
		}
		
		/// <summary>
		/// Event handler for when the tenant link is clicked.
		/// </summary>
		/// <returns>Invokes a Result Object.</returns>
		public Result OnClickTenantLinkOccupantPrompt()
		{
			Result lobjResult = Result.Success;
			// The move-out setup is required because the later sections read their section order
			// from it.
			IMoveOutSetup lobjMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(lobjMoveOutSetup != null)
			{
				// The tenant choice is recorded before any check runs, so it is stored even if the
				// tenant is then refused.
				lobjResult += KeepSelectedValuesStatus(LinksClicked.OccupantType, m_TenantSelected);
				// If the move-to account is missing, the flag keeps NullDefault.BoolDefault and
				// decides the branch below on that value.
				bool lbProceedFurther = NullDefault.BoolDefault;
				IAccount lobjAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
				if(lobjAccount != null)
				{
					if(lobjResult.IsSuccess)
					{
						lobjResult += RenderTenantMovingIn(lobjAccount.Address.AddressKey, ref lbProceedFurther);
					}
				}
				
				
				// This flag is checked even when an earlier step failed. The IsSuccess checks
				// inside each branch stop further work after a failure.
				if(lbProceedFurther == true)
				{
					if(lobjResult.IsSuccess)
					{
						// LoadMoveInTenantServices can clear the flag. When it does, the move-in
						// date section is blanked and create-account is recorded as no.
						lobjResult += LoadMoveInTenantServices(ref lbProceedFurther);
					}
					if(lbProceedFurther == true && lobjResult.IsSuccess)
					{
						lobjResult += RenderMoveInDateSection(lobjMoveOutSetup, true);
						if(lobjResult.IsSuccess)
						{
							// The preferences and services sections are placed using setup section
							// orders plus 5, an offset the owner handler uses as well.
							lobjResult += RenderAccountPreferencesSection(lobjMoveOutSetup, lobjMoveOutSetup.AccountPreferencesSectionOrder + 5);
						}
						
						if(lobjResult.IsSuccess)
						{
							lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_YesLinkClicked);
						}
						
					}
					else
					{
						lobjResult += RenderMoveInDateSection(lobjMoveOutSetup, false);
						if(lobjResult.IsSuccess)
						{
							lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
						}
					}
				}
				else
				{
					// A refused tenant gets the bottom sections for a user who is not moving in,
					// and create-account is recorded as no.
					lobjResult += RenderBottomSectionsWhenUserNotMovingIn(lobjMoveOutSetup, false);
					if(lobjResult.IsSuccess)
					{
						lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
					}
				}
					
				
				//is the linktext clicked being used as status.
				Label lblOccupantPromptOwner = this.FindControl(m_OCCUPANTPROMPTOWNERLabel) as Label;
				Label lblOccupantPromptTenant = this.FindControl(m_OCCUPANTPROMPTTENANTLabel) as Label;
				
				if(lobjResult.IsSuccess)
				{
					// When both prompt labels are found, the owner link is re-enabled, the tenant
					// link is disabled and styled bold blue to mark it as chosen. Otherwise the
					// helper does the restyling.
					if(lblOccupantPromptOwner != null && lblOccupantPromptTenant != null)
					{
						lblOccupantPromptOwner.InfoViewerEnabled = true;
						lblOccupantPromptTenant.InfoViewerEnabled = false;
						lblOccupantPromptTenant.CssClass = "BoldBlueText";
					}
					else
					{
						// Need to do extra processing to let the local link text turn bold blue
						lobjResult += ChangeTenantOwnerLinksOccupantPrompt(true);
					}
				}
				if(lobjResult.IsSuccess)
				{
					// The business-type services section is rendered after the link styling, using
					// an order of 5.
					lobjResult += RenderBusinessTypeServicesSection(5);
				}
			}
			else
			{
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in OnClickTenantLinkOccupantPrompt().");
			}
			
			return lobjResult;
		}
		
		/// <summary>
		/// Event handler for when the owner link is clicked.
		/// </summary>
		/// <returns>Invokes a Result Object.</returns>
		public Result OnClickOwnerLinkOccupantPrompt()
		{
			Result lobjResult = Result.Success;
			// This handler mirrors the tenant handler, but it does not load tenant services, it
			// renders the new-services section, and it always restyles the links through the
			// helper.
			IMoveOutSetup lobjMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(lobjMoveOutSetup != null)
			{
				lobjResult += KeepSelectedValuesStatus(LinksClicked.OccupantType, m_OwnerSelected);
				bool lbProceedFurther = NullDefault.BoolDefault;
				IAccount lobjAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
				if(lobjAccount != null)
				{
					if(lobjResult.IsSuccess)
					{
						lobjResult += RenderOwnerMovingIn(lobjAccount.Address.AddressKey, ref lbProceedFurther);
					}
				}
				// RenderOwnerMovingIn alone sets the flag here. There is no later services check
				// that can clear it, unlike the tenant path.
				if(lbProceedFurther == true)
				{					
					lobjResult += RenderMoveInDateSection(lobjMoveOutSetup, true);
					if(lobjResult.IsSuccess)
					{
						lobjResult += RenderAccountPreferencesSection(lobjMoveOutSetup, lobjMoveOutSetup.AccountPreferencesSectionOrder + 5);
					}
					if(lobjResult.IsSuccess)
					{
						lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_YesLinkClicked);
					}
					if(lobjResult.IsSuccess)
					{
						lobjResult += RenderNewServicesSection(lobjMoveOutSetup.NewAccountServicesSectionOrder + 5);
					}
				}
				else
				{
					lobjResult += RenderBottomSectionsWhenUserNotMovingIn(lobjMoveOutSetup, false);
					if(lobjResult.IsSuccess)
					{
						lobjResult += KeepSelectedValuesStatus(LinksClicked.CreateAccount, m_NoLinkClicked);
					}
				}
				
				//is the linktext clicked being used as status.
				
				if(lobjResult.IsSuccess)
				{
					// Passing false tells the helper which link was chosen; the tenant handler
					// passes true.
					lobjResult += ChangeTenantOwnerLinksOccupantPrompt(false);
				}
			}
			else
			{
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null MoveOutSetup component in OnClickOwnerLinkOccupantPrompt().");
			}
			return lobjResult;
		}
		
		/// <summary>
		/// Renders the details if there is already a tenant moving in.
		/// </summary>
		/// <param name="p_iAddressKey">A reference to the address key.</param>
		/// <param name="p_bCanProceedFurther">Returns flag indicating whether further rendering can be done.</param>
		/// <returns>Invokes a Result Object.</returns>
		private Result RenderTenantMovingIn(int p_iAddressKey, ref bool p_bCanProceedFurther)
		{
			Result lobjResult = Result.Success;
			
			// Decides whether a tenant may be added at this address and, when refused, renders the
			// reason message.
			IAccountCollection lobjAccounts = NewComponent(m_ACCOUNTSMoniker, CurrentUser) as IAccountCollection;
			if(lobjAccounts != null)
			{
				lobjResult += lobjAccounts.LoadAccountOnAddress(p_iAddressKey, NullDefault.StringDefault, (AccountStatus)Welririx.Constants.AccountStatus.All);
				if(lobjResult.IsSuccess && lobjAccounts.Count > 0)
				{
					bool bIsTenantMovingInOrExist = NullDefault.BoolDefault;
					bool bOwnerMovingInOrExist = NullDefault.BoolDefault;
					// A pending tenant sets the tenant flag. Any pending, active or prospective
					// owner sets the owner flag. An active tenant sets neither flag.
					foreach(IAccount lobjAccount in lobjAccounts)
					{
						if(lobjAccount.Status == AccountStatus.Pending && lobjAccount.Occupant.ToUpper() == "TENANT")
						{
							bIsTenantMovingInOrExist = true;
						}
						else if(lobjAccount.Status == AccountStatus.Pending || lobjAccount.Status == AccountStatus.Active || lobjAccount.Status == AccountStatus.Prospective)
						{
							if(lobjAccount.Occupant.ToUpper() == "OWNER")
							{
								bOwnerMovingInOrExist = true;
							}
						}
					}
					// A pending tenant blocks with the second-tenant message, and a missing owner
					// blocks with the no-owner message. For example, an active OWNER with a
					// pending TENANT is blocked, while an active OWNER with an active TENANT can
					// proceed.
					if(bIsTenantMovingInOrExist == true)
					{
						lobjResult += RenderSecondTenantMessage();
						if(lobjResult.IsSuccess)
						{
							// The flag is cleared only when the message rendered successfully; if
							// rendering fails, the caller's value is kept.
							p_bCanProceedFurther = false;
						}
					}
					else if(bOwnerMovingInOrExist == false)
					{
						lobjResult += RenderNoOwnerExistsOrMovingInMessage();
						if(lobjResult.IsSuccess)
						{
							p_bCanProceedFurther = false;
						}
					}
					else if(bOwnerMovingInOrExist == true && bIsTenantMovingInOrExist == false)
					{
						p_bCanProceedFurther = true;
					}
				}
				else
				{
					// This branch covers both an empty address and a failed load. After a failed
					// load no message is shown and the flag is left unchanged.
					if(lobjResult.IsSuccess)
					{
						lobjResult += RenderNoOwnerExistsOrMovingInMessage();
					}
					if(lobjResult.IsSuccess)
					{
						p_bCanProceedFurther = false;
					}
				}
			}
			else
			{
				lobjResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Unable to create AccountCollection component in RenderTenantMovingIn().");
			}
			return lobjResult;
		}
	}
}
