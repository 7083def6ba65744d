/*
 * Builds and reads the move-in service-field questions for the move-out applet, and assembles the
 * HTML summary of the services a new account will receive. LoadServiceField adds the dynamic
 * controls for one service field: a text template with the prompt and help links, then a
 * radio-button group whose options may each have help links. SetAccountServiceField1, 2 and 3
 * later read back which of those radio buttons is checked and copy the address service's data and
 * chosen value onto an account service. LoadSelectedServices reads the link-state array saved in
 * applet state, picks one of the summary builders, and each builder writes its text to the
 * m_SVServices state value.
 */
using System;
using Welririx.UI.Web;

namespace Welririx.Billing{

	#region ManageMoveOutAccountApplet Class

	public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region Private Methods Related To ServiceField
		  //* Method: LoadServiceField(IServiceField p_objServiceField,DynamicGUI p_dgProvidedServices, string p_sParentid)
		  //* Description: This private method loops through the service field rbs and load the service field help controls
		  //* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status

		private Welririx.Core.Result  LoadServiceField(IServiceField p_objServiceField,
			                                         DynamicGUI p_dgProvidedServices, string p_sParentid)
		{
			Welririx.Core.Result                 result  = Welririx.Core.Result.Success;
			int                                iCounter;
			string                             sServiceFieldHelpMsg;

			#region Initializes the variables
			// The counter feeds the numbered " {n}" tokens written into the template text, one
			// token for the prompt label and one more for each help label added under the
			// template.
			iCounter = Welririx.Core.Business.NullDefault.IntDefault;
			sServiceFieldHelpMsg = Welririx.Core.Business.NullDefault.StringDefault;
			// Every Add call on the DynamicGUI places its control under the current parent, so the
			// parent is set before the outer text template is created.
			p_dgProvidedServices.SetParent(p_sParentid);
			#endregion

			//Creates the text template for the service field
			result += p_dgProvidedServices.AddTextTemplate("ttServiceField" + 
				p_objServiceField.ServiceFieldKey, 
				Welririx.Core.Business.NullDefault.StringDefault, 
				750, 
				DynamicGUI.ControlAlignment.Left, true);

			// Each step below runs only while the accumulated result is still successful, so a
			// failure at any step skips everything after it, including the radio-button section
			// further down.
			if (result.IsSuccess)
			{
				// The prompt label and the help labels are nested inside the text template just
				// created, so it becomes the parent until the radio-button section resets it.
				p_dgProvidedServices.SetParent("ttServiceField" + p_objServiceField.ServiceFieldKey);

				//Create the service field help link
				sServiceFieldHelpMsg = sServiceFieldHelpMsg + " {" + iCounter + "}"; 
				// The template text starts with one token for the prompt label added next, so its
				// text and its child labels stay in step.
				result += p_dgProvidedServices.SetTextTemplateText("ttServiceField" + p_objServiceField.ServiceFieldKey, sServiceFieldHelpMsg);

				if (result.IsSuccess)
				{
					//Create the service field label with moveinprompt text
					result += p_dgProvidedServices.AddLabel("lblServiceField" + 
						p_objServiceField.ServiceFieldKey, p_objServiceField.MoveInPrompt, 
						Welririx.Core.Business.NullDefault.StringDefault, true, 
						DynamicGUI.ControlAlignment.Center, false, 
						0, "MoveInPrompt Question for ServiceField", true);

					//Loop through the help collection and create the label for each help link
					if (result.IsSuccess)
					{
						// Help entries are loaded fresh for this field key and sorted by
						// DisplayOrder, so links appear in their configured order.
						IServiceFieldHelpCollection objServiceFieldHelps = NewComponent(m_SERVICEFIELDHELPSMoniker, CurrentUser) as IServiceFieldHelpCollection;

						if (objServiceFieldHelps != null)
						{
							#region Loads the service field help collection

							objServiceFieldHelps.ServiceField = p_objServiceField.ServiceFieldKey;
							objServiceFieldHelps.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
							// This load result is merged into the method's result, so a failed
							// help load also stops the radio-button section.
							result += objServiceFieldHelps.Load();

							#endregion
							
							// With no help rows, only the prompt label is shown, with the single
							// token written above.
							if (result.IsSuccess && !result.IsNoDataFound)
							{
								foreach (IServiceFieldHelp objHelp in objServiceFieldHelps)
								{
									//Add ways to link to other AC2000 applets for each help
									iCounter++;
									// The whole template text is rewritten on every pass, growing
									// by one token each time. For example, two help rows give the
									// prompt token followed by two more tokens, each numbered one
									// higher than the last.
									sServiceFieldHelpMsg = sServiceFieldHelpMsg + " {" + iCounter + "}"; 
									result += p_dgProvidedServices.SetTextTemplateText("ttServiceField" + p_objServiceField.ServiceFieldKey, sServiceFieldHelpMsg);

									// The label name joins the help key and the knowledge-base key
									// with an underscore, and the label is wired to the
									// OnClickHelpLink handler. That handler can recover both keys
									// by splitting the name.
									result += p_dgProvidedServices.AddLabel("lblServiceFieldHelp" + Welririx.Core.Converter.CastToString(objHelp.ServiceFieldHelpKey) + "_" + 
										objHelp.KnowledgeBase.KnowledgeBaseKey,
										"<Font Color = Green>" + objHelp.HelpLinkText + "</Font>", 
										"OnClickHelpLink", true,
										DynamicGUI.ControlAlignment.Center, 
										false, 0, "Service Field Help Link", true);
								}
							}
						}
						else
						{
							// A null component adds an error to the result instead of throwing,
							// and that error makes the radio-button section below skip.
							result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
							"ServiceFieldHelp Collection component is null in LoadServiceField().");
						}
					}
				}
			}

