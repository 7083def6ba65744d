/*
 * Builds the move-out instruction text and the move-in business-type service panels for the
 * account applet, rendering into DynamicGUI containers and ColorGroupArea controls. The three
 * RenderXxxFieldMoveOutNotes methods are the entry points for service, quantity and garbage
 * fields. They share two ref flags with their caller, so the instructions title and each service's
 * coloured group area are created once, however many fields carry notes. Each field with notes is
 * passed to a matching RenderXxxInstructionsText method, which adds a text template, a notes label
 * and any help-link labels. The move-in owner path loads address services for the move-to account,
 * then renders the provided, optional and business-type sections in an order chosen by the
 * move-out setup.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
    {
        #region Methods
        /// <summary>
        /// Checks the three fixed service fields (1, 2, 3) in that order and renders instructions
        /// for each one whose MoveOutNotes differs from NullDefault.StringDefault. Both ref flags
        /// are read and written, so a caller can run this and the quantity and garbage variants in
        /// sequence with the same flags. The title and color group area are then created only by
        /// the first of them that finds notes. Results accumulate, and a failure in one field does
        /// not stop the next field from being checked; it only skips the gated steps.
        /// </summary>
        private Result RenderServiceFieldMoveOutNotes(IAccountService p_objAccountService, Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, ref bool p_bTitleInstructionsFlag, ref bool bColorGroupAreaFlag)
        {
            Result objResult = Result.Success;
            if (p_objAccountService.ServiceOptions.ServiceField1.MoveOutNotes != NullDefault.StringDefault)
            {
                // The title flag is set whether or not CreateMoveOutInstructionsTitle succeeded,
                // so a later field or a later sibling call does not try again.
                if (p_bTitleInstructionsFlag == false)
                {
                    objResult += CreateMoveOutInstructionsTitle();
                    p_bTitleInstructionsFlag = true;
                }

                // The color group area flag is set only after a successful accumulated result, so
                // a failed title leaves it false.
                if (objResult.IsSuccess && bColorGroupAreaFlag == false)
                {
                    objResult += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
                    bColorGroupAreaFlag = true;
                }

                if (objResult.IsSuccess == true)
                {
                    // The area's ID is the shared prefix plus this service's AccountServiceKey, so
                    // each account service gets its own instruction area. The parent is switched
                    // to it only when the control exists; otherwise the text is added wherever the
                    // DynamicGUI's parent currently points.
                    Welririx.UI.Web.Controls.ColorGroupArea cgaArea = this.FindControl(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey) as Welririx.UI.Web.Controls.ColorGroupArea;
                    if (cgaArea != null)
                    {
                        p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey);
                    }

                    // Passes the service field itself, not the account service, so the template
                    // and label IDs are keyed by ServiceFieldKey.
                    objResult += RenderServiceFieldInstructionsText(p_dgMoveOutInstructions, p_objAccountService.ServiceOptions.ServiceField1);
                }
            }

            // Same sequence as field 1. Because the flags are already true when field 1 had notes,
            // this block normally goes straight to re-parenting and rendering.
            if (p_objAccountService.ServiceOptions.ServiceField2.MoveOutNotes != NullDefault.StringDefault)
            {
                if (p_bTitleInstructionsFlag == false)
                {
                    objResult += CreateMoveOutInstructionsTitle();
                    p_bTitleInstructionsFlag = true;
                }

                if (objResult.IsSuccess && bColorGroupAreaFlag == false)
                {
                    objResult += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
                    bColorGroupAreaFlag = true;
                }

                if (objResult.IsSuccess == true)
                {
                    Welririx.UI.Web.Controls.ColorGroupArea cgaArea = this.FindControl(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey) as Welririx.UI.Web.Controls.ColorGroupArea;
                    if (cgaArea != null)
                    {
                        p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey);
                    }

                    objResult += RenderServiceFieldInstructionsText(p_dgMoveOutInstructions, p_objAccountService.ServiceOptions.ServiceField2);
                }
            }

            // Third and last fixed service field, handled exactly like the first two.
            if (p_objAccountService.ServiceOptions.ServiceField3.MoveOutNotes != NullDefault.StringDefault)
            {
                if (p_bTitleInstructionsFlag == false)
                {
                    objResult += CreateMoveOutInstructionsTitle();
                    p_bTitleInstructionsFlag = true;
                }

                if (objResult.IsSuccess && bColorGroupAreaFlag == false)
                {
                    objResult += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
                    bColorGroupAreaFlag = true;
                }

                if (objResult.IsSuccess == true)
                {
                    Welririx.UI.Web.Controls.ColorGroupArea cgaArea = this.FindControl(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey) as Welririx.UI.Web.Controls.ColorGroupArea;
                    if (cgaArea != null)
                    {
                        p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey);
                    }

                    objResult += RenderServiceFieldInstructionsText(p_dgMoveOutInstructions, p_objAccountService.ServiceOptions.ServiceField3);
                }
            }
            return objResult;
        }

        /// <summary>
        /// Loads every quantity field for this account service, sorted by AccountQuantityFieldKey
        /// ascending, and renders instructions for each one with notes, so the output follows key
        /// order. The title and color-area flag handling matches the service-field version.
        /// </summary>
        private Result RenderQuantityFieldMoveOutNotes(IAccountService p_objAccountService, Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, ref bool p_bTitleInstructionsFlag, ref bool bColorGroupAreaFlag)
        {
            Result objResult = Result.Success;

            // A fresh collection component is created per call from the moniker under the current
            // user, so nothing loaded here persists between calls.
            IAccountQuantityFieldCollection accountQuantityFields =
                this.NewComponent(m_ACCOUNTQUANTITYFIELDSMoniker, CurrentUser) as IAccountQuantityFieldCollection;

            if (accountQuantityFields != null)
            {
                // The filter must be set before Load, because Load uses the AccountService key
                // assigned here to pick the rows.
                accountQuantityFields.AccountService = p_objAccountService.AccountServiceKey;
                objResult += accountQuantityFields.SetOrderBy("AccountQuantityFieldKey", OrderByDirection.Ascending);
                objResult += accountQuantityFields.Load();
            }
            else
            {
                // A null component adds an Error result carrying ResultCodesApplet.NULLComponent
                // instead of throwing.
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "AccountQuantityField Collection object is null in RenderQuantityFieldMoveOutNotes().");
            }

            // The loop runs only when the accumulated result reports success and the no-data-found
            // indicator is not set. An account service without quantity fields therefore renders
            // nothing and still returns the load result.
            if (objResult.IsSuccess && !objResult.IsNoDataFound)
            {
                foreach (IAccountQuantityField accountQuantityField in accountQuantityFields)
                {
                    // The notes checked belong to the linked QuantityField definition, not to the
                    // account-level row.
                    if (accountQuantityField.QuantityField.MoveOutNotes != NullDefault.StringDefault)
                    {
                        if (p_bTitleInstructionsFlag == false)
                        {
                            objResult += CreateMoveOutInstructionsTitle();
                            p_bTitleInstructionsFlag = true;
                        }

                        if (objResult.IsSuccess && bColorGroupAreaFlag == false)
                        {
                            objResult += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
                            bColorGroupAreaFlag = true;
                        }

                        if (objResult.IsSuccess == true)
                        {
                            Welririx.UI.Web.Controls.ColorGroupArea cgaArea = this.FindControl(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey) as Welririx.UI.Web.Controls.ColorGroupArea;
                            if (cgaArea != null)
                            {
                                p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey);
                            }

                            // Receives the whole account quantity field, because the template ID
                            // uses AccountQuantityFieldKey while the help lookup uses the
                            // definition's QuantityFieldKey.
                            objResult += RenderQuantityFieldInstructionsText(p_dgMoveOutInstructions, accountQuantityField);
                        }
                    }
                }
            }

            return objResult;
        }

        /// <summary>
        /// Garbage-field counterpart of RenderQuantityFieldMoveOutNotes. It loads the account's
        /// garbage fields in ascending AccountGarbageFieldKey order and renders instructions for
        /// each one whose GarbageField definition has notes.
        /// </summary>
        private Result RenderGarbageFieldMoveOutNotes(IAccountService p_objAccountService, Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, ref bool p_bTitleInstructionsFlag, ref bool bColorGroupAreaFlag)
        {
            Result objResult = Result.Success;

            IAccountGarbageFieldCollection accountGarbageFields =
                this.NewComponent(m_ACCOUNTGARBAGEFIELDSMoniker, CurrentUser) as IAccountGarbageFieldCollection;

            if (accountGarbageFields != null)
            {
                // Sets the account-service filter before Load, as in the quantity variant.
                accountGarbageFields.AccountService = p_objAccountService.AccountServiceKey;
                objResult += accountGarbageFields.SetOrderBy("AccountGarbageFieldKey", OrderByDirection.Ascending);
                objResult += accountGarbageFields.Load();
            }
            else
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "AccountGarbageField Collection object is null in RenderGarbageFieldMoveOutNotes().");
            }

            // Same success and no-data gate as the quantity version; an empty collection renders
            // nothing.
            if (objResult.IsSuccess && !objResult.IsNoDataFound)
            {
                foreach (IAccountGarbageField accountGarbageField in accountGarbageFields)
                {
                    if (accountGarbageField.GarbageField.MoveOutNotes != NullDefault.StringDefault)
                    {
                        if (p_bTitleInstructionsFlag == false)
                        {
                            objResult += CreateMoveOutInstructionsTitle();
                            p_bTitleInstructionsFlag = true;
                        }

                        if (objResult.IsSuccess && bColorGroupAreaFlag == false)
                        {
                            objResult += CreateInstructionsColorGroupArea(p_dgMoveOutInstructions, p_objAccountService);
                            bColorGroupAreaFlag = true;
                        }

                        if (objResult.IsSuccess == true)
                        {
                            Welririx.UI.Web.Controls.ColorGroupArea cgaArea = this.FindControl(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey) as Welririx.UI.Web.Controls.ColorGroupArea;
                            if (cgaArea != null)
                            {
                                p_dgMoveOutInstructions.SetParent(m_MOVEOUTINSTRUCTIONSColorGroupArea + p_objAccountService.AccountServiceKey);
                            }

                            // The garbage renderer also needs the account service chain on this
                            // object, to resolve the address used for the day substitution.
                            objResult += RenderGarbageFieldInstructionsText(p_dgMoveOutInstructions, accountGarbageField);
                        }
                    }
                }
            }

            return objResult;
        }

        /// <summary>
        /// Renders one service field's notes as a text template, then adds the field's move-out
        /// help links to the same template. The template is created with format "{0} " and width
        /// 760 and becomes the parent, so the notes label and help labels that follow are its
        /// children. The format is then widened by one numbered placeholder per help row.
        /// </summary>
        private Result RenderServiceFieldInstructionsText(Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, IServiceField p_objServiceField)
        {
            Result objResult = Result.Success;

            objResult += p_dgMoveOutInstructions.AddTextTemplate(m_SERVICEFIELDTextTemplate + p_objServiceField.ServiceFieldKey, "{0} ", 760, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, true);
            // The return value of SetParent is not folded into the result; only AddTextTemplate's
            // result gates the label that follows.
            p_dgMoveOutInstructions.SetParent(m_SERVICEFIELDTextTemplate + p_objServiceField.ServiceFieldKey);

            if (objResult.IsSuccess)
            {
                // The notes label is the first child added under the template, so it is the one
                // that lines up with placeholder {0}.
                objResult += p_dgMoveOutInstructions.AddLabel(m_SERVICEFIELDLabel + p_objServiceField.ServiceFieldKey,
                    p_objServiceField.MoveOutNotes, NullDefault.StringDefault, false, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                    false, 0, NullDefault.StringDefault, true);
            }

            if (objResult.IsSuccess)
            {

                // The help collection is created only after the notes label succeeded, and it is
                // loaded by ServiceFieldKey with MoveOutHelpLines.Yes.
                IServiceFieldMoveOutHelpCollection serviceFieldMOHs = this.NewComponent(m_SERVICEFIELDMOVEOUTHELPSMoniker, CurrentUser)
                    as IServiceFieldMoveOutHelpCollection;

                if (serviceFieldMOHs != null)
                {
                    objResult += serviceFieldMOHs.LoadServiceFieldMoveOutHelp(p_objServiceField.ServiceFieldKey, MoveOutHelpLines.Yes);

                    if (objResult.IsSuccess && !objResult.IsNoDataFound)
                    {
                        // The format string grows by one placeholder per help row, matching the
                        // count of labels under the template: the notes label plus one per link.
                        // With two help rows it is "{0} {1} " after the first pass and "{0} {1}
                        // {2} " after the second.
                        string HelpLinkLabelFormat = "{0} ";
                        int iHelpNumber = 1;

                        foreach (IServiceFieldMoveOutHelp serviceFieldMOH in serviceFieldMOHs)
                        {
                            HelpLinkLabelFormat += "{" + iHelpNumber + "} ";
                            iHelpNumber++;

                            // The template text is reset on every pass rather than once after the
                            // loop, so it always reflects the labels added so far. After the last
                            // row it has the full placeholder count.
                            objResult += p_dgMoveOutInstructions.SetTextTemplateText(
                                m_SERVICEFIELDTextTemplate + p_objServiceField.ServiceFieldKey,
                                HelpLinkLabelFormat
                                );

                            // The label ID carries both the help row key and the knowledge base
                            // key, joined by an underscore, and every help label is wired to the
                            // OnClickHelpLink handler. The link text is wrapped in a green Font
                            // tag, so it is emitted as HTML markup.
                            objResult += p_dgMoveOutInstructions.AddLabel(
                                m_SERVICEFIELDHelpLabel + serviceFieldMOH.ServiceFieldMoveOutHelpKey + "_" +
                                    serviceFieldMOH.KnowledgeBase.KnowledgeBaseKey,
                                "<Font Color = Green >" + serviceFieldMOH.HelpLinkText + "</Font>",
                                "OnClickHelpLink", true,
                                Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                                false, 0, NullDefault.StringDefault, true
                                );
                        }
                    }
                }
                else
                {
                    // A null help collection adds a NULLComponent error, but the template and
                    // notes label already added stay in place.
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                        "ServiceFieldMoveOutHelp Collection object is null in RenderServiceFieldInstructionsText().");
                }
            }
            return objResult;
        }

        /// <summary>
        /// Same layout as RenderServiceFieldInstructionsText, for a quantity field. Control IDs use
        /// the account-level AccountQuantityFieldKey, so two account rows sharing one QuantityField
        /// definition still get distinct templates.
        /// </summary>
        private Result RenderQuantityFieldInstructionsText(Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, IAccountQuantityField p_objAccountQuantityField)
        {
            Result objResult = Result.Success;

            objResult += p_dgMoveOutInstructions.AddTextTemplate(m_QUANTITYFIELDTextTemplate + p_objAccountQuantityField.AccountQuantityFieldKey, "{0} ", 760, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, true);
            p_dgMoveOutInstructions.SetParent(m_QUANTITYFIELDTextTemplate + p_objAccountQuantityField.AccountQuantityFieldKey);

            if (objResult.IsSuccess)
            {
                // The label text comes from the definition's MoveOutNotes, the same value the
                // caller tested before calling here.
                objResult += p_dgMoveOutInstructions.AddLabel(m_QUANTITYFIELDLabel + p_objAccountQuantityField.AccountQuantityFieldKey,
                    p_objAccountQuantityField.QuantityField.MoveOutNotes, NullDefault.StringDefault, false, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                    false, 0, NullDefault.StringDefault, true);
            }

            if (objResult.IsSuccess)
            {

                // The help collection is created only after the notes label succeeded.
                IQuantityFieldMoveOutHelpCollection quantityFieldMOHs = this.NewComponent(m_QUANTITYFIELDMOVEOUTHELPSMoniker, CurrentUser)
                    as IQuantityFieldMoveOutHelpCollection;

                if (quantityFieldMOHs != null)
                {
                    // Help rows are looked up by the definition key, QuantityFieldKey, not the
                    // account row key, so every account row using the same definition shows the
                    // same links.
                    objResult += quantityFieldMOHs.LoadQuantityFieldMoveOutHelp(p_objAccountQuantityField.QuantityField.QuantityFieldKey, MoveOutHelpLines.Yes);

                    if (objResult.IsSuccess && !objResult.IsNoDataFound)
                    {
                        // Builds one extra numbered placeholder per help row, as in the
                        // service-field version; three rows end at "{0} {1} {2} {3} ".
                        string HelpLinkLabelFormat = "{0} ";
                        int iHelpNumber = 1;

                        foreach (IQuantityFieldMoveOutHelp quantityFieldMOH in quantityFieldMOHs)
                        {
                            HelpLinkLabelFormat += "{" + iHelpNumber + "} ";
                            iHelpNumber++;

                            objResult += p_dgMoveOutInstructions.SetTextTemplateText(
                                m_QUANTITYFIELDTextTemplate + p_objAccountQuantityField.AccountQuantityFieldKey,
                                HelpLinkLabelFormat
                                );

                            // Help label IDs combine the help key and the knowledge base key.
                            // Template IDs are keyed by the account row, but these help label IDs
                            // are not, so two account rows sharing a definition produce
                            // identically named help labels.
                            objResult += p_dgMoveOutInstructions.AddLabel(
                                m_QUANTITYFIELDHelpLabel + quantityFieldMOH.QuantityFieldMoveOutHelpKey + "_" +
                                    quantityFieldMOH.KnowledgeBase.KnowledgeBaseKey,
                                "<Font Color = Green >" + quantityFieldMOH.HelpLinkText + "</Font>",
                                "OnClickHelpLink", true,
                                Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                                false, 0, NullDefault.StringDefault, true
                                );
                        }
                    }
                }
                else
                {
                    // A null help collection adds a NULLComponent error after the notes label has
                    // already been rendered.
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                        "QuantityFieldMoveOutHelp Collection object is null in RenderQuantityFieldInstructionsText().");
                }
            }
            return objResult;
        }

        /// <summary>
        /// Renders one garbage field's notes after substituting the collection day for the [DAY]
        /// token, then appends help links as the other two renderers do. Unlike them, the template
        /// starts with format "{0}" without a trailing space; if any help row loads, the loop
        /// replaces it with the spaced "{0} {1} " form.
        /// </summary>
        private Result RenderGarbageFieldInstructionsText(Welririx.UI.Web.DynamicGUI p_dgMoveOutInstructions, IAccountGarbageField p_objAccountGarbageField)
        {
            Result objResult = Result.Success;

            objResult += p_dgMoveOutInstructions.AddTextTemplate(m_GARBAGEFIELDTextTemplate + p_objAccountGarbageField.AccountGarbageFieldKey, "{0}", 760, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, true);
            // The template becomes the parent before the day lookup, so the notes label below
            // lands inside it.
            p_dgMoveOutInstructions.SetParent(m_GARBAGEFIELDTextTemplate + p_objAccountGarbageField.AccountGarbageFieldKey);

            // Initialised before the call because ReplaceDay returns it through an out parameter
            // keyed by the service address's AddressKey.
            string strDay = NullDefault.StringDefault;
            // The day is resolved from AccountService → AddressService → Address, so that chain
            // must be populated on the garbage field passed in.
            objResult += ReplaceDay(p_objAccountGarbageField.AccountService.AddressService.Address.AddressKey, out strDay);
            // If the day lookup fails, no notes label is added, and the help section below is
            // skipped too because it is gated on the same accumulated result. The empty template
            // stays in the GUI.
            if (objResult.IsSuccess == true)
            {
                string strMoveOutNotes = p_objAccountGarbageField.GarbageField.MoveOutNotes;  //Example: [DAY] - Garbage 20 Gals
                // Every [DAY] occurrence is replaced, and the match is case-sensitive. If
                // ReplaceDay yields Tuesday, the label reads "Tuesday - Garbage 20 Gals".
                strMoveOutNotes = strMoveOutNotes.Replace("[DAY]", strDay);
                objResult += p_dgMoveOutInstructions.AddLabel(m_GARBAGEFIELDLabel + p_objAccountGarbageField.AccountGarbageFieldKey,
                    strMoveOutNotes, NullDefault.StringDefault, false, Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                    false, 0, NullDefault.StringDefault, true);
            }

            if (objResult.IsSuccess)
            {

                // The help collection is created only after the notes label succeeded.
                IGarbageFieldMoveOutHelpCollection garbageFieldMOHs = this.NewComponent(m_GARBAGEFIELDMOVEOUTHELPSMoniker, CurrentUser)
                    as IGarbageFieldMoveOutHelpCollection;

                if (garbageFieldMOHs != null)
                {
                    // Help rows are looked up by the definition's GarbageFieldKey with
                    // MoveOutHelpLines.Yes.
                    objResult += garbageFieldMOHs.LoadGarbageFieldMoveOutHelp(p_objAccountGarbageField.GarbageField.GarbageFieldKey, MoveOutHelpLines.Yes);

                    if (objResult.IsSuccess && !objResult.IsNoDataFound)
                    {
                        // Grows one placeholder per help row, as in the other two renderers.
                        string HelpLinkLabelFormat = "{0} ";
                        int iHelpNumber = 1;

                        foreach (IGarbageFieldMoveOutHelp garbageFieldMOH in garbageFieldMOHs)
                        {
                            HelpLinkLabelFormat += "{" + iHelpNumber + "} ";
                            iHelpNumber++;

                            objResult += p_dgMoveOutInstructions.SetTextTemplateText(
                                m_GARBAGEFIELDTextTemplate + p_objAccountGarbageField.AccountGarbageFieldKey,
                                HelpLinkLabelFormat
                                );

                            // Each help label is keyed by help row and knowledge base, and is
                            // routed to OnClickHelpLink like the others.
                            objResult += p_dgMoveOutInstructions.AddLabel(
                                m_GARBAGEFIELDHelpLabel + garbageFieldMOH.GarbageFieldMoveOutHelpKey + "_" +
                                    garbageFieldMOH.KnowledgeBase.KnowledgeBaseKey,
                                "<Font Color = Green >" + garbageFieldMOH.HelpLinkText + "</Font>",
                                "OnClickHelpLink", true,
                                Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                                false, 0, NullDefault.StringDefault, true
                                );
                        }
                    }
                }
                else
                {
                    // A null help collection adds a NULLComponent error after the notes label is
                    // already shown.
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                        "GarbageFieldMoveOutHelp Collection object is null in RenderGarbageFieldInstructionsText().");
                }
            }
            return objResult;
        }

        #endregion

        #region Move-In For Owner Option
        /// <summary>
        /// Entry point for the move-in owner option. It prepares the quantity data table, reloads
        /// the address services at the move-to account's address, and renders them. Both the
        /// account and the address-service collection come from CompList by ID, so they must have
        /// been registered before this runs.
        /// </summary>
        private Result LoadMoveInOwnerServices()
        {
            Result objResult = Result.Success;
            // The result of CreateQuantityDataTable is accumulated, but it does not gate the
            // lookup and load that follow.
            objResult += CreateQuantityDataTable();
            IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
            if (objMoveToAccount != null)
            {
                IAddressServiceCollection objAddressServices = CompList.GetByID(m_ADDRESSSERVICES) as IAddressServiceCollection;
                if (objAddressServices != null)
                {
                    // Clear runs before the address filter is set and Load is called, so rows from
                    // an earlier address do not remain in the shared collection.
                    objResult += objAddressServices.Clear();
                    if (objResult.IsSuccess)
                    {
                        // The filter uses the move-to account's address, not the current
                        // account's, so the services listed are those at the new location.
                        objAddressServices.Address = objMoveToAccount.Address.AddressKey;
                        objResult += objAddressServices.Load();
                    }
                    // Rendering is skipped when Clear or Load failed; the failed result is
                    // returned instead.
                    if (objResult.IsSuccess)
                        objResult += RenderMoveInOwnerServices(objAddressServices);
                }
                else
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "AddressService Collection object is null in LoadNewServices().");
                }
            }
            else
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account class object is null in LoadNewServices().");
            }
            return objResult;
        }

        /// <summary>
        /// Chooses the section order from the move-out setup's NewServiceFlag. Provided puts
        /// provided services first, then optional, then business type; any other value puts
        /// optional first, then business type, then provided. The group-area number is
        /// pre-incremented only for the provided and optional sections, so the business-type
        /// section reuses the number of the optional section just before it. If the setup is not in
        /// CompList, nothing renders and Success is returned.
        /// </summary>
        private Result RenderMoveInOwnerServices(IAddressServiceCollection p_objAddressServices)
        {
            Result objResult = Result.Success;
            IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
            if (objMoveOutSetup != null)
            {
                // Starts at NullDefault.IntDefault and is incremented before each use, so the
                // first section gets that default plus one.
                int iGrpAreaNumber = NullDefault.IntDefault;
                bool bProvidedServicesFlag = NullDefault.BoolDefault;
                bool bOptionalServicesFlag = NullDefault.BoolDefault;
                if (objMoveOutSetup.NewServiceFlag == MoveServiceCategory.Provided)
                {
                    // Each later section runs only if everything before it succeeded, so one
                    // failure stops the remaining sections.
                    objResult += RenderProvidedServices(p_objAddressServices, ++iGrpAreaNumber, ref bProvidedServicesFlag);
                    if (objResult.IsSuccess == true)
                        objResult += RenderOptionalServices(p_objAddressServices, ++iGrpAreaNumber, ref bOptionalServicesFlag);
                    if (objResult.IsSuccess == true)
                        objResult += RenderBusinessTypeServicesSection(iGrpAreaNumber);
                }
                else
                {
                    // Non-Provided order: optional gets the first number, and the business-type
                    // section shares it; provided services then get the next number.
                    objResult += RenderOptionalServices(p_objAddressServices, ++iGrpAreaNumber, ref bOptionalServicesFlag);
                    if (objResult.IsSuccess == true)
                        objResult += RenderBusinessTypeServicesSection(iGrpAreaNumber);
                    if (objResult.IsSuccess == true)
                        objResult += RenderProvidedServices(p_objAddressServices, ++iGrpAreaNumber, ref bProvidedServicesFlag);
                }
            }
            return objResult;
        }

        /// <summary>
        /// Renders services tied to an account of the business type chosen in the edit box, for the
        /// occupant type chosen earlier (owner or tenant). The account contact, the move-to account
        /// and two new account components must all be non-null; otherwise the method returns
        /// Success without rendering. The group-area number is only passed through to the title.
        /// </summary>
        private Result RenderBusinessTypeServicesSection(int p_iGroupAreaCount)
        {
            Result objResult = Result.Success;

            IAccountContact objAccountContact = CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
            IAccount businessTypeAccount = ServerApplication.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
            IAccountCollection businessTypeAccounts = this.NewComponent(m_ACCOUNTSMoniker, CurrentUser) as IAccountCollection;
            IAccount objMoveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;

            if (businessTypeAccount != null && businessTypeAccounts != null && objAccountContact != null && objMoveToAccount != null)
            {
                // A missing business-type control value ends the method with Success and no
                // rendering.
                object eValue = GetControlValueContaining(GetDecoratedName(m_BUSINESSTYPEEditBox));
                if (eValue != null)
                {
                    string occupantType = NullDefault.StringDefault;
                    string businessType = Converter.CastToString(eValue);
                    // The state value is expected to be an int array indexed by the LinksClicked
                    // enum. The occupant-type slot holds either m_OwnerSelected or
                    // m_TenantSelected; any other value leaves the occupant type unset, and
                    // nothing is rendered.
                    object objSelectedValues = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
                    if (objSelectedValues != null)
                    {
                        int[] arrSelectedValuesStatus = objSelectedValues as int[];
                        if (arrSelectedValuesStatus != null)
                        {
                            if (arrSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] == m_OwnerSelected)
                                occupantType = "OWNER";
                            else if (arrSelectedValuesStatus[Converter.CastToInt(LinksClicked.OccupantType)] == m_TenantSelected)
                                occupantType = "TENANT";
                            // Only the two literal strings OWNER and TENANT are passed on to
                            // GetAccountBasedServices.
                            if (occupantType.Equals("TENANT") == true || occupantType.Equals("OWNER") == true)
                            {
                                // Looks for accounts at the move-to address with the selected
                                // business type.
                                objResult += businessTypeAccounts.LoadAccountForBusinessType(objMoveToAccount.Address.AddressKey, businessType);
                                if (objResult.IsSuccess)
                                {
                                    // The first matching account is preferred. Failing that, the
                                    // contact's own account is used when its business type code
                                    // equals the selection. If neither applies, nothing is copied
                                    // into businessTypeAccount.
                                    if (businessTypeAccounts.Count > 0)
                                        objResult += businessTypeAccount.CopyFrom(businessTypeAccounts[0]);
                                    else if (objAccountContact.Account.BusinessType.Code == businessType)
                                        objResult += businessTypeAccount.CopyFrom(objAccountContact.Account);
                                }
                                if (objResult.IsSuccess)
                                {
                                    // Services are loaded only when the resolved account's key is
                                    // greater than 1.
                                    if (businessTypeAccount.AccountKey > 1)
                                    {
                                        // The account services collection is shared through
                                        // CompList, so GetAccountBasedServices fills the same
                                        // instance other code reads under m_ACCOUNTSERVICES.
                                        IAccountServiceCollection accountServices = CompList.GetByID(m_ACCOUNTSERVICES) as IAccountServiceCollection;
                                        if (accountServices != null)
                                            objResult += accountServices.GetAccountBasedServices(businessTypeAccount, occupantType);
                                        if (objResult.IsSuccess && accountServices != null)
                                        {
                                            // Rendering is skipped when the account has no
                                            // services, which leaves any earlier business-type
                                            // panel untouched.
                                            if (accountServices.Count > 0)
                                                objResult += RenderBusinessTypeServices(accountServices, p_iGroupAreaCount);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return objResult;
        }

        /// <summary>
        /// Rebuilds the business-type group area from scratch. It adds a title, then, for each
        /// account service, a coloured area holding an optional Learn More header button, move-in
        /// notes, decline and sign-up choices for optional services, and the service, quantity and
        /// garbage field loaders. Results accumulate across services; once one fails, later
        /// services still call CreateColorGroupArea, but every step after it is skipped.
        /// </summary>
        private Result RenderBusinessTypeServices(IAccountServiceCollection p_objAccountServices, int p_iGroupAreaCount)
        {
            Result objResult = Result.Success;
            Welririx.UI.Web.Controls.GroupArea gaBusinessType = this.FindControl(m_BUSINESSTYPEGroupArea) as Welririx.UI.Web.Controls.GroupArea;
            if (gaBusinessType != null)
            {
                // Clearing existing child controls lets a repeat call replace the panel rather
                // than append a second copy.
                gaBusinessType.Controls.Clear();
                Welririx.UI.Web.DynamicGUI dgBusinessTypeServices = new Welririx.UI.Web.DynamicGUI(gaBusinessType);
                // The DynamicGUI starts at the group area's default parent, so the first color
                // area is added at the top level.
                dgBusinessTypeServices.SetToDefaultParent();
                if (objResult.IsSuccess == true)
                    objResult += CreateBusinessTypeServicesTitle(p_iGroupAreaCount);
                if (objResult.IsSuccess == true)
                {
                    foreach (IAccountService objAccountService in p_objAccountServices)
                    {
                        string serviceDescription = objAccountService.ServiceOptions.ServiceDefinition.Service;
                        Welririx.UI.Web.Controls.ColorGroupArea cgaArea = null;
                        // Area IDs are "cgaBusinessTypeServices" plus the AccountServiceKey, and
                        // that same string is reused below as the parent name. The title bar
                        // colour is cast directly from the service option's stored value to the
                        // control's enum.
                        objResult += CreateColorGroupArea(
                            "cgaBusinessTypeServices" + objAccountService.AccountServiceKey,
                            serviceDescription,
                            (Welririx.UI.Web.Controls.ColorGroupArea.TitleBarColor)objAccountService.ServiceOptions.TitleBarColor, out cgaArea
                        );
                        if (objResult.IsSuccess)
                        {
                            // A Learn More button is added only when the service option's move-in
                            // knowledge base key is greater than 1.
                            if (objAccountService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey > 1)
                            {
                                Welririx.UI.Web.Controls.Button btnLearnMore = null;
                                objResult += CreateButton(
                                    "btBusinessTypeServicesLearnMore" + objAccountService.AccountServiceKey,
                                    NullDefault.StringDefault,
                                    "OnClickHelpLink",
                                    false,
                                    NullDefault.StringDefault,
                                    "Billing\\Account\\Move In Account\\" + "LearnMore.gif",
                                    "Billing\\Account\\Move In Account\\" + "LearnMore_mouseover.gif",
                                    "Billing\\Account\\Move In Account\\" + "LearnMore.gif",
                                    "Learn More Help Link on this Service",
                                    out btnLearnMore
                                );
                                if (objResult.IsSuccess)
                                {
                                    // The knowledge base key travels as the button's
                                    // ServerRuleParameter, so the shared OnClickHelpLink handler
                                    // can tell which article was requested.
                                    btnLearnMore.ServerRuleParameter = Converter.CastToString(objAccountService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey);
                                    cgaArea.PositionedControls.Add(btnLearnMore);
                                    // Adding the ID to HeaderButtons in addition to
                                    // PositionedControls is what places the button in this area's
                                    // header; the ID must match the one given to CreateButton.
                                    cgaArea.HeaderButtons.Add("btBusinessTypeServicesLearnMore" + objAccountService.AccountServiceKey);
                                }
                            }
                            if (objResult.IsSuccess)
                            {
                                // Resetting to the default parent before AddColorGroupArea keeps
                                // each service's area a sibling at the top level, not nested
                                // inside the previous service's area.
                                dgBusinessTypeServices.SetToDefaultParent();
                                objResult += dgBusinessTypeServices.AddColorGroupArea(cgaArea);
                                dgBusinessTypeServices.SetParent("cgaBusinessTypeServices" + objAccountService.AccountServiceKey);
                                string parentName = "cgaBusinessTypeServices" + objAccountService.AccountServiceKey;

                                // A move-in notes label is added only when the notes differ from
                                // the default, with two HTML line breaks appended as spacing.
                                if (objAccountService.ServiceOptions.MoveInNotes != NullDefault.StringDefault)
                                {
                                    objResult += dgBusinessTypeServices.AddLabel("lblBusinessTypeMoveInNote" + objAccountService.AccountServiceKey,
                                        objAccountService.ServiceOptions.MoveInNotes + "<BR><BR>",
                                        true, "Move In Note for Service Option", NullDefault.StringDefault,
                                        true, 760,
                                        Welririx.UI.Web.DynamicGUI.ControlAlignment.Left, 0
                                        );
                                }

                                // Only services whose availability is Optional get the Decline and
                                // Sign up radio buttons. Both share the group string
                                // "ServiceFiled" plus the service key, so they act as one choice
                                // per service. Decline is passed true and Sign up false in the
                                // same argument position.
                                if (objAccountService.ServiceOptions.Availability.Equals(ServiceAvailability.Optional))
                                {
                                    if (objResult.IsSuccess)
                                        objResult += dgBusinessTypeServices.AddRadioButton("rbBTServiceDecline" + objAccountService.AccountServiceKey,
                                        "Decline", 100, true, NullDefault.StringDefault, "ServiceFiled" + objAccountService.AccountServiceKey,
                                        Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                                        true);
                                    if (objResult.IsSuccess)
                                        objResult += dgBusinessTypeServices.AddRadioButton("rbBTServiceSignup" + objAccountService.AccountServiceKey,
                                        "Sign up", 100, false, NullDefault.StringDefault, "ServiceFiled" + objAccountService.AccountServiceKey,
                                        Welririx.UI.Web.DynamicGUI.ControlAlignment.Left,
                                        true);
                                }

                                if (objResult.IsSuccess)
                                {
                                    // The field loaders can leave the DynamicGUI pointing at a
                                    // nested parent. The parent is therefore reset to this
                                    // service's area after LoadAccountServiceFields and before
                                    // each later loader, so the quantity and garbage controls are
                                    // added under it.
                                    objResult += LoadAccountServiceFields(objAccountService, dgBusinessTypeServices, parentName);
                                    dgBusinessTypeServices.SetParent("cgaBusinessTypeServices" + objAccountService.AccountServiceKey);
                                }
                                if (objResult.IsSuccess)
                                {
                                    dgBusinessTypeServices.SetParent("cgaBusinessTypeServices" + objAccountService.AccountServiceKey);
                                    // The quantity loader runs only if the service-field loader
                                    // succeeded, and the garbage loader below only if this one
                                    // did.
                                    objResult += LoadAccountQuantityService(objAccountService, dgBusinessTypeServices);
                                }
                                if (objResult.IsSuccess)
                                {
                                    dgBusinessTypeServices.SetParent("cgaBusinessTypeServices" + objAccountService.AccountServiceKey);
                                    objResult += LoadAccountGarbageService(objAccountService, dgBusinessTypeServices);
                                }
                            }
                        }
                    }
                }
            }
            return objResult;
        }
        #endregion
    }
}
