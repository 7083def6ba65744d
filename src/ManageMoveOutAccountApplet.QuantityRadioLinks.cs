/*
 * Builds the form controls for one garbage field or one quantity field of a move-out service
 * option on a DynamicGUI. Each method loads the field's items in DisplayOrder, creates a group
 * area, and adds one control per item: a text link for garbage items or a radio button for
 * quantity items. Whether an item shows as chosen comes first from the DataTable stored under
 * m_SVQuantityTable and otherwise from the item's IsDefault flag. Each item's help entries are
 * then loaded and shown as green help links inside a text template. The Result of every step is
 * added into one Result, which is returned.
 */
using System.Data;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.CRM;
using Welririx.Billing;

namespace Welririx.Billing
{
public partial class ManageMoveOutAccountApplet: ChildVisualApplet
{
    // constants

    private Result LoadGarbageTextLinks(IGarbageField p_objGarbageField, DynamicGUI p_dgGarbageService, int p_iServiceOptionKey, ref int p_iControlIdCount)
    {
        // Builds a group area for the garbage field and, for each item, a text template holding
        // the item's link label followed by its help links. The item label shows plain
        // PostIncrementLinkText with no click handler when the item counts as chosen, and blue
        // IncrementLinkText wired to OnClickGarbageItemLink otherwise. p_iControlIdCount goes into
        // every template ID, label ID and state-table lookup, so repeated loads of the same field
        // get separate controls and separate saved selections.
        Result result = Result.Success;

        //get the garbage items
        IGarbageItemCollection objGarbageItemCollection = NewComponent(m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
        // NewComponent is cast with "as", so a component of the wrong type gives null and ends in
        // the NULLComponent error at the bottom rather than an exception.
        if (objGarbageItemCollection != null)
        {
            // Limits the load to items of this garbage field; the ascending DisplayOrder sort sets
            // the order in which the links appear.
            objGarbageItemCollection.GarbageField = p_objGarbageField.GarbageFieldKey;
            objGarbageItemCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
            result += objGarbageItemCollection.Load();

            // Controls are built only when the load succeeded and returned rows; with no items the
            // load result is returned and nothing is added to the form.
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                //create the a new group area for each instance of loading garbage text links
                p_dgGarbageService.SetToDefaultParent();
                // SetToDefaultParent is called first so the group area is placed at the top level
                // and not inside whatever control an earlier call left as the parent; the ID
                // carries the field key so each field gets its own area.
                result += p_dgGarbageService.AddGroupArea("gaGarbageItems" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.ControlNotSet, true);
                if (result.IsSuccess)
                {
                    // Each item gets its own text template, and the group area is set as parent
                    // again on every pass because the previous pass moved the parent into its own
                    // template.
                    foreach (IGarbageItem objGarbageItem in objGarbageItemCollection)
                    {
                        //text template
                        p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);
                        // The ID joins control count and item key, e.g. count 2 and item key 15
                        // give "ttGarbageFieldItem215"; the same string is used for SetParent and
                        // SetTextTemplateText below.
                        result += p_dgGarbageService.AddTextTemplate("ttGarbageFieldItem" + p_iControlIdCount + objGarbageItem.GarbageItemKey, NullDefault.StringDefault, 730, false);
                        if (result.IsSuccess)
                        {
                            // Labels added after this call become children of the template: first
                            // the item link, then its help links.
                            p_dgGarbageService.SetParent("ttGarbageFieldItem" + p_iControlIdCount + objGarbageItem.GarbageItemKey);

                            //for the text template
                            int i = NullDefault.IntDefault;
                            // First placeholder, for the item label; it starts at
                            // NullDefault.IntDefault and every help link appends the next number.
                            string templateText = "{" + i + "}";

                            //Text template
                            result += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + p_iControlIdCount + objGarbageItem.GarbageItemKey, templateText);

                            if (result.IsSuccess)
                            {
                                // Earlier selections are kept in this state table, with garbage
                                // rows marked FieldType 'G'. When the table is missing, no item
                                // label is added, though the help links below are still loaded.
                                DataTable dt = GetStateValue(m_SVQuantityTable) as DataTable;
                                if (dt != null)
                                {
                                    // the service option key query should find whether or the previous info should be displayed
                                    DataRow[] drCurrentFieldSelected = dt.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND Selected = 'Y' AND Key = '" + p_iControlIdCount + "'AND FieldType = 'G'");
                                    if (drCurrentFieldSelected.Length > 0)
                                    {
                                        // Then asks whether this particular item is the selected
                                        // one; only that item gets the plain label, and every
                                        // other item of the field stays a clickable link.
                                        DataRow[] drCurrentControlAndKeySelected = dt.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND ItemKey = '" + objGarbageItem.GarbageItemKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'G'");
                                        // The label ID packs control count, item key, field key
                                        // and service option key separated by commas, e.g. count
                                        // 2, item 15, field 7, option 3 give
                                        // "lblGarbgeItem,2,15,7,3".
                                        if (drCurrentControlAndKeySelected.Length > 0)
                                        {
                                            //add a label
                                            result += p_dgGarbageService.AddLabel("lblGarbgeItem," + p_iControlIdCount + "," + objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey, objGarbageItem.PostIncrementLinkText, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                        }
                                        else
                                        {
                                            //add a label
                                            result += p_dgGarbageService.AddLabel("lblGarbageItem," + p_iControlIdCount + "," + objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey, "<Font Color = Blue>" + objGarbageItem.IncrementLinkText + "</Font>", "OnClickGarbageItemLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                        }
                                    }
                                        //check if the garbage item is default
                                    else if (objGarbageItem.IsDefault)
                                    {
                                        //add a label
                                        result += p_dgGarbageService.AddLabel("lblGarbgeItem," + p_iControlIdCount + "," + objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey, objGarbageItem.PostIncrementLinkText, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                    }
                                    else
                                    {
                                        //add a label
                                        result += p_dgGarbageService.AddLabel("lblGarbageItem," + p_iControlIdCount + "," + objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey, "<Font Color = Blue>" + objGarbageItem.IncrementLinkText + "</Font>", "OnClickGarbageItemLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                    }
                                }

                                //get the help
                                IGarbageItemHelpCollection objGarbageItemHelpCollection = NewComponent(m_GARBAGEITEMHELPSMoniker, CurrentUser) as IGarbageItemHelpCollection;
                                // Help entries are loaded per item, each with a fresh collection
                                // component filtered to this item's key.
                                if (objGarbageItemHelpCollection != null)
                                {
                                    objGarbageItemHelpCollection.GarbageItem = objGarbageItem.GarbageItemKey;
                                    objGarbageItemHelpCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                                    result += objGarbageItemHelpCollection.Load();

                                    // A failed help load adds a FAILEDLoad error in place of the
                                    // help links for this item.
                                    if (result.IsSuccess)
                                    {
                                        foreach (IGarbageItemHelp objGarbageItemHelp in objGarbageItemHelpCollection)
                                        {
                                            // Worked example with start value n and two help
                                            // entries: the text goes from "{n}" to "{n} {n+1}" to
                                            // "{n} {n+1} {n+2}", one placeholder for the item
                                            // label and one per help label.
                                            i = i + 1;
                                            templateText = templateText + " {" + i + "}";

                                            // The text is set again before each help label is
                                            // added, so it always holds one placeholder more than
                                            // the labels already present, covering the label added
                                            // next.
                                            result += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + p_iControlIdCount + objGarbageItem.GarbageItemKey, templateText);

                                            if (result.IsSuccess)
                                            {
                                                // The help label ID joins control count and help
                                                // key, then an underscore and the knowledge base
                                                // key; clicks go to OnClickHelpLink.
                                                result += p_dgGarbageService.AddLabel("lblGarbageItemHelp" + p_iControlIdCount + objGarbageItemHelp.GarbageItemHelpKey + "_" + objGarbageItemHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + objGarbageItemHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load GarbageItemHelp Collection in LoadGarbageTextLinks().");
                                    }
                                }
                                else
                                {
                                    // Reached when the help collection component cannot be
                                    // created; the error is added and the loop moves on to the
                                    // next item.
                                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "GarbageItemHelp Collection component is null in LoadGarbageTextLinks().");
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Reached when the item collection component cannot be created; no controls are added
            // at all.
            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "GarbageItem Collection component is null in LoadGarbageTextLinks().");
        }

        // The returned Result carries the errors added from every item, not only the first.
        return result;
    }

    /// <summary>
    /// Builds one radio button per quantity item, all in one radio group per field so only one can
    /// be picked, each followed by a right-aligned text template of help links. The control count
    /// is part of the radio button IDs and state lookups, but not of the group area, template or
    /// help label IDs.
    /// </summary>
    private Result LoadQuantityRadioLinks(IQuantityField p_objQuantityField, DynamicGUI p_dgQuantityService, int p_iServiceOptionKey, int p_iControlIdCount)
    {
        // Starts as success; each later step is added into it with +=.
        Result result = Result.Success;

        //get the quantity items
        IQuantityItemCollection objQuantityItemCollection = NewComponent(m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
        // A null component here means no controls are built and an error is returned.
        if (objQuantityItemCollection != null)
        {
            objQuantityItemCollection.QuantityField = p_objQuantityField.QuantityFieldKey;
            objQuantityItemCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
            result += objQuantityItemCollection.Load();

            // As in the garbage method, nothing is added when the load fails or finds no items.
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                p_dgQuantityService.SetToDefaultParent();
                // The group area ID uses only the field key, e.g. field 12 gives
                // "gaQuantityItems12".
                result += p_dgQuantityService.AddGroupArea("gaQuantityItems" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.ControlNotSet, true);
                if (result.IsSuccess)
                {
                    p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);                                          
                    foreach (IQuantityItem objQuantityItem in objQuantityItemCollection)
                    {
                        // Set again on each pass because the previous item's help template moved
                        // the parent.
                        p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);

                        // Same rule as the garbage links, with FieldType 'Q': a saved selection
                        // for this field and control instance decides which button is checked, and
                        // only when none exists does IsDefault decide. When the table is missing,
                        // no radio button is added for the item.
                        DataTable dt = GetStateValue(m_SVQuantityTable) as DataTable;
                        if (dt != null)
                        {
                            // Any selected row for the field and instance means the user has
                            // chosen before.
                            DataRow[] drCurrentFieldSelected = dt.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'Q'");
                            if (drCurrentFieldSelected.Length > 0)
                            {
                                // This item is checked only if its own row is the selected one.
                                DataRow[] drCurrentControlAndKeySelected = dt.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND ItemKey = '" + objQuantityItem.QuantityItemKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'Q'");
                                // The width is text length times 8 plus 35, e.g. "Two bins" (8
                                // characters) gives 99. The group name "QuantityItem" plus field
                                // key puts every item of the field in one group, and
                                // OnQuantityRadioSelectRule is the handler named for selection.
                                if (drCurrentControlAndKeySelected.Length > 0)
                                {
                                    //add a radio button
                                    result += p_dgQuantityService.AddRadioButton("rbQuantityItem," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 35, true, "OnQuantityRadioSelectRule", "QuantityItem" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                                }
                                else
                                {
                                    //add a radio button
                                    result += p_dgQuantityService.AddRadioButton("rbQuantityItem," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 35, false, "OnQuantityRadioSelectRule", "QuantityItem" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                                }
                            }
                                //check if the quantity item is default
                            else if (objQuantityItem.IsDefault)
                            {
                                //add a radio button
                                result += p_dgQuantityService.AddRadioButton("rbQuantityItem," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 35, true, "OnQuantityRadioSelectRule", "QuantityItem" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                            }
                            else
                            {
                                //add a radio button
                                result += p_dgQuantityService.AddRadioButton("rbQuantityItem," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 35, false, "OnQuantityRadioSelectRule", "QuantityItem" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                            }
                        }

                        //get the help
                        IQuantityItemHelpCollection objQuantityItemHelpCollection = NewComponent(m_QUANTITYITEMHELPSMoniker, CurrentUser) as IQuantityItemHelpCollection;
                        // Help entries are loaded per item with a fresh component.
                        if (objQuantityItemHelpCollection != null)
                        {
                            objQuantityItemHelpCollection.QuantityItem = objQuantityItem.QuantityItemKey;
                            objQuantityItemHelpCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                            result += objQuantityItemHelpCollection.Load();

                            // The text template is added only after a successful help load, and is
                            // added even when the item has no help entries.
                            if (result.IsSuccess)
                            {
                                //text template
                                result += p_dgQuantityService.AddTextTemplate("ttQuantityFieldItem" + objQuantityItem.QuantityItemKey, NullDefault.StringDefault, 380, DynamicGUI.ControlAlignment.Right, false);
                                // Help labels added next become children of this template.
                                p_dgQuantityService.SetParent("ttQuantityFieldItem" + objQuantityItem.QuantityItemKey);

                                //for the text template
                                int i = NullDefault.IntDefault;
                                // Unlike the garbage method, there is no placeholder for the item
                                // itself, because the radio button sits outside the template.
                                string templateText = "{" + i + "}";

                                // The text is set before each label is added and extended
                                // afterwards, so after k entries the last text set has k
                                // placeholders, one per help label; with no entries the text is
                                // never set.
                                foreach (IQuantityItemHelp objQuantityItemHelp in objQuantityItemHelpCollection)
                                {
                                    //Text template
                                    p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem" + objQuantityItem.QuantityItemKey, templateText);
                                    // The help label ID has no control count here, unlike the
                                    // additional variant.
                                    result += p_dgQuantityService.AddLabel("lblQuantityItemHelp" + objQuantityItemHelp.QuantityItemHelpKey + "_" + objQuantityItemHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + objQuantityItemHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                    i = i + 1;
                                    templateText = templateText + " {" + i + "}";
                                }
                            }
                        }
                        else
                        {
                            // Reached when the help component cannot be created; the loop
                            // continues with the next item.
                            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityItemHelp Collection component is null in LoadQuantityRadioLinks().");
                        }
                    }                    
                }
            }
        }
        else
        {
            // Reached when the item collection component cannot be created.
            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityItem Collection component is null in LoadQuantityRadioLinks().");
        }

        // Returns the combined result of all loads and control additions.
        return result;
    }

    /// <summary>
    /// Builds radio buttons for an extra instance of the quantity field. The control count goes
    /// into the group area, radio group name, radio IDs, template IDs and help label IDs, so each
    /// instance forms its own radio group and its IDs stay apart from those of
    /// LoadQuantityRadioLinks. Buttons use the "rbQuantityItemAdditional" prefix and narrower
    /// padding.
    /// </summary>
    private Result LoadAdditionalQuantityRadioLinks(IQuantityField p_objQuantityField, DynamicGUI p_dgQuantityService, int p_iServiceOptionKey, int p_iControlIdCount)
    {
        Result result = Result.Success;

        //get the quantity items
        IQuantityItemCollection objQuantityItemCollection = NewComponent(m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
        if (objQuantityItemCollection != null)
        {
            objQuantityItemCollection.QuantityField = p_objQuantityField.QuantityFieldKey;
            objQuantityItemCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
            result += objQuantityItemCollection.Load();

            // There is no IsNoDataFound test here; the group area is added whenever the load
            // succeeds.
            if (result.IsSuccess)
            {
                p_dgQuantityService.SetToDefaultParent();
                // The ID joins control count and field key, e.g. count 3 and field 12 give
                // "gaQuantityItemsAdditional312".
                result += p_dgQuantityService.AddGroupArea("gaQuantityItemsAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.ControlNotSet, true);
                if (result.IsSuccess)
                {
                    p_dgQuantityService.SetParent("gaQuantityItemsAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey);
                    foreach (IQuantityItem objQuantityItem in objQuantityItemCollection)
                    {
                        // Set again on each pass because the previous item's help template moved
                        // the parent.
                        p_dgQuantityService.SetParent("gaQuantityItemsAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey);

                        DataTable dt = GetStateValue(m_SVQuantityTable) as DataTable;
                        // When the state table is missing, no radio button is added for the item,
                        // though its help is still loaded.
                        if (dt != null)
                        {
                            // A saved selection for this field and instance overrides IsDefault,
                            // as in the other two methods.
                            DataRow[] drCurrentFieldSelected = dt.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'Q'");
                            if (drCurrentFieldSelected.Length > 0)
                            {
                                DataRow[] drCurrentControlAndKeySelected = dt.Select("FieldKey = '" + p_objQuantityField.QuantityFieldKey + "' AND ItemKey = '" + objQuantityItem.QuantityItemKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'Q'");
                                // Padding is 15 instead of 35, e.g. "Two bins" gives 8 * 8 + 15 =
                                // 79. The group name includes the control count, so instance 3 of
                                // field 12 uses "QuantityItemAdditional312".
                                if (drCurrentControlAndKeySelected.Length > 0)
                                {
                                    //add a radio button
                                    result += p_dgQuantityService.AddRadioButton("rbQuantityItemAdditional," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 15, true, "OnQuantityRadioSelectRule", "QuantityItemAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                                }
                                else
                                {
                                    //add a radio button
                                    result += p_dgQuantityService.AddRadioButton("rbQuantityItemAdditional," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 15, false, "OnQuantityRadioSelectRule", "QuantityItemAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                                }
                            }
                                //check if the quantity item is default
                            else if (objQuantityItem.IsDefault)
                            {
                                //add a radio button
                                result += p_dgQuantityService.AddRadioButton("rbQuantityItemAdditional," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 15, true, "OnQuantityRadioSelectRule", "QuantityItemAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                            }
                            else
                            {
                                //add a radio button
                                result += p_dgQuantityService.AddRadioButton("rbQuantityItemAdditional," + p_iControlIdCount + "," + objQuantityItem.QuantityItemKey + "," + p_objQuantityField.QuantityFieldKey, objQuantityItem.RadioButtonText, (objQuantityItem.RadioButtonText.Length * 8) + 15, false, "OnQuantityRadioSelectRule", "QuantityItemAdditional" + p_iControlIdCount + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);
                            }
                        }

                        //get the help
                        IQuantityItemHelpCollection objQuantityItemHelpCollection = NewComponent(m_QUANTITYITEMHELPSMoniker, CurrentUser) as IQuantityItemHelpCollection;
                        if (objQuantityItemHelpCollection != null)
                        {
                            objQuantityItemHelpCollection.QuantityItem = objQuantityItem.QuantityItemKey;
                            objQuantityItemHelpCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                            result += objQuantityItemHelpCollection.Load();

                            // The template is added only after a successful help load.
                            if (result.IsSuccess)
                            {
                                //text template
                                result += p_dgQuantityService.AddTextTemplate("ttQuantityFieldItemAdditional" + p_iControlIdCount + objQuantityItem.QuantityItemKey, NullDefault.StringDefault, 380, DynamicGUI.ControlAlignment.Right, false);
                                // The parent moves into the template only when adding it
                                // succeeded.
                                if (result.IsSuccess)
                                {
                                    p_dgQuantityService.SetParent("ttQuantityFieldItemAdditional" + p_iControlIdCount + objQuantityItem.QuantityItemKey);

                                    //for the text template
                                    int i = NullDefault.IntDefault;
                                    // Placeholders count only help labels, starting at
                                    // NullDefault.IntDefault.
                                    string templateText = "{" + i + "}";

                                    // The text is set before each label and extended after it, so
                                    // it matches the labels added so far plus the one being added.
                                    foreach (IQuantityItemHelp objQuantityItemHelp in objQuantityItemHelpCollection)
                                    {
                                        //Text template
                                        result += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItemAdditional" + p_iControlIdCount + objQuantityItem.QuantityItemKey, templateText);
                                        // The help label ID includes the control count so that
                                        // labels of different instances do not share an ID.
                                        result += p_dgQuantityService.AddLabel("lblQuantityItemHelpAdditional" + p_iControlIdCount + objQuantityItemHelp.QuantityItemHelpKey + "_" + objQuantityItemHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + objQuantityItemHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                                        i = i + 1;
                                        templateText = templateText + " {" + i + "}";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when the help component cannot be created; the remaining
                            // items are still processed.
                            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityItemHelp Collection component is null in LoadAdditionalQuantityRadioLinks().");
                        }
                    }
                }
            }
        }
        else
        {
            // Reached when the item collection component cannot be created.
            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityItem Collection component is null in LoadAdditionalQuantityRadioLinks().");
        }

        // Returns the combined result of every step.
        return result;
    }    
}
}