			//Loop through the rb options collection and create the radio buttons
			if (result.IsSuccess)
			{
				IServiceFieldRBOptionCollection objServiceFieldRBOption = NewComponent(m_SERVICEFIELDRBOPTIONSMoniker, CurrentUser) as IServiceFieldRBOptionCollection;

				if (objServiceFieldRBOption != null)
				{
					#region Loads the service field rb options collection

					// The option load is kept in its own result and never merged into the method's
					// result. A failed or empty option load therefore only leaves the field
					// without radio buttons and does not fail the method.
					Welririx.Core.Result objRBOptionResult = Welririx.Core.Result.Success;
					objServiceFieldRBOption.ServiceField = p_objServiceField.ServiceFieldKey;
					objServiceFieldRBOption.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
					objRBOptionResult += objServiceFieldRBOption.Load();
				
					#endregion

					// The group area is created only when at least one option row was loaded, so
					// fields without options produce no empty group.
					if (objRBOptionResult.IsSuccess && !objRBOptionResult.IsNoDataFound)
					{
						// The parent was left on the field's text template above, so it is reset
						// to the caller's parent so that the group area sits beside the template,
						// not inside it.
						p_dgProvidedServices.SetParent(p_sParentid);
						//Create the group service field area
						result += p_dgProvidedServices.AddGroupArea("gaServiceField" + 
							p_objServiceField.ServiceFieldKey, 
							DynamicGUI.ControlAlignment.Left, true);

						if (result.IsSuccess)
						{
							foreach (IServiceFieldRBOption objRBOption in objServiceFieldRBOption)
							{
								// The parent must be reset before every option, because a previous
								// option's help block leaves the parent on its own help template.
								p_dgProvidedServices.SetParent("gaServiceField" + p_objServiceField.ServiceFieldKey);
								// The third argument scales with the option text length: a
								// 3-character text gives 3 * 8 + 15 = 39. Every option of this
								// field shares one group name, which groups these options as one
								// choice. The "rbServiceField" + option-key name is what
								// SetAccountServiceField1, 2 and 3 look up later.
								result += p_dgProvidedServices.AddRadioButton("rbServiceField" + objRBOption.ServiceFieldRBOptionKey,
															objRBOption.OptionText, (objRBOption.OptionText.Length * 8 + 15),
															objRBOption.IsDefault,
															Welririx.Core.Business.NullDefault.StringDefault,
															"ServiceField1RBOption" + p_objServiceField.ServiceFieldKey, 
															DynamicGUI.ControlAlignment.Center, true);

								if (result.IsSuccess)
								{
									//Loop through the help collection of this radio button and create the help controls
									IServiceFieldRBOptionHelpCollection objRBOptionHelps = NewComponent(m_SERVICEFIELDRBOPTIONHELPSMoniker, CurrentUser) as IServiceFieldRBOptionHelpCollection;

									// Help rows are loaded separately for each option, using the
									// option key.
									if (objRBOptionHelps != null)
									{
										#region Loads the radio button option help collection

										Welririx.Core.Result objHelpResult = Welririx.Core.Result.Success;
										objRBOptionHelps.ServiceFieldRBOption = objRBOption.ServiceFieldRBOptionKey;
										objRBOptionHelps.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
										// As with the options, the help load result stays
										// separate, so an option without help simply gets no help
										// block.
										objHelpResult += objRBOptionHelps.Load();
										
										#endregion

										// The help template is added only when help rows exist,
										// under the group area and after its radio button.
										if (objHelpResult.IsSuccess && !objHelpResult.IsNoDataFound)
										{
											//Create the service field help link
											result += p_dgProvidedServices.AddTextTemplate("ttServiceFieldRBOption" + 
												objRBOption.ServiceFieldRBOptionKey, 
												Welririx.Core.Business.NullDefault.StringDefault, 
												380, 
												DynamicGUI.ControlAlignment.Right, false);

											if (result.IsSuccess)
											{
												// The option's help labels go inside its own
												// template, which leaves the parent there for the
												// next loop pass to reset.
												p_dgProvidedServices.SetParent("ttServiceFieldRBOption" + objRBOption.ServiceFieldRBOptionKey);

												string sServiceFieldRBOptionHelpMsg = Welririx.Core.Business.NullDefault.StringDefault;
												// Unlike the field-level loop, this counter starts
												// afresh for each option and is advanced after use,
												// so the first token carries the starting value.
												int iRBCounter = Welririx.Core.Business.NullDefault.IntDefault;
												foreach (IServiceFieldRBOptionHelp objHelp in objRBOptionHelps)
												{
													//Add ways to link to other AC2000 applets for each help
													sServiceFieldRBOptionHelpMsg = sServiceFieldRBOptionHelpMsg + " {" + iRBCounter + "}"; 
													// Both Add calls merge into the outer result but do
													// not stop the loop, so a failure here skips only
													// the help blocks of later options.
													result += p_dgProvidedServices.SetTextTemplateText("ttServiceFieldRBOption" + objRBOption.ServiceFieldRBOptionKey, 
														sServiceFieldRBOptionHelpMsg);

													result += p_dgProvidedServices.AddLabel("lblServiceFieldRBOptionHelp" + 
														Welririx.Core.Converter.CastToString(objHelp.ServiceFieldRBOptionHelpKey) + "_" + 
														objHelp.KnowledgeBase.KnowledgeBaseKey,
														"<Font Color = Green>" + objHelp.HelpLinkText + "</Font>", 
														"OnClickHelpLink", true,
														DynamicGUI.ControlAlignment.Center, 
														false, 0, "Service Field Radio Button Help Link", true);

													iRBCounter++;
												}
											}
										}
									}
									else
									{
										// A null help component is recorded as an error, and the
										// next option's AddRadioButton is skipped because result
										// is no longer a success.
										result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
										"ServiceFieldRBOptionHelp Collection component is null in LoadServiceField().");
									}
								}
							}
						}
					}
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceFieldRBOption Collection component is null in LoadServiceField().");
				}
			}

			// Errors from all steps are returned combined in one result rather than thrown.
			return result;
		}

		//* Method: SetAccountServiceField1(IAddressService p_objAddressService, IAccountService p_objAccountService,
		//                                  DateTime p_dtMoveInDate)
		//* Description: This private method sets the value of servicefield1
		//* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status

		private Welririx.Core.Result  SetAccountServiceField1(IAddressService p_objAddressService, IAccountService p_objAccountService,
			                                         DateTime p_dtMoveInDate)
		{
			Welririx.Core.Result result  = Welririx.Core.Result.Success; 
			// Stays at the null default unless a checked radio button is found, and the method may
			// assign that default to the account when the field has a prompt but nothing is
			// checked.
			double dServiceFieldValue = Welririx.Core.Business.NullDefault.DoubleDefault; 

			//If the service field setting for movein is not null, get the selected value
			if (p_objAddressService.ServiceOptions.ServiceField1.MoveInPrompt != Welririx.Core.Business.NullDefault.StringDefault){
				IServiceFieldRBOptionCollection objServiceFieldRBOption = NewComponent(m_SERVICEFIELDRBOPTIONSMoniker, CurrentUser) as IServiceFieldRBOptionCollection;
			
				if (objServiceFieldRBOption != null)
				{
					#region Loads the service field rb options collection

					Welririx.Core.Result objRBOptionResult = Welririx.Core.Result.Success;
					objServiceFieldRBOption.ServiceField = p_objAddressService.ServiceOptions.ServiceField1.ServiceFieldKey;
					objServiceFieldRBOption.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
					objRBOptionResult += objServiceFieldRBOption.Load();
					// The options are loaded in the same DisplayOrder as in LoadServiceField, and
					// this load result is merged into result, unlike in LoadServiceField.
					result += objRBOptionResult;

					#endregion
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceFieldRBOption collection component is null in SetAccountServiceField1().");
				}

				//Get value of last selected rb option
				if (result.IsSuccess)
					foreach (IServiceFieldRBOption objRBOption in objServiceFieldRBOption)
					{
					   // The decorated name matches the "rbServiceField" + option-key name given
					   // to the radio button in LoadServiceField.
					   object objCtrlValueRB = GetControlValueContaining(GetDecoratedName("rbServiceField" + objRBOption.ServiceFieldRBOptionKey));
						if (objCtrlValueRB != null && Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValueRB)))
						{
							// The loop does not stop at a match, so if more than one control reads
							// true, the last one in DisplayOrder wins.
							dServiceFieldValue = objRBOption.Value; 
						}
					}
			}


			//Set the account Service address value, optionvalue, servicefieldvalue
			result += p_objAccountService.AddressService.Address.CopyFrom(p_objAddressService.Address);
			// The address, the address service and the service options are copied onto the account
			// service first. Whatever these copies do, the ServiceField1Value assignments below
			// are the last write this method makes to that value.
			result += p_objAccountService.AddressService.CopyFrom(p_objAddressService);
			result += p_objAccountService.ServiceOptions.CopyFrom(p_objAddressService.ServiceOptions);

			// Only keys above 1 trigger a fresh lookup of the service-field record. Other keys
			// take the address service's stored value as it is.
			if (p_objAddressService.ServiceOptions.ServiceField1.ServiceFieldKey > 1)
			{
				//Get the movein prompt question and compare it with the empty string
				IServiceField objSvField = NewComponent(m_SERVICEFIELDMoniker, CurrentUser) as IServiceField;
				if (objSvField != null)
				{
					objSvField.ServiceFieldKey = p_objAddressService.ServiceOptions.ServiceField1.ServiceFieldKey;
					// The prompt is checked again from the loaded service-field record rather than
					// from the address service's options, and that record decides where the value
					// comes from.
					result += objSvField.Load();
					
					if (result.IsSuccess)
					{
						// With no prompt, no radio buttons were shown, so the address service's
						// own value is carried over.
						if (objSvField.MoveInPrompt == Welririx.Core.Business.NullDefault.StringDefault)
						{
							p_objAccountService.ServiceField1Value =  p_objAddressService.ServiceField1Value;
						}
						else
						{
							// With a prompt, the user's selection is used, which is the null
							// default if no radio button read true.
							p_objAccountService.ServiceField1Value = dServiceFieldValue;
						}
					}
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceField component is null in SetAccountServiceField1().");
				}
			}
			else
			{
				// This assignment runs without regard to the result, so the value is set even if
				// earlier copies failed.
				p_objAccountService.ServiceField1Value =  p_objAddressService.ServiceField1Value;
			}

			return result;
		}

		//* Method: SetAccountServiceField2(IAddressService p_objAddressService, IAccountService p_objAccountService,
		//                                  DateTime p_dtMoveInDate)
		//* Description: This private method sets the value of servicefield2
		//* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status

		private Welririx.Core.Result  SetAccountServiceField2(IAddressService p_objAddressService, IAccountService p_objAccountService,
			DateTime p_dtMoveInDate)
		{
			// Mirrors SetAccountServiceField1 step by step, using ServiceField2 and
			// ServiceField2Value throughout, so a change to one method needs the same change in
			// the others.
			Welririx.Core.Result result  = Welririx.Core.Result.Success; 
			double dServiceFieldValue = Welririx.Core.Business.NullDefault.DoubleDefault; 

			//If the service field setting for movein is not null, get the selected value
			if (p_objAddressService.ServiceOptions.ServiceField2.MoveInPrompt != Welririx.Core.Business.NullDefault.StringDefault)
			{
				IServiceFieldRBOptionCollection objServiceFieldRBOption = NewComponent(m_SERVICEFIELDRBOPTIONSMoniker, CurrentUser) as IServiceFieldRBOptionCollection;
			
				if (objServiceFieldRBOption != null)
				{
					#region Loads the service field rb options collection

					Welririx.Core.Result objRBOptionResult = Welririx.Core.Result.Success;
					objServiceFieldRBOption.ServiceField = p_objAddressService.ServiceOptions.ServiceField2.ServiceFieldKey;
					objServiceFieldRBOption.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
					objRBOptionResult += objServiceFieldRBOption.Load();
					result += objRBOptionResult;

					#endregion
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceFieldRBOption collection component is null in SetAccountServiceField2().");
				}

				//Get value of last selected rb option
				if (result.IsSuccess)
					foreach (IServiceFieldRBOption objRBOption in objServiceFieldRBOption)
					{
						// The radio-button names carry no field number, so the option keys alone
						// tell apart the buttons of different fields.
						object objCtrlValueRB = GetControlValueContaining(GetDecoratedName("rbServiceField" + objRBOption.ServiceFieldRBOptionKey));
						if (objCtrlValueRB != null && Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValueRB)))
						{
							dServiceFieldValue = objRBOption.Value; 
						}
					}
			}

			//Set the account Service address value, optionvalue, servicefieldvalue
			result += p_objAccountService.AddressService.Address.CopyFrom(p_objAddressService.Address);
			result += p_objAccountService.AddressService.CopyFrom(p_objAddressService);
			result += p_objAccountService.ServiceOptions.CopyFrom(p_objAddressService.ServiceOptions);

			// The same key threshold as for field 1 decides between the looked-up record and a
			// direct copy.
			if (p_objAddressService.ServiceOptions.ServiceField2.ServiceFieldKey > 1)
			{
				//Get the movein prompt question and compare it with the empty string
				IServiceField objSvField = NewComponent(m_SERVICEFIELDMoniker, CurrentUser) as IServiceField;
				if (objSvField != null)
				{
					objSvField.ServiceFieldKey = p_objAddressService.ServiceOptions.ServiceField2.ServiceFieldKey;
					result += objSvField.Load();
					
					if (result.IsSuccess)
					{
						if (objSvField.MoveInPrompt == Welririx.Core.Business.NullDefault.StringDefault)
						{
							p_objAccountService.ServiceField2Value =  p_objAddressService.ServiceField2Value;
						}
						else
						{
							p_objAccountService.ServiceField2Value = dServiceFieldValue;
						}
					}
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceField component is null in SetAccountServiceField2().");
				}
			}
			else
			{
				p_objAccountService.ServiceField2Value =  p_objAddressService.ServiceField2Value;
			}

			return result;
		}

		//* Method: SetAccountServiceField3(IAddressService p_objAddressService, IAccountService p_objAccountService,
		//                                  DateTime p_dtMoveInDate)
		//* Description: This private method sets the value of servicefield3
		//* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status

		private Welririx.Core.Result  SetAccountServiceField3(IAddressService p_objAddressService, IAccountService p_objAccountService,
			DateTime p_dtMoveInDate)
		{
			// Same sequence as SetAccountServiceField1, using ServiceField3 and
			// ServiceField3Value.
			Welririx.Core.Result result  = Welririx.Core.Result.Success; 
			double dServiceFieldValue = Welririx.Core.Business.NullDefault.DoubleDefault; 

			//If the service field setting for movein is not null, get the selected value
			if (p_objAddressService.ServiceOptions.ServiceField3.MoveInPrompt != Welririx.Core.Business.NullDefault.StringDefault)
			{
				IServiceFieldRBOptionCollection objServiceFieldRBOption = NewComponent(m_SERVICEFIELDRBOPTIONSMoniker, CurrentUser) as IServiceFieldRBOptionCollection;
			
				if (objServiceFieldRBOption != null)
				{
					#region Loads the service field rb options collection

					Welririx.Core.Result objRBOptionResult = Welririx.Core.Result.Success;
					objServiceFieldRBOption.ServiceField = p_objAddressService.ServiceOptions.ServiceField3.ServiceFieldKey;
					objServiceFieldRBOption.SetOrderBy("DisplayOrder", Welririx.Core.Data.OrderByDirection.Ascending);
					objRBOptionResult += objServiceFieldRBOption.Load();
					result += objRBOptionResult;

					#endregion
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceFieldRBOption collection component is null in SetAccountServiceField3().");
				}

				//Get value of last selected rb option
				if (result.IsSuccess)
					foreach (IServiceFieldRBOption objRBOption in objServiceFieldRBOption)
					{
						object objCtrlValueRB = GetControlValueContaining(GetDecoratedName("rbServiceField" + objRBOption.ServiceFieldRBOptionKey));
						if (objCtrlValueRB != null && Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValueRB)))
						{
							dServiceFieldValue = objRBOption.Value; 
						}
					}
			}

			//Set the account Service address value, optionvalue, servicefieldvalue
			result += p_objAccountService.AddressService.Address.CopyFrom(p_objAddressService.Address);
			result += p_objAccountService.AddressService.CopyFrom(p_objAddressService);
			result += p_objAccountService.ServiceOptions.CopyFrom(p_objAddressService.ServiceOptions);

			// Keys of 1 or below skip the record lookup and copy ServiceField3Value directly.
			if (p_objAddressService.ServiceOptions.ServiceField3.ServiceFieldKey > 1)
			{
				//Get the movein prompt question and compare it with the empty string
				IServiceField objSvField = NewComponent(m_SERVICEFIELDMoniker, CurrentUser) as IServiceField;
				if (objSvField != null)
				{
					objSvField.ServiceFieldKey = p_objAddressService.ServiceOptions.ServiceField3.ServiceFieldKey;
					result += objSvField.Load();
					
					if (result.IsSuccess)
					{
						if (objSvField.MoveInPrompt == Welririx.Core.Business.NullDefault.StringDefault)
						{
							p_objAccountService.ServiceField3Value =  p_objAddressService.ServiceField3Value;
						}
						else
						{
							p_objAccountService.ServiceField3Value = dServiceFieldValue;
						}
					}
				}
				else
				{
					result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error,
					"ServiceField component is null in SetAccountServiceField3().");
				}
			}
			else
			{
				p_objAccountService.ServiceField3Value =  p_objAddressService.ServiceField3Value;
			}

			return result;
		}
		#endregion Private Methods Related To ServiceField

		#region Private Meyhods Related To Build Service String

		//* Method: LoadSelectedServices()
		//* Description: This private method assemble the string for all selected services
		//* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status
		private Welririx.Core.Result LoadSelectedServices()
		{
			Welririx.Core.Result result  = Welririx.Core.Result.Success;

			// The address services come from the applet's component list by ID, so that collection
			// must have been registered there before this runs.
			IAddressServiceCollection objAddressServices = CompList.GetByID( m_ADDRESSSERVICES ) as IAddressServiceCollection;
			if(objAddressServices != null)
			{
				System.Text.StringBuilder sbServices = new System.Text.StringBuilder();
				// A missing state value makes the method return success without writing any
				// summary text.
				object objSelectedValuesStatus = GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
				if (objSelectedValuesStatus != null)
				{
					// The saved array is indexed by LinksClicked values cast to int. The
					// occupant-type slot holds a ccbmOccupantType value, and the other slots hold
					// link flags.
					int[] iArrySelectedValuesStatus = objSelectedValuesStatus as int[];

					//If the occupant type is owner get the ownerservice and renderize it in the html body
					if (iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.OccupantType)] == (int)ccbmOccupantType.OWNER)
					{
						// Only the owner path fills sbServices; otherwise it stays empty, and that
						// emptiness selects the branch below.
						result += RenderOccupentOwnerServices(ref sbServices);
					}

					// The summary is cleared first, so if no branch below runs, for example when
					// CreateAccount is not flagged, the stored summary stays empty.
					SaveStateValue(m_SVServices, Welririx.Core.Business.NullDefault.StringDefault);

					//If the service assemble string is not null
					//This section handles the Non-Owner scenario, Owner scenario is above section.
					if (sbServices.Length > 0)
					{
						// This path runs when owner services were rendered: the summary is built
						// only if account creation was chosen, and the no-services flag picks the
						// wording.
						if (iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.CreateAccount)] == m_YesLinkClicked)
						{
							// The no-services flag is compared with 1, while CreateAccount is
							// compared with m_YesLinkClicked.
							if(iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.NewAccountNoServices)] == 1)
							{
								result += TenantHasNoOwnServiceButOwnerService(sbServices);
							}
							else
							{
								result += TenantHasBothServices(objAddressServices, sbServices);
							}
						}
					}
					else
					{
						// This path runs when no owner-service text was produced. It uses the same
						// two flags to choose between a no-services message and a list of the
						// tenant's own services.
						if (iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.CreateAccount)] == m_YesLinkClicked)
						{
							if(iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.NewAccountNoServices)] == 1)
							{
								// The occupant type is passed on so the no-services message can
								// depend on it.
								result += OwnerOrTenantHasNoServices(iArrySelectedValuesStatus[Welririx.Core.Converter.CastToInt(LinksClicked.OccupantType)]);
							}
							else
							{
								result += OwnerOrTenantHasOwnServices(objAddressServices);
							}
						}
					}
				}
			}
			else
			{
				result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, Welririx.Core.ResultSeverity.Error, 
					"AddressServiceCollection complist is null in LoadSelectedServices().");
			}

			return result;
		}

		//* Method: TenantHasBothServices(IAddressServiceCollection p_objAddressServices,
		//*							 StringBuilder p_sbServices)
		//* Description: This private method assembles the both service string
		//* Return value: status of the operation.  Please use the enum Welririx.Core.Result.Status
		private Welririx.Core.Result TenantHasBothServices(IAddressServiceCollection p_objAddressServices, 
			System.Text.StringBuilder p_sbServices)
		{
			Welririx.Core.Result    result			    = Welririx.Core.Result.Success;
			bool bMultipleOwnerServices			= false;
			// The owner text, as produced by RenderOccupentOwnerServices, is checked for "and" to
			// decide between "are" and "is" in the owner sentence.
			bMultipleOwnerServices          = p_sbServices.ToString().Contains("and");
			System.Text.StringBuilder sbOwnerServices  = new System.Text.StringBuilder();

			if(bMultipleOwnerServices)
				sbOwnerServices.Append("<BR>" + p_sbServices.ToString() +  " are billed to the owner.");
			else
				sbOwnerServices.Append("<BR>" + p_sbServices.ToString() +  " is billed to the owner.");


			System.Text.StringBuilder sbServices = new System.Text.StringBuilder();
			// The bold tag opened here is closed by the "</B>" in the closing sentence, and each
			// name inside is followed by ", ".
			sbServices.AppendFormat("<BR><BR><B>");
			foreach (IAddressService objAddressService in p_objAddressServices)
			{
				if(!result.IsSuccess)
				{
					break;
				}
				// Optional services are listed only if their signup radio button reads true. Other
				// services are always listed.
				if (objAddressService.ServiceOptions.Availability == ServiceAvailability.Optional)
				{
					object objCtrlValue = GetControlValueContaining("rbServiceSignup" + 
						objAddressService.AddressServiceKey);
					if (objCtrlValue != null)
					{
						bool bIsSelected = Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValue));
						if(bIsSelected)
							sbServices.Append(objAddressService.ServiceOptions.ServiceDefinition.Service + ", ");
					}
				}
				else
				{
					sbServices.Append(objAddressService.ServiceOptions.ServiceDefinition.Service + ", ");

				}
			}

			if(result.IsSuccess)
			{
				string accServices = Welririx.Core.Business.NullDefault.StringDefault;
				// Account-level services are appended after the address services in the same
				// "name, " form, so the trimming below treats both alike.
				result += GetAccountServiceInformation(out accServices);
				if(accServices.Length > 0)
				{
					sbServices.Append(accServices);
				}
			}
			if(result.IsSuccess)
			{
				if(sbServices.Length > 0)
				{
					// Drops the trailing ", ". Then the last remaining comma becomes "</B> and
					// <B>". For example, "Water, Sewer, Gas, " becomes "Water, Sewer</B> and <B>
					// Gas".
					sbServices.Remove(sbServices.ToString().Length - 2,2);
					int lastindex = sbServices.ToString().LastIndexOf(",");

					// The replacement runs only when a comma occurs past index 0. With a single
					// name there is no comma left, so no "and" is inserted.
					int index = sbServices.ToString().IndexOf(',');
					if(index > 0)
					{
						sbServices.Replace(",","</B> and <B>",lastindex,1);
					}

					// An "and" anywhere in the list switches the verb to "are".
					bool bMultipleService = sbServices.ToString().Contains("and");
					if(bMultipleService)
						sbServices.AppendFormat("</B> are billed to you.");
					else
						sbServices.AppendFormat("</B> is billed to you.");

				}
				// The owner sentence comes first and the tenant's own services follow, and both
				// are saved together as the summary.
				sbOwnerServices.Append(sbServices);
				SaveStateValue(m_SVServices, sbOwnerServices);
			}
			return result;
		}

		/// <summary>
		/// Builds the "You will receive ..." sentence from the address services the user selected
		/// plus the account-level services, then saves it as the summary.
		/// </summary>
		private Welririx.Core.Result OwnerOrTenantHasOwnServices(IAddressServiceCollection p_objAddressServices)
		{
			Welririx.Core.Result result  = Welririx.Core.Result.Success;
			System.Text.StringBuilder sbServices = new System.Text.StringBuilder();

			foreach (IAddressService objAddressService in p_objAddressServices)
			{
				if(!result.IsSuccess)
				{
					break;
				}
				if (objAddressService.ServiceOptions.Availability == ServiceAvailability.Optional)
				{
					object objCtrlValue = GetControlValueContaining("rbServiceSignup" + 
						objAddressService.AddressServiceKey);
					if (objCtrlValue != null)
					{
						bool bIsSelected = Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValue));
						if(bIsSelected)
							sbServices.Append(objAddressService.ServiceOptions.ServiceDefinition.Service + ", ");
					}
				}
				else
				{
					sbServices.Append(objAddressService.ServiceOptions.ServiceDefinition.Service + ", ");
				}
			}
			
			// GetMoveinSummaryServiceString replaces sbServices with a new builder, so the prefix
			// is inserted into whatever that call returns.
			sbServices = GetMoveinSummaryServiceString(sbServices);

			// The prefix "You will receive <B>" is exactly 20 characters, which the length check
			// below relies on.
			sbServices.Insert(0,"You will receive <B>");
			if(result.IsSuccess)
			{
				string accServices = Welririx.Core.Business.NullDefault.StringDefault;
				result += GetAccountServiceInformation(out accServices);
				if(accServices.Length > 0)
				{
					sbServices.Append(accServices);
				}
			}
			if(result.IsSuccess)
			{
				// More than 20 characters means at least one service name follows the prefix. With
				// nothing appended, only the prefix is saved, without the closing sentence.
				if(sbServices.Length > 20)
				{
					sbServices.Remove(sbServices.ToString().Length - 2,2);
					int lastindex = sbServices.ToString().LastIndexOf(",");

					int index = sbServices.ToString().IndexOf(',');
					if(index > 0)
					{
						// Same trimming as in TenantHasBothServices: "A, B, " becomes "A</B> and
						// <B> B".
						sbServices.Replace(",","</B> and <B>",lastindex,1);
					}
					sbServices.AppendFormat(" </B > service.");
				}
				// This saves the summary only when the result is successful; otherwise the summary
				// stays cleared from LoadSelectedServices.
				SaveStateValue(m_SVServices, sbServices);
			}


			return result;
		}

		/// <summary>
		/// Lists the account services in the same "name, " form as the address-service loops. A
		/// missing collection just yields an empty string, and the result stays a success.
		/// </summary>
		private Welririx.Core.Result GetAccountServiceInformation(out string p_sAccountServices)
		{
			Welririx.Core.Result    result			    = Welririx.Core.Result.Success;
			// An out parameter must be assigned on every path, so it starts at the null default
			// before the lookup.
			p_sAccountServices	                = Welririx.Core.Business.NullDefault.StringDefault;
			IAccountServiceCollection objAccountServices    = CompList.GetByID( m_ACCOUNTSERVICES) as IAccountServiceCollection;
			if(objAccountServices != null)
			{
				foreach (IAccountService objAccountService in objAccountServices)
				{
					if (objAccountService.ServiceOptions.Availability == ServiceAvailability.Optional)
					{
						// Account services use the "rbBTServiceSignup" control prefix, separate
						// from the "rbServiceSignup" prefix used for address services.
						object objCtrlValue = GetControlValueContaining("rbBTServiceSignup" + 
							objAccountService.AccountServiceKey);
						if (objCtrlValue != null)
						{
							bool bIsSelected = Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objCtrlValue));
							if(bIsSelected)
							{
								p_sAccountServices += objAccountService.ServiceOptions.ServiceDefinition.Service + ", ";
							}
						}
					}
					else
					{
						p_sAccountServices +=  objAccountService.ServiceOptions.ServiceDefinition.Service + ", ";
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Used when owner services exist but the new account has none of its own. It wraps the
		/// owner text in a fixed message and always returns success.
		/// </summary>
		private Welririx.Core.Result TenantHasNoOwnServiceButOwnerService(System.Text.StringBuilder p_sbServices)
		{
			Welririx.Core.Result    result			    = Welririx.Core.Result.Success;
			System.Text.StringBuilder sbServices           = new System.Text.StringBuilder();
			sbServices.Append("You will receive ");
			sbServices.Append(p_sbServices);
			sbServices.Append(" services which are billed to the owner.");
			sbServices.AppendFormat("<BR>&nbsp;There are no billable services for a tenant at this address.");
			sbServices.AppendFormat("<BR><BR><B>&nbsp;The tenant account will still be created for this new address.</B><BR>");
			// This overwrites the cleared summary saved in LoadSelectedServices.
			SaveStateValue(m_SVServices, sbServices);
			return result;

		}
		#endregion
	}

	#endregion ManageMoveOutAccountApplet Class

}
