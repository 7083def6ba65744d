/*
 * Handles the Done, save, close and donation-checkbox events of the move-out popup, along with the
 * private helpers they call. On Done, the page controls are validated first. Then the move-out
 * date, move-in date, move-in address and effective date are checked in turn, each only while the
 * earlier checks succeeded. When the user is staying in the area and creating an account, the
 * selected address-based and account-based services are then built onto the move-to account held
 * in the component list, and the confirmation window opens. On save, the forwarding contact,
 * account, quantity table and banking data are gathered for the account's ManageMoveOutAccount
 * call, and the modal view is closed with either the account or the error text. The
 * selected-values status array kept in page state decides which branches run; it is indexed by
 * LinksClicked values and compared with the yes and no link markers.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
namespace Welririx.Billing
{
    using Core;
    using Core.Business;
    using Core.Data;
    using UI.Web;
    using UI.Web.Controls;
    using UI.Web.Events;
    using Welririx.Resources;

    public partial class ManageMoveOutAccountApplet : ChildVisualApplet
    {
        #region Private Methods

        /// <summary>
        /// Validates move in date.
        /// </summary>
        /// <param name="p_bMoveInDate"></param>
        /// <returns></returns>
        private Result ValidateMoveInDate( ref bool p_bMoveInDate )
        {
            // Sets the flag true without reading any value when GetDecoratedName yields null for
            // the move-in date control, so the check then never blocks Done. Otherwise a null
            // value, or one equal to the DateTime null default, counts as missing. Only the
            // missing case adds the RequiredMoveInDate message to the result.
            Result l_enmResult = Result.Success;

            if ( GetDecoratedName( m_MOVEINDATEEditBox ) != null )
            {
                object obj = this.GetControlValueContaining( m_MOVEINDATEEditBox );

                if ( obj != null )
                {
                    // A value that converts to NullDefault.DateTimeDefault is treated like an
                    // empty field, so a date box holding that default still fails the check.
                    p_bMoveInDate = ( Convert.ToDateTime( obj ) == NullDefault.DateTimeDefault ) ? false : true;
                }
                else
                {
                    p_bMoveInDate = false;
                }
            }
            else
            {
                p_bMoveInDate = true;
            }

            if ( !( p_bMoveInDate ) )
            {
                // The message is merged into the returned Result with +=, and the caller also
                // reads the flag, now false, to skip the checks that follow.
                l_enmResult += DisplayMessage( "RequiredMoveInDate", GetDecoratedName( m_MOVEINDATEEditBox ) );
            }

            return l_enmResult;
        }

        #endregion

        #region Applet Event Handlers

        /// <summary>
        /// Handles the event of "Done" clicked on Move Out Account page.
        /// </summary>
        /// <returns></returns>
        public Result OnClickDoneMoveOutAccount()
        {
            // Nothing beyond ValidatePageControls runs when that check fails, and Success is then
            // returned with no window opened.
            Result l_enmResult = Result.Success;

            if ( ValidatePageControls() )
            {
                // l_bIsValid is passed by ref through each validator. A check runs only while the
                // accumulated result succeeds and the previous check left the flag true, so the
                // first failing check stops the chain. l_bContinue starts true so the window still
                // opens when the staying/create-account branch is skipped.
                bool l_bIsValid = NullDefault.BoolDefault;
                bool l_bContinue = true;
                l_enmResult += ValidateMoveOutDate( ref l_bIsValid );

                if ( l_enmResult.IsSuccess )
                {
                    if ( l_bIsValid )
                    {
                        l_enmResult += ValidateMoveInDate( ref  l_bIsValid );
                    }
                }

                if ( l_enmResult.IsSuccess )
                {
                    if ( l_bIsValid )
                    {
                        l_enmResult += ValidateMoveInAddress( ref l_bIsValid );
                    }
                }

                if ( l_enmResult.IsSuccess )
                {
                    if ( l_bIsValid )
                    {
                        l_enmResult += GetEffectiveDate( ref  l_bIsValid );
                    }
                }

                if ( l_enmResult.IsSuccess )
                {
                    if ( l_bIsValid )
                    {
                        // The page type is stored in state as the confirmation page URL before the
                        // window is opened.
                        this.SaveStateValue( m_SVPAGEType, m_CONFIRMATIONPageUrl );
                        
                        object l_objSelectedValuesStatusArray = this.GetStateValue( m_SVSELECTEDVALUESSTATUSArray );
                        if ( l_objSelectedValuesStatusArray != null )
                        {
                            int[] l_arrSelectedValuesStatus = l_objSelectedValuesStatusArray as int[];

                            // Services are only rebuilt when both the StayingInArea and
                            // CreateAccount entries hold the yes marker. SetAccountServiceField
                            // may clear l_bContinue when a quantity or garbage field fails, which
                            // then skips LoadSelectedServices and the confirmation window.
                            if ( l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] == m_YesLinkClicked )
                            {
                                l_enmResult += SetAccountServiceField( l_arrSelectedValuesStatus, ref l_bContinue );

                                if ( l_enmResult.IsSuccess )
                                {
                                    if ( l_bContinue )
                                    {
                                        l_enmResult += LoadSelectedServices();
                                    }
                                }
                            }

                            if ( l_enmResult.IsSuccess )
                            {
                                if ( l_bContinue )
                                {
                                    // The same two-entry condition picks the window size: the
                                    // configured confirmation width and height for the new-account
                                    // case, or a fixed 660 by 426 in every other case.
                                    if ( l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] == m_YesLinkClicked )
                                    {
                                        l_enmResult += OpenModalWindow( base.PagePath + "/" + m_CONFIRMATIONPageUrl, m_CONFIRMWidth, m_CONFIRMHeight, m_CONFIRMATIONPageTitle );
                                    }
                                    else
                                    {
                                        l_enmResult += OpenModalWindow( base.PagePath + "/" + m_CONFIRMATIONPageUrl, 660, 426, m_CONFIRMATIONPageTitle );
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return l_enmResult;
        }


        /// <summary>
        /// Returns account based selected services
        /// </summary>
        /// <param name="p_objMoveToAccount"></param>
        /// <param name="p_bCreateAccountStatus"></param>
        /// <returns></returns>
        private Result LoadSelectedAccountBasedService( ref IAccount p_objMoveToAccount, ref bool p_bCreateAccountStatus )
        {
            // Walks the account service collection from the component list and adds each chosen
            // service to the move-to account's AccountServices. A service is chosen when its
            // availability is Provided, or when it is Optional and its sign-up radio (named with
            // its AccountServiceKey) reads true. For each chosen service, p_bCreateAccountStatus
            // is set true, the start date becomes the account's move-in date, and up to three
            // service fields take values from the selected radio options.
            Result l_enmResult = Result.Success;
            IAccountServiceCollection l_clnAccountServices = CompList.GetByID( m_ACCOUNTSERVICES ) as IAccountServiceCollection;

            if ( l_clnAccountServices != null )
            {
                bool l_bValue = NullDefault.BoolDefault;

                // l_bValue is reset for every service so a sign-up choice from an earlier service
                // is never carried into the next one.
                foreach ( IAccountService l_objAccountService in l_clnAccountServices )
                {
                    l_bValue = NullDefault.BoolDefault;
                    // A fresh option collection is made for each service; if NewComponent yields
                    // null, that service is skipped without adding any result.
                    IServiceFieldRBOptionCollection l_clnServiceFieldRBOption = NewComponent( m_SERVICEFIELDRBOPTIONSMoniker, CurrentUser ) as IServiceFieldRBOptionCollection;

                    if ( l_clnServiceFieldRBOption != null )
                    {
                        if ( l_objAccountService.ServiceOptions.Availability == ServiceAvailability.Optional)
                        {
                            // Here the control value is cast straight to bool, unlike the
                            // string-to-boolean conversion used for address services in
                            // SetAccountServiceField.
                            object l_objsignUp = GetControlValueContaining( GetDecoratedName( "rbBTServiceSignup" + l_objAccountService.AccountServiceKey ) );

                            if ( l_objsignUp != null )
                            {
                                l_bValue = (bool)l_objsignUp;
                            }
                        }

                        // Provided services are taken whatever the control holds; Optional ones
                        // need a true sign-up value.
                        if ( (l_bValue == true && l_objAccountService.ServiceOptions.Availability == ServiceAvailability.Optional) || l_objAccountService.ServiceOptions.Availability == ServiceAvailability.Provided )
                        {
                            p_bCreateAccountStatus = true;
                            double l_dblServiceFieldValue = NullDefault.DoubleDefault;

                            // Set Account Service Start Date to Move in Date
                            l_objAccountService.StartDateTime = p_objMoveToAccount.MoveInDate;

                            //Sets first field to Value specified on the Screen
                            l_dblServiceFieldValue = l_objAccountService.ServiceField1Value;
                            // The field-key tests are nested, so fields 2 and 3 are only
                            // considered when field 1 has a key above 1. Each current field value
                            // goes in by ref so SetAccountBasedServiceFieldsValue can leave it as
                            // is when the field has no move-in prompt. For example, with field 1
                            // key 5 and field 2 key 1, only field 1 is updated.
                            if ( l_objAccountService.ServiceOptions.ServiceField1.ServiceFieldKey > 1 )
                            {
                                l_enmResult += SetAccountBasedServiceFieldsValue( l_clnServiceFieldRBOption, l_objAccountService.ServiceOptions.ServiceField1.ServiceFieldKey, ref l_dblServiceFieldValue );
                                l_objAccountService.ServiceField1Value = l_dblServiceFieldValue;

                                //Sets second field to Value specified on the Screen
                                if ( l_objAccountService.ServiceOptions.ServiceField2.ServiceFieldKey > 1 )
                                {
                                    l_dblServiceFieldValue = l_objAccountService.ServiceField2Value;
                                    l_enmResult += SetAccountBasedServiceFieldsValue( l_clnServiceFieldRBOption, l_objAccountService.ServiceOptions.ServiceField2.ServiceFieldKey, ref l_dblServiceFieldValue );
                                    l_objAccountService.ServiceField2Value = l_dblServiceFieldValue;
                                }

                                //Sets third field to Value specified on the Screen
                                if ( l_objAccountService.ServiceOptions.ServiceField3.ServiceFieldKey > 1 )
                                {
                                    l_dblServiceFieldValue = l_objAccountService.ServiceField3Value;
                                    l_enmResult += SetAccountBasedServiceFieldsValue( l_clnServiceFieldRBOption, l_objAccountService.ServiceOptions.ServiceField3.ServiceFieldKey, ref l_dblServiceFieldValue );
                                    l_objAccountService.ServiceField3Value = l_dblServiceFieldValue;
                                }
                            }
                            if ( l_enmResult.IsSuccess )
                            {
                                // Check if address service is refuse, then Assign refuse premise key to be added in Account service position collection.
                                if ( l_objAccountService.ServiceOptions.AssetType.Equals( ServiceDefinitionAssetType.Refuse ) || l_objAccountService.ServiceOptions.AssetType.Equals( ServiceDefinitionAssetType.Stormwater ) || l_objAccountService.ServiceOptions.AssetType.Equals( ServiceDefinitionAssetType.Recycling ) )
                                {
                                    // First clear any existing Account Service Positions
                                    l_enmResult += l_objAccountService.AccountServicePositions.Clear();

                                    if ( l_enmResult.IsSuccess )
                                    {
                                        // Create ServiceAddressCollection component primarily to return positions against the Service Name for the Premise
                                        IAddressServiceCollection l_cltAddressServices = NewComponent( m_ADDRESSSERVICESMoniker, CurrentUser ) as IAddressServiceCollection;

                                        if ( l_cltAddressServices != null )
                                        {
                                            // The lookup is keyed by the move-to account's
                                            // address, and LoadAddressServices receives the asset
                                            // type converted to an int.
                                            l_cltAddressServices.Address = p_objMoveToAccount.Address.AddressKey;

                                            // Load associated Address Services and Positions
                                            l_enmResult += l_cltAddressServices.LoadAddressServices( Converter.CastToInt( l_objAccountService.ServiceOptions.AssetType ) );

                                            // The Count check leaves the positions empty when no
                                            // address service exists for that address, instead of
                                            // inheriting positions that do not apply.
                                            if ( l_enmResult.IsSuccess && l_cltAddressServices.Count > 0 )
                                            {
                                                //Addded in log As this was assuming there was always an address service returned
                                                //in the collection causing points to be inherrited where missing address service existed.
                                                IAddressService l_objAddressService = l_cltAddressServices[0] as IAddressService;

                                                if ( l_objAddressService != null )
                                                {
                                                    foreach ( IAddressServicePosition l_objAddressServicePosition in l_objAddressService.AddressServicePositions )
                                                    {
                                                        // Each new position copies the asset type, position,
                                                        // subtractive flag, consumption percentage and
                                                        // address key from the matching address position.
                                                        IAccountServicePosition l_objAccountServicePosition = NewComponent( "Welririx.Billing.AccountServicePosition", CurrentUser ) as IAccountServicePosition;

                                                        if ( l_objAccountServicePosition != null )
                                                        {
                                                            l_objAccountServicePosition.AssetType = l_objAddressServicePosition.AssetType;
                                                            l_objAccountServicePosition.Position = l_objAddressServicePosition.Position;
                                                            l_objAccountServicePosition.IsSubtractive = l_objAddressServicePosition.IsSubtractive;
                                                            l_objAccountServicePosition.ConsumptionPercentage = l_objAddressServicePosition.ConsumptionPercentage;
                                                            l_objAccountServicePosition.Address.AddressKey = l_objAddressServicePosition.Address.AddressKey;
                                                        }
                                                        else
                                                        {
                                                            // A null position component adds a critical result,
                                                            // and the IsSuccess test below then stops this Add
                                                            // and every later one.
                                                            l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null component AccountServicePosition in LoadSelectedAccountBasedService()." );
                                                        }

                                                        if ( l_enmResult.IsSuccess )
                                                        {
                                                            l_enmResult += l_objAccountService.AccountServicePositions.Add( l_objAccountServicePosition );
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if ( l_enmResult.IsSuccess )
                                {
                                    // The service joins the account only after its fields and
                                    // positions were set without error.
                                    l_enmResult += p_objMoveToAccount.AccountServices.Add( l_objAccountService );
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A missing account service collection is reported as a critical null-component
                // result, and no services are added.
                l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null component AccountServiceCollection in LoadSelectedAccountBasedService()." );
            }

            return l_enmResult;
        }

        /// <summary>
        /// Sets the Value based on the Radio option selected for all the fields in the Service Field Collection
        /// </summary>
        /// <param name="p_objServiceFieldRBOptions"></param>
        /// <param name="p_iServiceFieldKey"></param>
        /// <param name="p_dServiceFieldValue"></param>
        private Result SetAccountBasedServiceFieldsValue( IServiceFieldRBOptionCollection p_objServiceFieldRBOptions, int p_iServiceFieldKey, ref double p_dServiceFieldValue )
        {
            // Reloads the given option collection for one service field, sorted by DisplayOrder
            // ascending, and takes the Value of the first option whose radio control (named with
            // the option key) reads true. The value is written to p_dServiceFieldValue only when
            // the key is above 1, the field loads, and its MoveInPrompt differs from the string
            // default; otherwise the caller's value stays. If no radio reads true, the double
            // default is what gets written.
            Result l_enmResult = Result.Success;
            double l_dblValue = NullDefault.DoubleDefault;
            IServiceField l_objServiceField = null;

            // First clear the Service Field RB Option collection
            l_enmResult += p_objServiceFieldRBOptions.Clear();

            if ( l_enmResult.IsSuccess )
            {
                p_objServiceFieldRBOptions.ServiceField = p_iServiceFieldKey;
                p_objServiceFieldRBOptions.SetOrderBy( "DisplayOrder", OrderByDirection.Ascending );
                // ServiceField and the sort order must be set before Load, so only this field's
                // options come back, in display order.
                l_enmResult += p_objServiceFieldRBOptions.Load();

                if ( l_enmResult.IsSuccess )
                {
                    foreach ( IServiceFieldRBOption l_objServiceFieldRBOption in p_objServiceFieldRBOptions )
                    {
                        object l_objValue = GetControlValueContaining( GetDecoratedName( "rbServiceField" + l_objServiceFieldRBOption.ServiceFieldRBOptionKey ) );

                        // The break makes the first selected option in display order win when more
                        // than one radio reads true.
                        if ( l_objValue != null && Converter.StringToBoolean( Converter.CastToString( l_objValue ) ) )
                        {
                            l_dblValue = l_objServiceFieldRBOption.Value;
                            break;
                        }
                    }

                    // Callers already pass only keys above 1; this guard repeats that rule before
                    // the field is loaded.
                    if ( p_iServiceFieldKey > 1 )
                    {
                        l_objServiceField = NewComponent( m_SERVICEFIELDMoniker, CurrentUser ) as IServiceField;

                        if ( l_objServiceField != null )
                        {
                            l_objServiceField.ServiceFieldKey = p_iServiceFieldKey;

                            l_enmResult += l_objServiceField.LoadByKey();

                            // A field whose MoveInPrompt equals the string default keeps its
                            // existing value even when an option was selected.
                            if ( l_enmResult.IsSuccess && !l_objServiceField.MoveInPrompt.Equals( NullDefault.StringDefault ) )
                            {
                                p_dServiceFieldValue = l_dblValue;
                            }
                        }
                        else
                        {
                            l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Null Component ServiceField in SetAccountBasedServiceFieldsValue()." );
                        }
                    }
                }
            }

            return l_enmResult;
        }

        /// <summary>
        /// Sets Account Service Fields.
        /// </summary>
        /// <returns></returns>
        private Result SetAccountServiceField( int[] p_arrSelectedValuesStatus, ref bool p_bContinue )
        {
            // Rebuilds the move-to account's AccountServices from the address services in the
            // component list, then appends account-based services through
            // LoadSelectedAccountBasedService. The list is cleared first so entries from an
            // earlier Done click are dropped before rebuilding. When the move-to account is
            // missing, Success is returned and nothing changes.
            Result l_enmResult = Result.Success;
            IAccount l_objAccount = CompList.GetByID( m_MOVETOACCOUNT ) as IAccount;

            if ( l_objAccount != null )
            {
                // First clear the AccountServiceCollection on MoveToAccount object
                l_enmResult += l_objAccount.AccountServices.Clear();

                if ( l_enmResult.IsSuccess )
                {
                    IAddressServiceCollection l_clnAddressServices = CompList.GetByID( m_ADDRESSSERVICES ) as IAddressServiceCollection;

                    if ( l_clnAddressServices != null )
                    {
                        bool l_bCreateAccountStatus = NullDefault.BoolDefault;
                        bool l_bValue;
                        
                        foreach ( IAddressService l_objAddressService in l_clnAddressServices )
                        {
                            // Once the result fails or a validator clears p_bContinue, the
                            // remaining address services are passed over even though the loop
                            // keeps iterating.
                            if ( l_enmResult.IsSuccess && p_bContinue )
                            {
                                l_bValue = NullDefault.BoolDefault;

                                if ( l_objAddressService.ServiceOptions.Availability.Equals( ServiceAvailability.Optional ) )
                                {
                                    object l_objsignUp = GetControlValueContaining( GetDecoratedName( "rbServiceSignup" + l_objAddressService.AddressServiceKey ) );

                                    if ( l_objsignUp != null )
                                    {
                                        // Optional sign-up values are read as strings and
                                        // converted, so a missing control leaves the flag false
                                        // and the service unselected.
                                        l_bValue = Converter.StringToBoolean( Converter.CastToString( l_objsignUp ) );
                                    }
                                }

                                // && binds tighter than ||, so this reads as (Optional and signed
                                // up) or Provided.
                                if ( l_objAddressService.ServiceOptions.Availability.Equals( ServiceAvailability.Optional ) && l_bValue != false || l_objAddressService.ServiceOptions.Availability.Equals( ServiceAvailability.Provided ) )
                                {
                                    l_bCreateAccountStatus = true;
                                    // Quantity validation runs before garbage validation. Either
                                    // one can clear p_bContinue, which stops the account service
                                    // from being created and ends the handling of later services.
                                    l_enmResult += ValidateQuantityField( l_objAddressService, ref p_bContinue );

                                    if ( l_enmResult.IsSuccess )
                                    {
                                        if ( p_bContinue )
                                        {
                                            l_enmResult += ValidateGarbageField( l_objAddressService, ref p_bContinue );
                                        }
                                    }

                                    if ( l_enmResult.IsSuccess )
                                    {
                                        if ( p_bContinue )
                                        {
                                            IAccountService l_objAccountService = NewComponent( m_ACCOUNTSERVICEMoniker, CurrentUser ) as IAccountService;

                                            if ( l_objAccountService != null )
                                            {
                                                if ( l_enmResult.IsSuccess )
                                                {
                                                    // Fields 1 to 3 are filled in order, each only after
                                                    // the previous one succeeded, all using the move-to
                                                    // account's move-in date.
                                                    l_enmResult += SetAccountServiceField1( l_objAddressService, l_objAccountService, l_objAccount.MoveInDate );
                                                }
                                                if ( l_enmResult.IsSuccess )
                                                {
                                                    l_enmResult += SetAccountServiceField2( l_objAddressService, l_objAccountService, l_objAccount.MoveInDate );
                                                }

                                                if ( l_enmResult.IsSuccess )
                                                {
                                                    l_enmResult += SetAccountServiceField3( l_objAddressService, l_objAccountService, l_objAccount.MoveInDate );
                                                }
                                            }
                                            else
                                            {
                                                l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Account Service Collection component is null in OnClickMoveInOwnerDone()." );
                                            }

                                            if ( l_enmResult.IsSuccess )
                                            {
                                                // When NewComponent returned null, the critical
                                                // result added above makes IsSuccess false, so no
                                                // null is added here.
                                                l_enmResult += l_objAccount.AccountServices.Add( l_objAccountService );
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if ( l_enmResult.IsSuccess )
                        {
                            // This runs whenever the result succeeded, even if p_bContinue is
                            // false. l_bCreateAccountStatus is passed by ref so account-based
                            // services can also record that something was chosen.
                            l_enmResult += LoadSelectedAccountBasedService( ref l_objAccount, ref l_bCreateAccountStatus );
                        }

                        if ( l_enmResult.IsSuccess )
                        {
                            if ( p_bContinue )
                            {
                                // CreateAccount is marked yes and the array is saved to state.
                                // NewAccountNoServices is then set to 1 when no address-based or
                                // account-based service was chosen, and to 0 otherwise; these
                                // later writes land in the caller's array.
                                p_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] = m_YesLinkClicked;
                                this.SaveStateValue( m_SVSELECTEDVALUESSTATUSArray, p_arrSelectedValuesStatus );

                                if ( !l_bCreateAccountStatus )
                                {
                                    p_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.NewAccountNoServices )] = 1;
                                }
                                else
                                {
                                    p_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.NewAccountNoServices )] = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing address service collection is reported as a critical result,
                        // after the account's service list has already been cleared.
                        l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Address Service Collection component is null in OnClickMoveInOwnerDone()." );
                    }
                }
            }

            return l_enmResult;
        }

        /// <summary>
        /// Copies contacts from Account Contact object to Account object.
        /// </summary>
        /// <returns></returns>
        private Result CopyContactsToAccount()
        {
            // Copies the contacts of the account on the account-contact component into the move-to
            // account. This happens only when the StayingInArea, CreateAccount and CopyContacts
            // entries all hold the yes marker. Missing state or a null component leaves the result
            // as Success with nothing copied.
            Result l_enmResult = Result.Success;

            object l_objSelectedValuesStatusArray = this.GetStateValue( m_SVSELECTEDVALUESSTATUSArray );
            if ( l_objSelectedValuesStatusArray != null )
            {
                int[] l_arrSelectedValuesStatus = l_objSelectedValuesStatusArray as int[];

                if ( l_arrSelectedValuesStatus != null )
                {
                    IAccount l_objAccountForCopy = CompList.GetByID( m_MOVETOACCOUNT ) as IAccount;
                    if ( (l_objAccountForCopy != null) && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CopyContacts )] == m_YesLinkClicked )
                    {
                        IAccountContact l_objAccountContact = CompList.GetByID( m_ACCOUNTCONTACT ) as IAccountContact;
                        if ( l_objAccountContact != null )
                        {
                                l_enmResult += l_objAccountForCopy.Contacts.CopyFrom( l_objAccountContact.Account.Contacts );
                        }
                    }
                }
            }

            return l_enmResult;
        }

        /// <summary>
        /// Save the Account Contact object and close the popup.
        /// </summary>
        /// <returns></returns>
        public Result OnSaveMoveOutAccount()
        {
            // Returns a critical result without closing the view when either the move-to account
            // or the account contact is missing from the component list.
            Result l_enmResult = Result.Success;

            IAccount l_objAccount = CompList.GetByID( m_MOVETOACCOUNT ) as IAccount;

            if ( l_objAccount != null )
            {
                IAccountContact l_objAccountContact = CompList.GetByID( m_ACCOUNTCONTACT ) as IAccountContact;

                if ( l_objAccountContact != null )
                {
                    // A new contact component receives the forwarding address. The steps after it
                    // run in order, each only while everything before it succeeded.
                    IAccountContact l_objAccForwardingContact = NewComponent( m_ACCOUNTCONTACTMoniker, CurrentUser ) as IAccountContact;

                    l_enmResult += FillForwardingAddress( l_objAccForwardingContact );

                    if ( l_enmResult.IsSuccess )
                    {
                        // FillAccount is given the identity key of the account that belongs to the
                        // account contact.
                        l_enmResult += FillAccount( l_objAccountContact.Account.Identity.IdentityKey );
                    }

                    if ( l_enmResult.IsSuccess )
                    {
                        // Blanks the contact's address and phone details when the user is not
                        // staying in the area; see ClearForwardingContactInformation.
                        l_enmResult += this.ClearForwardingContactInformation( l_objAccountContact );
                    }

                    if ( l_enmResult.IsSuccess )
                    {
                        // The quantity table comes from page state and is passed on as null when
                        // none was saved under that key.
                        DataTable l_dtblQuantityCountValue = this.GetStateValue( m_SVQuantityTable ) as DataTable;

                        bool l_bAllowWaiveServices = NullDefault.BoolDefault;
                        bool l_bCopyPropertyVacancyInfo = NullDefault.BoolDefault;

                        object l_objSelectedValuesStatusArray = this.GetStateValue( m_SVSELECTEDVALUESSTATUSArray );
                        if ( l_objSelectedValuesStatusArray != null )
                        {
                            int[] l_arrSelectedValuesStatus = l_objSelectedValuesStatusArray as int[];

                            if ( l_arrSelectedValuesStatus != null )
                            {
                                // Waiving services is allowed when the user is staying in the area
                                // and creating an account. Copying property vacancy info
                                // additionally needs CopyContacts. Both flags default to false.
                                if ( l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] == m_YesLinkClicked )
                                {
                                    l_bAllowWaiveServices = true;
                                }

                                if ( l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CreateAccount )] == m_YesLinkClicked && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.CopyContacts )] == m_YesLinkClicked )
                                {
                                    l_bCopyPropertyVacancyInfo = true;
                                }
                            }
                        }
                        else
                        {
                            // A missing status array gives a critical failure, which skips
                            // ManageMoveOutAccount and closes the view with the error description.
                            l_enmResult += new Result( this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Critical, "Unable to retrieve value from Selected Values Status statevalue in OnSaveMoveOutAccount()." );
                        }

                        // Banking details are copied into the direct-debit component only when
                        // both it and the identity banking component exist; the direct-debit
                        // reference is passed on either way.
                        IAccountDirectDebit l_objAccDirectDebit = CompList.GetByID( m_ACCOUNTDIRECTDEBIT ) as IAccountDirectDebit;
                        if ( l_objAccDirectDebit != null )
                        {
                            IIdentityBanking l_objIdentityBanking = CompList.GetByID( m_IDENTITYBANKING ) as IIdentityBanking;
                            if ( l_objIdentityBanking != null )
                            {
                                l_enmResult += l_objAccDirectDebit.IdentityBankingInformation.CopyFrom( l_objIdentityBanking );
                            }
                        }


                        if ( l_enmResult.IsSuccess )
                        {
                            l_objAccount.MovedOutAccount.AccountKey = 1;
                            // Receives the contact of the account contact, the new forwarding
                            // contact and the move-out date taken from the contact's account,
                            // together with the flags worked out above.
                            l_enmResult += l_objAccount.ManageMoveOutAccount( l_dtblQuantityCountValue, l_objAccountContact.Contact, l_objAccForwardingContact, l_objAccountContact.Account.MoveOutDate, l_bAllowWaiveServices, l_objAccDirectDebit, l_bCopyPropertyVacancyInfo );
                        }
                    }

                    if ( l_enmResult.IsSuccess )
                    {
                        // Both branches close through OnCloseMoveOutAccount, which tells the
                        // account apart from the error text by its type.
                        l_enmResult += this.CloseModalView( "OnCloseMoveOutAccount", l_objAccount );
                    }
                    else
                    {
                        l_enmResult += this.CloseModalView( "OnCloseMoveOutAccount", l_enmResult.Description );
                    }
                }
                else
                {
                    l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Account Contact component is null in OnSaveMoveOutAccount()." );
                }
            }
            else
            {
                l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Account component is null in OnSaveMoveOutAccount()." );
            }

            return l_enmResult;
        }

        /// <summary>
        /// Clears the forwarding contact information.
        /// </summary>
        /// <param name="p_objAccountContact"></param>
        private Result ClearForwardingContactInformation( IAccountContact p_objAccountContact )
        {
            // Only when the StayingInArea entry holds the no marker are the contact's regular and
            // seasonal address, phone, fax, pager, mobile and e-mail fields set to the string
            // default. Every other case leaves the contact untouched, and the method always
            // returns Success.
            Result result = Result.Success;

            object l_objSelectedValuesStatusArray = this.GetStateValue( m_SVSELECTEDVALUESSTATUSArray );
            if ( l_objSelectedValuesStatusArray != null )
            {
                int[] l_arrSelectedValuesStatus = l_objSelectedValuesStatusArray as int[];

                if ( l_arrSelectedValuesStatus != null && l_arrSelectedValuesStatus[Converter.CastToInt( LinksClicked.StayingInArea )] == m_NoLinkClicked )
                {
                    p_objAccountContact.Contact.AddressLine1 = NullDefault.StringDefault;
                    p_objAccountContact.Contact.AddressLine2 = NullDefault.StringDefault;
                    p_objAccountContact.Contact.City = NullDefault.StringDefault;
                    p_objAccountContact.Contact.State = NullDefault.StringDefault;
                    p_objAccountContact.Contact.PostalCode = NullDefault.StringDefault;
                    p_objAccountContact.Contact.Country = NullDefault.StringDefault;
                    p_objAccountContact.Contact.DayPhone = NullDefault.StringDefault;
                    p_objAccountContact.Contact.EveningPhone = NullDefault.StringDefault;
                    p_objAccountContact.Contact.FaxNumber = NullDefault.StringDefault;
                    p_objAccountContact.Contact.PagerNumber = NullDefault.StringDefault;
                    p_objAccountContact.Contact.PagerPIN = NullDefault.StringDefault;
                    p_objAccountContact.Contact.MobileNumber = NullDefault.StringDefault;
                    p_objAccountContact.Contact.EMailAddress = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalAddressLine1 = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalAddressLine2 = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalCity = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalState = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalPostalCode = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalCountry = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalDayPhone = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalEveningPhone = NullDefault.StringDefault;
                    p_objAccountContact.Contact.SeasonalFaxNumber = NullDefault.StringDefault;
                }
            }

            return result;
        }

        /// <summary>
        /// Closes the modal window.
        /// </summary>
        /// <returns></returns>
        public Result OnCloseMoveOutAccount( params object[] p_objAccount )
        {
            // An IAccount argument closes the modal view as successful and passes its AccountKey.
            // Any other first argument is turned into a string and shown in an error message box
            // titled Move Out Account. With no arguments, nothing happens.
            Result l_enmResult = Result.Success;

            if ( p_objAccount != null && p_objAccount.Length > 0 )
            {
                if ( p_objAccount[0] is IAccount )
                {
                    l_enmResult += this.CloseModalView( true, ((IAccount)p_objAccount[0]).AccountKey );
                }
                else
                {
                    l_enmResult += base.OpenMessageBox( Converter.CastToString( p_objAccount[0] ), CmdShowMessageBox.MessageBoxType.ERROR, "Move Out Account", NullDefault.StringDefault, null, null );
                }
            }

            return l_enmResult;
        }

        /// <summary>
        /// Include Donation Check change event.
        /// </summary>
        /// <returns></returns>
        public Result OnIncludeDonationCheckChange()
        {
            // The checkbox value is cast directly to bool. When it is checked, the amount box is
            // enabled and, if its amount is at or below the decimal default, filled from the
            // donation setup. When it is unchecked, the amount is reset to 0 before the box is
            // disabled.
            Result l_enmResult = Result.Success;
            bool l_bEnableDisable = NullDefault.BoolDefault; 

            l_bEnableDisable = (bool) GetControlValueContaining( GetDecoratedName( "includeDonation" ) ); 

            if ( l_bEnableDisable )
            {

                l_enmResult += Page.AddCommand( new CmdSetControlAttribute( GetDecoratedName( "donationAmount" ), "enabled", l_bEnableDisable ) );

                decimal l_dcmDonationAmount = Converter.ConvertToDecimal( GetControlValueContaining( GetDecoratedName( "donationAmount" ) ) );

                // An amount already entered above the default is kept; only an amount at or below
                // it triggers the donation setup lookup.
                if ( l_dcmDonationAmount <= NullDefault.DecimalDefault )
                {
                    IDonationSetup l_objDonationSetup = (IDonationSetup)ServerApplication.NewComponent( "Welririx.Billing.DonationSetup", base.CurrentUser );

                    if ( l_objDonationSetup != null )
                    {
                        l_enmResult += l_objDonationSetup.GetDonationSetup();

                        // The setup amount replaces the box value only when it is above the
                        // decimal default, so a setup with no positive amount leaves the box as it
                        // was.
                        if ( l_objDonationSetup.DonationAmount > NullDefault.DecimalDefault )
                        {
                            l_enmResult += this.SetControlValueContaining( GetDecoratedName( "donationAmount" ), l_objDonationSetup.DonationAmount );
                        }
                    }
                    else
                    {
                        // A null donation setup component adds a critical result, but the amount
                        // box stays enabled.
                        l_enmResult += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "Donation Setup component is NULL in OnIncludeDonationChange()" );
                    }
                }
            }
            
            else
            {
                // The value is cleared first, and the disable command is added only if clearing
                // succeeded.
                l_enmResult += this.SetControlValueContaining( GetDecoratedName( "donationAmount" ), 0 );
                
                if ( l_enmResult.IsSuccess )
                {
                    l_enmResult += Page.AddCommand( new CmdSetControlAttribute( GetDecoratedName( "donationAmount" ), "enabled", l_bEnableDisable) );
                }
            }


            return l_enmResult;
        }

        #endregion


    }
}
