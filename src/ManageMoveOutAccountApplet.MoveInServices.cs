/*
 * Builds the move-in part of the move-out applet. It finds the services at the destination address
 * and draws them as dynamically created group areas, title bars, buttons and labels.
 * LoadMoveInTenantServices is the entry point: it loads the address services for the move-to
 * account and passes them to RenderMoveInTenantServices, which orders the provided, owner-only,
 * optional and occupant-owner sections from the move-out setup. The owner-only and occupant-owner
 * renderers each look up the latest OWNER account on the same address and load its account
 * services. Components are shared through CompList by the m_MOVETOACCOUNT, m_ADDRESSSERVICES and
 * m_MOVEOUTSETUP IDs, and results build up in one Result, so a failure skips the later steps that
 * check IsSuccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Billing;
using Welririx.CRM;



namespace Welririx.Billing
{
    public partial class ManageMoveOutAccountApplet: ChildVisualApplet
    {        

        #region Utility Functions

        /// <summary>
        ///		This code will Load MoveIn Tenant Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result LoadMoveInTenantServices(ref bool p_bCanProceedFurther)
        {
            // The Result starts as Success and each call below is added to it with +=, so
            // IsSuccess reflects every error gathered so far, not just the last call.
            Result l_objResult = Result.Success;

            // The quantity table is created before anything is loaded; its result is not checked
            // here, but the IsSuccess test after Clear includes it, so a failure here stops the
            // rendering.
            l_objResult += this.CreateQuantityDataTable();

            // The move-to account, the address services and the move-out setup are all required;
            // each missing one adds a NULLComponent error in its own else branch and nothing is
            // rendered.
            IAccount l_objMoveToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

            if (l_objMoveToAccount != null)
            {
                IAddressServiceCollection l_objAddressServices = base.CompList.GetByID(m_ADDRESSSERVICES) as IAddressServiceCollection;

                if (l_objAddressServices != null)
                {
                    IMoveOutSetup l_objMOSetup = base.CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

                    if (l_objMOSetup != null)
                    {
                        // Clearing first means the collection holds only the services loaded below
                        // for the move-to address.
                        l_objResult += l_objAddressServices.Clear();

                        // Once the clear succeeds, the new-services user control is swapped into
                        // slot "UCC" + (NewAccountServicesSectionOrder + 5); for example, a
                        // section order of 2 targets "UCC7".
                        if (l_objResult.IsSuccess)
                        {
                            // swap view for move-in to new account
                            l_objResult += this.SwapView("UCC" + (l_objMOSetup.NewAccountServicesSectionOrder + 5), PagePath + "/MoveOutAccountNewServices.ascx");

                            // This load runs even if SwapView added an error; the IsSuccess check
                            // that follows then skips rendering in that case.
                            l_objResult += l_objAddressServices.LoadAddressServices(l_objMoveToAccount.Address.AddressKey, true, true);

                            if (l_objResult.IsSuccess)
                            {
                                // IsNoDataFound on the accumulated result picks the branch. When
                                // the address has services, RenderMoveInTenantServices gets true
                                // and renders the tenant sections; when none were found it gets
                                // false and renders only the owner-only and occupant-owner
                                // sections.
                                if (!l_objResult.IsNoDataFound)
                                {
                                    l_objResult += RenderMoveInTenantServices(l_objAddressServices, true);
                                }
                                else
                                {
                                    l_objResult += this.RenderMoveInTenantServices(l_objAddressServices, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                                  "MoveOutSetup class component is null in LoadMoveInTenantServices().");
                    }
                }
                else
                {
                    l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                              "AddressService Collection component is null in LoadMoveInTenantServices().");
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                          "Account class component is null in LoadMoveInTenantServices().");
            }
            return l_objResult;
        }

        /// <summary>
        ///		This code will Render MoveIn Tenant Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result RenderMoveInTenantServices(IAddressServiceCollection p_objAddressServices, bool p_bTenantServices)
        {
            Result l_objResult = Result.Success;

            // The setup is fetched again from CompList; without it this method only returns a
            // NULLComponent error.
            IMoveOutSetup l_objMOSetup = base.CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

            if (l_objMOSetup != null)
            {
                // The counter supplies the number in the group area names, such as
                // "gaOwnerOnlyServices" + count. It is pre-incremented for each section that needs
                // a new area, while owner-only services reuse the current value so they share the
                // area number of the provided services before them.
                int l_iMoveInServicesGroupAreaCount = NullDefault.IntDefault;
                // The flags are passed by ref so sections that share a title can see whether it
                // already exists; RenderOwnerOnlyServices creates the provided-services title only
                // while its flag is false and then sets it to true.
                bool l_bProvidedServicesTitleFlag = NullDefault.BoolDefault;
                bool l_bOptionalServicesTitleFlag = NullDefault.BoolDefault;

                // When NewServiceFlag is Provided, provided services come first: from a starting
                // counter c, provided and owner-only both use c+1 and optional uses c+2. Otherwise
                // optional comes first at c+1, and provided and owner-only share c+2.
                if (l_objMOSetup.NewServiceFlag == MoveServiceCategory.Provided)
                {
                    // Tenant case, when the address had services; each next section runs only
                    // while the accumulated result is still successful.
                    if (p_bTenantServices)
                    {
                        //Tenant Only services
                        l_objResult += RenderProvidedServices(p_objAddressServices, ++l_iMoveInServicesGroupAreaCount, ref l_bProvidedServicesTitleFlag);
                        if (l_objResult.IsSuccess)
                        {
                            //Owner Only services
                            l_objResult += RenderOwnerOnlyServices(l_iMoveInServicesGroupAreaCount, ref l_bProvidedServicesTitleFlag);
                            if (l_objResult.IsSuccess)
                            {
                                //Optional Services
                                l_objResult += RenderOptionalServices(p_objAddressServices,
                                                                      ++l_iMoveInServicesGroupAreaCount,
                                                                      ref l_bOptionalServicesTitleFlag);
                            }
                        }
                    }
                    else
                    {
                        //Owner Only services
                        l_objResult += RenderOwnerOnlyServices(++l_iMoveInServicesGroupAreaCount, ref l_bProvidedServicesTitleFlag);
                        // Without tenant services only owner-billed output appears: the owner-only
                        // area at c+1, then the summary sentence written by
                        // RenderOccupentOwnerServices.
                        if (l_objResult.IsSuccess) //Occupent Owner Services
                        {
                            l_objResult += RenderOccupentOwnerServices();
                        }
                    }
                }
                else
                {
                    // Same tenant and owner split as above, with the section order used for setups
                    // whose NewServiceFlag is not Provided.
                    if (p_bTenantServices)
                    {
                        // Optional Services
                        l_objResult += RenderOptionalServices(p_objAddressServices, ++l_iMoveInServicesGroupAreaCount, ref l_bOptionalServicesTitleFlag);
                        if (l_objResult.IsSuccess)
                        {
                            // Tenant Only services
                            l_objResult += RenderProvidedServices(p_objAddressServices, ++l_iMoveInServicesGroupAreaCount,
                                                                  ref l_bProvidedServicesTitleFlag);
                            if (l_objResult.IsSuccess)
                            {
                                // Owner Only services
                                l_objResult += RenderOwnerOnlyServices(l_iMoveInServicesGroupAreaCount,
                                                                       ref l_bProvidedServicesTitleFlag);
                            }
                        }
                    }
                    else
                    {
                        // Owner Only services
                        l_objResult += RenderOwnerOnlyServices(++l_iMoveInServicesGroupAreaCount,
                                                               ref l_bProvidedServicesTitleFlag);
                        if (l_objResult.IsSuccess)
                        {
                            //Occupent Owner Services
                            l_objResult += RenderOccupentOwnerServices();
                        }
                    }
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                          "MoveOutSetup class object is null in RenderMoveInTenantServices().");
            }
            return l_objResult;
        }

        /// <summary>
        ///		This code will Render OwnerOnly - Provided Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result RenderOwnerOnlyServices(int p_iMoveInServicesGroupAreaCount, ref bool p_bProvidedServicesTitleFlag)
        {
            // Success is returned without drawing anything when the address has no OWNER account
            // or that account has no services; only missing components produce errors.
            Result l_objResult = Result.Success;

            //Account object for the original account moving
            IAccount l_objMoveToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

            if (l_objMoveToAccount != null)
            {
                // A new Account component holds the owner account, separate from the move-to
                // account fetched from CompList.
                IAccount l_objAccount = base.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;

                if (l_objAccount != null)
                {
                    // Loads the latest account of type "OWNER" at the move-to address;
                    // IsNoDataFound means there is none, and the method ends quietly.
                    l_objResult += l_objAccount.LoadLatestAccountOnAddress(l_objMoveToAccount.Address.AddressKey, "OWNER");

                    if (l_objResult.IsSuccess && (!l_objResult.IsNoDataFound))
                    {
                        //Account Services related to the Account
                        IAccountServiceCollection l_objAccountServices =
                            base.NewComponent(m_ACCOUNTSERVICESMoniker, CurrentUser) as IAccountServiceCollection;

                        if (l_objAccountServices != null)
                        {
                            l_objResult += l_objAccountServices.LoadAccountServices(l_objAccount.AccountKey, true, false);

                            // Nothing is drawn when the owner has no services, and the shared
                            // title flag stays as it was for the sections that follow.
                            if (l_objResult.IsSuccess && l_objAccountServices.Count > 0)
                            {
                                // The title is created at most once per pass through the ref flag;
                                // a later call that finds the flag already true skips it.
                                if (!p_bProvidedServicesTitleFlag)
                                {
                                    l_objResult += CreateProvidedServicesTitle(p_iMoveInServicesGroupAreaCount);
                                    p_bProvidedServicesTitleFlag = true;
                                }
                                // The target area is found by name, so area number 1 looks for
                                // "gaOwnerOnlyServices1"; if no such control exists, nothing is
                                // added and no error is reported.
                                GroupArea l_gaOwnerServices =
                                    base.FindControl("gaOwnerOnlyServices" + p_iMoveInServicesGroupAreaCount) as
                                    GroupArea;

                                if (l_gaOwnerServices != null)
                                {
                                    // Clearing the existing controls keeps a re-render from adding
                                    // a second copy of each service's area.
                                    l_gaOwnerServices.Controls.Clear();
                                    DynamicGUI l_dgGUI = new DynamicGUI(l_gaOwnerServices);
                                    l_dgGUI.SetToDefaultParent();
                                    // The overload below draws one colored area per owner service
                                    // inside this DynamicGUI.
                                    l_objResult += RenderOwnerOnlyServices(l_objAccountServices, l_dgGUI);
                                }
                            }
                        }
                        else
                        {
                            l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                                      "AccountService Collection component is null in RenderOwnerOnlyProvidedServices().");
                        }
                    }
                }
                else
                {
                    l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                              "Account Collection component is null in RenderOwnerOnlyProvidedServices().");
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                          "Account Class object is null in RenderOwnerOnlyProvidedServices().");
            }
            return l_objResult;
        }

     
        /// <summary>
        /// Gets a string representation of the passed in account services.
        /// If multiple servies are returned, eg. Garbage(x2), the service name is appended with Integer 2 in brackets
        /// </summary>
        /// <param name="accountServices">A comma-separated list of service names that need to be converted to an arry for processing</param>
        private StringBuilder GetMoveinSummaryServiceString(StringBuilder accountServices)
        {
            // Splitting on commas and trimming turns "Water, Garbage, Garbage, " into "Water",
            // "Garbage", "Garbage" and a trailing "" left by the final separator.
            IList<string> services = accountServices.ToString().Split(',').Select(service => service.Trim()).ToList();

            // Grouping by name counts duplicates; LINQ GroupBy keeps groups in order of first
            // appearance, so the output keeps the input order.
            var resultant = from service in services
                            group service by service.ToString() into grp
                            select new
                            {
                                Name = grp.Key,
                                Count = grp.Count()
                            };
            StringBuilder sb = new StringBuilder();

            foreach (var item in resultant)
            {
                // The empty group from the trailing separator is skipped, so the example yields
                // "Water, Garbage(x2), ", still ending in ", " for callers to trim.
                if (!item.Name.Equals(string.Empty))
                {
                    sb.Append(item.Name);
                    sb.Append((item.Count > 1) ? string.Format("(x{0})", item.Count) : string.Empty);
                    sb.Append(", ");
                }
            }
            return sb;
        }

        /// <summary>
        /// Builds "You will receive &lt;B&gt;" followed by each distinct service option, counted by
        /// ServiceOptionsKey. For example, two garbage services with the same key listed before one
        /// water service give "You will receive &lt;B&gt;Garbage(x2), Water, ".
        /// </summary>
        private StringBuilder GetMoveinSummaryServiceString(IAccountServiceCollection accountServices)
        {
            StringBuilder sb = new StringBuilder();
            // The collection is materialised once so the grouping and the name lookups below go
            // over the same list.
            var accSer = accountServices.Cast<IAccountService>().ToList();
            var services = from inst in accSer
                           group inst by new { serviceOptionsKey = inst.ServiceOptions.ServiceOptionsKey } into groupedService
                           select new
                           {
                               svrOptionskey = groupedService.Key.serviceOptionsKey,
                               Count = groupedService.Count()
                           };

            // The prefix is exactly 20 characters, and RenderOccupentOwnerServices treats a length
            // of 20 or less as no services.
            sb.AppendFormat("You will receive <B>");
            foreach (var groupedService in services)
            {
                // Each group holds only its key, so the display name is read from the first
                // service with that key; every key came from this list, so a match is found.
                IAccountService accountService = accSer.FirstOrDefault(svc => svc.ServiceOptions.ServiceOptionsKey == groupedService.svrOptionskey);
                sb.Append((accountService.ServiceOptions.ServiceDefinition.Service));
                sb.Append(groupedService.Count > 1 ? string.Format("(x{0})", groupedService.Count) : string.Empty);
                sb.Append(", ");
            }
            return sb;

        }

        /// <summary>
        /// Same summary for address services, but it counts only options whose Availability is
        /// Optional and adds no prefix, so an empty builder means no optional services.
        /// </summary>
        private StringBuilder GetMoveinSummaryServiceString(IAddressServiceCollection addressServices)
        {
            StringBuilder sb = new StringBuilder();
            var addSerAvl = addressServices.Cast<IAddressService>().ToList();
            var services = from inst in addSerAvl.Where(addrser => addrser.ServiceOptions.Availability == ServiceAvailability.Optional)
                           group inst by new { serviceOptionsKey = inst.ServiceOptions.ServiceOptionsKey } into groupedService
                           select new
                           {
                               svrOptionskey = groupedService.Key.serviceOptionsKey,
                               Count = groupedService.Count()
                           };

            foreach (var groupedService in services)
            {
                IAddressService addressService = addSerAvl.FirstOrDefault(svc => svc.ServiceOptions.ServiceOptionsKey == groupedService.svrOptionskey);
                sb.Append((addressService.ServiceOptions.ServiceDefinition.Service));
                sb.Append(groupedService.Count > 1 ? string.Format("(x{0})", groupedService.Count) : string.Empty);
                sb.Append(", ");
            }
            return sb;

        }

        /// <summary>
        ///		This code will Render OwnerOnly - Provided Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result RenderOwnerOnlyServices(IAccountServiceCollection p_objAccountServices, DynamicGUI p_dgOwnerOnlyProvidedServices)
        {
            // Each account service gets its own colored area titled with the service name plus " -
            // Paid By Owner", with control IDs made unique by AccountServiceKey.
            Result l_objResult = Result.Success;

            foreach (IAccountService l_objAccountService in p_objAccountServices)
            {
                string l_sTitleBarName = l_objAccountService.AddressService.ServiceOptions.ServiceDefinition.Service +
                                         " - Paid By Owner";
                ColorGroupArea l_cgaColorGroupArea = null;

                // The title bar color comes from the service option's TitleBarColor, cast directly
                // to the ColorGroupArea enum.
                l_objResult += CreateColorGroupArea("cgaOwnerOnlyServices" + l_objAccountService.AccountServiceKey, l_sTitleBarName,
                                                    (ColorGroupArea.TitleBarColor)l_objAccountService.AddressService.ServiceOptions.TitleBarColor
                                                    , out l_cgaColorGroupArea);

                // Because the result accumulates, once one service fails, every later service in
                // the loop is skipped as well.
                if (l_objResult.IsSuccess)
                {
                    //Learn More button
                    if (l_objAccountService.AddressService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey > 1)
                    {
                        Welririx.UI.Web.Controls.Button l_btLearnMore = null;
                        l_objResult += CreateButton("btOwnerOnlyServiceLearnMore" + l_objAccountService.AccountServiceKey, NullDefault.StringDefault,
                                                    "OnClickHelpLink", false, NullDefault.StringDefault,
                                                    "Billing\\Account\\Move Out Account\\LearnMore.gif",
                                                    "Billing\\Account\\Move Out Account\\LearnMore_mouseover.gif",
                                                    "Billing\\Account\\Move Out Account\\LearnMore.gif", @"Learn More Help Link on this Service", out l_btLearnMore);

                        if (l_objResult.IsSuccess)
                        {
                            // The knowledge base key reaches the OnClickHelpLink server rule as
                            // the button's string parameter.
                            l_btLearnMore.ServerRuleParameter = Converter.CastToString(
                                l_objAccountService.AddressService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey);
                            // sets the key value
                            l_cgaColorGroupArea.PositionedControls.Add(l_btLearnMore);
                            // The button is placed in the area's positioned controls and also
                            // registered by its ID in HeaderButtons.
                            l_cgaColorGroupArea.HeaderButtons.Add("btOwnerOnlyServiceLearnMore" +
                                                                  l_objAccountService.AccountServiceKey);
                        }
                    }

                    if (l_objResult.IsSuccess)
                    {
                        // Resetting to the default parent adds the new area at the top level of
                        // the group area. SetParent then makes that area the parent of the labels
                        // below, so notes and pickup text nest inside their own service's area.
                        p_dgOwnerOnlyProvidedServices.SetToDefaultParent();
                        l_objResult += p_dgOwnerOnlyProvidedServices.AddColorGroupArea(l_cgaColorGroupArea);
                        p_dgOwnerOnlyProvidedServices.SetParent("cgaOwnerOnlyServices" +
                                                                l_objAccountService.AccountServiceKey);

                        // A move-in note is shown only when it differs from
                        // NullDefault.StringDefault, and "<BR>" is appended to it.
                        if (l_objAccountService.AddressService.ServiceOptions.MoveInNotes != NullDefault.StringDefault)
                        {
                            l_objResult += p_dgOwnerOnlyProvidedServices.AddLabel("lblOwnerOnlyOptionalMoveInNote" +
                                l_objAccountService.AccountServiceKey, l_objAccountService.AddressService.ServiceOptions.MoveInNotes + "<BR>", true
                                , "Move In Note for Service Option", NullDefault.StringDefault, true, 760, 0, 0);
                        }
                        if (l_objAccountService.AccountGarbageFields.Count > 0)
                        {
                            foreach (IAccountGarbageField accGarField in l_objAccountService.AccountGarbageFields)
                            {
                                // Only garbage fields with a key above 1 and some pickup text get
                                // a label.
                                if (accGarField.GarbageField.GarbageFieldKey > 1 && accGarField.GarbageField.PickupText != NullDefault.StringDefault)
                                {
                                    string day = NullDefault.StringDefault;
                                    int moveToAddKey = NullDefault.IntDefault;
                                    // The move-to account is looked up again for each field; if it
                                    // is missing, ReplaceDay receives NullDefault.IntDefault as
                                    // the address key.
                                    IAccount l_objMoveToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
                                    if (l_objMoveToAccount != null)
                                    {
                                        moveToAddKey = l_objMoveToAccount.Address.AddressKey;
                                    }

                                    l_objResult += this.ReplaceDay(moveToAddKey, out day);
                                    if (l_objResult.IsSuccess)
                                    {
                                        string pickUpText = accGarField.GarbageField.PickupText;
                                        // The "[DAY]" token is replaced with the day from
                                        // ReplaceDay, so "Pickup is every [DAY]" with "Tuesday"
                                        // becomes "Pickup is every Tuesday"; text without the
                                        // token is shown unchanged.
                                        pickUpText = pickUpText.Replace("[DAY]", day);
                                        l_objResult += p_dgOwnerOnlyProvidedServices.AddLabel("lblOwnerOnlyPickUpText" + accGarField.GarbageField.GarbageFieldKey, pickUpText, NullDefault.StringDefault, true
                                        , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return l_objResult;
        }

        /// <summary>
        ///		This code will Render Occupent cum owner only -Provided Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result RenderOccupentOwnerServices()
        {
            // Writes one sentence into "gaTenantMessage" naming the owner account's services, plus
            // a second label saying they are billed to the owner.
            Result l_objResult = Result.Success;

            StringBuilder l_sbOwnerProvidedServices = new StringBuilder();
            //Account object for the original account moving
            IAccount l_objMoveToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

            if (l_objMoveToAccount != null)
            {
                IAccount l_objAccount = base.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;

                if (l_objAccount != null)
                {
                    // Same OWNER lookup as RenderOwnerOnlyServices; with no owner account nothing
                    // is written and Success is returned.
                    l_objResult += l_objAccount.LoadLatestAccountOnAddress(l_objMoveToAccount.Address.AddressKey, "OWNER");
                    if (l_objResult.IsSuccess && (!l_objResult.IsNoDataFound))
                    {
                        //Account Services related to the Account
                        IAccountServiceCollection l_objAccountServices =
                            base.NewComponent(m_ACCOUNTSERVICESMoniker, CurrentUser) as IAccountServiceCollection;

                        if (l_objAccountServices != null)
                        {
                            l_objResult += l_objAccountServices.LoadAccountServices(l_objAccount.AccountKey, true, false);

                            if (l_objResult.IsSuccess)
                            {
                                // The summary replaces the builder created at the start and
                                // already holds the "You will receive <B>" prefix, with each name
                                // followed by ", ".
                                l_sbOwnerProvidedServices = GetMoveinSummaryServiceString(l_objAccountServices);
                                if (l_objResult.IsSuccess)
                                {
                                    // 20 is the length of the "You will receive <B>" prefix, so a
                                    // longer string means at least one service name was appended.
                                    if (l_sbOwnerProvidedServices.Length > 20)
                                    {
                                        // Drops the trailing ", ", so "You will receive <B>Water,
                                        // Garbage(x2), " becomes "You will receive <B>Water,
                                        // Garbage(x2)".
                                        l_sbOwnerProvidedServices.Remove(l_sbOwnerProvidedServices.ToString().Length - 2, 2);
                                        int l_iLastCommaIndex = l_sbOwnerProvidedServices.ToString().LastIndexOf(",");
                                        // to check the index of the last character ',' in the string the provided services

                                        int l_iFirstCommaIndex = l_sbOwnerProvidedServices.ToString().IndexOf(',');
                                        // to check the occurance of ',' (more than two provided services) in the string of the provided services
                                        if (l_iFirstCommaIndex > 0)
                                        {
                                            // Only the last comma becomes "</B> and <B>", so "A,
                                            // B, C" reads "A, B</B> and <B> C". The prefix has no
                                            // comma, so with a single service there is nothing to
                                            // replace.
                                            l_sbOwnerProvidedServices.Replace(",", "</B> and <B>", l_iLastCommaIndex, 1);
                                        }
                                        GroupArea l_gaTenantMessage =
                                            base.FindControl("gaTenantMessage") as GroupArea;

                                        if (l_gaTenantMessage != null)
                                        {
                                            DynamicGUI l_dgGUI = new DynamicGUI(l_gaTenantMessage);

                                            if (l_dgGUI != null)
                                            {
                                                l_dgGUI.SetToDefaultParent();
                                                // Whether the joined " and " marker is present
                                                // decides between plural and singular wording for
                                                // both labels.
                                                if (l_sbOwnerProvidedServices.ToString().Contains("</B> and <B>"))
                                                {
                                                    l_sbOwnerProvidedServices.AppendFormat(" </B > services.");

                                                    // Both labels use the fixed IDs
                                                    // m_OWNERPROVIDEDSERVICES and
                                                    // m_OWNERSERVICESMESSAGE, and the billing message is
                                                    // added only when the first label succeeded.
                                                    l_objResult += l_dgGUI.AddLabel(m_OWNERPROVIDEDSERVICES, l_sbOwnerProvidedServices.ToString(), NullDefault.StringDefault, true
                                                                    , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                    if (l_objResult.IsSuccess)
                                                    {
                                                        l_objResult += l_dgGUI.AddLabel(m_OWNERSERVICESMESSAGE, "<BR><B>These Services are billed to the owner.</B>", NullDefault.StringDefault, true
                                                                        , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                    }
                                                }
                                                else
                                                {
                                                    l_sbOwnerProvidedServices.AppendFormat(" </B > service.");

                                                    l_objResult += l_dgGUI.AddLabel(m_OWNERPROVIDEDSERVICES, l_sbOwnerProvidedServices.ToString(), NullDefault.StringDefault, true
                                                                    , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                    if (l_objResult.IsSuccess)
                                                    {
                                                        l_objResult += l_dgGUI.AddLabel(m_OWNERSERVICESMESSAGE, "<BR><B>This Service is billed to the owner.</B>", NullDefault.StringDefault, true
                                                                        , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // With no services the builder is replaced by a fixed
                                        // sentence, and only that label is added, without the
                                        // billed-to-owner message.
                                        l_sbOwnerProvidedServices = new StringBuilder();
                                        l_sbOwnerProvidedServices.Append("You will receive no service.");
                                        GroupArea l_gaTenantMessage = base.FindControl("gaTenantMessage") as GroupArea;
                                        if (l_gaTenantMessage != null)
                                        {
                                            DynamicGUI l_dgGUI = new DynamicGUI(l_gaTenantMessage);
                                            l_dgGUI.SetToDefaultParent();
                                            l_objResult += l_dgGUI.AddLabel(m_OWNERPROVIDEDSERVICES, l_sbOwnerProvidedServices.ToString(), NullDefault.StringDefault, true
                                                            , DynamicGUI.ControlAlignment.Left, true, 0, NullDefault.StringDefault, true);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                                      "AccountService Collection component is null in RenderOccupentOwnerServices().");
                        }
                    }
                }
                else
                {
                    l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                              "Account Collection component is null in RenderOccupentOwnerServices().");
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                          "Account class component is null in RenderOccupentOwnerServices().");
            }
            return l_objResult;
        }

        /// <summary>
        ///		This code will Render Occupent cum owner only -Provided Services.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result RenderOccupentOwnerServices(ref StringBuilder p_sbOwnerServices)
        {
            // Instead of drawing labels, this overload appends a bold list of the owner account's
            // services, joined with "and", to the caller's builder; nothing is appended when there
            // is no owner account or it has no services.
            Result l_objResult = Result.Success;

            StringBuilder l_sbOwnerProvidedServices = new StringBuilder();
            //Account object for the original account moving
            IAccount l_objMoveToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

            if (l_objMoveToAccount != null)
            {
                IAccount l_objAccount = base.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;

                if (l_objAccount != null)
                {
                    l_objResult += l_objAccount.LoadLatestAccountOnAddress(l_objMoveToAccount.Address.AddressKey, "OWNER");
                    if (l_objResult.IsSuccess && (!l_objResult.IsNoDataFound))
                    {
                        //Account Services related to the Account
                        IAccountServiceCollection l_objAccountServices =
                            base.NewComponent(m_ACCOUNTSERVICESMoniker, CurrentUser) as IAccountServiceCollection;

                        if (l_objAccountServices != null)
                        {
                            l_objResult += l_objAccountServices.LoadAccountServices(l_objAccount.AccountKey, true, false);

                            if (l_objResult.IsSuccess && l_objAccountServices.Count > 0)
                            {
                                foreach (IAccountService l_objAccountService in l_objAccountServices)
                                {
                                    // Names are collected as "Name, " pieces, and the string
                                    // overload then merges duplicates, e.g. "Water, Garbage,
                                    // Garbage, " becomes "Water, Garbage(x2), ".
                                    l_sbOwnerProvidedServices.Append(l_objAccountService.ServiceOptions.ServiceDefinition.Service + ", ");
                                }
                                
                                {
                                    l_sbOwnerProvidedServices = GetMoveinSummaryServiceString(l_sbOwnerProvidedServices);
                                    // After "<B>" is inserted the builder holds at least 3
                                    // characters, so a length above 3 means at least one name was
                                    // left after empty entries were dropped.
                                    l_sbOwnerProvidedServices.Insert(0, "<B>");
                                    if (l_sbOwnerProvidedServices.Length > 3)
                                    {
                                        // Trace: "<B>Water, Garbage(x2), " loses its trailing ",
                                        // ", the last comma becomes "</B> and <B>", and "</B >"
                                        // closes it, giving "<B>Water</B> and <B> Garbage(x2)</B
                                        // >".
                                        l_sbOwnerProvidedServices.Remove(l_sbOwnerProvidedServices.ToString().Length - 2, 2);
                                        int l_iLastCommaIndex = l_sbOwnerProvidedServices.ToString().LastIndexOf(",");
                                        // to check the index of the last character ',' in the string the provided services

                                        int l_iFirstCommaIndex = l_sbOwnerProvidedServices.ToString().IndexOf(',');
                                        // to check the occurance of ',' (more than two provided services) in the string of the provided services
                                        if (l_iFirstCommaIndex > 0)
                                        {
                                            l_sbOwnerProvidedServices.Replace(",", "</B> and <B>", l_iLastCommaIndex, 1);
                                        }
                                        l_sbOwnerProvidedServices.AppendFormat("</B >");
                                        p_sbOwnerServices.Append(l_sbOwnerProvidedServices);
                                    }
                                }
                            }
                        }
                        else
                        {
                            l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                                      "AccountService Collection component is null in RenderOccupentOwnerServices().");
                        }
                    }
                }
                else
                {
                    l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                              "Account Collection component is null in RenderOccupentOwnerServices().");
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                          "Account class component is null in RenderOccupentOwnerServices().");
            }
            return l_objResult;
        }


        /// <summary>
        ///		This code will Load Service Fields, if any.
        /// </summary>
        /// <returns>The Result data structure containing the processing success or failure status and associated information.</returns>
        private Result LoadServiceFields(IAddressService p_objAddressService, DynamicGUI p_dgServices, string p_sParentid)
        {
            // The three fixed service field slots of the option are checked in order; a slot is
            // loaded only when its key is above 1, it has a move-in prompt, and no earlier slot
            // has failed.
            Result l_objResult = Result.Success;

            if (p_objAddressService.ServiceOptions.ServiceField1.ServiceFieldKey > 1 &&
                p_objAddressService.ServiceOptions.ServiceField1.MoveInPrompt != NullDefault.StringDefault &&
                l_objResult.IsSuccess)
            {
                // Each slot is passed to LoadServiceField with the caller's DynamicGUI and parent
                // id.
                l_objResult += LoadServiceField(p_objAddressService.ServiceOptions.ServiceField1, p_dgServices, p_sParentid);
            }

            if (p_objAddressService.ServiceOptions.ServiceField2.ServiceFieldKey > 1 &&
                p_objAddressService.ServiceOptions.ServiceField2.MoveInPrompt != NullDefault.StringDefault &&
                l_objResult.IsSuccess)
            {
                l_objResult += LoadServiceField(p_objAddressService.ServiceOptions.ServiceField2, p_dgServices, p_sParentid);
            }

            if (p_objAddressService.ServiceOptions.ServiceField3.ServiceFieldKey > 1 &&
                p_objAddressService.ServiceOptions.ServiceField3.MoveInPrompt != NullDefault.StringDefault &&
                l_objResult.IsSuccess)
            {
                l_objResult += LoadServiceField(p_objAddressService.ServiceOptions.ServiceField3, p_dgServices, p_sParentid);
            }
            // An error in one slot skips the slots after it, and the combined result is returned.
            return l_objResult;
        }
        #endregion
    }
}
