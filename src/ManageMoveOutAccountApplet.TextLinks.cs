/*
 * Builds the dynamic service controls for moving out an account. SwapGarbageField loads the
 * garbage fields of a service option, swaps in a view and rebuilds the gaServices group area,
 * passing each field that has a move-in prompt to LoadGarbageField. Each of the three text-link
 * loaders loads one garbage or quantity field's items in DisplayOrder. It adds a group area
 * holding one text template per item and fills that template with an increment label followed by
 * help links, appending one "{n}" placeholder per help link. Which increment label an item gets
 * depends on selection rows in the m_SVQuantityTable state value, matched by field key, item key,
 * the control ID count and a FieldType of 'G' or 'Q'. Every method collects outcomes into a Result
 * with +=, gates later steps on Result.IsSuccess, and returns it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Manage Move Out Accounts.
	/// </summary>
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet
	{
        /// <summary>
        /// Load Garbage Fields.
        /// </summary>
        /// <param name="p_iServiceOptionKey"></param>
        /// <returns></returns>
        private Welririx.Core.Result SwapGarbageField(int p_iServiceOptionKey)
        {
            // Result starts as success, and each step below adds its own outcome with +=, so every
            // IsSuccess check looks at the combined outcome of all steps so far.
            Welririx.Core.Result Result = Welririx.Core.Result.Success;
            // Get the Collection.
            IGarbageFieldCollection colGF = NewComponent(m_GARBAGEFIELDSMoniker,
                CurrentUser) as IGarbageFieldCollection;
            // NewComponent is cast with as, so a moniker that builds some other type ends up in
            // the NULLComponent branch at the bottom rather than throwing.
            if (colGF != null)
            {
                // Limits the load to the fields of the given service option.
                colGF.ServiceOptions = p_iServiceOptionKey;
                // Ordering by DisplayOrder is what fixes the order in which the fields are later
                // built into gaServices.
                colGF.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                // The load's outcome is added to Result, so a failed load sends control to the
                // FAILEDLoad branch below, and nothing is swapped or rebuilt.
                Result += colGF.Load();
                if (Result.IsSuccess)
                {
                    // sDecoratorID is only a starting value; GetDecoratorID overwrites it through
                    // its out parameter before it is read.
                    string sDecoratorID = NullDefault.StringDefault;
                    string sTitle = "ProvidedServicesTitle";
                    string sDecoratedName = NullDefault.StringDefault;
                    // sDecoratedName's starting value is overwritten here; only the return value
                    // of GetDecoratedName matters.
                    sDecoratedName = this.GetDecoratedName(sTitle);
                    // Only a null decorated name switches the title to OptionalServicesTitle; any
                    // other value, including an empty one, keeps ProvidedServicesTitle.
                    if (sDecoratedName == null)
                    {
                        sTitle = "OptionalServicesTitle";
                    }
                    // GetDecoratorID hands back the ID for the chosen title through out and adds
                    // its own outcome to Result.
                    Result += this.GetDecoratorID(sTitle, out sDecoratorID);
                    // When the decorator ID comes back equal to the title itself, the view ID
                    // carries no prefix; for service option 7 this gives "uccGarbageField7".
                    if (sDecoratorID == sTitle)
                    {
                        // Make this into a new View and set navigation for the View.
                        Result += this.SwapView("uccGarbageField" + p_iServiceOptionKey,
                            PagePath + "/MoveOutAccountDynamicServices.ascx");
                    }
                    else
                    {
                        // Any other decorator ID is put in front of the view ID, so a decorator ID
                        // "D" with option 7 gives "DuccGarbageField7"; both branches load the same
                        // MoveOutAccountDynamicServices.ascx under PagePath.
                        Result += this.SwapView(sDecoratorID + "uccGarbageField" + p_iServiceOptionKey,
                            PagePath + "/MoveOutAccountDynamicServices.ascx");
                    }
                    // The services area is rebuilt only when the load, the decorator lookup and
                    // the view swap have all succeeded.
                    if (Result.IsSuccess)
                    {
                        // gaServices is looked up only after the swap; if no such GroupArea is
                        // found, nothing is built and no failure is added, so the method still
                        // returns success.
                        GroupArea gaServices = this.FindControl("gaServices") as GroupArea;
                        // Check if Control = null here.
                        if (gaServices != null)
                        {
                            // Existing controls in gaServices are removed first, so controls built
                            // by an earlier call do not remain next to the new fields.
                            gaServices.Controls.Clear();
                            // The DynamicGUI wraps gaServices, and SetToDefaultParent is called
                            // before anything is added, so LoadGarbageField starts adding at the
                            // area's default parent.
                            DynamicGUI dgServices = new DynamicGUI(gaServices);
                            dgServices.SetToDefaultParent();
                            // Fields are visited in the loaded DisplayOrder.
                            foreach (IGarbageField gf in colGF)
                            {
                                // Display only those fields that has a Move In Prompt.
                                if (gf.MoveInPrompt != NullDefault.StringDefault)
                                {
                                    // Fields whose MoveInPrompt equals NullDefault.StringDefault
                                    // are skipped. Each other field is built by LoadGarbageField,
                                    // which receives the shared DynamicGUI and the service option
                                    // key; its outcome is added to Result, but the loop still
                                    // visits every field.
                                    Result += LoadGarbageField(gf, dgServices,
                                        p_iServiceOptionKey);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Load failed: a FAILEDLoad failure is added on top of the load's own result,
                    // and the view and gaServices are left as they were.
                    Result += new Welririx.Core.Result(this,
                        ResultCodesApplet.FAILEDLoad,
                        Welririx.Core.ResultSeverity.Failure,
                        "Unable to load GarbageFieldCollection in OnClickGarbageAdditional().");
                }
            }
            else
            {
                // The component could not be created as an IGarbageFieldCollection, so a
                // NULLComponent failure is returned and nothing on the page changes.
                Result += new Welririx.Core.Result(this,
                    ResultCodesApplet.NULLComponent,
                    Welririx.Core.ResultSeverity.Failure,
                    "GarbageField Collection  component is null in OnClickGarbageAdditional().");
            }

            // The combined Result of every step is returned to the caller.
            return Result;
        }

        /// <summary>
		/// Load all link field text.
		/// </summary>
		/// <param name="p_objGarbageField"></param>
		/// <param name="p_dgGarbageService"></param>
		/// <param name="p_iServiceOptionKey"></param>
		/// <param name="p_iControlIdCount"></param>
		/// <returns></returns>
		private Welririx.Core.Result LoadAdditionalGarbageTextLinks(
			IGarbageField p_objGarbageField,
			DynamicGUI p_dgGarbageService,
			int p_iServiceOptionKey,
			ref int p_iControlIdCount)
		{
			// Builds one group area for a garbage field under whatever parent the caller's
			// DynamicGUI currently has, with one text template per item. p_iControlIdCount is only
			// read here; it makes the control IDs of this instance distinct and is matched against
			// the Key column of the selection rows.
			Welririx.Core.Result Result = Welririx.Core.Result.Success;
			// The item collection is created through NewComponent and cast with as, so a wrong
			// type lands in the NULLComponent branch at the end.
			IGarbageItemCollection colGarbageItems = NewComponent(
				m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
			if (colGarbageItems != null)
			{
				// Only the items belonging to this garbage field are loaded, and they are ordered
				// by DisplayOrder, so labels appear in that order.
				colGarbageItems.GarbageField = p_objGarbageField.GarbageFieldKey;
                colGarbageItems.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
				Result += colGarbageItems.Load();
				// Only IsSuccess is checked, not IsNoDataFound, so whenever Load counts as success
				// the group area is added even if the item loop then runs zero times.
				if (Result.IsSuccess)
				{
					// The group area ID joins the count and field key with no separator; for count
					// 2 and field 15 it is "gaGarbageItemsAdditional215". The same ID is used in
					// both SetParent calls below.
					Result += p_dgGarbageService.AddGroupArea("gaGarbageItemsAdditional" + p_iControlIdCount +
						p_objGarbageField.GarbageFieldKey,
						DynamicGUI.ControlAlignment.Left, true);
					if (Result.IsSuccess)
					{
						// The new group area becomes the parent, so the first text template goes
						// inside it.
						p_dgGarbageService.SetParent("gaGarbageItemsAdditional" + p_iControlIdCount + 
							p_objGarbageField.GarbageFieldKey);
						foreach (IGarbageItem garbageItem in colGarbageItems)
						{
                            // Set the parent here, due to the Adavanced state nature of the page.
							p_dgGarbageService.SetParent("gaGarbageItemsAdditional" + p_iControlIdCount +
								p_objGarbageField.GarbageFieldKey);

							// One text template per item, 730 wide and with empty initial text,
							// whose ID is the count followed by the item key.
							Result += p_dgGarbageService.AddTextTemplate("ttGarbageFieldItemAdditional" + p_iControlIdCount +
								garbageItem.GarbageItemKey, NullDefault.StringDefault, 730, false);
							// The rest of the item's setup, including its help links, runs only if
							// the template was added.
							if (Result.IsSuccess)
							{
								// Set the parent on the Text Template to the current GarbageItem.
								p_dgGarbageService.SetParent("ttGarbageFieldItemAdditional" + p_iControlIdCount + 
									garbageItem.GarbageItemKey);
								// iHelpCount starts at NullDefault.IntDefault, and the template
								// starts as one placeholder holding that value, which the
								// increment label added next fills.
								int iHelpCount = NullDefault.IntDefault;
								string sTextTemplate = "{" + iHelpCount + "}";
								// The outcome of setting the template text gates only the
								// increment label below; the help block that follows sits outside
								// this check.
								Result += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItemAdditional" +
									p_iControlIdCount + garbageItem.GarbageItemKey,
									sTextTemplate);
								if (Result.IsSuccess)
								{
                                    // The selection table comes from page state; if it is absent
                                    // or not a DataTable, no increment label is added for this
                                    // item, but its help links are still added.
                                    DataTable dtQuantity = GetStateValue(m_SVQuantityTable) as DataTable;
                                    if (dtQuantity != null)
                                    {
                                        // First query: does this field, in the instance identified
                                        // by Key equal to the count, have any selected garbage
                                        // row? FieldType 'G' keeps garbage rows apart from the
                                        // quantity rows stored in the same table, and every value
                                        // is compared as a quoted string.
                                        DataRow[] drsQuantity = dtQuantity.Select("FieldKey = '"
                                            + p_objGarbageField.GarbageFieldKey
                                            + "' AND Selected = 'Y' AND Key = '"
                                            + p_iControlIdCount
                                            + "' AND FieldType = 'G'");
                                        // Some item of this field is already selected, so the next
                                        // query checks whether it is this item.
                                        if (drsQuantity.Length > 0)
                                        {
                                            // Same filter as above, narrowed to this item's key.
                                            DataRow[] drsQuantityA = dtQuantity.Select("FieldKey = '"
                                                + p_objGarbageField.GarbageFieldKey
                                                + "' AND ItemKey = '"
                                                + garbageItem.GarbageItemKey
                                            + "' AND Key = '"
                                            + p_iControlIdCount
                                            + "' AND Selected = 'Y' AND FieldType = 'G'");
                                            // A matching row means this item is the selected one.
                                            if (drsQuantityA.Length > 0)
                                            {
                                                // The selected item gets PostIncrementLinkText with
                                                // no click handler, so it shows as plain text. The
                                                // label ID lists the count, item key, field key and
                                                // service option key separated by commas, for
                                                // example "lblGarbageItemAdditional,2,40,15,7".
                                                Result += p_dgGarbageService.AddLabel("lblGarbageItemAdditional,"
                                                    + p_iControlIdCount
                                                    + "," + garbageItem.GarbageItemKey
                                                    + "," + p_objGarbageField.GarbageFieldKey
                                                    + "," + p_iServiceOptionKey,
                                                    garbageItem.PostIncrementLinkText,
                                                    NullDefault.StringDefault, true,
                                                    DynamicGUI.ControlAlignment.Right, false, 0,
                                                    NullDefault.StringDefault, true);
                                            }
                                            else
                                            {
                                                // An unselected item shows IncrementLinkText in blue
                                                // and is wired to OnClickGarbageItemLink, with the
                                                // same comma-separated ID form as the selected
                                                // label.
                                                Result += p_dgGarbageService.AddLabel("lblGarbageItemAdditional,"
                                                    + p_iControlIdCount
                                                    + "," + garbageItem.GarbageItemKey
                                                    + "," + p_objGarbageField.GarbageFieldKey
                                                    + "," + p_iServiceOptionKey,
                                                    "<Font Color = Blue>"
                                                    + garbageItem.IncrementLinkText + "</Font>",
                                                    "OnClickGarbageItemLink", true,
                                                    DynamicGUI.ControlAlignment.Right, false, 0,
                                                    NullDefault.StringDefault, true);
                                            }
                                        }
                                        else
                                        {
											// When nothing is selected yet for this field in this
											// instance, IsDefault decides: a default item shows as
											// already chosen, with post-increment text and no
											// handler.
											if (garbageItem.IsDefault)
											{
												// Same label ID and same plain PostIncrementLinkText
												// as the selected case above.
												Result += p_dgGarbageService.AddLabel("lblGarbageItemAdditional,"
													+ p_iControlIdCount
													+ "," + garbageItem.GarbageItemKey
													+ "," + p_objGarbageField.GarbageFieldKey
													+ "," + p_iServiceOptionKey,
													garbageItem.PostIncrementLinkText,
													NullDefault.StringDefault, true,
													DynamicGUI.ControlAlignment.Right, false, 0,
													NullDefault.StringDefault, true);
											}
											else
											{
												// Every non-default item becomes a blue
												// OnClickGarbageItemLink link.
												Result += p_dgGarbageService.AddLabel("lblGarbageItemAdditional,"
													+ p_iControlIdCount
													+ "," + garbageItem.GarbageItemKey
													+ "," + p_objGarbageField.GarbageFieldKey
													+ "," + p_iServiceOptionKey,
													"<Font Color = Blue>"
													+ garbageItem.IncrementLinkText + "</Font>",
													"OnClickGarbageItemLink", true,
													DynamicGUI.ControlAlignment.Right, false, 0,
													NullDefault.StringDefault, true);
											}
                                        }
                                    }
								} // If Result.IsSuccess

									// Add the help links, after the increment link.
									IGarbageItemHelpCollection colHelps = NewComponent(
										m_GARBAGEITEMHELPSMoniker, CurrentUser) as
										IGarbageItemHelpCollection;
									// This block runs whenever the text template was added, even
									// if setting its text failed or the selection table was
									// absent. If the help collection cannot be created, it is
									// skipped without adding a failure.
									if (colHelps != null)
									{
										// Help rows are loaded for this one item, ordered by
										// DisplayOrder; their labels follow the increment label
										// inside the same template.
										colHelps.GarbageItem = garbageItem.GarbageItemKey;
                                        colHelps.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
										Result += colHelps.Load();
										// A failed help load adds its result but no message of its
										// own, and no help labels are added for this item.
										if (Result.IsSuccess)
										{
											foreach (IGarbageItemHelp help in colHelps)
											{
												// Each help link adds one placeholder, and the whole
												// template text is set again. Starting from n, two
												// help links turn "{n}" into "{n} {n+1}" and then
												// "{n} {n+1} {n+2}", so the placeholder count keeps
												// pace with the labels in the template.
												iHelpCount = iHelpCount + 1;
												sTextTemplate = sTextTemplate + " {" + iHelpCount + "}";
												Result += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItemAdditional"
													+ p_iControlIdCount + garbageItem.GarbageItemKey,
													sTextTemplate);
												// The label is added only if resetting the template
												// text succeeded.
												if (Result.IsSuccess)
												{
													// The help label ID is the count, the help key, an
													// underscore and the knowledge base key, for example
													// count 2, help 9 and knowledge base 31 give
													// "lblGarbageItemHelpAdditional29_31". It shows in
													// green and is wired to OnClickHelpLink.
													Result += p_dgGarbageService.AddLabel("lblGarbageItemHelpAdditional"
														+ p_iControlIdCount
														+ help.GarbageItemHelpKey + "_" 
														+ help.KnowledgeBase.KnowledgeBaseKey,
													"<Font Color = Green>" + help.HelpLinkText + "</Font>",
													"OnClickHelpLink", true, DynamicGUI.ControlAlignment.Right,
													false, 0, NullDefault.StringDefault, true);
												}
											} // ForEach
										} // If Result.IsSuccess
									} // If not null help components
							} // If Result.IsSuccess
						}
					}
				}
				else
				{
					// Item load failed: a FAILEDLoad failure is added and no controls are created
					// for this field.
					Result += new Welririx.Core.Result(this,
						ResultCodesApplet.FAILEDLoad,
						Welririx.Core.ResultSeverity.Failure,
						"Unable to load GarbageItemCollection in LoadAdditionalGarbageTextLinks().");
				}
			}
			else
			{
				// The item collection could not be created as the expected type, so a
				// NULLComponent failure is returned and nothing is added.
				Result += new Welririx.Core.Result(this,
					ResultCodesApplet.NULLComponent,
					Welririx.Core.ResultSeverity.Failure,
					"GarbageItem Collection component is null in LoadAdditionalGarbageTextLinks().");
			}
			// The combined Result is returned; a failure in one item does not stop the loop from
			// visiting the rest.
			return Result;
		}

        /// <summary>
		/// Load all link field text.
		/// </summary>
		/// <param name="p_objQuantityField"></param>
		/// <param name="p_dgQuantityService"></param>
		/// <param name="p_iServiceOptionKey"></param>
		/// <param name="p_iControlIdCount"></param>
		/// <returns></returns>
		private Welririx.Core.Result LoadQuantityTextLinks(
			IQuantityField p_objQuantityField,
			DynamicGUI p_dgQuantityService,
			int p_iServiceOptionKey,
			ref int p_iControlIdCount)
		{
			// Builds the quantity items of a field, in the form without "Additional" in its IDs.
			// Unlike the Additional loaders, it first resets the DynamicGUI to its default parent
			// and names the group area by field key alone.
			Welririx.Core.Result Result = Welririx.Core.Result.Success;
			// Created and cast like the other collections, so a wrong type lands in the
			// NULLComponent branch at the end.
			IQuantityItemCollection colQuantityItems = NewComponent(
				m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
			if (colQuantityItems != null)
			{
				// Items are restricted to this quantity field and ordered by DisplayOrder.
				colQuantityItems.QuantityField = p_objQuantityField.QuantityFieldKey;
                colQuantityItems.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
				Result += colQuantityItems.Load();
				// The IsNoDataFound check means a field with no items gets no group area at all. A
				// failed load adds no message beyond the load's own result.
				if (Result.IsSuccess && !Result.IsNoDataFound)
				{
					// The parent is reset, so the group area is added at the top level no matter
					// where an earlier call left the parent.
					p_dgQuantityService.SetToDefaultParent();
					// The group area ID has no count, for example "gaQuantityItems15", while the
					// template IDs inside it do carry the count.
					Result += p_dgQuantityService.AddGroupArea("gaQuantityItems" + p_objQuantityField.QuantityFieldKey,
						DynamicGUI.ControlAlignment.Left, true);
					if (Result.IsSuccess)
					{
						foreach (IQuantityItem qtyItem in colQuantityItems)
						{
							// The parent is set back to the group area each pass, because the end
							// of the previous pass made the previous item's template the parent.
							p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);
							// This AddTextTemplate call takes an alignment of Right plus a flag,
							// where the Additional loaders use the four-argument form.
							Result += p_dgQuantityService.AddTextTemplate("ttQuantityFieldItem" + p_iControlIdCount +
								qtyItem.QuantityItemKey, NullDefault.StringDefault, 730,
								DynamicGUI.ControlAlignment.Right, true);
							// The item's label and help links depend only on the template being
							// added.
							if (Result.IsSuccess)
							{
								// The template becomes the parent, so the labels that follow go
								// inside it.
								p_dgQuantityService.SetParent("ttQuantityFieldItem" + p_iControlIdCount +
								qtyItem.QuantityItemKey);
								// The placeholder count starts at NullDefault.IntDefault, giving a
								// template of one placeholder for the increment label.
								int iHelpCount = NullDefault.IntDefault;
								string sTextTemplate = "{" + iHelpCount + "}";
								// The outcome of this call is not added to Result, so a failure
								// here does not stop the label or help links.
								p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem" + p_iControlIdCount +
								qtyItem.QuantityItemKey, sTextTemplate);
                                // Without the selection table no increment label is added, but the
                                // help block below still runs.
                                DataTable dtQuantity = GetStateValue(m_SVQuantityTable) as DataTable;

                                if (dtQuantity != null)
                                {
                                    // Checks whether this field, in the instance identified by Key
                                    // equal to the count, has any selected quantity row; FieldType
                                    // 'Q' separates these rows from garbage rows.
                                    DataRow[] drsQuantity = dtQuantity.Select("FieldKey = '"
                                        + p_objQuantityField.QuantityFieldKey
                                        + "' AND Key = '"
                                        + p_iControlIdCount
                                        + "' AND Selected = 'Y' AND FieldType = 'Q'");
                                    // Some item of this field is selected, so the next query
                                    // checks whether it is this item.
                                    if (drsQuantity.Length > 0)
                                    {
                                        // Same filter as above, narrowed to this quantity item's
                                        // key.
                                        DataRow[] drsQuantityA = dtQuantity.Select("FieldKey = '"
                                            + p_objQuantityField.QuantityFieldKey
                                            + "' AND ItemKey = '"
                                            + qtyItem.QuantityItemKey
                                            + "' AND Key = '"
                                            + p_iControlIdCount
                                            + "' AND Selected = 'Y' AND FieldType = 'Q'");
                                        // A matching row means this item is the selected one.
                                        if (drsQuantityA.Length > 0)
                                        {
                                            // The selected item shows plain PostIncrementLinkText
                                            // without a handler; its ID is comma-separated, for
                                            // example "lblQuantityItem,2,40,15,7".
                                            Result += p_dgQuantityService.AddLabel("lblQuantityItem,"
                                                + p_iControlIdCount + "," + qtyItem.QuantityItemKey + ","
                                                + p_objQuantityField.QuantityFieldKey + ","
                                                + p_iServiceOptionKey,
                                                qtyItem.PostIncrementLinkText,
                                                NullDefault.StringDefault, true,
                                                DynamicGUI.ControlAlignment.Right, false, 0,
                                                NullDefault.StringDefault, true);
                                        }
                                        else
                                        {
                                            // An unselected item becomes a blue IncrementLinkText
                                            // link wired to OnClickQuantityItemLink.
                                            Result += p_dgQuantityService.AddLabel("lblQuantityItem,"
                                        + p_iControlIdCount
                                        + "," + qtyItem.QuantityItemKey
                                        + "," + p_objQuantityField.QuantityFieldKey
                                        + "," + p_iServiceOptionKey,
                                        "<Font Color = Blue>"
                                        + qtyItem.IncrementLinkText + "</Font>", "OnClickQuantityItemLink", true,
                                        DynamicGUI.ControlAlignment.Right, false, 0,
                                        NullDefault.StringDefault, true);
                                        }
                                    }
                                    else
                                    {
										// With no selection for this field, the IsDefault item
										// shows as chosen and the others as links.
										if (qtyItem.IsDefault)
										{
											// The default item gets the same plain
											// PostIncrementLinkText label as a selected one.
											Result += p_dgQuantityService.AddLabel("lblQuantityItem,"
												+ p_iControlIdCount
												+ "," + qtyItem.QuantityItemKey
												+ "," + p_objQuantityField.QuantityFieldKey
												+ "," + p_iServiceOptionKey,
												qtyItem.PostIncrementLinkText,
												NullDefault.StringDefault, true,
												DynamicGUI.ControlAlignment.Right, false, 0,
												NullDefault.StringDefault, true);
										}
										else
										{
											// Each non-default item becomes a blue
											// OnClickQuantityItemLink link.
											Result += p_dgQuantityService.AddLabel("lblQuantityItem,"
												+ p_iControlIdCount
												+ "," + qtyItem.QuantityItemKey
												+ "," + p_objQuantityField.QuantityFieldKey
												+ "," + p_iServiceOptionKey,
												"<Font Color = Blue>"
												+ qtyItem.IncrementLinkText + "</Font>", "OnClickQuantityItemLink", true,
												DynamicGUI.ControlAlignment.Right, false, 0,
												NullDefault.StringDefault, true);
										}
                                    }
                                }
								// Add the help links, after the increment link.
								IQuantityItemHelpCollection colHelps = NewComponent(
									m_QUANTITYITEMHELPSMoniker, CurrentUser) as
									IQuantityItemHelpCollection;
								// This block runs whenever the template was added, regardless of
								// the selection table.
								if (colHelps != null)
								{
									// Help rows are loaded for this quantity item only, in
									// DisplayOrder.
									colHelps.QuantityItem = qtyItem.QuantityItemKey;
                                    colHelps.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
									Result += colHelps.Load();
									// A failed help load adds its result without a message of its
									// own, and no help labels are added.
									if (Result.IsSuccess)
									{
										foreach (IQuantityItemHelp help in colHelps)
										{
											// One placeholder per help link, each appended after
											// the previous ones, so "{n}" grows to "{n} {n+1}" for
											// one help link.
											iHelpCount = iHelpCount + 1;
											sTextTemplate = sTextTemplate + " {" + iHelpCount + "}";
											Result += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem"
												+ p_iControlIdCount + qtyItem.QuantityItemKey,
												sTextTemplate);
											// The help label is added only if resetting the
											// template text succeeded.
											if (Result.IsSuccess)
											{
												// The help label ID is the count, the help key, an
												// underscore and the knowledge base key; it shows in
												// green and is wired to OnClickHelpLink.
												Result += p_dgQuantityService.AddLabel("lblQuantityItemHelp"
													+ p_iControlIdCount
													+ help.QuantityItemHelpKey + "_" 
													+ help.KnowledgeBase.KnowledgeBaseKey,
												"<Font Color = Green>" + help.HelpLinkText + "</Font>",
												"OnClickHelpLink", true, DynamicGUI.ControlAlignment.Right,
												false, 0, NullDefault.StringDefault, true);
											}
										} // ForEach
									} // If Result.IsSuccess
								} // If not null help components
								else
								{
									// A help collection that could not be created is reported here
									// with a FAILEDLoad failure.
									Result += new Welririx.Core.Result(this,
										ResultCodesApplet.FAILEDLoad,
										Welririx.Core.ResultSeverity.Failure,
										"Unable to load QuantityItemHelp Collection in LoadQuantityTextLinks().");
								}
							}
						}
					}
				}
			}
			else
			{
				// The item collection could not be created as the expected type, so a
				// NULLComponent failure is returned and nothing is added.
				Result += new Welririx.Core.Result(this,
					ResultCodesApplet.NULLComponent,
					Welririx.Core.ResultSeverity.Failure,
					"QuantityItem Collection component is null in LoadQuantityTextLinks().");
			}
			// Returns the accumulated Result.
			return Result;
		}

		/// <summary>
		/// Load all link field text.
		/// </summary>
		/// <param name="p_objQuantityField"></param>
		/// <param name="p_dgQuantityService"></param>
		/// <param name="p_iServiceOptionKey"></param>
		/// <param name="p_iControlIdCount"></param>
		/// <returns></returns>
		private Welririx.Core.Result LoadAdditionalQuantityTextLinks(
			IQuantityField p_objQuantityField,
			DynamicGUI p_dgQuantityService,
			int p_iServiceOptionKey,
			ref int p_iControlIdCount)
		{
			// Same build as LoadAdditionalGarbageTextLinks but for quantity items: the IDs carry
			// "Additional" and the count, rows are matched on FieldType 'Q', and links go to
			// OnClickQuantityItemLink. Here the help block runs only if setting the template text
			// succeeded, and help failures are reported.
			Welririx.Core.Result Result = Welririx.Core.Result.Success;
			// Created and cast like the other collections, so a wrong type ends in the
			// NULLComponent branch at the end.
			IQuantityItemCollection colQuantityItems = NewComponent(
				m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
			if (colQuantityItems != null)
			{
				// Items of this quantity field only, in DisplayOrder.
				colQuantityItems.QuantityField = p_objQuantityField.QuantityFieldKey;
                colQuantityItems.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
				Result += colQuantityItems.Load();
				// There is no IsNoDataFound check and no else branch, so a failed load returns
				// only the load's own result, and a successful empty load still adds the group
				// area.
				if (Result.IsSuccess)
				{
					// The group area ID joins the count and field key, for example count 2 and
					// field 15 give "gaQuantityItemsAdditional215".
					Result += p_dgQuantityService.AddGroupArea("gaQuantityItemsAdditional" + p_iControlIdCount + 
						p_objQuantityField.QuantityFieldKey,
						DynamicGUI.ControlAlignment.Left, true);
					if (Result.IsSuccess)
					{
						// The new group area becomes the parent for the first text template.
						p_dgQuantityService.SetParent("gaQuantityItemsAdditional" + p_iControlIdCount + 
							p_objQuantityField.QuantityFieldKey);
						foreach (IQuantityItem qtyItem in colQuantityItems)
						{
							// The parent is reset each pass, so templates do not nest inside the
							// previous item's template.
							p_dgQuantityService.SetParent("gaQuantityItemsAdditional" + p_iControlIdCount + 
								p_objQuantityField.QuantityFieldKey);
							// One 730-wide template per item, whose ID joins the count and the
							// quantity item key.
							Result += p_dgQuantityService.AddTextTemplate("ttQuantityFieldItemAdditional" + p_iControlIdCount +
								qtyItem.QuantityItemKey, NullDefault.StringDefault, 730, false);
							// The item's label and help links depend on the template being added.
							if (Result.IsSuccess)
							{
								// The template becomes the parent for the labels that follow.
								p_dgQuantityService.SetParent("ttQuantityFieldItemAdditional" + p_iControlIdCount +
								qtyItem.QuantityItemKey);
								// The template starts as one placeholder numbered from
								// NullDefault.IntDefault.
								int iHelpCount = NullDefault.IntDefault;
								string sTextTemplate = "{" + iHelpCount + "}";
								// Unlike LoadQuantityTextLinks, this outcome is added to Result
								// and gates both the increment label and the help links.
								Result += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItemAdditional" + p_iControlIdCount +
									qtyItem.QuantityItemKey, sTextTemplate);
								if (Result.IsSuccess)
								{
                                    // Without the selection table no increment label is added, but
                                    // help links are still added below.
                                    DataTable dtQuantity = GetStateValue(m_SVQuantityTable) as DataTable;
                                    if (dtQuantity != null)
                                    {
                                        // Checks whether any quantity row of this field is
                                        // selected in the instance identified by Key equal to the
                                        // count.
                                        DataRow[] drsQuantity = dtQuantity.Select("FieldKey = '"
                                            + p_objQuantityField.QuantityFieldKey
                                            + "' AND Selected = 'Y' AND Key = '"
                                            + p_iControlIdCount
                                            + "' AND FieldType = 'Q'");
                                        // Some item of this field is selected, so the next query
                                        // checks whether it is this item.
                                        if (drsQuantity.Length > 0)
                                        {
                                            // Same filter, narrowed to this item's key.
                                            DataRow[] drsQuantityA = dtQuantity.Select("FieldKey = '"
                                                + p_objQuantityField.QuantityFieldKey
                                                + "' AND ItemKey = '"
                                                + qtyItem.QuantityItemKey
                                                + "' AND Key = '"
                                                + p_iControlIdCount
                                                + "' AND Selected = 'Y' AND FieldType = 'Q'");
                                            // A matching row means this item is the selected one.
                                            if (drsQuantityA.Length > 0)
                                            {
                                                // The selected item shows plain
                                                // PostIncrementLinkText; its ID is comma-separated,
                                                // for example "lblQuantityItemAdditional,2,40,15,7".
                                                Result += p_dgQuantityService.AddLabel("lblQuantityItemAdditional,"
                                                    + p_iControlIdCount
                                                    + "," + qtyItem.QuantityItemKey
                                                    + "," + p_objQuantityField.QuantityFieldKey
                                                    + "," + p_iServiceOptionKey,
                                                    qtyItem.PostIncrementLinkText,
                                                    NullDefault.StringDefault, true,
                                                    DynamicGUI.ControlAlignment.Right, false, 0,
                                                    NullDefault.StringDefault, true);
                                            }
                                            else
                                            {
                                                // An unselected item becomes a blue
                                                // OnClickQuantityItemLink link.
                                                Result += p_dgQuantityService.AddLabel("lblQuantityItemAdditional,"
                                                    + p_iControlIdCount
                                                    + "," + qtyItem.QuantityItemKey
                                                    + "," + p_objQuantityField.QuantityFieldKey
                                                    + "," + p_iServiceOptionKey,
                                                    "<Font Color = Blue>"
                                                    + qtyItem.IncrementLinkText + "</Font>",
                                                    "OnClickQuantityItemLink", true,
                                                    DynamicGUI.ControlAlignment.Right, false, 0,
                                                    NullDefault.StringDefault, true);
                                            }
                                        }
                                        else
                                        {
											// With no selection for this field, the IsDefault item
											// shows as chosen and the others as links.
											if (qtyItem.IsDefault)
											{
												// The default item gets the same plain
												// PostIncrementLinkText label as a selected one.
												Result += p_dgQuantityService.AddLabel("lblQuantityItemAdditional,"
													+ p_iControlIdCount
													+ "," + qtyItem.QuantityItemKey
													+ "," + p_objQuantityField.QuantityFieldKey
													+ "," + p_iServiceOptionKey,
													qtyItem.PostIncrementLinkText,
													NullDefault.StringDefault, true,
													DynamicGUI.ControlAlignment.Right, false, 0,
													NullDefault.StringDefault, true);
											}
											else
											{
												// Each non-default item becomes a blue
												// OnClickQuantityItemLink link.
												Result += p_dgQuantityService.AddLabel("lblQuantityItemAdditional,"
													+ p_iControlIdCount
													+ "," + qtyItem.QuantityItemKey
													+ "," + p_objQuantityField.QuantityFieldKey
													+ "," + p_iServiceOptionKey,
													"<Font Color = Blue>"
													+ qtyItem.IncrementLinkText + "</Font>",
													"OnClickQuantityItemLink", true,
													DynamicGUI.ControlAlignment.Right, false, 0,
													NullDefault.StringDefault, true);
											}
                                        }
                                    }


                                        // Add the help links, after the increment link.
                                        IQuantityItemHelpCollection colHelps = NewComponent(
                                            m_QUANTITYITEMHELPSMoniker, CurrentUser) as
                                            IQuantityItemHelpCollection;
                                        // Help links follow the increment label inside the same
                                        // template, ordered by DisplayOrder.
                                        if (colHelps != null)
                                        {
                                            // Help rows are loaded for this one quantity item.
                                            colHelps.QuantityItem = qtyItem.QuantityItemKey;
                                            colHelps.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                                            Result += colHelps.Load();
                                            // The help links are added only if every step so far,
                                            // including this load, succeeded.
                                            if (Result.IsSuccess)
                                            {
                                                foreach (IQuantityItemHelp help in colHelps)
                                                {
                                                    // Each help link appends one placeholder and sets
                                                    // the full template text again, keeping the
                                                    // placeholder count in step with the labels added.
                                                    iHelpCount = iHelpCount + 1;
                                                    sTextTemplate = sTextTemplate + " {" + iHelpCount + "}";
                                                    Result += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItemAdditional"
                                                        + p_iControlIdCount + qtyItem.QuantityItemKey,
                                                        sTextTemplate);
                                                    // The help label is added only if resetting the
                                                    // template text succeeded.
                                                    if (Result.IsSuccess)
                                                    {
                                                        // The help label ID is the count, the help key, an
                                                        // underscore and the knowledge base key, for example
                                                        // "lblQuantityItemHelpAdditional29_31"; it shows in
                                                        // green and is wired to OnClickHelpLink.
                                                        Result += p_dgQuantityService.AddLabel("lblQuantityItemHelpAdditional"
                                                            + p_iControlIdCount
                                                            + help.QuantityItemHelpKey + "_"
                                                            + help.KnowledgeBase.KnowledgeBaseKey,
                                                        "<Font Color = Green>" + help.HelpLinkText + "</Font>",
                                                        "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Right,
                                                        false, 0, NullDefault.StringDefault, true);
                                                    }
                                                } // ForEach
                                            } // If Result.IsSuccess
                                            else
                                            {
                                                // A failed help load adds a FAILEDLoad failure on
                                                // top of the load's own result.
                                                Result += new Welririx.Core.Result(this,
                                                    ResultCodesApplet.FAILEDLoad,
                                                    Welririx.Core.ResultSeverity.Failure,
                                                    "Unable to load QuantityItemHelp Collection in LoadAdditionalQuantityTextLinks().");
                                            }
                                        } // If not null help components
                                        else
                                        {
                                            // A help collection that could not be created adds a
                                            // NULLComponent failure; the item's increment label
                                            // stays in place.
                                            Result += new Welririx.Core.Result(this,
                                                ResultCodesApplet.NULLComponent,
                                                Welririx.Core.ResultSeverity.Failure,
                                                "QuantityItemHelp Collection component is null in LoadAdditionalQuantityTextLinks().");
                                        }
								} // If Result.IsSuccess
							} // If Result.IsSuccess
						}
					} // If Result.IsSuccess
				} // If Result.IsSuccess
			}
			else
			{
				// The item collection could not be created as the expected type, so a
				// NULLComponent failure is returned and nothing is added.
				Result += new Welririx.Core.Result(this,
					ResultCodesApplet.NULLComponent,
					Welririx.Core.ResultSeverity.Failure,
					"QuantityItem Collection component is null in LoadAdditionalQuantityTextLinks().");
			}
			// Returns the accumulated Result; the item loop visits every item even after a
			// failure.
			return Result;
		}
	}
}
