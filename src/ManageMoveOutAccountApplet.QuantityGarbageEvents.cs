/*
 * Keeps the move-out page's quantity and garbage service choices in one DataTable stored in applet
 * state under "QuantityCountDataTable". CreateQuantityDataTable defines that table's columns and
 * saves the empty table. The click and radio handlers split a comma-separated SourceID and then
 * add, update, delete or renumber rows whose FieldType is 'Q' (quantity) or 'G' (garbage). They
 * save the table back, and most of them re-render through SwapQuantityField or SwapGarbageField.
 * OnNumericValueChange checks typed quantities against their min/max labels, writes each valid
 * value onto its row and fills a total box. LoadQuantityService and LoadGarbageService build the
 * dynamic input area for an address service and pass each prompted field to LoadQuantityField or
 * LoadGarbageField.
 */
namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web;
    using System.Web.UI;

    public partial class ManageMoveOutAccountApplet : ChildVisualApplet
    {
        /// <summary>
        /// Always returns Success and only records a message. For the owner or tenant occupant type
        /// it builds an HTML notice using line breaks, bold text and a non-breaking space. It saves
        /// the StringBuilder itself under "AddedServices". Any other value saves nothing, so this
        /// call leaves that state key untouched.
        /// </summary>
        private Result OwnerOrTenantHasNoServices(int p_iOccupantType)
        {
            Result result = Result.Success;
            StringBuilder builder = new StringBuilder();
            if (p_iOccupantType == m_OwnerSelected)
            {
                builder.Append("There are no billable services for an owner at this move in address.");
                // The format string has no placeholders, so AppendFormat with an empty argument
                // array appends the text as it is.
                builder.AppendFormat("<BR><BR><B>&nbsp;The owner account will still be created on this move in address.</B><BR>", new object[0]);
                this.SaveStateValue("AddedServices", builder);
                // This early return means the tenant branch below runs only when the type does not
                // equal the owner value.
                return result;
            }
            if (p_iOccupantType == m_TenantSelected)
            {
                builder.Append("There are no billable services for a tenant at this move in address.");
                builder.AppendFormat("<BR><BR><B>&nbsp;The tenant account will still be created on this move in address.</B><BR>", new object[0]);
                this.SaveStateValue("AddedServices", builder);
            }
            return result;
        }

        /// <summary>
        /// Builds the schema that the click, radio and numeric handlers use and stores it in state,
        /// replacing any table already saved under that key. Column order matters because the
        /// handlers add rows as positional object arrays of six values. Those values fill FieldKey
        /// through Key in this order and leave NumericTotal and EditBoxId as DBNull.
        /// </summary>
        private Result CreateQuantityDataTable()
        {
            Result result = Result.Success;
            try
            {
                DataTable dtQuantity = new DataTable();
                dtQuantity.Columns.Add(new DataColumn("FieldKey", typeof(int)));
                dtQuantity.Columns.Add(new DataColumn("ItemKey", typeof(int)));
                // FieldType holds 'Q' for quantity rows and 'G' for garbage rows. The handlers
                // filter on it, so both kinds share one table without clashing.
                dtQuantity.Columns.Add(new DataColumn("FieldType", typeof(char)));
                // Increment and Selected are Y/N flags. Rows added by an Additional click start
                // with Selected 'N'. Rows added or updated by an item link or radio pick get
                // Selected 'Y'.
                dtQuantity.Columns.Add(new DataColumn("Increment", typeof(char)));
                dtQuantity.Columns.Add(new DataColumn("Selected", typeof(char)));
                // Key is the entry number within one field and type, taken from the SourceID.
                // Cancelling an entry renumbers the later ones so the numbers stay contiguous.
                dtQuantity.Columns.Add(new DataColumn("Key", typeof(int)));
                // OnNumericValueChange writes NumericTotal on the row whose EditBoxId equals the
                // name of the edited range box.
                dtQuantity.Columns.Add(new DataColumn("NumericTotal", typeof(int)));
                dtQuantity.Columns.Add(new DataColumn("EditBoxId", typeof(string)));
                this.SaveStateValue("QuantityCountDataTable", dtQuantity);
                return result;
            }
            catch
            {
                // Any exception while building the schema becomes an error result added to
                // Success, instead of propagating to the caller.
                return (result + new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Error while generating datatable schema CreateQuantityDataTable()."));
            }
        }

        /// <summary>
        /// Adds one new garbage entry for a field. After the ignored first part, the SourceID holds
        /// the entry number, the garbage field key and the field to pass to SwapGarbageField. For
        /// example, "x,3,14,14" adds entry 3 for field 14. The new row uses the field's default
        /// item, with Increment 'Y' and Selected 'N'.
        /// </summary>
        public Result OnClickGarbageAdditional()
        {
            Result result = Result.Success;
            // SourceID must contain at least four comma-separated parts, because elements 1 to 3
            // are indexed directly.
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strField = strArray[2];
            string p_strSelectField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            // With no table in state the handler does nothing and returns Success.
            if (stateValue != null)
            {
                IGarbageItemCollection component = base.NewComponent("Welririx.Billing.GarbageItemCollection", base.CurrentUser) as IGarbageItemCollection;
                if (component != null)
                {
                    component.GarbageField = Converter.CastToInt(p_strField);
                    result += component.Load();
                    if (result.IsSuccess)
                    {
                        // Only the first item marked IsDefault is used. If no item is default, no
                        // row is added, but the table is still saved and the view refreshed.
                        foreach (IGarbageItem item in component)
                        {
                            if (item.IsDefault)
                            {
                                stateValue.Rows.Add(new object[] { Converter.CastToInt(p_strField), item.GarbageItemKey, "G", "Y", "N", Converter.CastToInt(p_strNum) });
                                break;
                            }
                        }
                        this.SaveStateValue("QuantityCountDataTable", stateValue);
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "GarbageItem Collection  component is null in OnClickGarbageAdditional().");
                }
                // The view is re-rendered only after a successful load. A null component adds an
                // error and skips the swap.
                if (result.IsSuccess)
                {
                    result += this.SwapGarbageField(Converter.CastToInt(p_strSelectField));
                }
            }
            return result;
        }

        /// <summary>
        /// Removes garbage entry N of a field and shifts the later entries down. For example, with
        /// Keys 1, 2 and 3 for field 14, cancelling 2 deletes that row and turns 3 into 2.
        /// </summary>
        public Result OnClickGarbageCancel()
        {
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strField = strArray[2];
            string p_strSelectField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                // The filter quotes the numbers as strings. The expression engine converts each
                // literal to the int type of the column before comparing.
                DataRow[] rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'G'" }));
                if (rowArray.Length > 0)
                {
                    foreach (DataRow row in rowArray)
                    {
                        row.Delete();
                    }
                    // Because of that conversion, Key > 'N' compares as integers, so entry 10
                    // counts as later than entry 9.
                    DataRow[] rowArray2 = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key > '", p_strNum, "' AND FieldType = 'G'" }));
                    foreach (DataRow row2 in rowArray2)
                    {
                        row2["Key"] = Converter.CastToInt(row2["Key"]) - 1;
                    }
                    this.SaveStateValue("QuantityCountDataTable", stateValue);
                }
                // The view is refreshed even when no row matched the cancelled entry.
                result += this.SwapGarbageField(Converter.CastToInt(p_strSelectField));
            }
            return result;
        }

        /// <summary>
        /// Records the item a user picked for a garbage entry. After the ignored first part, the
        /// SourceID holds the entry number, the chosen item key, the field key and the field to
        /// swap. An existing entry gets its ItemKey replaced and Selected set to 'Y'; otherwise a
        /// new selected row is added. The table is then saved and the view re-rendered.
        /// </summary>
        public Result OnClickGarbageItemLink()
        {
            DataRow[] rowArray;
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strSelectedItem = strArray[2];
            string p_strField = strArray[3];
            string p_strSelectField = strArray[4];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                // Only the first matching row is updated. The Cancel and renumber steps keep one
                // row per field, type and Key.
                rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'G'" }));
                if (rowArray.Length > 0)
                {
                    // The DataRow converts the string to the int column type when it is assigned,
                    // and a non-numeric value throws.
                    rowArray[0]["ItemKey"] = p_strSelectedItem;
                    rowArray[0]["Selected"] = 'Y';
                }
                else
                {
                    // FieldKey and Key go in as strings and are converted by the table; only the
                    // item key is cast first.
                    stateValue.Rows.Add(new object[] { p_strField, Converter.CastToInt(p_strSelectedItem), "G", "Y", "Y", p_strNum });
                }
                this.SaveStateValue("QuantityCountDataTable", stateValue);
                result += this.SwapGarbageField(Converter.CastToInt(p_strSelectField));
            }
            return result;
        }

        /// <summary>
        /// Quantity counterpart of OnClickGarbageAdditional. It loads the quantity items for the
        /// field, adds a 'Q' row for the first default item at the given entry number, and
        /// refreshes through SwapQuantityField.
        /// </summary>
        public Result OnClickQuantityAdditional()
        {
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strField = strArray[2];
            string p_strSelectField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                IQuantityItemCollection component = base.NewComponent("Welririx.Billing.QuantityItemCollection", base.CurrentUser) as IQuantityItemCollection;
                if (component != null)
                {
                    component.QuantityField = Converter.CastToInt(p_strField);
                    result += component.Load();
                    if (result.IsSuccess)
                    {
                        foreach (IQuantityItem item in component)
                        {
                            if (item.IsDefault)
                            {
                                // The values fill FieldKey, ItemKey, FieldType, Increment,
                                // Selected and Key. NumericTotal and EditBoxId stay DBNull.
                                stateValue.Rows.Add(new object[] { Converter.CastToInt(p_strField), item.QuantityItemKey, "Q", "Y", "N", Converter.CastToInt(p_strNum) });
                                break;
                            }
                        }
                        this.SaveStateValue("QuantityCountDataTable", stateValue);
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Quantity Item Collection  component is null in OnClickQuantityAdditional().");
                }
                if (result.IsSuccess)
                {
                    result += this.SwapQuantityField(Converter.CastToInt(p_strSelectField));
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes quantity entry N of a field and decrements the Key of every later 'Q' entry in
        /// that field. Garbage rows with the same numbers are untouched because of the FieldType
        /// filter.
        /// </summary>
        public Result OnClickQuantityCancel()
        {
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strField = strArray[2];
            string p_strSelectField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                DataRow[] rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'Q'" }));
                if (rowArray.Length > 0)
                {
                    foreach (DataRow row in rowArray)
                    {
                        row.Delete();
                    }
                    // Deleted rows are left out of this query, which picks only the entries
                    // numbered above the cancelled one.
                    DataRow[] rowArray2 = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key > '", p_strNum, "' AND FieldType = 'Q'" }));
                    foreach (DataRow row2 in rowArray2)
                    {
                        row2["Key"] = Converter.CastToInt(row2["Key"]) - 1;
                    }
                    this.SaveStateValue("QuantityCountDataTable", stateValue);
                }
                result += this.SwapQuantityField(Converter.CastToInt(p_strSelectField));
            }
            return result;
        }

        /// <summary>
        /// Applies the same update-or-add logic as OnClickGarbageItemLink, limited to 'Q' rows and
        /// refreshed with SwapQuantityField.
        /// </summary>
        public Result OnClickQuantityItemLink()
        {
            DataRow[] rowArray;
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strSelectedItem = strArray[2];
            string p_strField = strArray[3];
            string p_strSelectField = strArray[4];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'Q'" }));
                if (rowArray.Length > 0)
                {
                    rowArray[0]["ItemKey"] = p_strSelectedItem;
                    rowArray[0]["Selected"] = 'Y';
                }
                else
                {
                    stateValue.Rows.Add(new object[] { p_strField, Converter.CastToInt(p_strSelectedItem), "Q", "Y", "Y", p_strNum });
                }
                this.SaveStateValue("QuantityCountDataTable", stateValue);
                result += this.SwapQuantityField(Converter.CastToInt(p_strSelectField));
            }
            return result;
        }

        /// <summary>
        /// Radio-button form of the garbage item pick. The SourceID has the same layout without the
        /// swap field, and the 'G' row is updated or added in the same way. The table is only
        /// saved; the view is not refreshed.
        /// </summary>
        public Result OnGarbageRadioSelectRule()
        {
            DataRow[] rowArray;
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strSelectedItem = strArray[2];
            string p_strField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'G'" }));
                if (rowArray.Length > 0)
                {
                    rowArray[0]["ItemKey"] = p_strSelectedItem;
                    rowArray[0]["Selected"] = 'Y';
                }
                else
                {
                    stateValue.Rows.Add(new object[] { p_strField, Converter.CastToInt(p_strSelectedItem), "G", "Y", "Y", p_strNum });
                }
            }
            this.SaveStateValue("QuantityCountDataTable", stateValue);
            return result;
        }

        /// <summary>
        /// Validates the range boxes of one quantity field and totals them. The SourceID is split
        /// on '_' and its last three parts give the field key, the number of boxes and the page.
        /// For example, "ebRange2_14_3_1" means field 14, three boxes, page 1. Each box from
        /// ebRange1 to ebRange3 is checked against its min/max label, and the first failure shows a
        /// message, focuses that box and stops the loop.
        /// </summary>
        public Result OnNumericValueChange()
        {
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { '_' });
            int p_intFieldKey = NullDefault.IntDefault;
            int p_intQuantityItems = NullDefault.IntDefault;
            int p_intPage = NullDefault.IntDefault;
            int iTotal = NullDefault.IntDefault;
            bool bValid = true;
            if (strArray.Length > 0)
            {
                // Counting from the end lets any prefix before the last three parts pass through,
                // whatever its length.
                p_intFieldKey = Converter.CastToInt(strArray[strArray.Length - 3]);
                p_intQuantityItems = Converter.CastToInt(strArray[strArray.Length - 2]);
                p_intPage = Converter.CastToInt(strArray[strArray.Length - 1]);
            }
            // Both arrays are sized by the box count parsed from the ID. Boxes are numbered from
            // 1, hence the i - 1 indexes.
            object[] objValues = new object[p_intQuantityItems];
            object[] objMinMaxRanges = new object[p_intQuantityItems];
            for (int i = 1; i <= p_intQuantityItems; i++)
            {
                objValues[i - 1] = base.GetControlValueContaining("ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage);
                // A box that returns null is skipped: it is not validated and adds nothing to the
                // total.
                if (objValues[i - 1] != null)
                {
                    objMinMaxRanges[i - 1] = base.GetControlValueContaining("lblMinMaxRange" + i + "_" + p_intFieldKey);
                    // The label holds the minimum and maximum joined by '_', such as "2_10". With
                    // that label, a value of 1 fails the minimum check and 11 fails the maximum
                    // check.
                    string[] strMinMax = Converter.CastToString(objMinMaxRanges[i - 1]).Split(new char[] { '_' });
                    if (Converter.CastToInt(objValues[i - 1]) < Converter.CastToInt(strMinMax[0]))
                    {
                        result += this.DisplayMessage("MinValidate", base.GetDecoratedName("ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage));
                        result += base.Page.AddCommand(new CmdSetFocus(base.GetDecoratedName("ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage)));
                        bValid = false;
                        break;
                    }
                    // A maximum of 0 means there is no upper limit. With "2_0", any value of 2 or
                    // more passes.
                    if ((Converter.CastToInt(objValues[i - 1]) > Converter.CastToInt(strMinMax[1])) && (Converter.CastToInt(strMinMax[1]) != 0))
                    {
                        result += this.DisplayMessage("MaxValidate", base.GetDecoratedName("ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage));
                        result += base.Page.AddCommand(new CmdSetFocus(base.GetDecoratedName("ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage)));
                        bValid = false;
                        break;
                    }
                    // Each valid value is added to the total and written onto the row whose
                    // EditBoxId equals this box's name. The table is fetched again for each box.
                    if (result.IsSuccess && bValid)
                    {
                        iTotal += Converter.CastToInt(objValues[i - 1]);
                        DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
                        if (stateValue != null)
                        {
                            DataRow[] rowArray = stateValue.Select("EditBoxId = 'ebRange" + i + "_" + p_intFieldKey + "_" + p_intQuantityItems + "_" + p_intPage + "' ");
                            if (rowArray.Length > 0)
                            {
                                rowArray[0]["NumericTotal"] = Converter.CastToInt(objValues[i - 1]);
                            }
                        }
                    }
                }
            }
            // The total box ebTotal_{field key} is written only for page 1, and only when no box
            // failed its range check.
            if (result.IsSuccess && (bValid && (p_intPage == 1)))
            {
                result += base.SetControlValueContaining("ebTotal_" + p_intFieldKey, Converter.CastToString(iTotal));
            }
            return result;
        }

        /// <summary>
        /// Quantity counterpart of OnGarbageRadioSelectRule. It updates or adds the 'Q' row for the
        /// entry and saves the table without refreshing the view.
        /// </summary>
        public Result OnQuantityRadioSelectRule()
        {
            DataRow[] rowArray;
            Result result = Result.Success;
            string[] strArray = base.VContext.SourceID.Split(new char[] { ',' });
            string p_strNum = strArray[1];
            string p_strSelectedItem = strArray[2];
            string p_strField = strArray[3];
            DataTable stateValue = base.GetStateValue("QuantityCountDataTable") as DataTable;
            if (stateValue != null)
            {
                rowArray = stateValue.Select(string.Concat(new object[] { "FieldKey = '", p_strField, "' AND Key = '", p_strNum, "' AND FieldType = 'Q'" }));
                if (rowArray.Length > 0)
                {
                    rowArray[0]["ItemKey"] = p_strSelectedItem;
                    rowArray[0]["Selected"] = 'Y';
                }
                else
                {
                    stateValue.Rows.Add(new object[] { p_strField, Converter.CastToInt(p_strSelectedItem), "Q", "Y", "Y", p_strNum });
                }
            }
            this.SaveStateValue("QuantityCountDataTable", stateValue);
            return result;
        }

        /// <summary>
        /// Builds the garbage input area for one address service. It loads the garbage fields for
        /// the service's options key in DisplayOrder. For each field that has a move-in prompt, it
        /// passes a DynamicGUI over a shared group area to LoadGarbageField. The container, view
        /// and group area are created once, on the first prompted field, so a service with no
        /// prompted field adds nothing to p_dgServices.
        /// </summary>
        private Result LoadGarbageService(IAddressService p_objAddressService, DynamicGUI p_dgServices)
        {
            Result result = Result.Success;
            IGarbageFieldCollection component = base.NewComponent("Welririx.Billing.GarbageFieldCollection", base.CurrentUser) as IGarbageFieldCollection;
            if (component != null)
            {
                component.ServiceOptions = p_objAddressService.ServiceOptions.ServiceOptionsKey;
                component.SetOrderBy(new object[] { "DisplayOrder", OrderByDirection.Ascending });
                result += component.Load();
                // Nothing is built when the load fails or finds no fields.
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    GroupArea area = null;
                    bool bFirstLoop = NullDefault.BoolDefault;
                    foreach (IGarbageField field in component)
                    {
                        // Fields whose prompt equals the default string are skipped entirely.
                        if (field.MoveInPrompt != NullDefault.StringDefault)
                        {
                            // bFirstLoop starts at the default and becomes true once the container
                            // is built, so this setup runs only once per call.
                            if (bFirstLoop == NullDefault.BoolDefault)
                            {
                                UserControlContainer control = null;
                                control = CreateUserControl("uccGarbageField" + p_objAddressService.ServiceOptions.ServiceOptionsKey, 0, 0, true, false, "0px");
                                result += p_dgServices.AddUserContrlContainer(control);
                                // SwapView loads the dynamic services user control into the new
                                // container. Its gaServices group area is looked up afterwards.
                                result += base.SwapView(base.GetDecoratedName(control.ClientID), base.PagePath + "/MoveOutAccountDynamicServices.ascx");
                                if (result.IsSuccess)
                                {
                                    area = base.FindControl("gaServices") as GroupArea;
                                    // Renaming the area with the service options key gives each
                                    // service's area a distinct ID. Controls.Clear removes any
                                    // existing child controls before fields are added.
                                    area.ID = "gaServices" + p_objAddressService.ServiceOptions.ServiceOptionsKey;
                                    area.Controls.Clear();
                                }
                                bFirstLoop = true;
                            }
                            // Fields are loaded only while the accumulated result is a success,
                            // which skips them when the setup above failed.
                            if (result.IsSuccess)
                            {
                                // Each field gets a fresh DynamicGUI over the same area, so the
                                // fields are added into it in DisplayOrder.
                                DynamicGUI dgService = new DynamicGUI(area);
                                dgService.SetToDefaultParent();
                                result += this.LoadGarbageField(field, dgService, p_objAddressService.ServiceOptions.ServiceOptionsKey);
                            }
                        }
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityField Collection component is null in LoadGarbgeService().");
            }
            return result;
        }

        /// <summary>
        /// Quantity counterpart of LoadGarbageService, with the same once-only container setup. It
        /// uses the quantity field collection, "uccQuantityField" container names and
        /// LoadQuantityField.
        /// </summary>
        private Result LoadQuantityService(IAddressService p_objAddressService, DynamicGUI p_dgServices)
        {
            Result result = Result.Success;
            IQuantityFieldCollection component = base.NewComponent("Welririx.Billing.QuantityFieldCollection", base.CurrentUser) as IQuantityFieldCollection;
            if (component != null)
            {
                component.ServiceOptions = p_objAddressService.ServiceOptions.ServiceOptionsKey;
                component.SetOrderBy(new object[] { "DisplayOrder", OrderByDirection.Ascending });
                result += component.Load();
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    GroupArea area = null;
                    bool bFirstLoop = NullDefault.BoolDefault;
                    foreach (IQuantityField field in component)
                    {
                        if (field.MoveInPrompt != NullDefault.StringDefault)
                        {
                            if (bFirstLoop == NullDefault.BoolDefault)
                            {
                                UserControlContainer control = null;
                                // The prefix and the options key give this container an ID
                                // different from the garbage container and from the containers of
                                // other services.
                                control = CreateUserControl("uccQuantityField" + p_objAddressService.ServiceOptions.ServiceOptionsKey, 0, 0, true, false, "0px");
                                result += p_dgServices.AddUserContrlContainer(control);
                                result += base.SwapView(base.GetDecoratedName(control.ClientID), base.PagePath + "/MoveOutAccountDynamicServices.ascx");
                                if (result.IsSuccess)
                                {
                                    area = base.FindControl("gaServices") as GroupArea;
                                    area.ID = "gaServices" + p_objAddressService.ServiceOptions.ServiceOptionsKey;
                                    area.Controls.Clear();
                                }
                                bFirstLoop = true;
                            }
                            if (result.IsSuccess)
                            {
                                DynamicGUI dgService = new DynamicGUI(area);
                                dgService.SetToDefaultParent();
                                result += this.LoadQuantityField(field, dgService, p_objAddressService.ServiceOptions.ServiceOptionsKey);
                            }
                        }
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityField Collection component is null in LoadQuantityService().");
            }
            return result;
        }
    }
}
