/*
 * Builds the forwarding, contact-confirmation, seasonal-address and move-in-date parts of the
 * move-out page, and the HTML or one-line address strings they display. The address data comes
 * from the account contact and move-to account components kept in CompList, or from a send-bill-to
 * or address component loaded by key. The Render methods swap a user control into a "UCC" slot or
 * a decorated slot, then fill it with headings, prompts, options or dynamic controls. Each method
 * adds every step's Result with +=, and later steps run only while IsSuccess stays true.
 */
using System;
using System.Text;
using System.Web.UI;

using Welririx.Core;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;

using Welririx;

namespace Welririx.Billing
{   
    public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
    {
        /// <summary>
        /// Load information for forwarding.
        /// </summary>
        private Result LoadConfirmForwardingInformationForNoLinkClicked(ref string p_sAddress, bool p_bStayInAreaClicked)
        {
            // The running result starts as success. A failure anywhere below stops the later
            // steps, and the accumulated result goes back to the caller with p_sAddress possibly
            // unchanged.
            Result l_enmResult                  = Result.Success;

            // The account contact is shared with the other methods through the component list. A
            // missing entry, or one of another type, becomes null through the as cast and ends in
            // the error result at the bottom.
            IAccountContact l_objAccountContact  = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

            if (l_objAccountContact != null)
            {
                // In the stay-in-area case, the address comes from the move-to account's service
                // address or from the current send-bill-to record. Otherwise the contact's own
                // address is used, falling back to the send-bill-to record.
                if (p_bStayInAreaClicked == true)
                {
                    // Equal identity keys mean bills go to the responsible party, so the move-to
                    // account's address is shown. Different keys mean bills go elsewhere, so the
                    // existing send-bill-to address is kept.
                    if (l_objAccountContact.Account.CurrentSendBillTo.AddressContact.Identity.IdentityKey == l_objAccountContact.Account.ResponsibleParty.IdentityKey)
                    {
                        // If no move-to account is in the component list, p_sAddress keeps the
                        // caller's value and the result stays successful.
                        IAccount l_objAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
                        if (l_objAccount != null)
                        {
                            string l_sStreetLine1 = NullDefault.StringDefault;
                            string l_sStreetLine2 = NullDefault.StringDefault;
                            // The account address is turned into the two street-line strings a
                            // contact address uses. If this fails, the city lookup and string
                            // building are skipped.
                            l_enmResult += l_objAccount.Address.ConvertStreetToContactStrings(ref l_sStreetLine1, ref l_sStreetLine2);

                            if (l_enmResult.IsSuccess == true)
                            {
                                string l_sCity = NullDefault.StringDefault;
                                string l_sState = NullDefault.StringDefault;
                                string l_sPostalCode = NullDefault.StringDefault;
                                // GetAddressAttributes fills city, state and postal code through
                                // out parameters. Its failure also leaves p_sAddress as passed in.
                                l_enmResult += GetAddressAttributes(l_objAccount.Address, out l_sCity, out l_sState, out l_sPostalCode);

                                if (l_enmResult.IsSuccess == true)
                                {
                                    // Lines are separated by <BR>, and every line after the first
                                    // is indented by eleven &nbsp; entities. The second street
                                    // line and its <BR> are dropped when it equals the empty
                                    // default. Example: "12 Oak St", empty, "Ames", "IA", "50010"
                                    // gives "12 Oak St<BR>" + indent + "Ames, IA 50010".
                                    p_sAddress = l_sStreetLine1
                                                 + "<BR>"
                                                 + (l_sStreetLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_sStreetLine2 + "<BR>")
                                                 + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                                 + l_sCity
                                                 + ", "
                                                 + l_sState
                                                 + " "
                                                 + l_sPostalCode;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The bill-to record here belongs to someone other than the responsible
                        // party, so its send-to name lines come first, then the street lines, then
                        // city, state and postal code. Each optional second line is left out when
                        // empty.
                        p_sAddress = l_objAccountContact.Account.CurrentSendBillTo.SendToLine1
                                     + "<BR>"
                                     + (l_objAccountContact.Account.CurrentSendBillTo.SendToLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objAccountContact.Account.CurrentSendBillTo.SendToLine2 + "<BR>")
                                     + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                     + l_objAccountContact.Account.CurrentSendBillTo.AddressLine1
                                     + "<BR>"
                                     + (l_objAccountContact.Account.CurrentSendBillTo.AddressLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objAccountContact.Account.CurrentSendBillTo.AddressLine2 + "<BR>")
                                     + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                     + l_objAccountContact.Account.CurrentSendBillTo.City
                                     + ", "
                                     + l_objAccountContact.Account.CurrentSendBillTo.State
                                     + " "
                                     + l_objAccountContact.Account.CurrentSendBillTo.PostalCode;
                    }
                }
                else 
                {
                    // A contact with a non-empty first street line shows its own address.
                    // Otherwise the current send-bill-to address is shown in the same layout as
                    // the branch above.
                    if (l_objAccountContact.Contact.AddressLine1.Length > 0)
                    {
                        p_sAddress = l_objAccountContact.Contact.AddressLine1
                                     + "<BR>"
                                     + (l_objAccountContact.Contact.AddressLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objAccountContact.Contact.AddressLine2 + "<BR>")
                                     + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                     + l_objAccountContact.Contact.City
                                     + ", "
                                     + l_objAccountContact.Contact.State
                                     + " "
                                     + l_objAccountContact.Contact.PostalCode;
                    }
                    else
                    {
                        p_sAddress = l_objAccountContact.Account.CurrentSendBillTo.SendToLine1
                                     + "<BR>"
                                     + (l_objAccountContact.Account.CurrentSendBillTo.SendToLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objAccountContact.Account.CurrentSendBillTo.SendToLine2 + "<BR>")
                                     + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                     + l_objAccountContact.Account.CurrentSendBillTo.AddressLine1
                                     + "<BR>"
                                     + (l_objAccountContact.Account.CurrentSendBillTo.AddressLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objAccountContact.Account.CurrentSendBillTo.AddressLine2 + "<BR>")
                                     + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                                     + l_objAccountContact.Account.CurrentSendBillTo.City
                                     + ", "
                                     + l_objAccountContact.Account.CurrentSendBillTo.State
                                     + " "
                                     + l_objAccountContact.Account.CurrentSendBillTo.PostalCode;
                    }
                }     
            }
            else
            {
                // Only the missing-component case adds an error here. The other branches leave the
                // result successful unless a called method reported a failure.
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact component in LoadConfirmForwardingInformationForNoLinkClicked().");
            }

            return l_enmResult;
        }

            /// <summary>
        /// Load information for forwarding.
        /// </summary>
        private Result LoadConfirmForwardingInformationForFirstOptionSelected(ref string p_sAddress, int p_iSendBillToKey)
        {
            Result l_enmResult                  = Result.Success;

            // A new send-bill-to component is created for the current user rather than taken from
            // the component list, so loading it does not change the shared components.
            ISendBillTo l_objSendBillTo = NewComponent(m_SENDBILLTOMoniker, CurrentUser) as ISendBillTo;

            if(l_objSendBillTo != null)
            {
                // The key must be set before LoadByKey, which reads the record for that key. The
                // caller passes the key of the option the user picked.
                l_objSendBillTo.SendBillToKey = p_iSendBillToKey;
                l_enmResult += l_objSendBillTo.LoadByKey();

                if(l_enmResult.IsSuccess == true)
                {
                    p_sAddress =
                        l_objSendBillTo.AddressLine1
                        + "<BR>"
                        + (l_objSendBillTo.AddressLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + l_objSendBillTo.AddressLine2 + "<BR>")
                        + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                        + l_objSendBillTo.City
                        + ", "
                        + l_objSendBillTo.State
                        + " "
                        + l_objSendBillTo.PostalCode;
                }
                else
                {
                    // After a failed load, an extra error naming this method is added on top of
                    // the result LoadByKey returned. p_sAddress stays unchanged.
                    l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not load Send Bill To object in LoadConfirmForwardingInformationForFirstOptionSelected().");
                }

            }
            else
            {
                // If the component cannot be created, no load is attempted and only this error is
                // returned.
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Error creating 'Send Bill To' object in LoadConfirmForwardingInformationForFirstOptionSelected().");
            }

            return l_enmResult;
        }

        /// <summary>
        /// load forwarding infromation, ie show it 
        /// determine if account information has changed
        /// </summary>
        private Result LoadForwardingInformationOptions(ref bool p_bShowForwardingInformationSection, ref string p_sAddress1, ref string p_sAddress2)
        {
            Result l_enmResult                  = Result.Success;

            // Both option strings are built only from the shared account contact and move-to
            // account. The flag and strings are passed by ref, so any step that is skipped leaves
            // the caller's values in place.
            IAccountContact l_objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

            if (l_objAccountContact != null)
            {
                // The section is considered only when the bill-to contact is the responsible
                // party. Otherwise the flag keeps the caller's value, which the render method
                // initialises to false.
                if (l_objAccountContact.Account.CurrentSendBillTo.AddressContact.Identity.IdentityKey == l_objAccountContact.Account.ResponsibleParty.IdentityKey)
                {
                    // IsAddressDifferent sets the flag by comparing the current bill-to address
                    // with the account's service address, which it loads by AddressKey.
                    l_enmResult += IsAddressDifferent(ref p_bShowForwardingInformationSection, l_objAccountContact.Account.CurrentSendBillTo, l_objAccountContact.Account.Address.AddressKey);

                    if (l_enmResult.IsSuccess == true)
                    {
                        if (p_bShowForwardingInformationSection == true)
                        {
                            // Option 1 is the current bill-to address on one line: the street
                            // lines joined by a space, three spaces before the city, then '|' and
                            // the send-bill-to key. Example: "5 Elm Rd   Ames, IA 50010|17".
                            p_sAddress1 =   l_objAccountContact.Account.CurrentSendBillTo.AddressLine1
                                          + (l_objAccountContact.Account.CurrentSendBillTo.AddressLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : " " + l_objAccountContact.Account.CurrentSendBillTo.AddressLine2)
                                          + "   "
                                          + l_objAccountContact.Account.CurrentSendBillTo.City
                                          + ", "
                                          + l_objAccountContact.Account.CurrentSendBillTo.State
                                          + " "
                                          + l_objAccountContact.Account.CurrentSendBillTo.PostalCode
                                          + '|'
                                          + l_objAccountContact.Account.CurrentSendBillTo.SendBillToKey;

                            // Option 2 is the move-to account's service address in the same
                            // one-line layout, but without a key. If that account is missing or a
                            // lookup fails, p_sAddress2 stays as passed in.
                            IAccount l_objAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
                            if (l_objAccount != null)
                            {
                                string l_sStreetLine1 = NullDefault.StringDefault;
                                string l_sStreetLine2 = NullDefault.StringDefault;
                                l_enmResult += l_objAccount.Address.ConvertStreetToContactStrings(ref l_sStreetLine1, ref l_sStreetLine2);

                                if (l_enmResult.IsSuccess == true)
                                {
                                    string l_sCity = NullDefault.StringDefault;
                                    string l_sState = NullDefault.StringDefault;
                                    string l_sPostalCode = NullDefault.StringDefault;
                                    l_enmResult += GetAddressAttributes(l_objAccount.Address, out l_sCity, out l_sState, out l_sPostalCode);

                                    if (l_enmResult.IsSuccess == true)
                                    {
                                    p_sAddress2 =   l_sStreetLine1
                                                  + (l_sStreetLine2 == NullDefault.StringDefault ? NullDefault.StringDefault : " " + l_sStreetLine2)
                                                  + "   "
                                                  + l_sCity
                                                  + ", "
                                                  + l_sState
                                                  + " "
                                                  + l_sPostalCode;
                                    }
                                }     
                            }
                        }
                    }
                }
            }        
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact component in LoadForwardingInformationOptions().");
            }

            return l_enmResult;
        }

        /// <summary>
        /// Method to determine if the old address is different from the new address due to move on account.
        /// </summary>
        private Result IsAddressDifferent(ref bool p_bIsAddressDiffrent, ISendBillTo p_objSendBillTo, int p_iAddressKey)
        {
            Result l_enmResult                  = Result.Success;

            // A new address component is created and loaded by key, so the comparison uses stored
            // address data rather than the copy held by the account.
            Welririx.Property.IAddress l_objAddress = NewComponent(m_ADDRESSMoniker, CurrentUser) as Welririx.Property.IAddress;

            if (l_objAddress != null)
            {
                l_objAddress.AddressKey = p_iAddressKey;
                l_enmResult += l_objAddress.Load();

                // If the load or any later step fails, p_bIsAddressDiffrent is not assigned and
                // keeps the caller's value.
                if (l_enmResult.IsSuccess == true)
                {
                    string l_sStreetLine1 = NullDefault.StringDefault;
                    string l_sStreetLine2 = NullDefault.StringDefault;
                    // The street is converted the same way as in the forwarding builders, so both
                    // sides of the comparison use the contact-line format.
                    l_enmResult += l_objAddress.ConvertStreetToContactStrings(ref l_sStreetLine1, ref l_sStreetLine2);

                    if (l_enmResult.IsSuccess == true)
                    {
                        string l_sPostalCode = NullDefault.StringDefault;
                        string l_sCity = NullDefault.StringDefault;
                        string l_sState = NullDefault.StringDefault;
                        l_enmResult += GetAddressAttributes(l_objAddress, out l_sCity, out l_sState, out l_sPostalCode);

                        // With a length of 5, at most the first five characters of each postal
                        // code are compared, so "50010-1234" and "50010" count as equal. This runs
                        // before the IsSuccess check, using whatever GetAddressAttributes left in
                        // l_sPostalCode.
                        int l_iPostalCodeCompare = string.Compare(p_objSendBillTo.PostalCode,0, l_sPostalCode, 0, 5);

                        if(l_enmResult.IsSuccess == true)
                        {
                            // All five fields must match for the address to count as unchanged.
                            // The string comparisons are exact and case-sensitive, so any single
                            // difference, such as an extra space in a street line, marks the
                            // address as different.
                            if (p_objSendBillTo.City == l_sCity
                                &&
                                p_objSendBillTo.State == l_sState
                                &&
                                l_iPostalCodeCompare == 0
                                &&
                                p_objSendBillTo.AddressLine1 == l_sStreetLine1
                                &&
                                p_objSendBillTo.AddressLine2 == l_sStreetLine2)
                            {
                                p_bIsAddressDiffrent = false;
                            }
                            else
                            {
                                p_bIsAddressDiffrent = true;
                            }
                        }
                    }
                }
            }        
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create Address component in IsAddressDifferent().");
            }

            return l_enmResult;
        }

        /// <summary>
        /// Data is returned as a pair of strings to match the format needed for a contact address
        /// </summary>
        private Result ConvertStreetToContactStrings(Welririx.Property.IAddress p_objAddress, out string p_sAddressLine1, out string p_sAddressLine2)
        {
            // The result is never changed below, so this method returns success on every path that
            // does not throw.
            Result l_enmResult                  = Result.Success;    // creates Result object
            string l_sAddressLine1              = NullDefault.StringDefault;
            string l_sAddressLine2              = NullDefault.StringDefault;
            StringBuilder l_sbAddress           = new StringBuilder();

            // Matching uses the concrete class name. Only a class named exactly USAddress builds a
            // street string; the other named cases and the default leave the builder empty, so
            // both output lines come back empty.
            switch(p_objAddress.GetType().Name) // to avoid exceptions don't use property IsInternational() 
            {
                case "USAddress":
                    // Parts are appended in this order: number, pre-direction, street name,
                    // suffix, post-direction, sub-designation, each followed by one space except
                    // the last. Empty parts leave two spaces in a row inside the string.
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).StreetNumber 
                                       + " ");
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).PreDirection 
                                       + " ");
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).StreetName 
                                       + " ");
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).Suffix 
                                       + " ");
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).PostDirection 
                                       + " ");
                    l_sbAddress.Append(((Welririx.Property.IUSAddress)p_objAddress).StreetSubDesignation);
                    break;

                case "CAAddress":
                    break;

                case "GBAddress":
                    break;

                case "AUAddress":
                    break;

                case "JPAddress":
                    break;

                default:
                    break;
            }

            // Trim removes only leading and trailing spaces, such as the one left when the
            // sub-designation is empty. Inner double spaces stay.
            string l_sCompleteLine = l_sbAddress.ToString().Trim();
            if (l_sCompleteLine.Length > 40)
            {
                string l_sFirst39Chars = l_sCompleteLine.Substring(0, 39);

                if (l_sCompleteLine.Substring(39,1) == " ")
                {
                    l_sAddressLine1 = l_sCompleteLine.Substring(0, 39);
                    l_sAddressLine2 = l_sCompleteLine.Substring(40);
                }
                else
                {
                    int l_iIndex = NullDefault.IntDefault;
                    l_iIndex = l_sFirst39Chars.LastIndexOf(' ');
                    l_sAddressLine1 = l_sCompleteLine.Substring(0, l_iIndex);
                    l_sAddressLine2 = l_sCompleteLine.Substring(l_iIndex);
                }
            }
            else
            {
                l_sAddressLine1 = l_sCompleteLine;
            }

            p_sAddressLine1 = l_sAddressLine1;

            p_sAddressLine2 = l_sAddressLine2;

            return l_enmResult;
        }

        /// <summary>
        /// Displays forwarding information section.
        /// If section is displayed, AccountContact indicated that the AddressContact and Responsible party are the same.
        /// </summary>
        private Result RenderForwardingInformationSection(IMoveOutSetup p_objMoveOutSetup, int p_iGroupAreaCount)
        {
            Result l_enmResult                  = Result.Success;
            
            bool l_bShowForwardingInformation   = NullDefault.BoolDefault;
            string l_sAddress1                  = NullDefault.StringDefault;
            string l_sAddress2                  = NullDefault.StringDefault;

            //this function returns the address layout, falses of true
            //and the address for option 1, and option 2
            l_enmResult += LoadForwardingInformationOptions(ref l_bShowForwardingInformation, ref l_sAddress1, ref l_sAddress2);

            // If loading the options fails, nothing is swapped or rendered and the load error is
            // returned.
            if(l_enmResult.IsSuccess == true)
            {
                // When the addresses match, or the bill-to contact is not the responsible party,
                // no control is swapped into the slot and the result stays successful.
                if (l_bShowForwardingInformation == true)
                {
                    // The slot ID is "UCC" plus the group area count, so a count of 3 gives
                    // "UCC3". The forwarding control must be swapped in before its heading, prompt
                    // and options are rendered, and each of these runs only if the step before it
                    // succeeded.
                    l_enmResult += SwapView("UCC" + p_iGroupAreaCount, PagePath + "/MoveOutAccountForwardingInformation.ascx");

                    if(l_enmResult.IsSuccess == true)
                    {
                        l_enmResult += RenderForwardingInformationHeading();
                    }
                    if(l_enmResult.IsSuccess == true)
                    {
                        l_enmResult += RenderForwardingInformationPrompt(p_objMoveOutSetup);
                    }
                    if(l_enmResult.IsSuccess == true)
                    {
                        // Both option strings go to the options renderer unchanged, including the
                        // '|' and send-bill-to key at the end of option 1.
                        l_enmResult += RenderForwardingInformationOptions(l_sAddress1, l_sAddress2);
                    }
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Displays account contact options.
        /// </summary>
        private Result RenderConfirmContactSection(IMoveOutSetup p_objMoveOutSetup, int p_iGroupAreaCount)
        {
            Result l_enmResult                  = Result.Success;

            // The confirm-contact control goes into the same kind of "UCC" slot. Its heading is
            // rendered before the seasonal parts are chosen, so a missing account contact still
            // leaves the control and heading in place.
            l_enmResult += SwapView("UCC" + p_iGroupAreaCount, PagePath + "/MoveOutAccountConfirmContactInformation.ascx");

            if(l_enmResult.IsSuccess == true)
            {
                l_enmResult += RenderConfirmContactInformationHeading();
            }

            if(l_enmResult.IsSuccess == true)
            {
                IAccountContact l_objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

                if (l_objAccountContact != null)
                {
                    // A seasonal address counts as present when its first line is neither null nor
                    // the empty default. The heading and body then get the real controls;
                    // otherwise both get blank controls, so the two parts always follow the same
                    // choice.
                    if (l_objAccountContact.Contact.SeasonalAddressLine1 != null && l_objAccountContact.Contact.SeasonalAddressLine1 != NullDefault.StringDefault)
                    {                        
                        if (l_enmResult.IsSuccess == true)
                        {
                            l_enmResult += RenderSeasonalAddressHeading(true);
                        }
                        if (l_enmResult.IsSuccess == true)
                        {
                            l_enmResult += RenderSeasonalAddress(true);
                        }
                    }
                    else
                    {
                        if (l_enmResult.IsSuccess == true)
                        {
                            l_enmResult += RenderSeasonalAddressHeading(false);
                        }
                        if (l_enmResult.IsSuccess == true)
                        {
                            l_enmResult += RenderSeasonalAddress(false);
                        }
                    }
                }
                else
                {
                    l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact component in RenderConfirmContactSection().");
                }
            }

            return l_enmResult;
        }

        /// <summary>
        /// Displays account contact's seasonal address.
        /// </summary>
        private Result RenderSeasonalAddress(bool p_bShowSeasonalSection)
        {
            Result l_enmResult                  = Result.Success;

            if (p_bShowSeasonalSection == true)
            {
                // The seasonal control is placed in the decorated slot before SetEffectiveDate
                // runs, because that method looks up the date edit boxes by ID and writes into
                // them.
                l_enmResult += SwapView(GetDecoratedName(m_SEASONALADDRESSUserControl), PagePath + "/MoveOutAccountSeasonalAddress.ascx");

                if (l_enmResult.IsSuccess == true)
                {
                    l_enmResult += SetEffectiveDate();
                }
            }
            else
            {
                // The blank control takes the slot when there is no seasonal address, so no
                // effective dates are written in that case.
                l_enmResult += SwapView(GetDecoratedName(m_SEASONALADDRESSUserControl), PagePath + "/MoveOutAccountBlank.ascx");
            }

            return l_enmResult;
        }

        /// <summary>
        /// Method to clear all seasonal address properties from IAccountContact object.
        /// </summary>
        private Result ClearSeasonalAddressSection()
        {
            Result l_enmResult                  = Result.Success;
            IAccountContact l_objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

            if (l_objAccountContact != null)
            {
                // Every seasonal field, dates included, is reset to its empty default on the
                // shared component. Later readers of the component list see the cleared values.
                l_objAccountContact.Contact.SeasonalAddressLine1 = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalAddressLine2 = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalCity = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalState = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalPostalCode = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalCountry = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalDayPhone = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalEveningPhone = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalFaxNumber = NullDefault.StringDefault;
                l_objAccountContact.Contact.SeasonalEffectiveFrom = NullDefault.DateTimeDefault;
                l_objAccountContact.Contact.SeasonalEffectiveTo = NullDefault.DateTimeDefault;
            

                if (l_enmResult.IsSuccess == true)
                {
                    // Both dates now equal the empty default, so refreshing writes empty text into
                    // the From and To boxes on the page.
                    l_enmResult += SetEffectiveDate();
                }
            }
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AccountContact object in ClearSeasonalAddressSection().");
            }

            return l_enmResult;
        }

        /// <summary>
        /// Method to set default effective dates.
        /// </summary>
        private Result SetEffectiveDate()
        {
            Result l_enmResult                  = Result.Success;

            // The dates are read from the shared account contact. A missing contact yields only
            // the error at the bottom, and no box is touched.
            IAccountContact l_objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
            if (l_objAccountContact != null)
            {
                string l_sEffectiveFrom             = NullDefault.StringDefault;
                // FindControl looks up the From box by its ID. When it is not found, the fallback
                // below is tried instead.
                EditBox l_objEffectiveFromEditBox   = (EditBox)FindControl(m_SAEFFECTIVEFROMEditBox);
                if (l_objAccountContact.Contact.SeasonalEffectiveFrom != NullDefault.DateTimeDefault)
                {
                    // Dates are shown as zero-padded MM/DD with no year, so 3 July gives "07/03".
                    // A date equal to the empty default leaves empty text.
                    l_sEffectiveFrom = Converter.CastToString(l_objAccountContact.Contact.SeasonalEffectiveFrom.Month).PadLeft(2,'0') + "/" + Converter.CastToString(l_objAccountContact.Contact.SeasonalEffectiveFrom.Day).PadLeft(2,'0');
                }

                if (l_objEffectiveFromEditBox != null)
                {
                        l_objEffectiveFromEditBox.Text = l_sEffectiveFrom;
                }
                else if (GetControlValueContaining(m_SAEFFECTIVEFROMEditBox) != null)
                {
                    l_enmResult += SetControlValueContaining(m_SAEFFECTIVEFROMEditBox,l_sEffectiveFrom);
                }

                // The To date is handled only if the From step succeeded, using the same format
                // and the same fallback lookup.
                if (l_enmResult.IsSuccess == true)
                {
                    string l_sEffectiveTo           = NullDefault.StringDefault;
                    EditBox l_objEffectiveToEditBox = (EditBox)FindControl(m_SAEFFECTIVETOEditBox);
                    if (l_objAccountContact.Contact.SeasonalEffectiveTo != NullDefault.DateTimeDefault)
                    {
                        l_sEffectiveTo = Converter.CastToString(l_objAccountContact.Contact.SeasonalEffectiveTo.Month).PadLeft(2,'0') + "/" + Converter.CastToString(l_objAccountContact.Contact.SeasonalEffectiveTo.Day).PadLeft(2,'0');
                    }
                    if (l_objEffectiveToEditBox != null)
                    {
                        l_objEffectiveToEditBox.Text = l_sEffectiveTo;
                    }
                    else if (GetControlValueContaining(m_SAEFFECTIVETOEditBox) != null)
                    {
                        l_enmResult += SetControlValueContaining(m_SAEFFECTIVETOEditBox, l_sEffectiveTo);
                    }
                }
            }
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not retrieve the AccountContact object from complist in SetEffectiveDate().");
            }
            return l_enmResult;
        }

        /// <summary>
        /// Loads help links for seasonal address section
        /// </summary>
        private Result LoadSeasonalAddressHelpLinks()
        {
            Result l_enmResult                      = Result.Success;

            // This is called after the heading control is swapped in, so the group area can be
            // found by its ID. If it is not found, an error is returned and no controls are added.
            GroupArea l_objModifyAddressHeadingGroupArea    = (GroupArea)FindControl("gaSeasonalAddressHeading");

            if (l_objModifyAddressHeadingGroupArea != null)
            {
                // The group area is cleared first, so each call rebuilds the heading from scratch
                // instead of adding to controls from an earlier call.
                l_objModifyAddressHeadingGroupArea.Controls.Clear();
                DynamicGUI l_objDynamicGUI = new DynamicGUI(l_objModifyAddressHeadingGroupArea);

                if (l_objDynamicGUI != null)
                {
                    l_objDynamicGUI.SetToDefaultParent();

                    // The text template has two placeholders, "{0} {1}". The same text is set
                    // again right after the template is added, and the template's ID is later
                    // passed to SetParent and to LoadHelpLinks.
                    l_enmResult += l_objDynamicGUI.AddTextTemplate(
                        m_SEASONALADDRESSHEADINGTextTemplate,  // Control ID
                        "{0} {1}",                                  // Text with placeholders in it. Example "You have {0,number} new messages."
                        700,                                         // width
                        DynamicGUI.ControlAlignment.ControlNotSet,  // where does control appear on the page.
                        true);                                      // Cacheable as a user control.

                    if (l_enmResult.IsSuccess == true)
                    {
                        l_enmResult += l_objDynamicGUI.SetTextTemplateText(
                            m_SEASONALADDRESSHEADINGTextTemplate,      // Control ID
                            "{0} {1}");                             // Text with placeholders in it. Example "You have {0,number} new messages."
                    
                        if(l_enmResult.IsSuccess == true)
                        {
                            // SetParent is called with the template ID only when both template
                            // steps succeeded. The title and Clear labels are added after this
                            // call.
                            l_objDynamicGUI.SetParent(m_SEASONALADDRESSHEADINGTextTemplate);
                        }
                    }

                    l_enmResult += l_objDynamicGUI.AddLabel(m_SEASONALADDRESSTITLELabel,
                                                    "<B>Seasonal Address</B>",
                                                    NullDefault.StringDefault,
                                                    true,
                                                    DynamicGUI.ControlAlignment.RightColumn,
                                                    false,
                                                    0,
                                                    NullDefault.StringDefault,
                                                    true);

                    if(l_enmResult.IsSuccess == true)
                    {
                        // The Clear label is shown in blue and carries "OnClickClearLink" as its
                        // third argument. It is added only if adding the title label succeeded.
                        l_enmResult += l_objDynamicGUI.AddLabel(m_CLEARLabel,
                                                                "<font color=Blue>Clear</font>",
                                                                "OnClickClearLink",
                                                                true,
                                                                DynamicGUI.ControlAlignment.RightColumn,
                                                                false,
                                                                0,
                                                                NullDefault.StringDefault,
                                                                true);
                    }                                  
    
                    if (l_enmResult.IsSuccess == true)
                    {
                        // Help lines from SeasonalAddressHeadingHelp are added last, into the same
                        // template ID, and only if all earlier steps succeeded.
                        l_enmResult += LoadHelpLinks(l_objDynamicGUI, MoveOutHelpLines.SeasonalAddressHeadingHelp, 2, m_SEASONALADDRESSHEADINGTextTemplate);
                    }                      
                }
                else
                {
                    l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in LoadSeasonalAddressHelpLinks().");
                }
            }
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in LoadSeasonalAddressHelpLinks().");
            }
            return l_enmResult;
        }

        /// <summary>
        /// Displays seasonal address heading control.
        /// </summary>
        private Result RenderSeasonalAddressHeading(bool p_bShowSeasonalSection)
        {
            Result l_enmResult              = Result.Success;
            string l_sDecoratorId           = NullDefault.StringDefault;

            if (l_enmResult.IsSuccess == true)
            {
                // GetDecoratorID maps the day phone box ID to a decorator ID. When it returns that
                // ID unchanged, the plain heading control name is used; otherwise the decorator ID
                // is put in front of the control name.
                l_enmResult += GetDecoratorID(m_CCIDAYPHONEEditBox, out l_sDecoratorId);
            }
            
            if (l_enmResult.IsSuccess == true)
            {
                if (p_bShowSeasonalSection == true)
                {
                    if (l_sDecoratorId == m_CCIDAYPHONEEditBox)
                    {
                        // The real heading is followed by its help links and Clear link. The blank
                        // branch below swaps in the blank control and loads nothing else.
                        l_enmResult += SwapView(m_SEASONALADDRESSHEADINGUserControl, PagePath + "/MoveOutAccountSeasonalAddressHeading.ascx");
                    }
                    else
                    {
                        l_enmResult += SwapView(l_sDecoratorId + m_SEASONALADDRESSHEADINGUserControl, PagePath + "/MoveOutAccountSeasonalAddressHeading.ascx");
                    }
                    if (l_enmResult.IsSuccess == true)
                    {
                        l_enmResult += LoadSeasonalAddressHelpLinks();
                    }
                }
                else 
	            {
                    if (l_sDecoratorId == m_CCIDAYPHONEEditBox)
                    {
                        l_enmResult += SwapView(m_SEASONALADDRESSHEADINGUserControl, PagePath + "/MoveOutAccountBlank.ascx");
                    }
                    else
                    {
                        l_enmResult += SwapView(l_sDecoratorId + m_SEASONALADDRESSHEADINGUserControl, PagePath + "/MoveOutAccountBlank.ascx");
                    }
                }
            }
            
            return l_enmResult;
        }

        /// <summary>
        /// Displays move in date edit box.
        /// </summary>
        private Result RenderMoveInDateEditBox(IMoveOutSetup p_objMoveOutSetup)
        {
            Result l_enmResult                      = Result.Success;
            // The as cast gives null when the control is missing or is not a GroupArea, and that
            // case ends in the error at the bottom.
            GroupArea l_objMoveInDateGroupArea      = FindControl(m_MOVEINDATEGroupArea) as GroupArea;

            if (l_objMoveInDateGroupArea != null)
            {
                // The group area is emptied, so each render holds exactly one move-in date box.
                l_objMoveInDateGroupArea.Controls.Clear();
                DynamicGUI l_objDynamicGUI = new DynamicGUI(l_objMoveInDateGroupArea);

                if (l_objDynamicGUI != null)
                {                  
                    // The box is bound to MoveToAccount.MoveInDate, uses the "99/99/9999" mask,
                    // and is sized from the prompt: its width is the prompt length times 7, and
                    // its max length is that width plus 99. Example: a 20-character prompt gives a
                    // width of 140 and a max length of 239.
                    l_enmResult += l_objDynamicGUI.AddEditBox(
                        m_MOVEINDATEEditBox,                                    // control ID
                        NullDefault.StringDefault,                              // text to display, or number of columns for multi-line control
                        false,                                                  // whether the control is read-only
                        10,                                                     // maximum number of lines to display
                        NullDefault.StringDefault,                              // comma-delimited list of validation methods
                        "MoveToAccount.MoveInDate",      // path, in component list, where control grabs text from
                        EditBox.TextFormats.ActualText,                         // how to format the text
                        true,                                                   // whether to be a user control
                        true,                                                   // is control required
                        p_objMoveOutSetup.MoveInDatePrompt.Length*7+99,         // Max Length, enough lenth for Prompt display
                        "99/99/9999",                                               // Mask
                        "1/1/1753",                                             // Validation Mask
                        NullDefault.StringDefault,                              // customer validation methods
                        NullDefault.StringDefault,                              // default value
                        p_objMoveOutSetup.MoveInDatePrompt,                     // tool tip
                        "Move In Date",                                        // help key
                        p_objMoveOutSetup.MoveInDatePrompt.Length*7,                     // rendered width
                        false,                                                  // whether to allow lower as well as upper
                        (short)0,                                               // filter mask
                        0,                                                      // scroll bar
                        0);                                                     // tab index 
                }
                else
                {
                    l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create DynamicGUI object in RenderMoveInDateEditBox().");
                }
            }
            else
            {
                l_enmResult += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Could not find control in RenderMoveInDateEditBox().");
            }
            return l_enmResult;
        }
    }
}
