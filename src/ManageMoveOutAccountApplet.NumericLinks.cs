/*
 * Builds the numeric-entry rows for a quantity field or a garbage field on a DynamicGUI page and
 * records each entry box in a quantity table held in applet state. The two methods follow the same
 * path. Each one loads the field's items in display order, sizes a label column from the longest
 * item text and adds a group area. For every item it then adds a label, a range edit box, an
 * optional red min–max text, a min/max label and any green help links. Finally, if the field has
 * total text, it adds a total row. Every step adds to one Result, and most later steps run only
 * while that Result is still a success.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	public partial class ManageMoveOutAccountApplet : ChildVisualApplet
	{
		/// <summary>
		/// Returns the combined Result of every GUI and load call. A critical Result is added when
		/// the item or help collection component cannot be created.
		/// </summary>
		private Result LoadQuantityNumericLinks(IQuantityField p_objQuantityField, DynamicGUI p_dgQuantityService, int p_iServiceOptionKey)
		{
			Result ret = Result.Success;

			// NewComponent is cast with "as", so a component of the wrong type ends up in the null
			// branch at the bottom.
			IQuantityItemCollection items = NewComponent(ManageMoveOutAccountApplet.m_QUANTITYITEMSMoniker, CurrentUser) as IQuantityItemCollection;
			if (items != null)
			{
                items.QuantityField = p_objQuantityField.QuantityFieldKey;
                // Ordering by DisplayOrder fixes the row order and the position number that is
                // built into each edit box id.
                items.SetOrderBy(new Object[] { "DisplayOrder", OrderByDirection.Ascending });
				ret += items.Load();

				if (ret.IsSuccess)
				{
					// The item count is read once here and appears in every range edit box id, so
					// each box carries the size of its group.
					int itemsCount = items.Count;
					// The minimum accumulates each item's minimum quantity and becomes the
					// starting value of the total edit box.
					int minimum = NullDefault.IntDefault;
					int rangeCount = NullDefault.IntDefault;
					int maxNumericTextLength = NullDefault.IntDefault;
					int iHasTotalText = NullDefault.IntDefault;

					// The first pass only finds the longest NumericFieldText, so that every text
					// template in the group gets the same width.
					foreach (IQuantityItem qitem in items)
					{
						if (maxNumericTextLength < qitem.NumericFieldText.Length)
							maxNumericTextLength = qitem.NumericFieldText.Length;
					}

					// The width is seven units per character. Short texts also get 35 units of
					// padding, so a longest text of 10 characters gives 10*7+35 = 105, while one
					// of 30 characters gives 210.
					if (maxNumericTextLength > 25)
						maxNumericTextLength *= 7;
					else
						maxNumericTextLength = (maxNumericTextLength * 7) + 35;

					// The group area id ends in the field key, and every item row and the total
					// row are added under it.
					ret += p_dgQuantityService.AddGroupArea("gaQuantityItems" + p_objQuantityField.QuantityFieldKey, DynamicGUI.ControlAlignment.Left, true);

					if (ret.IsSuccess)
					{
						p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);

						foreach (IQuantityItem qitem in items)
						{
							// The parent is reset on each pass because the previous item left it
							// pointing at its own item templates.
							p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);
							// Each item's text template holds a single "{0}" placeholder, which is
							// filled by the label added right after it.
							ret += p_dgQuantityService.AddTextTemplate("ttNumericText" + qitem.QuantityItemKey, NullDefault.StringDefault, maxNumericTextLength, DynamicGUI.ControlAlignment.Left, true);
							if (ret.IsSuccess)
							{
								p_dgQuantityService.SetParent("ttNumericText" + qitem.QuantityItemKey);
								ret += p_dgQuantityService.SetTextTemplateText("ttNumericText" + qitem.QuantityItemKey, "{0}");
								if (ret.IsSuccess)
								{
									// Twelve non-breaking spaces indent the item text inside its
									// column.
									ret += p_dgQuantityService.AddLabel("lblNumbericText" + qitem.QuantityItemKey, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + qitem.NumericFieldText, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);

									if (ret.IsSuccess)
									{
										// The position and the running minimum move forward only
										// after the label has been added, so a failed item does
										// not shift the numbering.
										minimum += qitem.MinumumQuantity;
										rangeCount++;

										p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);
										// Once any item sees total text on the field, the flag
										// stays 1 and goes into that box's id and those of later
										// boxes.
										if (p_objQuantityField.TotalFieldText != NullDefault.StringDefault)
											iHasTotalText = 1;

										// The id has the form
										// ebRange{position}_{serviceOptionKey}_{itemsCount}_{flag}.
										// The item minimum is both the initial value and the lower
										// limit. A maximum of 0 is passed as an upper limit of
										// 999, and changes are routed to OnNumericValueChange.
										ret += p_dgQuantityService.AddEditBox("ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText, 50, 3, true, Converter.CastToString(qitem.MinumumQuantity),
											true, EditBox.TextFormats.NonNegative, Converter.CastToString(qitem.MinumumQuantity), Converter.CastToString(qitem.MaximumQuantity) == "0" ? "999" : Converter.CastToString(qitem.MaximumQuantity), "OnNumericValueChange", true, DynamicGUI.ControlAlignment.Center, false);
									}

									//Maps individual value to range value.
									if (ret.IsSuccess)
									{
										// The quantity table lives in applet state. If it has not
										// been stored, the mapping is skipped and the row is still
										// built.
										DataTable quantityTable = this.GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
										if (quantityTable != null)
										{
											// The lookup is by the exact edit box id, so building
											// the same rows again does not add a second mapping
											// row.
											DataRow[] rows = quantityTable.Select("EditBoxId = 'ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText + "' ");
											if (rows.Length == 0)
											{
												// A new row stores the field key, the item key, the
												// type marker "Q", the fixed values "A", "A" and -1,
												// the item minimum and the edit box id.
												quantityTable.Rows.Add(new object[] { qitem.QuantityField.QuantityFieldKey, qitem.QuantityItemKey, "Q", "A", "A", -1, qitem.MinumumQuantity, "ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText });
											}
										}

										// The right-hand template collects the range text, the
										// min/max label and the help links for this item.
										ret += p_dgQuantityService.AddTextTemplate("ttQuantityFieldItem" + qitem.QuantityItemKey, NullDefault.StringDefault, 360, DynamicGUI.ControlAlignment.Right, false);
									}

									if (ret.IsSuccess)
									{
										// Each label added under this template fills the next
										// placeholder. rangeIndex and templateText are advanced
										// together so that the two always match.
										p_dgQuantityService.SetParent("ttQuantityFieldItem" + qitem.QuantityItemKey);
										string sRangeText = NullDefault.StringDefault;
										int rangeIndex = NullDefault.IntDefault;
										string templateText = NullDefault.StringDefault;
										// The red "( min-max )" text is shown only when the field
										// asks for it. A maximum of 0 or less is shown as "?".
										if (p_objQuantityField.IsShowMinMaxRange)
										{
											templateText = "{" + rangeIndex + "}";
											sRangeText += "( " + qitem.MinumumQuantity + "-";
											if (qitem.MaximumQuantity > 0)
												sRangeText += qitem.MaximumQuantity + " )";
											else
												sRangeText += "? )";

											ret += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem" + qitem.QuantityItemKey, templateText);
											if (ret.IsSuccess)
											{
												ret += p_dgQuantityService.AddLabel("lblRangeText" + qitem.QuantityItemKey, "<Font Color = Red >" + sRangeText + "</Font>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
												rangeIndex++;
											}
										}
										// The min/max label always gets a placeholder, whether or
										// not the red range text was added before it.
										if (ret.IsSuccess)
										{
											templateText += "{" + rangeIndex + "}";
											ret += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem" + qitem.QuantityItemKey, templateText);
											if (ret.IsSuccess)
											{
												// The label id is keyed by position and service
												// option key, and its text is the raw "min_max"
												// pair, such as "2_10". The last argument differs
												// from the visible labels around it.
												ret += p_dgQuantityService.AddLabel("lblMinMaxRange" + rangeCount + "_" + p_iServiceOptionKey, qitem.MinumumQuantity + "_" + qitem.MaximumQuantity, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, false);
												rangeIndex++;
											}
										}

										// The help links for the item are loaded in display order.
										IQuantityItemHelpCollection helps = NewComponent(ManageMoveOutAccountApplet.m_QUANTITYITEMHELPSMoniker, CurrentUser) as IQuantityItemHelpCollection;
										if (helps != null)
										{
											helps.QuantityItem = qitem.QuantityItemKey;
                                            helps.SetOrderBy(new Object[] { "DisplayOrder", OrderByDirection.Ascending });
											ret += helps.Load();

											if (ret.IsSuccess)
											{
												foreach (IQuantityItemHelp help in helps)
												{
													// A space goes before each help placeholder so that
													// the links are spaced apart in the rendered
													// template.
													templateText += " {" + rangeIndex + "}";
													ret += p_dgQuantityService.SetTextTemplateText("ttQuantityFieldItem" + qitem.QuantityItemKey, templateText);
													// The link id carries both the help key and its
													// knowledge base key. Clicks are handled by
													// OnClickHelpLink.
													ret += p_dgQuantityService.AddLabel("lblQuantityItemHelp" + help.QuantityItemHelpKey + "_" + help.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green >" + help.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
													rangeIndex++;
												}
											}
										}
										else
											ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "QuantityItemHelp Collection component is null in LoadQuantityNumericLinks().");
									}
								}
							}
						}
					}

					//Add row for number range
					if (p_objQuantityField.TotalFieldText != NullDefault.StringDefault && ret.IsSuccess)
					{
						// The total row goes back under the group area, after all the item rows.
						p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);
						// The total text gets the same twelve-space indent and one trailing space.
						string sTotalLabel = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + p_objQuantityField.TotalFieldText + "&nbsp;";

						ret += p_dgQuantityService.AddTextTemplate("ttQuantityTotalText" + p_iServiceOptionKey, NullDefault.StringDefault, maxNumericTextLength, DynamicGUI.ControlAlignment.Left, true);
						if (ret.IsSuccess)
						{
							p_dgQuantityService.SetParent("ttQuantityTotalText" + p_iServiceOptionKey);
							ret += p_dgQuantityService.SetTextTemplateText("ttQuantityTotalText" + p_iServiceOptionKey, "{0}");

							if (ret.IsSuccess)
							{
								ret += p_dgQuantityService.AddLabel("lblTotalText" + p_objQuantityField.QuantityFieldKey, sTotalLabel, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);

								if (ret.IsSuccess)
								{
									p_dgQuantityService.SetParent("gaQuantityItems" + p_objQuantityField.QuantityFieldKey);
									string sRangeText = NullDefault.StringDefault;
									if (p_objQuantityField.IsShowMinMaxRange)
									{
										// The total range uses the field's own minimum and
										// maximum, not the sum of the items. Without
										// IsShowMinMaxRange it stays at the default string, but
										// its label is still added.
										sRangeText = "( " + p_objQuantityField.MinimumQuantity + "-";
										if (p_objQuantityField.MaximumQuantity > 0)
											sRangeText += p_objQuantityField.MaximumQuantity + " )";
										else
											sRangeText += "? )";
									}
									// The total box starts at the summed item minimums. Its id
									// holds only the service option key, so one total box exists
									// per service option.
									ret += p_dgQuantityService.AddEditBox("ebTotal_" + p_iServiceOptionKey, 37, 3, true, Converter.CastToString(minimum), false, EditBox.TextFormats.NonNegative, NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault, false,
										DynamicGUI.ControlAlignment.Center, false);

									if (ret.IsSuccess)
									{
										// A 360-wide right-aligned template holds the red range
										// text for the total.
										ret += p_dgQuantityService.AddTextTemplate("ttQuantityTotal" + p_iServiceOptionKey, NullDefault.StringDefault, 360, DynamicGUI.ControlAlignment.Right, false);

										// Its "{0}" placeholder is filled by the lblTotalRange
										// label added next.
										p_dgQuantityService.SetParent("ttQuantityTotal" + p_iServiceOptionKey);
										ret += p_dgQuantityService.SetTextTemplateText("ttQuantityTotal" + p_iServiceOptionKey, "{0}");
										ret += p_dgQuantityService.AddLabel("lblTotalRange" + p_iServiceOptionKey, "<Font Color = Red >" + sRangeText + "</Font>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
									}
								}
							}
						}
					}
				}
			}
			else
				ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "QuantityItem Collection component is null in LoadQuantityNumericLinks().");

			return ret;
		}
		
		/// <summary>
		/// Mirrors LoadQuantityNumericLinks for garbage fields. It uses garbage item and help
		/// collections and writes state rows marked "G".
		/// </summary>
		private Result LoadGarbageNumericLinks(IGarbageField p_objGarbageField, DynamicGUI p_dgGarbageService, int p_iServiceOptionKey)
		{
			Result ret = Result.Success;
			IGarbageItemCollection items = NewComponent(ManageMoveOutAccountApplet.m_GARBAGEITEMSMoniker, CurrentUser) as IGarbageItemCollection;
			if ( items != null )
			{
				// Only the items of this garbage field are loaded, in display order.
				items.GarbageField = p_objGarbageField.GarbageFieldKey;
                items.SetOrderBy(new Object[] { "DisplayOrder", OrderByDirection.Ascending });
				ret += items.Load();

				if (ret.IsSuccess)
				{
                    int itemsCount = items.Count;
					int minimum = NullDefault.IntDefault;
					int rangeCount = NullDefault.IntDefault;
					int maxNumericTextLength = NullDefault.IntDefault;
					int iHasTotalText = NullDefault.IntDefault;

					foreach (IGarbageItem gitem in items)
					{
						if(maxNumericTextLength < gitem.NumericFieldText.Length)
							maxNumericTextLength = gitem.NumericFieldText.Length;
					}

                    // The same width rule applies here: seven units per character, plus 35 units
                    // when the longest text is 25 characters or fewer.
                    if (maxNumericTextLength > 25)
                        maxNumericTextLength *= 7;
                    else
                        maxNumericTextLength = (maxNumericTextLength * 7) + 35;

					ret += p_dgGarbageService.AddGroupArea("gaGarbageItems" + p_objGarbageField.GarbageFieldKey, DynamicGUI.ControlAlignment.Left, true);

					if (ret.IsSuccess)
					{
						p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);

						foreach (IGarbageItem gitem in items)
						{
							// The parent is reset for every item, since the previous pass left it
							// on that item's templates.
							p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);
							ret += p_dgGarbageService.AddTextTemplate("ttNumericText" + gitem.GarbageItemKey, NullDefault.StringDefault,  maxNumericTextLength, DynamicGUI.ControlAlignment.Left, true);

							if (ret.IsSuccess)
							{
								p_dgGarbageService.SetParent("ttNumericText" + gitem.GarbageItemKey);
                                ret += p_dgGarbageService.SetTextTemplateText("ttNumericText" + gitem.GarbageItemKey, "{0}");

								if (ret.IsSuccess)
								{
									ret += p_dgGarbageService.AddLabel("lblNumbericText" + gitem.GarbageItemKey, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + gitem.NumericFieldText, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);

									if (ret.IsSuccess)
									{
										// The summed minimums become the initial value of the
										// ebTotal box.
										minimum += gitem.MinimumQuantity;
										rangeCount++;

										p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);
										// The flag becomes 1 once the field has total text, and it
										// is built into the edit box id that follows.
										if (p_objGarbageField.TotalFieldText != NullDefault.StringDefault && ret.IsSuccess)
											iHasTotalText = 1;

										// This uses the same ebRange id format as the quantity
										// method. A maximum of 0 becomes an upper limit of 999.
										ret += p_dgGarbageService.AddEditBox("ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText, 50, 3, true, Converter.CastToString(gitem.MinimumQuantity),
											true, EditBox.TextFormats.NonNegative, Converter.CastToString(gitem.MinimumQuantity), Converter.CastToString(gitem.MaximumQuantity) == "0" ? "999" : Converter.CastToString(gitem.MaximumQuantity), "OnNumericValueChange", true, DynamicGUI.ControlAlignment.Center, false);
									}
								}

								//Maps individual value to range value.
								if (ret.IsSuccess)
								{
									// Here the mapping runs whenever Result is still a success,
									// even if the label step above was skipped.
									DataTable quantityTable = this.GetStateValue(ManageMoveOutAccountApplet.m_SVQuantityTable) as DataTable;
									if (quantityTable != null)
									{
										// The Select on the exact id keeps repeated builds from
										// adding duplicate mapping rows.
										DataRow[] rows = quantityTable.Select("EditBoxId = 'ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText + "' ");
										if (rows.Length == 0)
										{
											// The row layout matches the quantity version, with
											// "G" as the type marker and the garbage field and
											// item keys.
											quantityTable.Rows.Add(new object[] { gitem.GarbageField.GarbageFieldKey, gitem.GarbageItemKey, "G", "A", "A", -1, gitem.MinimumQuantity, "ebRange" + rangeCount + "_" + p_iServiceOptionKey + "_" + itemsCount + "_" + iHasTotalText });
										}
									}
								}

								// This template is added without its own success check, and then
								// holds the item's range, min/max and help labels.
								ret += p_dgGarbageService.AddTextTemplate("ttGarbageFieldItem" + gitem.GarbageItemKey, NullDefault.StringDefault, 360, DynamicGUI.ControlAlignment.Right, false);

								if (ret.IsSuccess)
								{
									p_dgGarbageService.SetParent("ttGarbageFieldItem" + gitem.GarbageItemKey);
									string sRangeText = NullDefault.StringDefault;
									int rangeIndex = NullDefault.IntDefault;
									string templateText = NullDefault.StringDefault;
									if (p_objGarbageField.IsShowMinMaxRange)
									{
										// When ranges are shown, the first placeholder goes to the
										// red range text.
										templateText = "{" + rangeIndex +"}";
										sRangeText += "( " + gitem.MinimumQuantity + "-";
										if (gitem.MaximumQuantity > 0)
											sRangeText += gitem.MaximumQuantity + " )";
										else
											sRangeText += "? )";

										// Setting the template text before each AddLabel keeps one
										// placeholder for each label.
										ret += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + gitem.GarbageItemKey, templateText);
										if (ret.IsSuccess)
										{
											ret += p_dgGarbageService.AddLabel("lblRangeText" + gitem.GarbageItemKey, "<Font Color = Red >" + sRangeText + "</Font>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
											rangeIndex++;
										}
									}
									if (ret.IsSuccess)
									{
										templateText += "{" + rangeIndex + "}";
										ret += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + gitem.GarbageItemKey, templateText);
										// The min/max label is added even if setting the template
										// text just failed, because it is not guarded by a
										// separate check.
										ret += p_dgGarbageService.AddLabel("lblMinMaxRange" + rangeCount + "_" + p_iServiceOptionKey, gitem.MinimumQuantity + "_" + gitem.MaximumQuantity, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, false);
										rangeIndex++;
									}
									// Help links are loaded per garbage item, and a null component
									// adds a critical Result.
									IGarbageItemHelpCollection helps = NewComponent(ManageMoveOutAccountApplet.m_GARBAGEITEMHELPSMoniker, CurrentUser) as IGarbageItemHelpCollection;
									if (helps != null)
									{
										helps.GarbageItem = gitem.GarbageItemKey;
                                        helps.SetOrderBy(new Object[] { "DisplayOrder", OrderByDirection.Ascending });
										ret += helps.Load();

										if (ret.IsSuccess)
										{
											foreach (IGarbageItemHelp help in helps)
											{
												// Each help link adds a space and the next
												// placeholder to the template text.
												templateText += " {"+ rangeIndex + "}";
												ret += p_dgGarbageService.SetTextTemplateText("ttGarbageFieldItem" + gitem.GarbageItemKey, templateText);
												ret += p_dgGarbageService.AddLabel("lblGarbageItemHelp" + help.GarbageItemHelpKey + "_" + help.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green >" + help.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
												rangeIndex++;
											}
										}
									}
									else
										ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "GarbageItemHelp Collection component is null in LoadGarbageNumericLinks().");
								}
							}
						}
					}

					//Add row for number range
					if (p_objGarbageField.TotalFieldText != NullDefault.StringDefault && ret.IsSuccess)
					{
						p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);
                        // The total label is indented with the same twelve spaces as the item
                        // labels.
                        string sTotalLabel = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + p_objGarbageField.TotalFieldText + "&nbsp;";

						// The total text template uses the shared column width, so it lines up
						// with the item texts above.
						ret += p_dgGarbageService.AddTextTemplate("ttGarbageTotalText" + p_iServiceOptionKey, NullDefault.StringDefault, maxNumericTextLength, DynamicGUI.ControlAlignment.Left, true);

						if (ret.IsSuccess)
						{
							p_dgGarbageService.SetParent("ttGarbageTotalText" + p_iServiceOptionKey);
                            ret += p_dgGarbageService.SetTextTemplateText("ttGarbageTotalText" + p_iServiceOptionKey, "{0}");

							if (ret.IsSuccess)
							{
								ret += p_dgGarbageService.AddLabel("lblTotalText" + p_objGarbageField.GarbageFieldKey, sTotalLabel, NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);

								if (ret.IsSuccess)
								{
									p_dgGarbageService.SetParent("gaGarbageItems" + p_objGarbageField.GarbageFieldKey);
									string sRangeText = NullDefault.StringDefault;
									if (p_objGarbageField.IsShowMinMaxRange)
									{
										sRangeText = "( " + p_objGarbageField.MinimumQuantity + "-";
										if (p_objGarbageField.MaximumQuantity > 0)
											sRangeText += p_objGarbageField.MaximumQuantity + " )";
										else
											sRangeText += "? )";
									}
									// The total box's initial value is the summed item minimums.
									// Its id depends only on the service option key.
									ret += p_dgGarbageService.AddEditBox("ebTotal_" + p_iServiceOptionKey, 37, 3, true, Converter.CastToString(minimum), false, EditBox.TextFormats.NonNegative, NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault, false,
										DynamicGUI.ControlAlignment.Center, false);

									if (ret.IsSuccess)
									{
										ret += p_dgGarbageService.AddTextTemplate("ttGarbageTotal" + p_iServiceOptionKey, NullDefault.StringDefault, 360, DynamicGUI.ControlAlignment.Right, false);

										p_dgGarbageService.SetParent("ttGarbageTotal" + p_iServiceOptionKey);
										ret += p_dgGarbageService.SetTextTemplateText("ttGarbageTotal" + p_iServiceOptionKey, "{0}");
										// When IsShowMinMaxRange is off, the red range label has
										// the default string as its text.
										ret += p_dgGarbageService.AddLabel("lblTotalRange"+ p_iServiceOptionKey, "<Font Color = Red >" + sRangeText + "</Font>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Center, false, 0, NullDefault.StringDefault, true);
									}
								}
							}
						}
					}
				}
			}
			else
				ret += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "GarbageItem Collection component is null in LoadGarbageNumericLinks().");

			// A failure at any step is kept in the returned Result, even when later steps were
			// skipped.
			return ret;
		}
	}
}
