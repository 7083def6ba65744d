/*
 * Builds the add and remove link rows that sit beside quantity and garbage fields on the move-out
 * screen, turns a solid waste route's collection days into readable text, and checks entered
 * quantities against minimum and maximum limits. The two link builders create a group area, then a
 * text template inside it, then one or two labels inside that template; the labels carry the field
 * and service option keys in their ids. Validation reads the entered rows from the DataTable held
 * in state under m_SVQuantityTable, loads the fields configured for the address service's service
 * option, and checks them item by item and then field by field. The shared ref flag p_bContinue
 * carries the outcome: once it is false, later fields are not checked and the caller can stop.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.SolidWasteManagement;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    #region Manage Move Out Account

    /// <summary>
    /// This applet provide interface for Manage Move Out Account
    /// </summary>
    public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
    {
        #region Private method

        /// <summary>
        /// Load user prompt Increment and Decrement link texts for Quantity Field
        /// </summary>
        /// <param name="p_objQuantityField">Quantity Field Component</param>
        /// <param name="p_iServiceOptionKey">Service Option Key</param>
        /// <param name="p_dgQuantityService">Dynamic GUI - Quantity Service Level</param>
        /// <param name="p_iControlIdCount">Control Id Count</param>
        /// <param name="p_bLinkStatus">false then increment and true then decrement</param>
        /// <returns></returns>
        private Result LoadAdditionalLinks(
            IQuantityField p_objQuantityField,
            int p_iServiceOptionKey,
            DynamicGUI p_dgQuantityService,
            ref int p_iControlIdCount,
            bool p_bLinkStatus)
        {
            // Builds one link row for a quantity field: a left-aligned group area holding a
            // 730-wide text template, which holds either one increment link or a post-increment
            // label plus a decrement link. Every step runs only if the earlier steps succeeded,
            // and every result is added into res, so the caller gets one combined Result. Each
            // control id joins p_iControlIdCount with the field key so rows for different fields
            // and calls do not collide. p_iControlIdCount is read here but not changed.
            Result res = Result.Success;
            // iCount numbers the placeholders in the template text; the decrement branch
            // increments it once so its second label gets the next placeholder.
            int iCount = NullDefault.IntDefault;
            // The template text holds one placeholder per label added under the template, in the
            // same order the labels are added.
            string sTextTemplate = "{" + iCount + "}";
            // The group area is the outer container. Later controls are attached to it through
            // SetParent, so it has to exist first.
            res += p_dgQuantityService.AddGroupArea(
                "gaQuantityAdditionalLink" + p_iControlIdCount +
                p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);            
            if (res.IsSuccess)
            {
                // SetParent makes the group area the container for the text template added next.
                p_dgQuantityService.SetParent("gaQuantityAdditionalLink" + p_iControlIdCount +
                    p_objQuantityField.QuantityFieldKey);
                // The template starts with an empty string and gets its placeholder text only
                // after the branch chooses how many labels it will hold.
                res += p_dgQuantityService.AddTextTemplate("ttAddRemoveQuantityTextLinks" +
                    p_iControlIdCount + p_objQuantityField.QuantityFieldKey, NullDefault.StringDefault, 730, false);                
                if (res.IsSuccess)
                {                    
                    // Labels added after this point go inside the template and fill its
                    // placeholders.
                    p_dgQuantityService.SetParent("ttAddRemoveQuantityTextLinks" +
                    p_iControlIdCount + p_objQuantityField.QuantityFieldKey);
                    // A true p_bLinkStatus means the field has already been incremented. It shows
                    // the post-increment text followed by a decrement link; false shows only the
                    // increment link.
                    if (p_bLinkStatus)
                    {
                        // Sets a single placeholder first, so the template matches the one label
                        // that exists after the next call.
                        res += p_dgQuantityService.SetTextTemplateText("ttAddRemoveQuantityTextLinks" +
                        p_iControlIdCount + p_objQuantityField.QuantityFieldKey, sTextTemplate);
                        if (res.IsSuccess)
                        {
                            // The post-increment label gets an empty event name, so it shows
                            // PostIncrementLinkText as plain text and not as a link. Its id joins
                            // the prefix, the control count, the field key and the service option
                            // key with commas.
                            res += p_dgQuantityService.AddLabel(
                                "lblPostIncrementTextLinks," + p_iControlIdCount + "," +
                                p_objQuantityField.QuantityFieldKey + "," + p_iServiceOptionKey,
                                p_objQuantityField.PostIncrementLinkText, NullDefault.StringDefault,
                                true, DynamicGUI.ControlAlignment.Right, false,
                                0, NullDefault.StringDefault, true);
                            // The second placeholder and the decrement link are added only if the
                            // first label was added.
                            if (res.IsSuccess)
                            {
                                // Moves to the next placeholder number. For example, a template of
                                // "{n}" becomes "{n} {n+1}", with one space between the two
                                // labels.
                                iCount++;
                                // The template is widened to two placeholders before the second
                                // label is added, so the post-increment text and the decrement
                                // link appear side by side.
                                sTextTemplate = sTextTemplate + " {" + iCount + "}";
                                res += p_dgQuantityService.SetTextTemplateText("ttAddRemoveQuantityTextLinks" +
                                p_iControlIdCount + p_objQuantityField.QuantityFieldKey, sTextTemplate);

                                // The decrement link is shown in blue and raises
                                // OnClickQuantityCancel. Its comma-separated id carries the same
                                // count, field key and service option key as the other label, so
                                // the handler can tell which field was clicked.
                                res += p_dgQuantityService.AddLabel(
                                    "lblDecrementTextLinks," + p_iControlIdCount + "," +
                                    p_objQuantityField.QuantityFieldKey + "," + p_iServiceOptionKey,
                                    "<Font Color = Blue >" + p_objQuantityField.DecrementLinkText + "</Font>",
                                    "OnClickQuantityCancel",
                                    true, DynamicGUI.ControlAlignment.Right, false,
                                    0, NullDefault.StringDefault, true);
                            }
                        }
                    }
                    else
                    {
                        // The increment branch keeps the single placeholder, because only one
                        // label is added.
                        res += p_dgQuantityService.SetTextTemplateText("ttAddRemoveQuantityTextLinks" +
                        p_iControlIdCount + p_objQuantityField.QuantityFieldKey, sTextTemplate);
                        if (res.IsSuccess)
                        {
                            // The increment link is shown in blue and raises
                            // OnClickQuantityAdditional, with the same comma-separated id layout
                            // as the decrement link.
                            res += p_dgQuantityService.AddLabel(
                                "lblIncrementTextLinks," + p_iControlIdCount + "," +
                                p_objQuantityField.QuantityFieldKey + "," + p_iServiceOptionKey,
                                "<Font Color = Blue >" + p_objQuantityField.IncrementLinkText + "</Font>",
                                "OnClickQuantityAdditional",
                                true, DynamicGUI.ControlAlignment.Right, false,
                                0, NullDefault.StringDefault, true);
                        }
                    }
                }
            }
            // Returns the combined result. If any step failed, the later steps were skipped, so
            // the row may be left only partly built.
            return res;
        }

        /// <summary>
        /// Load user prompt Increment and Decrement link texts for Garbage Field
        /// </summary>
        /// <param name="p_objGarbageField">Garbage Field Component</param>
        /// <param name="p_iServiceOptionKey">Service Option Key</param>
        /// <param name="p_dgGarbageService">Dynamic GUI - Garbage Service Level</param>
        /// <param name="p_iControlIdCount">Control Id Count</param>
        /// <param name="p_bLinkStatus">false then increment and true then decrement</param>
        /// <returns></returns>
        private Result LoadAdditionalLinks(
            IGarbageField p_objGarbageField,
            int p_iServiceOptionKey,
            DynamicGUI p_dgGarbageService,
            ref int p_iControlIdCount,
            bool p_bLinkStatus)
        {
            // Same layout as the quantity overload, built for a garbage field. The group and
            // template ids use the gaGarbageAdditionalLink and ttAddRemoveTextLinks prefixes with
            // GarbageFieldKey, and the links raise OnClickGarbageCancel and
            // OnClickGarbageAdditional.
            Result res = Result.Success;
            // Placeholder counter for the template text, used the same way as in the quantity
            // overload.
            int iCount = NullDefault.IntDefault;
            string sTextTemplate = "{" + iCount + "}";
            // The outer group area for this garbage field's link row. Its id includes the control
            // count and the garbage field key.
            res += p_dgGarbageService.AddGroupArea(
            "gaGarbageAdditionalLink" + p_iControlIdCount +
            p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Left, true);

            if (res.IsSuccess)
            {
                // Nests the template inside the garbage group area.
                p_dgGarbageService.SetParent("gaGarbageAdditionalLink" + p_iControlIdCount +
                    p_objGarbageField.GarbageFieldKey);
                // An empty template 730 wide. Its text is set once the branch knows how many
                // labels it will hold.
                res += p_dgGarbageService.AddTextTemplate("ttAddRemoveTextLinks" +
                    p_iControlIdCount + p_objGarbageField.GarbageFieldKey, NullDefault.StringDefault, 730, false);
                if (res.IsSuccess)
                {
                    // Labels added after this point belong to the template.
                    p_dgGarbageService.SetParent("ttAddRemoveTextLinks" +
                    p_iControlIdCount + p_objGarbageField.GarbageFieldKey);
                    // True shows the post-increment text plus a cancel link; false shows only the
                    // add link.
                    if (p_bLinkStatus)
                    {
                        // One placeholder for the post-increment label.
                        res += p_dgGarbageService.SetTextTemplateText("ttAddRemoveTextLinks" +
                        p_iControlIdCount + p_objGarbageField.GarbageFieldKey, sTextTemplate);
                        if (res.IsSuccess)
                        {
                            // The label id uses the same lblPostIncrementTextLinks prefix as the
                            // quantity overload and differs only by the keys it carries. It has no
                            // event, so it shows as plain text.
                            res += p_dgGarbageService.AddLabel(
                                "lblPostIncrementTextLinks," + p_iControlIdCount + "," +
                                p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey,
                                p_objGarbageField.PostIncrementLinkText, NullDefault.StringDefault,
                                true, DynamicGUI.ControlAlignment.Right, false,
                                0, NullDefault.StringDefault, true);
                            // The second placeholder and the cancel link are added only after the
                            // first label succeeds.
                            if (res.IsSuccess)
                            {
                                // The next placeholder number is for the cancel link.
                                iCount++;
                                sTextTemplate = sTextTemplate + " {" + iCount + "}";
                                // Two placeholders, so both labels are shown on the same line.
                                res += p_dgGarbageService.SetTextTemplateText("ttAddRemoveTextLinks" +
                                p_iControlIdCount + p_objGarbageField.GarbageFieldKey, sTextTemplate);

                                // The blue cancel link for the garbage field raises
                                // OnClickGarbageCancel.
                                res += p_dgGarbageService.AddLabel(
                                    "lblDecrementTextLinks," + p_iControlIdCount + "," +
                                    p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey,
                                    "<Font Color = Blue >" + p_objGarbageField.DecrementLinkText + "</Font>",
                                    "OnClickGarbageCancel",
                                    true, DynamicGUI.ControlAlignment.Right, false,
                                    0, NullDefault.StringDefault, true);
                            }
                        }
                    }
                    else
                    {
                        // The add branch uses just one placeholder.
                        res += p_dgGarbageService.SetTextTemplateText("ttAddRemoveTextLinks" +
                        p_iControlIdCount + p_objGarbageField.GarbageFieldKey, sTextTemplate);
                        if (res.IsSuccess)
                        {
                            // The blue add link raises OnClickGarbageAdditional.
                            res += p_dgGarbageService.AddLabel(
                                "lblIncrementTextLinks," + p_iControlIdCount + "," +
                                p_objGarbageField.GarbageFieldKey + "," + p_iServiceOptionKey,
                                "<Font Color = Blue >" + p_objGarbageField.IncrementLinkText + "</Font>",
                                "OnClickGarbageAdditional",
                                true, DynamicGUI.ControlAlignment.Right, false,
                                0, NullDefault.StringDefault, true);
                        }
                    }
                }
            }
            // Returns the combined result of every step that ran.
            return res;
        }

        /// <summary>
        /// Get Day selection information from Solid Waste Route
        /// </summary>
        /// <param name="p_iAddressKey">Address Key</param>
        /// <param name="p_sReplaceDay">Out Replace Day with this</param>
        /// <returns></returns>
        private Result ReplaceDay(int p_iAddressKey, out string p_sReplaceDay)
        {
            // Reads the collection days from the route assigned to the address and joins their
            // names with commas and a final " and ". When no day can be found, the output is
            // "unspecified day". Component load failures and null components are added to res, but
            // the output string is always assigned.
            Result res = Result.Success;
            // Default to empty. This way, we can just append to p_sReplaceDay with separator logic
            p_sReplaceDay = NullDefault.StringDefault;

            // iNoOfDays is the number of days set on the route. The joining code needs it to know
            // which day comes last.
            int iNoOfDays = 0;
            // iIndex is the position of the next day to append; it tells whether a separator is
            // needed and which one.
            int iIndex = 0;

            // Without this license no route lookup is done, iNoOfDays stays 0, and the output
            // falls back to "unspecified day".
            if (CurrentUser.HasPurchasedServerLicense("Solid Waste Management"))
            {
                // The moniker lookup may return something that is not an ISolidWasteRouteAddress;
                // the as cast then gives null, which is reported as an error below.
                ISolidWasteRouteAddress objWasteRouteAddress =
                    NewComponent(m_SOLIDWASTEROUTEADDRESSMoniker, CurrentUser) as ISolidWasteRouteAddress;
                if (objWasteRouteAddress != null)
                {
                    // Filters the route-address load to rows whose AddressKey equals
                    // p_iAddressKey.
                    DBOperativeCollection objOptrs = new DBOperativeCollection();
                    objOptrs.Add(new IDOperativeByCommonID("SolidWasteManagement", "SolidWasteRouteAddress.AddressKey.AddressKey"
                        , ComparisonOperator.Equals, p_iAddressKey));

                    // The key is also set on the component itself, in addition to the filter.
                    objWasteRouteAddress.AddressKey.AddressKey = p_iAddressKey;
                    // Loads the route assignment for the address, which gives the RouteKey used in
                    // the next step.
                    res += objWasteRouteAddress.Load(objOptrs);
                    if (res.IsSuccess)
                    {
                        // The route itself is loaded by key to read its day flags.
                        ISolidWasteRoute objWasteRoute = NewComponent(m_SOLIDWASTEROUTEMoniker, CurrentUser)
                            as ISolidWasteRoute;
                        if (objWasteRoute != null)
                        {
                            // Copies the route key from the address assignment so Load fetches
                            // that route.
                            objWasteRoute.RouteKey = objWasteRouteAddress.RouteKey.RouteKey;
                            res += objWasteRoute.Load();
                            // If the route fails to load, no days are counted and the output
                            // becomes "unspecified day".
                            if (res.IsSuccess)
                            {
                                // The first pass only counts the days that are set. The second
                                // pass needs that total before it starts, so it can place " and "
                                // before the last day.
                                if (objWasteRoute.isSunday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isMonday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isTuesday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isWednesday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isThursday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isFriday)
                                {
                                    iNoOfDays++;
                                }
                                if (objWasteRoute.isSaturday)
                                {
                                    iNoOfDays++;
                                }
                                // Second pass: appends the day names in order from Sunday to
                                // Saturday. Each one except the first is preceded by ", ", or by "
                                // and " when it is the last. For example, Monday, Wednesday and
                                // Friday give iNoOfDays 3, and the result is "Monday, Wednesday
                                // and Friday". Two days such as Sunday and Saturday give "Sunday
                                // and Saturday".
                                if (iNoOfDays > 0)
                                {
                                    if (objWasteRoute.isSunday)
                                    {
                                        // No separator goes before the first day, when iIndex is
                                        // 0.
                                        if (iIndex > 0)
                                        {
                                            // iIndex equal to iNoOfDays - 1 means this day is the
                                            // last one, so " and " is used in place of a comma.
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        // Appends the name and moves iIndex on. Every day block
                                        // below follows the same pattern.
                                        p_sReplaceDay = p_sReplaceDay + "Sunday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isMonday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Monday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isTuesday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Tuesday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isWednesday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Wednesday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isThursday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Thursday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isFriday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Friday";
                                        iIndex = iIndex + 1;
                                    }
                                    if (objWasteRoute.isSaturday)
                                    {
                                        if (iIndex > 0)
                                        {
                                            if (iIndex == iNoOfDays - 1)
                                            {
                                                p_sReplaceDay = p_sReplaceDay + " and ";
                                            }
                                            else
                                            {
                                                p_sReplaceDay = p_sReplaceDay + ", ";
                                            }
                                        }
                                        p_sReplaceDay = p_sReplaceDay + "Saturday";
                                        iIndex = iIndex + 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The route component could not be created. This is reported as an
                            // error, and the day text falls back below.
                            res += new Result(this,
                                ResultCodesApplet.NULLComponent,
                                ResultSeverity.Error,
                                "SolidWasteRoute component is null in ReplaceDay().");
                        }
                    }
                }
                else
                {
                    // The same error report for the route-address component.
                    res += new Result(this,
                        ResultCodesApplet.NULLComponent,
                        ResultSeverity.Error,
                        "SolidWasteRouteAddress component is null in ReplaceDay().");
                }
            }
            // This fallback also covers a missing license, a failed load and a route with no days
            // set.
            if (iNoOfDays == 0)
            {
                p_sReplaceDay = "unspecified day";
            }
            // The caller gets a usable string even when res carries errors.
            return res;
        }


        /// <summary>
        /// Perform Quantity Field Validation
        /// </summary>
        /// <param name="objAddressService">Address service component</param>
        /// <param name="p_bContinue">Indicate whether or not to continue</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private Result ValidateQuantityField(
            IAddressService objAddressService, ref bool p_bContinue)
        {
            // Checks the quantity entries stored in page state against the quantity fields set up
            // for the address service's service option. If there is no entry table in state, or a
            // component cannot be created, nothing is checked and res stays Success.
            Result res = Result.Success;
            // The state table holds one row per entered quantity. It has the columns FieldKey,
            // ItemKey, FieldType and NumericTotal; quantity rows have FieldType 'Q'.
            DataTable dtAddedQuantity = GetStateValue(m_SVQuantityTable) as DataTable;
            if ( dtAddedQuantity != null )
            {
                // The collection is created from the literal class name; the garbage version below
                // uses a moniker field.
                IQuantityFieldCollection objQuantityFields =
                    NewComponent("Welririx.Billing.QuantityFieldCollection",
                    CurrentUser) as IQuantityFieldCollection;
                if ( objQuantityFields != null )
                {
                    // Restricts the fields to those for this address service's service option.
                    objQuantityFields.ServiceOptions = objAddressService.ServiceOptions.ServiceOptionsKey;                    
                    // Fields load in DisplayOrder, so validation stops on the first failing field
                    // in the order the user sees.
                    objQuantityFields.SetOrderBy(
                        new object[] {  "DisplayOrder",
                                        OrderByDirection.Ascending });
                    // If loading the fields fails, the error is returned and nothing is validated.
                    res += objQuantityFields.Load();
                    if ( res.IsSuccess )
                    {
                        IQuantityItemCollection  objQuantityItems =
                            NewComponent(m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
                        if ( objQuantityItems != null )
                        {
                            // One item collection is reused for every field; the called method
                            // reloads it for each field.
                            res += ValidateQuantityFieldAndItems(
                                dtAddedQuantity, objQuantityFields, objQuantityItems, ref p_bContinue );
                        }                        
                    }
                }
            }
            // p_bContinue has been updated by reference. res also carries any message-box or
            // display results.
            return res;
        }

        /// <summary>
        /// Validate Quantity Field And Items
        /// </summary>
        /// <param name="p_dtAddedQuantity">added Quantity details</param>
        /// <param name="p_objQuantityFields">Quantity fields component</param>
        /// <param name="p_objQuantityItems">Quantity items component</param>
        /// <param name="p_bContinue">Indicate whether or not to continue</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private Result ValidateQuantityFieldAndItems(
            DataTable p_dtAddedQuantity, IQuantityFieldCollection p_objQuantityFields,
            IQuantityItemCollection p_objQuantityItems, ref bool p_bContinue)
        {

            // For each field in turn, checks each item's entered count against the item's limits,
            // then checks the field's total against the field's limits. Any failure sets
            // p_bContinue to false, shows a message and ends the loop. If p_bContinue is already
            // false on entry, items are still loaded for each field, but nothing is checked.
            Result res = Result.Success;
            // Goes through the fields in the DisplayOrder set when they were loaded.
            foreach (IQuantityField objQuantityField in p_objQuantityFields)
            {
                // Points the shared item collection at the current field before reloading it.
                p_objQuantityItems.QuantityField = objQuantityField.QuantityFieldKey;
                p_objQuantityItems.SetOrderBy(
                    new object[]{"DisplayOrder",
                        OrderByDirection.Ascending});
                // A failed item load is added to res, and that field is skipped.
                res += p_objQuantityItems.Load();
                if ( res.IsSuccess )
                {
                    // Fields after the first failure are not checked.
                    if ( p_bContinue )
                    {
                        // sbValidationMsg gathers the messages for every item in this field, so
                        // they all appear in one message box. sbHeading builds a per-item summary
                        // that is shown only if a field-level limit fails.
                        StringBuilder sbValidationMsg = new StringBuilder();
                        StringBuilder sbHeading = new StringBuilder();
                        // The sum of NumericTotal over the field's items, used only for Numeric
                        // fields.
                        int iQTYTotal = NullDefault.IntDefault;
                        foreach ( IQuantityItem objQuantityItem in p_objQuantityItems )
                        {
                            // Finds the state rows for this field and item with FieldType 'Q'. For
                            // Text and Radio fields, the number of rows is the entered count;
                            // Numeric fields read the count from NumericTotal on the first row.
                            DataRow[] dr =
                                p_dtAddedQuantity.Select("FieldKey = '" +
                                objQuantityField.QuantityFieldKey + "' AND ItemKey = '"
                                + objQuantityItem.QuantityItemKey
                                + "' AND FieldType = 'Q'");
                            // Item minimum check: the message text shows the entered count and the
                            // item's label. Text uses Title, Radio uses RadioButtonText and
                            // Numeric uses NumericFieldText.
                            if ( objQuantityField.PromptType == MoveInItemPromptType.Text )
                            {
                                // For example, with MinumumQuantity 2 and one matching row, the
                                // message reads "1 - 'Title'" with limit 2, and p_bContinue
                                // becomes false.
                                if ( dr.Length < objQuantityItem.MinumumQuantity )
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMinQty", Convert.ToString(dr.Length) + " - '" +
                                        objQuantityItem.Title + "'", 
                                        objQuantityItem.MinumumQuantity,
                                        sbValidationMsg);
                                    p_bContinue = false;
                                }
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Radio)
                            {
                                if (dr.Length < objQuantityItem.MinumumQuantity)
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMinQty", Convert.ToString(dr.Length) + " - '" +
                                        objQuantityItem.RadioButtonText + "'",
                                        objQuantityItem.MinumumQuantity,
                                        sbValidationMsg);

                                    p_bContinue = false;
                                }
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Numeric)
                            {
                                // Numeric fields compare the stored NumericTotal of the first
                                // matching row, not the number of rows.
                                if (Converter.CastToInt(dr[0]["NumericTotal"]) < objQuantityItem.MinumumQuantity)
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMinQty",
                                        Converter.CastToInt(dr[0]["NumericTotal"]) + " - '" +
                                        objQuantityItem.NumericFieldText + "'",
                                        objQuantityItem.MinumumQuantity,
                                        sbValidationMsg);

                                    p_bContinue = false;
                                }
                            }
                            // Item maximum check. A MaximumQuantity of 0 or less means there is no
                            // upper limit, so only positive maximums are enforced.
                            if (objQuantityField.PromptType == MoveInItemPromptType.Text)
                            {
                                // For example, with MaximumQuantity 3 and four rows, the count is
                                // 4 > 3 and a max-quantity message is added.
                                if ( objQuantityItem.MaximumQuantity > 0
                                    && dr.Length > objQuantityItem.MaximumQuantity )
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMaxQty", Convert.ToString(dr.Length) +
                                        " - '" +
                                        objQuantityItem.Title + "'",
                                        objQuantityItem.MaximumQuantity,
                                        sbValidationMsg);
                                    p_bContinue = false;
                                }
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Radio)
                            {
                                if (objQuantityItem.MaximumQuantity > 0
                                    && dr.Length > objQuantityItem.MaximumQuantity)
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMaxQty", Convert.ToString(dr.Length) +
                                        " - '" +
                                        objQuantityItem.RadioButtonText + "'",
                                        objQuantityItem.MaximumQuantity,
                                        sbValidationMsg);
                                    p_bContinue = false;
                                }
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Numeric)
                            {
                                if (objQuantityItem.MaximumQuantity > 0 &&
                                    Converter.CastToInt(dr[0]["NumericTotal"])
                                    > objQuantityItem.MaximumQuantity)
                                {
                                    res = res +
                                        GetValidationMessage(
                                        "InvalidQuantityItemMaxQty",
                                        Converter.CastToInt(dr[0]["NumericTotal"]) +
                                        " - '" +
                                        objQuantityItem.NumericFieldText + "'",
                                        objQuantityItem.MaximumQuantity,
                                        sbValidationMsg);
                                    p_bContinue = false;
                                }
                            }
                            // Adds a line for this item to the heading in the form "label(count)",
                            // for example "Bin(2)". For Numeric fields, this item's NumericTotal
                            // is also added to the field total.
                            if (objQuantityField.PromptType == MoveInItemPromptType.Text)
                            {
                                sbHeading.Append(objQuantityItem.Title + "(" + Convert.ToString(dr.Length) + ")");
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Radio)
                            {
                                sbHeading.Append(objQuantityItem.RadioButtonText + "(" + Convert.ToString(dr.Length) + ")");
                            }
                            else if (objQuantityField.PromptType == MoveInItemPromptType.Numeric)
                            {
                                sbHeading.Append(objQuantityItem.NumericFieldText + "(" + 
                                    Converter.CastToInt(dr[0]["NumericTotal"]) + ")");
                                iQTYTotal = iQTYTotal + Converter.CastToInt(dr[0]["NumericTotal"]);
                            }
                            // Every item line ends with an HTML break, because the heading is
                            // shown as markup.
                            sbHeading.AppendFormat("<BR>");
                        }
                        // If any item failed, all of this field's item messages are shown in one
                        // stop box titled "Move Out Account", and the field-level check is
                        // skipped.
                        if ( !p_bContinue )
                        {
                            res += OpenMessageBox(
                                sbValidationMsg.ToString(),
                                CmdShowMessageBox.MessageBoxType.OkOnly_Stop,
                                "Move Out Account",
                                NullDefault.StringDefault, null, null);
                            // Stops the field loop; later fields are not checked.
                            break;                            
                        }
                        else
                        {
                            // Counts all 'Q' rows for the field, across all of its items, for the
                            // field-level check.
                            DataRow[] drs =
                                p_dtAddedQuantity.Select("FieldKey = '" +
                                objQuantityField.QuantityFieldKey
                                + "' AND FieldType = 'Q'");
                            // The field-level limits apply only when the field has at least one
                            // entered row, so a field with no rows at all skips this check.
                            if ( drs.Length > 0 )
                            {
                                // Numeric fields compare the summed iQTYTotal. The other prompt
                                // types compare the total number of rows.
                                if (objQuantityField.PromptType == MoveInItemPromptType.Numeric)
                                {
                                    // For example, items with totals 2 and 3 give iQTYTotal 5; if
                                    // the field minimum is 6, the heading gets a dashed rule and
                                    // "5" under the item lines and is shown with limit 6.
                                    if (iQTYTotal < objQuantityField.MinimumQuantity)
                                    {
                                        sbHeading.AppendFormat("---------------------------------------------------------<BR>" + iQTYTotal);

                                        res += DisplayMessage(
                                             "InvalidQuantityFieldMinQty", sbHeading.ToString(),
                                         objQuantityField.MinimumQuantity);

                                        p_bContinue = false;
                                        break;
                                    }
                                    // As for items, a field maximum of 0 turns off the upper
                                    // check.
                                    if (objQuantityField.MaximumQuantity > 0
                                        && iQTYTotal > objQuantityField.MaximumQuantity)
                                    {
                                        sbHeading.AppendFormat("---------------------------------------------------------<BR>" + iQTYTotal);

                                        res += DisplayMessage(
                                             "InvalidQuantityFieldMaxQty", sbHeading.ToString(),
                                         objQuantityField.MaximumQuantity);
                                        p_bContinue = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // For Text and Radio fields, the field total is the number of
                                    // rows across all items. For example, five rows against a
                                    // field maximum of 4 fail here.
                                    if (drs.Length < objQuantityField.MinimumQuantity)
                                    {
                                        sbHeading.AppendFormat("---------------------------------------------------------<BR>" + drs.Length);

                                        res += DisplayMessage(
                                             "InvalidQuantityFieldMinQty", sbHeading.ToString(),
                                         objQuantityField.MinimumQuantity);

                                        p_bContinue = false;
                                        break;
                                    }
                                    if (objQuantityField.MaximumQuantity > 0
                                        && drs.Length > objQuantityField.MaximumQuantity)
                                    {
                                        sbHeading.AppendFormat("---------------------------------------------------------<BR>" + drs.Length);
                                        res += DisplayMessage(
                                            "InvalidQuantityFieldMaxQty", sbHeading.ToString(),
                                        objQuantityField.MaximumQuantity);
                                        p_bContinue = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }                    
                }
            }
            // Returns the combined result. The caller should read p_bContinue to decide whether to
            // go on.
            return res;
        }

        /// <summary>
        /// Perform Garbage Field Validation
        /// </summary>
        /// <param name="objAddressService">Address service component</param>
        /// <param name="p_bContinue">Indicate whether or not to continue</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private Result ValidateGarbageField(
            IAddressService objAddressService, ref bool p_bContinue)
        {
            // Runs the same checks as ValidateQuantityField for garbage fields. It reads the same
            // state table and passes the loaded fields and an item collection to
            // ValidateGarbageFieldAndItems.
            Result res = Result.Success;
            // The garbage check reads the same state table as the quantity check.
            DataTable dtAddedQuantity = GetStateValue(m_SVQuantityTable) as DataTable;
            if (dtAddedQuantity != null)
            {
                // Unlike the quantity version, the collection is created from the
                // m_GARBAGEFIELDSMoniker field.
                IGarbageFieldCollection objGarbageFields =
                    NewComponent(m_GARBAGEFIELDSMoniker,
                    CurrentUser) as IGarbageFieldCollection;
                if (objGarbageFields != null)
                {
                    // Limits the garbage fields to this address service's service option, loaded
                    // in DisplayOrder.
                    objGarbageFields.ServiceOptions = objAddressService.ServiceOptions.ServiceOptionsKey;
                    objGarbageFields.SetOrderBy(
                        new object[] {  "DisplayOrder",
                                        OrderByDirection.Ascending });
                    res += objGarbageFields.Load();
                    if (res.IsSuccess)
                    {
                        IGarbageItemCollection objGarbageItems =
                            NewComponent(m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
                        if (objGarbageItems != null)
                        {
                            // Item and field checks run only after the fields load and the item
                            // collection is created; otherwise res is returned without any checks.
                            res += ValidateGarbageFieldAndItems(
                                dtAddedQuantity, objGarbageFields, objGarbageItems, ref p_bContinue);
                        }
                    }
                }
            }
            // Returns the combined result; the outcome reaches the caller through p_bContinue.
            return res;
        }
        #endregion
    }

    #endregion
}
