/*
 * Builds the dynamic prompt blocks for a service option's quantity and garbage fields, adding
 * controls through a DynamicGUI onto a group area. SwapQuantityField loads the option's quantity
 * fields in DisplayOrder, swaps in the dynamic services view, clears the "gaServices" group area
 * and passes each field that has a move-in prompt to LoadQuantityField. LoadQuantityField and
 * LoadGarbageField follow the same path: a text template holding the prompt label and green help
 * links, then input links chosen by the field's prompt type, with extra link sets driven by rows
 * of a DataTable kept in applet state under m_SVQuantityTable. Quantity and garbage fields share
 * that one table and are told apart by FieldType 'Q' or 'G'. Each step adds its outcome to one
 * running Result, and later steps test IsSuccess on that running total rather than on their own
 * call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using System.Web;
using System.Data.OleDb;


namespace Welririx.Billing
{
    public partial class ManageMoveOutAccountApplet : ChildVisualApplet
    {
        /// <summary>
        /// Renders one quantity field onto p_dgQuantityService: a text template holding the prompt
        /// label and help links, then input controls for its prompt type (Text, Radio or Numeric;
        /// any other type gets only the prompt and help). For Text and Radio it also adds one extra
        /// set of links for each state-table row of this field marked Increment 'Y', or seeds a
        /// default-item row when there are none. Returns the accumulated Result; a null or failed
        /// help collection adds a fatal error and skips all input links.
        /// </summary>
        private Welririx.Core.Result LoadQuantityField(IQuantityField p_objQuantityField, DynamicGUI p_dgQuantityService, int p_iServiceOptionKey)  
        {
            Welririx.Core.Result objResult = Welririx.Core.Result.Success;
            // Counts the help labels placed so far; it numbers the placeholders appended to the
            // template text below.
            int iHelpIncrement = Welririx.Core.Business.NullDefault.IntDefault;
            // The first placeholder is for the prompt label, the first control placed inside the
            // template.
            string strGUIIndexString = "{" + iHelpIncrement + "}"; 

            // The template goes at the root, not under whatever parent an earlier field or step
            // left set on the shared DynamicGUI.
            p_dgQuantityService.SetToDefaultParent();
            // The template ID embeds the field key, and the same string is built again to parent
            // and retext it, so all these ID strings must stay identical; width is fixed at 760.
            objResult += p_dgQuantityService.AddTextTemplate("ttQuantityField" + p_objQuantityField.QuantityFieldKey, Welririx.Core.Business.NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
            if (objResult.IsSuccess == true)
            {
                // Making the template the parent puts the prompt label and the help labels inside
                // it; the later SetToDefaultParent calls move back out before any input links are
                // added.
                p_dgQuantityService.SetParent("ttQuantityField" + p_objQuantityField.QuantityFieldKey);
                objResult += p_dgQuantityService.SetTextTemplateText("ttQuantityField" + p_objQuantityField.QuantityFieldKey, strGUIIndexString);
                if (objResult.IsSuccess == true)
                {
                    // The prompt is indented with three non-breaking spaces and passes the default
                    // string where the help labels pass "OnClickHelpLink".
                    objResult += p_dgQuantityService.AddLabel("lblQuantityField" + p_objQuantityField.QuantityFieldKey, "&nbsp;&nbsp;&nbsp;" + p_objQuantityField.MoveInPrompt, Welririx.Core.Business.NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Top, false, 0, "MoveInPrompt Question for QuantityField Service", true);
                }
            }

            

            // If the component cannot be created as an IQuantityFieldHelpCollection, the 'as' cast
            // yields null and the method reports NULLComponent without adding any input links.
            IQuantityFieldHelpCollection colQuantityFieldHelp = 
                            base.NewComponent(ManageMoveOutAccountApplet.m_QUANTITYFIELDHELPMoniker, CurrentUser) as IQuantityFieldHelpCollection;

            if (colQuantityFieldHelp != null)
            {
                // Limits help rows to this field and sorts them by DisplayOrder, which is the
                // order the links appear in.
                colQuantityFieldHelp.QuantityField = p_objQuantityField.QuantityFieldKey;
                colQuantityFieldHelp.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);

                objResult += colQuantityFieldHelp.Load();

                // IsSuccess here covers the whole running result, so an earlier failure in the
                // template or prompt label also takes the FAILEDLoad branch and skips every input
                // link even when Load itself succeeded.
                if (objResult.IsSuccess == true)
                {
                    foreach (IQuantityFieldHelp objQuantityFieldHelp in colQuantityFieldHelp)
                    {
                        // Worked example: if the default int is n, two help rows grow the template
                        // text from "{n}" to "{n} {n+1}" and then "{n} {n+1} {n+2}", one
                        // placeholder for the prompt label and one for each help label.
                        iHelpIncrement ++;
                        strGUIIndexString = strGUIIndexString + " " + "{" + iHelpIncrement + "}"; 
                        // The whole text is reset on each pass, so the template always holds as
                        // many placeholders as labels added to it so far.
                        objResult += p_dgQuantityService.SetTextTemplateText("ttQuantityField" + p_objQuantityField.QuantityFieldKey,strGUIIndexString);

                        // The label ID joins the help key and the knowledge base key with an
                        // underscore, giving each link a distinct ID; every help link routes to
                        // OnClickHelpLink and its text is wrapped in green font markup.
                        objResult += p_dgQuantityService.AddLabel("lblQuantityFieldHelp" + Welririx.Core.Converter.CastToString(objQuantityFieldHelp.QuantityFieldHelpKey) + "_" +  objQuantityFieldHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + objQuantityFieldHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Top, false, 0, "QuantityField Service Help Link", true);
                    }
                    #region Prompt Type - Text 
                    // Text prompts: base text links first, then optional extra sets from the state
                    // table and the trailing links; Radio mirrors this shape and Numeric uses a
                    // single loader.
                    if (p_objQuantityField.PromptType == MoveInItemPromptType.Text)
                    {
                        // Passed by ref through the text loaders and LoadAdditionalLinks, so each
                        // call can advance it for the controls it adds and the next call continues
                        // from there.
                        int iQuantityCounter = Welririx.Core.Business.NullDefault.IntDefault;                        
                        p_dgQuantityService.SetToDefaultParent();

                        // Runs after returning to the default parent, so the input links sit below
                        // the template rather than inside it.
                        objResult += LoadQuantityTextLinks(p_objQuantityField, p_dgQuantityService, p_iServiceOptionKey, ref iQuantityCounter);
                        if (objResult.IsSuccess == true)
                        {
                            // If no table is held in state, this branch adds no further links and
                            // the result stays as the text loader left it.
                            DataTable dtbQuantityCount = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                            if (dtbQuantityCount != null)
                            {
                                // Stepped once before branching, so the first LoadAdditionalLinks
                                // call sees a counter one past what the text loader left.
                                iQuantityCounter++;
                                // Picks this field's quantity rows flagged Increment 'Y'; each
                                // match yields one extra set of text links. The field key is
                                // compared as a quoted string.
                                DataRow[] drAdditional = dtbQuantityCount.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND FieldType = 'Q' AND Increment = 'Y'");

                                // With increment rows the links calls run as: one with true, then
                                // for each row the extra text links, a counter step, and a links
                                // call whose flag is false only for the last row. Two rows give
                                // links(true), text, ++, links(true), text, ++, links(false).
                                if (drAdditional.Length > 0)
                                {
                                    p_dgQuantityService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQuantityCounter, true);
                                    if (objResult.IsSuccess == true)
                                    {
                                        int iQtyIndex = Welririx.Core.Business.NullDefault.IntDefault;
                                        // The row's values are not read; only the number of
                                        // matched rows drives the loop.
                                        foreach (DataRow drQuantityRecord in drAdditional)
                                        {
                                            // Once the running result fails, the extra text links
                                            // stop, but the counter still advances and a links
                                            // call still runs for each remaining row.
                                            if (objResult.IsSuccess == true)
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                objResult += LoadAdditionalQuantityTextLinks(p_objQuantityField, p_dgQuantityService, p_iServiceOptionKey, ref iQuantityCounter);                                                
                                            }

                                            iQuantityCounter++;
                                            // iQtyIndex tracks the position in drAdditional so
                                            // that only the last row's links call passes false.
                                            if (iQtyIndex == drAdditional.Length - 1)
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQuantityCounter, false);
                                            }
                                            else
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQuantityCounter, true);
                                            }
                                            iQtyIndex++;
                                        }
                                    }
                                }
                                else
                                {
                                    // No increment rows: reads the same state entry again to check
                                    // whether this field already has a quantity row with Key '0'.
                                    DataTable tblMetaData = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                                    if (tblMetaData != null)
                                    {
                                        DataRow[] drQuantity = tblMetaData.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND Key = '" + 0 + "' AND FieldType = 'Q'");
                                        if (drQuantity.Length == 0)
                                        {
                                            // Items are loaded only when no Key '0' row exists, so
                                            // a field that already has one gets no default row
                                            // from here.
                                            IQuantityItemCollection colQuantityItems = base.NewComponent(m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
                                            if (colQuantityItems != null)
                                            {
                                                colQuantityItems.QuantityField = p_objQuantityField.QuantityFieldKey;
                                                objResult += colQuantityItems.Load();

                                                if (objResult.IsSuccess == true)
                                                {
                                                    foreach (IQuantityItem objQuantityItem in colQuantityItems)
                                                    {
                                                        // Takes the first item marked IsDefault and stops;
                                                        // if no item is marked default, no row is added.
                                                        if (objQuantityItem.IsDefault == true)
                                                        {
                                                            // Adds a six-value row to the state table whose
                                                            // leading values are the field key, the default
                                                            // item's key and type 'Q'.
                                                            dtbQuantityCount.Rows.Add(new object[] { p_objQuantityField.QuantityFieldKey, objQuantityItem.QuantityItemKey, "Q", "X", "X", 0 });
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Without increment rows there is exactly one links call, and
                                    // it passes false.
                                    p_dgQuantityService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQuantityCounter, false);
                                }
                            }
                        }
                    }
                    #endregion 
                    #region Prompt Type - Radio
                    else if (p_objQuantityField.PromptType == MoveInItemPromptType.Radio)
                    {
                        // This counter is passed by value to the radio loaders, so they cannot
                        // move it; this method advances it itself between calls.
                        int iQtyCounter = Welririx.Core.Business.NullDefault.IntDefault;
                        p_dgQuantityService.SetToDefaultParent();


                        // The base radio links are added at the root, ahead of any extra sets.
                        objResult += LoadQuantityRadioLinks(p_objQuantityField, p_dgQuantityService, p_iServiceOptionKey, iQtyCounter);
                        if (objResult.IsSuccess == true)
                        {
                            DataTable dtbQtyCount = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                            if (dtbQtyCount != null)
                            {
                                // Same step and selection as the Text branch: the counter moves
                                // one past its start before the first links call.
                                iQtyCounter++;
                                DataRow[] drAdditional = dtbQtyCount.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND FieldType = 'Q' AND Increment = 'Y'");

                                if (drAdditional.Length > 0)
                                {
                                    p_dgQuantityService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQtyCounter, true);
                                    if (objResult.IsSuccess == true)
                                    {
                                        int iQtyIndex = Welririx.Core.Business.NullDefault.IntDefault;
                                        foreach (DataRow drQuantityRecord in drAdditional)
                                        {
                                            if (objResult.IsSuccess == true)
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                // Each increment row adds one extra radio set, given
                                                // the counter as the preceding links call left it;
                                                // the step right after gives the next call a higher
                                                // value.
                                                objResult += LoadAdditionalQuantityRadioLinks(p_objQuantityField, p_dgQuantityService, p_iServiceOptionKey, iQtyCounter);
                                            } 
                                            
                                            // Stepped whether or not the extra radio set was
                                            // added, keeping numbering in line with the row count.
                                            iQtyCounter ++;
                                            if (iQtyIndex == drAdditional.Length - 1)
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQtyCounter, false);                                                
                                            }
                                            else
                                            {
                                                p_dgQuantityService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQtyCounter, true);                                                
                                            }
                                            iQtyIndex ++;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same default-row seeding as the Text branch: only when this
                                    // field has no Key '0' quantity row.
                                    DataTable tblMetaData = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                                    if (tblMetaData != null)
                                    {
                                        DataRow[] drQuantity = tblMetaData.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND Key = '" + 0 + "' AND FieldType = 'Q'");
                                        if (drQuantity.Length == 0)
                                        {
                                            IQuantityItemCollection colQuantityItems = base.NewComponent(m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
                                            if (colQuantityItems != null)
                                            {
                                                colQuantityItems.QuantityField = p_objQuantityField.QuantityFieldKey;
                                                objResult += colQuantityItems.Load();

                                                if (objResult.IsSuccess == true)
                                                {
                                                    foreach (IQuantityItem objQuantityItem in colQuantityItems)
                                                    {
                                                        if (objQuantityItem.IsDefault == true)
                                                        {
                                                            dtbQtyCount.Rows.Add(new object[] { p_objQuantityField.QuantityFieldKey, objQuantityItem.QuantityItemKey, "Q", "X", "X", 0 });
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    p_dgQuantityService.SetToDefaultParent();
                                    // The single trailing links call passes false, as in the Text
                                    // branch.
                                    objResult += LoadAdditionalLinks(p_objQuantityField, p_iServiceOptionKey, p_dgQuantityService, ref iQtyCounter, false);
                                }
                            }
                        }
                    }
                    #endregion 
                    #region Prompt Type - Numeric
                    else if (p_objQuantityField.PromptType == MoveInItemPromptType.Numeric)
                    {
                        // Numeric fields get one loader call with no counter and no handling of
                        // increment rows or default items.
                        p_dgQuantityService.SetToDefaultParent();
                        objResult += LoadQuantityNumericLinks(p_objQuantityField, p_dgQuantityService, p_iServiceOptionKey);
                    }
                    #endregion 
                }
                else
                {
                    // Reached when the running result is not successful after the help Load,
                    // including failures carried from the template or prompt label.
                    objResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.FatalError, "Unable to load QuantityFieldHelp Collection in LoadQuantityField().");
                }
            }
            else
            {
                objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.FatalError, "QuantityFieldHelp Collection component is null in LoadQuantityField().");
            }
            // The result holds every added outcome, including helper failures that did not halt
            // the steps after them.
            return objResult;
        }

        /// <summary>
        /// Renders one garbage field the way LoadQuantityField renders a quantity field, but with
        /// garbage help and item collections, garbage link loaders and FieldType 'G' rows in the
        /// shared state table. After the prompt-type controls it appends a pickup-day text block
        /// when the field has pickup text. Returns the accumulated Result; a null or failed help
        /// collection adds a fatal error and skips the input links and pickup text.
        /// </summary>
        private Welririx.Core.Result LoadGarbageField(IGarbageField p_objGarbageField, DynamicGUI p_dgGarbageService, int p_iServiceOptionKey)
        {
            Welririx.Core.Result objResult = Welririx.Core.Result.Success;
            int iHelpIncrement = Welririx.Core.Business.NullDefault.IntDefault;
            // Same placeholder scheme as for quantity fields: one slot for the prompt label, then
            // one per help label.
            string strGUIIndexString = "{" + iHelpIncrement + "}"; 

            p_dgGarbageService.SetToDefaultParent();
            // The "ttGarbageField" prefix keeps these template IDs apart from the
            // "ttQuantityField" ones even when keys are equal.
            objResult += p_dgGarbageService.AddTextTemplate("ttGarbageField" + p_objGarbageField.GarbageFieldKey, Welririx.Core.Business.NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
            if (objResult.IsSuccess == true)
            {
                p_dgGarbageService.SetParent("ttGarbageField" + p_objGarbageField.GarbageFieldKey);
                objResult += p_dgGarbageService.SetTextTemplateText("ttGarbageField" + p_objGarbageField.GarbageFieldKey, strGUIIndexString);
                if (objResult.IsSuccess == true)
                {
                    objResult += p_dgGarbageService.AddLabel("lblGarbageField" + p_objGarbageField.GarbageFieldKey, "&nbsp;&nbsp;&nbsp;" + p_objGarbageField.MoveInPrompt, Welririx.Core.Business.NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Top, false, 0, "MoveInPrompt Question for GarbageField Service", true);
                }
            }

            // A null cast result leads to NULLComponent; the template and prompt label added above
            // remain in place.
            IGarbageFieldHelpCollection colGarbageFieldHelp =
                            base.NewComponent(ManageMoveOutAccountApplet.m_GARBAGEFIELDHELPMoniker, CurrentUser) as IGarbageFieldHelpCollection;

            if (colGarbageFieldHelp != null)
            {
                colGarbageFieldHelp.GarbageField = p_objGarbageField.GarbageFieldKey;
                colGarbageFieldHelp.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);

                objResult += colGarbageFieldHelp.Load();

                if (objResult.IsSuccess == true)
                {
                    // Each help row appends a placeholder and a green link routed to
                    // OnClickHelpLink, with an ID built from the help key and knowledge base key.
                    foreach (IGarbageFieldHelp objGarbageFieldHelp in colGarbageFieldHelp)
                    {
                        iHelpIncrement ++;
                        strGUIIndexString = strGUIIndexString + " " + "{" + iHelpIncrement + "}"; 
                        objResult += p_dgGarbageService.SetTextTemplateText("ttGarbageField" + p_objGarbageField.GarbageFieldKey, strGUIIndexString);

                        objResult += p_dgGarbageService.AddLabel("lblGarbgeFieldHelp" + Welririx.Core.Converter.CastToString(objGarbageFieldHelp.GarbageFieldHelpKey) + "_" + objGarbageFieldHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + objGarbageFieldHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Top, false, 0, "GarbageField Service Help Link", true);
                    }
                    #region Prompt Type - Text 
                    // Text prompts for garbage; the counter keeps its quantity name but numbers
                    // the garbage links.
                    if (p_objGarbageField.PromptType == MoveInItemPromptType.Text)
                    {
                        int iQuantityCounter = Welririx.Core.Business.NullDefault.IntDefault;
                        p_dgGarbageService.SetToDefaultParent();

                        // Passed by ref, so the garbage text loader can advance the counter for
                        // the controls it adds.
                        objResult += LoadGarbageTextLinks(p_objGarbageField, p_dgGarbageService, p_iServiceOptionKey, ref iQuantityCounter);
                        if (objResult.IsSuccess == true)
                        {
                            DataTable dtbQuantityCount = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                            if (dtbQuantityCount != null)
                            {
                                iQuantityCounter++;
                                // Only 'G' rows with Increment 'Y' for this garbage field count;
                                // quantity rows with the same key are excluded by FieldType.
                                DataRow[] drAdditional = dtbQuantityCount.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND FieldType = 'G' AND Increment = 'Y'");

                                if (drAdditional.Length > 0)
                                {
                                    p_dgGarbageService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQuantityCounter, true);

                                    if (objResult.IsSuccess == true)
                                    {
                                        int iQtyIndex = Welririx.Core.Business.NullDefault.IntDefault;
                                        foreach (DataRow drQuantityRecord in drAdditional)
                                        {
                                            if (objResult.IsSuccess == true)
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                // One extra set of garbage text links for each
                                                // increment row while the running result is still
                                                // successful.
                                                objResult += LoadAdditionalGarbageTextLinks(p_objGarbageField, p_dgGarbageService, p_iServiceOptionKey, ref iQuantityCounter);
                                            }

                                            iQuantityCounter++;
                                            if (iQtyIndex == drAdditional.Length - 1)
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQuantityCounter, false);                                                
                                            }
                                            else
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQuantityCounter, true);                                                
                                            }
                                            iQtyIndex++;
                                        }
                                    }
                                }
                                else
                                {
                                    DataTable tblMetaData = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                                    if (tblMetaData != null)
                                    {
                                        // Looks for a Key '0' garbage row for this field; a
                                        // default garbage item row is added only when none exists.
                                        DataRow[] drQuantity = dtbQuantityCount.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND Key = '" + 0 + "' AND FieldType = 'G'");
                                        if (drQuantity.Length == 0)
                                        {
                                            IGarbageItemCollection colGarbageItems = base.NewComponent(m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
                                            if (colGarbageItems != null)
                                            {
                                                colGarbageItems.GarbageField = p_objGarbageField.GarbageFieldKey;
                                                objResult += colGarbageItems.Load();

                                                if (objResult.IsSuccess == true)
                                                {
                                                    foreach (IGarbageItem objGarbageItem in colGarbageItems)
                                                    {
                                                        if (objGarbageItem.IsDefault == true)
                                                        {
                                                            // Adds a six-value row whose leading values are the
                                                            // field key, the default garbage item's key and type
                                                            // 'G'.
                                                            dtbQuantityCount.Rows.Add(new object[] { p_objGarbageField.GarbageFieldKey, objGarbageItem.GarbageItemKey, "G", "X", "X", 0 });
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    p_dgGarbageService.SetToDefaultParent();
                                    // With no increment rows, one trailing links call passing
                                    // false.
                                    objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQuantityCounter, false);
                                }
                            }
                        }
                    }
                    #endregion 
                    #region Prompt Type - Radio
                    else if (p_objGarbageField.PromptType == MoveInItemPromptType.Radio)
                    {
                        int iQtyCounter = Welririx.Core.Business.NullDefault.IntDefault;
                        p_dgGarbageService.SetToDefaultParent();


                        // Passed by value, so the garbage radio loader cannot change the counter;
                        // this method steps it afterward.
                        objResult += LoadGarbageRadioLinks(p_objGarbageField, p_dgGarbageService, p_iServiceOptionKey, iQtyCounter);

                        if (objResult.IsSuccess == true)
                        {
                            DataTable dtbQtyCount = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                            if (dtbQtyCount != null)
                            {
                                iQtyCounter++;

                                DataRow[] drAdditional = dtbQtyCount.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND FieldType = 'G' AND Increment = 'Y'");

                                if (drAdditional.Length > 0)
                                {
                                    p_dgGarbageService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQtyCounter, true);
                                    if (objResult.IsSuccess == true)
                                    {
                                        int iQtyIndex = Welririx.Core.Business.NullDefault.IntDefault;
                                        foreach (DataRow drQuantityRecord in drAdditional)
                                        {
                                            if (objResult.IsSuccess == true)
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                // Each increment row gets an extra radio set
                                                // numbered from the counter as the preceding links
                                                // call left it.
                                                objResult += LoadAdditionalGarbageRadioLinks(p_objGarbageField, p_dgGarbageService, p_iServiceOptionKey, iQtyCounter);
                                            } 
                                            
                                            iQtyCounter ++;
                                            if (iQtyIndex == drAdditional.Length - 1)
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQtyCounter, false);
                                            }
                                            else
                                            {
                                                p_dgGarbageService.SetToDefaultParent();
                                                objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQtyCounter, true);                                                
                                            }
                                            iQtyIndex ++;
                                        }
                                    }
                                }
                                else
                                {
                                    DataTable tblMetaData = GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
                                    if (tblMetaData != null)
                                    {
                                        DataRow[] drQuantity = tblMetaData.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND Key = '" + 0 + "' AND FieldType = 'G'");
                                        if (drQuantity.Length == 0)
                                        {
                                            IGarbageItemCollection colGarbageItems = base.NewComponent(m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
                                            if (colGarbageItems != null)
                                            {
                                                colGarbageItems.GarbageField = p_objGarbageField.GarbageFieldKey;
                                                objResult += colGarbageItems.Load();

                                                if (objResult.IsSuccess == true)
                                                {
                                                    foreach (IGarbageItem objGarbageItem in colGarbageItems)
                                                    {
                                                        if (objGarbageItem.IsDefault == true)
                                                        {
                                                            // Same default-row seeding as the Text branch,
                                                            // tagged 'G'.
                                                            dtbQtyCount.Rows.Add(new object[] { p_objGarbageField.GarbageFieldKey, objGarbageItem.GarbageItemKey, "G", "X", "X", 0 });
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    p_dgGarbageService.SetToDefaultParent();
                                    objResult += LoadAdditionalLinks(p_objGarbageField, p_iServiceOptionKey, p_dgGarbageService, ref iQtyCounter, false);
                                }
                            }
                        }
                    }
                    #endregion 
                    #region Prompt Type - Numeric
                    else if (p_objGarbageField.PromptType == MoveInItemPromptType.Numeric)
                    {
                        // Numeric garbage fields use one loader call with no counter or extra
                        // rows.
                        p_dgGarbageService.SetToDefaultParent();
                        objResult += LoadGarbageNumericLinks(p_objGarbageField, p_dgGarbageService, p_iServiceOptionKey);
                    }
                    #endregion 

                    // Added Garbage PickUp Day Text
                    if (p_objGarbageField.PickupText != Welririx.Core.Business.NullDefault.StringDefault)
                    {
                        // This block runs after any prompt type, or none, as long as the help
                        // collection loaded and PickupText differs from the default string; day
                        // and address key start at their defaults.
                        string strDay = Welririx.Core.Business.NullDefault.StringDefault;
                        int iAddressKey = Welririx.Core.Business.NullDefault.IntDefault;
                        // If the move-to account is not among the applet's components, iAddressKey
                        // stays at its default and that value goes to ReplaceDay.
                        IAccount objToAccount = base.CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
                        if (objToAccount != null)
                        {
                            iAddressKey = objToAccount.Address.AddressKey;
                        }
                        // ReplaceDay supplies the day text for the address; if it fails, the
                        // pickup block is skipped and its failure stays in the result.
                        objResult += ReplaceDay(iAddressKey, out strDay);
                        if (objResult.IsSuccess == true)
                        {
                            string strPickUp = p_objGarbageField.PickupText;
                            // String.Replace swaps every "[DAY]" token, case-sensitively; for
                            // example "Pickup is every [DAY]" with a day of "Tuesday" becomes
                            // "Pickup is every Tuesday".
                            strPickUp = strPickUp.Replace("[DAY]", strDay);

                            p_dgGarbageService.SetToDefaultParent();
                            // A separate template, added at the root after the input links, places
                            // the pickup text below them rather than inside the prompt template.
                            objResult += p_dgGarbageService.AddTextTemplate("ttGarbageFieldPickUpText" + p_objGarbageField.GarbageFieldKey, Welririx.Core.Business.NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
                            if (objResult.IsSuccess == true)
                            {
                                p_dgGarbageService.SetParent("ttGarbageFieldPickUpText" + p_objGarbageField.GarbageFieldKey);
                                // A single placeholder, matching the one label added to this
                                // template.
                                objResult += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldPickUpText" + p_objGarbageField.GarbageFieldKey, "{0}");
                                if (objResult.IsSuccess == true)
                                {
                                    // Line breaks above and below set the text apart, and it is
                                    // indented like the prompt label.
                                    objResult += p_dgGarbageService.AddLabel("lblPickUpText" + p_objGarbageField.GarbageFieldKey, "<BR>&nbsp;&nbsp;&nbsp;" + strPickUp + "<BR>", Welririx.Core.Business.NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Top, false, 0, Welririx.Core.Business.NullDefault.StringDefault, true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // As in LoadQuantityField, any earlier failure in the running result also
                    // leads here.
                    objResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.FatalError, "Unable to load GarbageFieldHelp Collection in LoadGarbageField().");
                }
            }
            else
            {
                objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.FatalError, "GarbageFieldHelp Collection component is null in LoadGarbageField().");
            }
            return objResult;
        }

        /// <summary>
        /// Replaces the services view with the dynamic services control for a service option and
        /// fills its "gaServices" area with one prompt block per quantity field that has a move-in
        /// prompt, in DisplayOrder. Returns the accumulated Result; a null or failed field
        /// collection adds a fatal error and nothing is rendered.
        /// </summary>
        private Welririx.Core.Result SwapQuantityField(int p_iServiceOptionKey)
        {
            Welririx.Core.Result objResult = Welririx.Core.Result.Success;

            // Created from the full type name; a null cast result leads to NULLComponent.
            IQuantityFieldCollection colQuantityField =
                                base.NewComponent("Welririx.Billing.QuantityFieldCollection", CurrentUser) as IQuantityFieldCollection;

            if (colQuantityField != null)
            {
                // Limits the fields to this service option; DisplayOrder then sets the order the
                // prompt blocks are rendered in.
                colQuantityField.ServiceOptions = p_iServiceOptionKey;
                colQuantityField.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);

                objResult += colQuantityField.Load();
                if (objResult.IsSuccess == true)
                {
                    // The group control defaults to "ProvidedServicesTitle"; only a null decorated
                    // name for it switches to "OptionalServicesTitle", so any non-null string
                    // keeps the default.
                    string strDecoratorID = NullDefault.StringDefault;
                    string strGroupControl = "ProvidedServicesTitle";
                    string strServicesGroupTitleName
                                           = NullDefault.StringDefault;

                    strServicesGroupTitleName = base.GetDecoratedName(strGroupControl);
                    if (strServicesGroupTitleName == null)
                       strGroupControl = "OptionalServicesTitle";

                    // The decorator ID for the chosen group control sets the prefix of the swapped
                    // view's ID; its result joins the running total.
                    objResult += GetDecoratorID( strGroupControl 
                                           ,out strDecoratorID);

                    // When the decorator ID equals the control name, the view ID is bare; for
                    // service option 12 that is "uccQuantityField12", and otherwise the decorator
                    // ID is prefixed to it.
                    if( strDecoratorID == strGroupControl)
                       objResult += SwapView("uccQuantityField" + p_iServiceOptionKey, PagePath + "/MoveOutAccountDynamicServices.ascx");
                    else          
                       objResult += SwapView(strDecoratorID + "uccQuantityField" + p_iServiceOptionKey, PagePath + "/MoveOutAccountDynamicServices.ascx");
                    // A failed decorator lookup or view swap stops rendering here, since the
                    // running result is tested.
                    if (objResult.IsSuccess == true)
                    {
                        // Looked up after the swap; if "gaServices" is not found, nothing is
                        // rendered and no error is added.
                        Welririx.UI.Web.Controls.GroupArea garQuantityFieldItems =
                            FindControl("gaServices") as Welririx.UI.Web.Controls.GroupArea;

                        if (garQuantityFieldItems != null)
                        {
                            // Clears the area first so that repeated swaps do not stack prompt
                            // blocks on earlier ones.
                            garQuantityFieldItems.Controls.Clear();
                            // One DynamicGUI is shared by every field; each LoadQuantityField call
                            // resets the parent itself before adding controls.
                            DynamicGUI dgQuantityService = new DynamicGUI(garQuantityFieldItems);
                            dgQuantityService.SetToDefaultParent();

                            foreach (IQuantityField objQuantityField in colQuantityField)
                            {
                                // Fields whose MoveInPrompt equals the default string are skipped
                                // with no controls at all.
                                if (objQuantityField.MoveInPrompt != Welririx.Core.Business.NullDefault.StringDefault)
                                {
                                    // Each LoadQuantityField starts its own Result, so a failure
                                    // in one field does not stop the next; all outcomes are added
                                    // here.
                                    objResult += LoadQuantityField(objQuantityField, dgQuantityService, p_iServiceOptionKey);
                                }
                            }
                        }
                    } 
                }
                else
                {
                    objResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.FatalError, "Unable to load QuantityFieldCollection in OnClickQuantityAdditional().");
                }
            }
            else
            {
                objResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.FatalError, "QuantityField Collection  component is null in OnClickQuantityAdditional().");
            }
            // The returned result merges the collection, decorator, swap and per-field outcomes.
            return objResult;
        }
    }
}
