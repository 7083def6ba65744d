/*
 * Builds, on a DynamicGUI, one group area of radio buttons per garbage field, with one button per
 * garbage item loaded in DisplayOrder, and under each item a text template that holds green
 * help-link labels loaded from that item's help collection. Each button's checked state comes from
 * the quantity DataTable kept in applet state when that table has a selected row for the same
 * field and control count, and otherwise from the item's IsDefault flag. Both methods follow the
 * same path. The additional variant puts p_iControlIdCount into its group, template and label
 * names and uses a smaller width pad. Every step's Result is added into one running Result, which
 * is returned.
 */
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.Billing;

namespace Welririx.Billing
{	
	public partial class ManageMoveOutAccountApplet: ChildVisualApplet
	{
        /// <summary>
        /// This method loads the Garbage Radio Links...
        /// </summary>
        private Result LoadGarbageRadioLinks(IGarbageField p_objGarbageField, DynamicGUI p_dgGarbageService, 
                                            int p_iServiceOptionKey, int p_iControlIdCount)
        {
            // The running Result is returned early when the item load fails or finds no rows, or
            // when the group area cannot be added. Otherwise the method goes through every item
            // even after a control addition fails, and adds an error Result when a collection
            // component cannot be created.
            Result l_objResult; 
			l_objResult = Result.Success;
			
			IGarbageItemCollection l_objGarbageItemCollection;
			
			l_objGarbageItemCollection =  base.NewComponent(m_GARBAGEITEMSMoniker, CurrentUser ) as IGarbageItemCollection;

			if(l_objGarbageItemCollection != null)
			{ 
				l_objGarbageItemCollection.GarbageField = p_objGarbageField.GarbageFieldKey; 
				// Ascending DisplayOrder fixes the order in which the radio buttons and their help
				// templates are added.
				l_objGarbageItemCollection.SetOrderBy("DisplayOrder",OrderByDirection.Ascending); 					
				l_objResult += l_objGarbageItemCollection.Load();

				// A field with no items gets no group area at all, and the no-data Result is
				// handed back to the caller as it is.
				if (!l_objResult.IsSuccess || l_objResult.IsNoDataFound)
				{
					return l_objResult; 
				}
				else
				{
					// Resetting to the default parent first puts the group area at the top level
					// rather than inside a control left as parent by an earlier call.
					p_dgGarbageService.SetToDefaultParent();
                    l_objResult += p_dgGarbageService.AddGroupArea("gaGarbageItems" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Left, true);
					if (!l_objResult.IsSuccess)
						return l_objResult;
					else
					{ 
                        p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);						
					}

					foreach(IGarbageItem l_objGarbageItem in l_objGarbageItemCollection)
					{
						// The parent is set again on every pass because the help-template step
						// below changes it to the item's text template. Without this, the next
						// radio button would be nested inside the previous item's template.
						p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);						

						//here..we are checking whether this GarbageItem is already exists in DataTable.
						//Based on that we are setting the Radio button to Checked..
                            DataTable l_dtSOQuantity	= GetStateValue( m_SVQuantityTable	) as DataTable;

							// When the state table is absent, no radio button is added for the
							// item, but its help links below are still built.
							if(l_dtSOQuantity != null)
							{
                                // This first query only asks whether any item of this field and
                                // control count is already selected. If one is, the stored
                                // selection decides every button and IsDefault is ignored.
                                DataRow[] l_objRows = l_dtSOQuantity.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'G'");

								if(l_objRows.Length > 0)
								{
                                    // The second query narrows the match to this item. With one
                                    // stored row of FieldKey 3, ItemKey 7 and Key 2, only item 7's
                                    // button is checked and every other button on field 3 is
                                    // unchecked.
                                    DataRow[] l_objRows1 = l_dtSOQuantity.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND ItemKey = '" + l_objGarbageItem.GarbageItemKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'G'");

									if(l_objRows1.Length > 0)
									{							
                                        // The control name packs the control count, item key and
                                        // field key, separated by commas, so count 2, item 7 and
                                        // field 3 give "rbGarbageItem,2,7,3". Width is eight per
                                        // character plus 35, so "Weekly" (6 characters) gets 83.
                                        // The string "GarbageItem" plus the field key is shared by
                                        // all items of the field.
                                        l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItem," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText, 
								     (l_objGarbageItem.RadioButtonText.Length * 8) + 35, true, "OnGarbageRadioSelectRule", "GarbageItem" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
									}
									else
									{ 
                                        l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItem," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText, 
									 (l_objGarbageItem.RadioButtonText.Length * 8) + 35, false, "OnGarbageRadioSelectRule", "GarbageItem" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
									}
								}					
								else
								{ 
									// With a state table but no stored selection for this field
									// and control count, the item's IsDefault flag decides whether
									// its button starts checked.
									if(l_objGarbageItem.IsDefault)
									{											
                                        l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItem," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText, 
								     (l_objGarbageItem.RadioButtonText.Length * 8) + 35, true, "OnGarbageRadioSelectRule", "GarbageItem" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
									}
									else
									{ 
                                        l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItem," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText, 
									 (l_objGarbageItem.RadioButtonText.Length * 8) + 35, false, "OnGarbageRadioSelectRule", "GarbageItem" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
									}
								}
							}

						IGarbageItemHelpCollection l_objGarbageItemHelpCollection;

						// A fresh help collection is created for each item and filtered by the
						// item key, so the help links belong to the item whose button was just
						// added.
						l_objGarbageItemHelpCollection =  base.NewComponent(m_GARBAGEITEMHELPSMoniker, CurrentUser ) as IGarbageItemHelpCollection;

						if(l_objGarbageItemHelpCollection != null)
						{ 
							l_objGarbageItemHelpCollection.GarbageItem = l_objGarbageItem.GarbageItemKey; 
							l_objGarbageItemHelpCollection.SetOrderBy("DisplayOrder",OrderByDirection.Ascending); 					
							l_objResult += l_objGarbageItemHelpCollection.Load();

							// This check reads the accumulated Result rather than the help load
							// alone.
							if (l_objResult.IsSuccess)
							{ 									
                                // The template is created even when the item has no help rows. In
                                // that case it keeps NullDefault.StringDefault as its text and has
                                // no labels.
                                l_objResult += p_dgGarbageService.AddTextTemplate("ttGarbageFieldItem" + l_objGarbageItem.GarbageItemKey, NullDefault.StringDefault,
									   380, DynamicGUI.ControlAlignment.Right, false);

								if (l_objResult.IsSuccess)
								{ 
                                    // Making the template the parent places each label inside it,
                                    // which is why the next item pass must reset the parent to the
                                    // group area.
                                    p_dgGarbageService.SetParent("ttGarbageFieldItem" + l_objGarbageItem.GarbageItemKey);

									int l_iIndex = NullDefault.IntDefault;

									// The placeholder list grows by one per help link. The
									// template text is set before each label is added, so after n
									// links it holds n placeholders numbered upward from
									// NullDefault.IntDefault, one for each label.
									string l_strText = "{" + l_iIndex + "}";

									foreach(IGarbageItemHelp l_objGarbageItemHelp in l_objGarbageItemHelpCollection)
									{	
                                        l_objResult += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + l_objGarbageItem.GarbageItemKey, l_strText);
                                        // The label name joins the help key and the knowledge base
                                        // key with an underscore, so help 12 with knowledge base
                                        // 40 gives "lblGarbageItemHelp12_40". The link text is
                                        // wrapped in Font markup, and clicks go to
                                        // OnClickHelpLink.
                                        l_objResult += p_dgGarbageService.AddLabel("lblGarbageItemHelp" + l_objGarbageItemHelp.GarbageItemHelpKey + "_" + l_objGarbageItemHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" + 
                                            l_objGarbageItemHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Center, false, 
                                            0, NullDefault.StringDefault, true);

										// The prefix increment raises the index before it is
										// written, so consecutive placeholders never repeat a
										// number.
										l_strText = l_strText + " {" + ++l_iIndex + "}";
									}
								}
							}
						}
						else
						{ 
                            // The error is added but the loop goes on, so later items still get
                            // their radio buttons.
                            l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                          "GarbageItemHelp Collection component is null in LoadGarbageRadioLinks().");
						}
					}
				}
			}
			else
			{ 
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
               "GarbageItem Collection component is null in LoadGarbageRadioLinks().");
			}
			
			return l_objResult;
        }//End of LoadGarbageRadioLinks()...

        /// <summary>
        /// This method loads the Additional Garbage Radio Links...
        /// </summary>
        private Result LoadAdditionalGarbageRadioLinks(IGarbageField p_objGarbageField, DynamicGUI p_dgGarbageService, 
															int p_iServiceOptionKey, int p_iControlIdCount)
        {
            // Follows the same flow as LoadGarbageRadioLinks, with three differences. Names carry
            // p_iControlIdCount ahead of the field or item key, and the width pad is 15. A Load
            // that reports no data found but still has IsSuccess true builds an empty group area
            // here instead of returning.
            Result l_objResult;
            l_objResult = Result.Success;

            IGarbageItemCollection l_objGarbageItemCollection;

            l_objGarbageItemCollection = base.NewComponent(m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;

            if (l_objGarbageItemCollection != null)
            {
                l_objGarbageItemCollection.GarbageField = p_objGarbageField.GarbageFieldKey;
                l_objGarbageItemCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                l_objResult += l_objGarbageItemCollection.Load();

                if (l_objResult.IsSuccess)
                {
                    p_dgGarbageService.SetToDefaultParent();
                    // The count and field key are joined without a separator, so count 2 and field
                    // 3 give "gaGarbageItemsAdditional23".
                    l_objResult += p_dgGarbageService.AddGroupArea("gaGarbageItemsAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Left, true);
                    if (!l_objResult.IsSuccess)
                        return l_objResult;
                    else
                    {
                        p_dgGarbageService.SetParent("gaGarbageItemsAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey);
                    }

                    foreach (IGarbageItem l_objGarbageItem in l_objGarbageItemCollection)
                    {
                        // Reset on each pass for the same reason as in LoadGarbageRadioLinks: the
                        // help template below becomes the parent.
                        p_dgGarbageService.SetParent("gaGarbageItemsAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey);

                        DataTable l_dtSOQuantity = GetStateValue(m_SVQuantityTable) as DataTable;

                        if (l_dtSOQuantity != null)
                        {
                            // Same two-step selection rule as above: any stored selection for this
                            // field and count overrides IsDefault for every item.
                            DataRow[] l_objRows = l_dtSOQuantity.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND Selected = 'Y' AND Key = '" + p_iControlIdCount + "' AND FieldType = 'G'");

                            if (l_objRows.Length > 0)
                            {
                                DataRow[] l_objRows1 = l_dtSOQuantity.Select("FieldKey = '" + p_objGarbageField.GarbageFieldKey + "' AND ItemKey = '" + l_objGarbageItem.GarbageItemKey + "' AND Key = '" + p_iControlIdCount + "' AND Selected = 'Y' AND FieldType = 'G'");

                                if (l_objRows1.Length > 0)
                                {
                                    // Width is eight per character plus 15, so "Weekly" gets 63.
                                    // With count 2, item 7 and field 3, the name is
                                    // "rbGarbageItemAdditional,2,7,3" and the shared string is
                                    // "GarbageItemAdditional23".
                                    l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItemAdditional," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText,
                                     (l_objGarbageItem.RadioButtonText.Length * 8) + 15, true, "OnGarbageRadioSelectRule", "GarbageItemAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
                                }
                                else
                                {
                                    l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItemAdditional," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText,
                                    (l_objGarbageItem.RadioButtonText.Length * 8) + 15, false, "OnGarbageRadioSelectRule", "GarbageItemAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
                                }
                            }
                            else
                            {
                                if (l_objGarbageItem.IsDefault)
                                {
                                    l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItemAdditional," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText,
                                     (l_objGarbageItem.RadioButtonText.Length * 8) + 15, true, "OnGarbageRadioSelectRule", "GarbageItemAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
                                }
                                else
                                {
                                    l_objResult += p_dgGarbageService.AddRadioButton("rbGarbageItemAdditional," + p_iControlIdCount + "," + l_objGarbageItem.GarbageItemKey + "," + p_objGarbageField.GarbageFieldKey, l_objGarbageItem.RadioButtonText,
                                     (l_objGarbageItem.RadioButtonText.Length * 8) + 15, false, "OnGarbageRadioSelectRule", "GarbageItemAdditional" + p_iControlIdCount + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Center, true);
                                }
                            }
                        }

                        IGarbageItemHelpCollection l_objGarbageItemHelpCollection;

                        l_objGarbageItemHelpCollection = base.NewComponent(m_GARBAGEITEMHELPSMoniker, CurrentUser) as IGarbageItemHelpCollection;

                        if (l_objGarbageItemHelpCollection != null)
                        {
                            l_objGarbageItemHelpCollection.GarbageItem = l_objGarbageItem.GarbageItemKey;
                            l_objGarbageItemHelpCollection.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
                            l_objResult += l_objGarbageItemHelpCollection.Load();

                            if (l_objResult.IsSuccess)
                            {
                                // Template names put the count before the item key, so count 2 and
                                // item 7 give "ttGarbageFieldItemAdditional27".
                                l_objResult += p_dgGarbageService.AddTextTemplate("ttGarbageFieldItemAdditional" + p_iControlIdCount + l_objGarbageItem.GarbageItemKey, NullDefault.StringDefault,
                                       380, DynamicGUI.ControlAlignment.Right, false);

                                if (l_objResult.IsSuccess)
                                {
                                    p_dgGarbageService.SetParent("ttGarbageFieldItemAdditional" + p_iControlIdCount + l_objGarbageItem.GarbageItemKey);

                                    int l_iIndex = NullDefault.IntDefault;

                                    string l_strText = "{" + l_iIndex + "}";

                                    foreach (IGarbageItemHelp l_objGarbageItemHelp in l_objGarbageItemHelpCollection)
                                    {
                                        p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItemAdditional" + p_iControlIdCount + l_objGarbageItem.GarbageItemKey, l_strText);
                                        // Label names also carry the count, so count 2, help 12
                                        // and knowledge base 40 give
                                        // "lblGarbageItemHelpAdditional212_40".
                                        l_objResult += p_dgGarbageService.AddLabel("lblGarbageItemHelpAdditional" + p_iControlIdCount + l_objGarbageItemHelp.GarbageItemHelpKey
                                                                            + "_" + l_objGarbageItemHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green>" +
                                            l_objGarbageItemHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Center, false,
                                            0, NullDefault.StringDefault, true);

                                        l_strText = l_strText + " {" + ++l_iIndex + "}";
                                    }
                                }
                            }
                        }
                        else
                        {
                            l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                          "GarbageItemHelp Collection component is null in LoadAdditionalGarbageRadioLinks().");
                        }
                    }
                }
            }
            else
            {
                l_objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
               "GarbageItem Collection component is null in LoadAdditionalGarbageRadioLinks().");
            }

            // Returns the accumulated Result from every load and control addition made in this
            // call.
            return l_objResult;
        }//End of LoadAdditionalGarbageRadioLinks()...

	}
}
