/*
 * Runs a move-out workflow inside a modal web page. InitView loads the contact for an account key,
 * opens the dialog and saves the page URL in state as a page-type marker. On the next load,
 * InitialLoad reads that marker and either loads, configures and renders the move-out setup, or
 * renders the confirmation details. Business components are created once in SetDefaultValues and
 * kept in CompList under string IDs, so later methods share the same instances by looking them up
 * by ID. Values saved with SaveStateValue last between requests until CleanUpStateSettings clears
 * them, and the validation helpers report problems through DisplayMessage and a by-ref flag.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.Resources;
using Welririx.Property;
using Welririx.SolidWasteManagement;
using System.Data.SqlClient;
using System.Data.OleDb;
namespace Welririx.Billing
{
	public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
	{
		/// <summary>
		/// PageUrl joins this with PagePath, and InitView saves this bare file name as the
		/// page-type marker that InitialLoad compares against.
		/// </summary>
		private const string m_PAGEURL = "ManageMoveOutAccount.aspx";
		/// <summary>
		/// When the saved page type equals this value, InitialLoad renders the confirmation details
		/// instead of the move-out setup.
		/// </summary>
		private const string m_CONFIRMATIONPageUrl = "MoveOutAccountConfirmation.aspx";

		/// <summary>
		/// Separate .aspx pages for changing the move-out and move-in dates; their dialog size and
		/// titles are declared further down.
		/// </summary>
		private const string m_MOVEOUTDATEPageUrl = "MoveOutAccountModifyMoveOutDate.aspx";
		private const string m_MOVETODATEPageUrl = "MoveOutAccountModifyMoveInDate.aspx";

		/// <summary>
		/// File names of the .ascx user controls that make up the sections of the move-out pages.
		/// </summary>
		private const string m_FORWARDINGCONTACTINFORMATIONPageUrl = "MoveOutAccountForwardingContactInformation.ascx";
		private const string m_MOVEINADDRESSPageUrl = "MoveOutAccountMoveInAddress.ascx";
		private const string m_SEARCHBYADDRESSPageUrl = "MoveOutAccountSearchByAddress.ascx";
		private const string m_ACCOUNTPREFERENCESPageUrl = "MoveOutAccountAccountPreferences.ascx";
		private const string m_CONFIRMCONTACTINFORMATIONPageUrl = "MoveOutAccountConfirmContactInformation.ascx";
		private const string m_FORWARDINGINFORMATIONPageUrl = "MoveOutAccountForwardingInformation.ascx";
		private const string m_MOVETOADDRESSALERTSPageUrl = "MoveOutAccountMoveToAddressAlerts.ascx";
		private const string m_OCCUPANTDETAILPageUrl = "MoveOutAccountOccupantType.ascx";
		private const string m_MOVEINDATEPageUrl = "MoveOutAccountMoveInDate.ascx";
		private const string m_OCCUPANTPROMPTPageUrl = "MoveOutAccountOccupantPrompt.ascx";
		private const string m_MOVEOUTINSTRUCTIONSPageUrl = "MoveOutAccountMoveOutInstructions.ascx";
		private const string m_NEWSERVICESPageUrl = "MoveOutAccountNewServices.ascx";
		private const string m_SEASONALADDRESSPageUrl = "MoveOutAccountSeasonalAddress.ascx";
		private const string m_SEASONALADDRESSHEADINGPageUrl = "MoveOutAccountSeasonalAddressHeading.ascx";

		/// <summary>
		/// m_SEASONALADDRESSPage below holds the same file name as m_SEASONALADDRESSPageUrl.
		/// </summary>
		private const string m_BLANKPageUrl = "MoveOutAccountBlank.ascx";
		private const string m_SEASONALADDRESSPage = "MoveOutAccountSeasonalAddress.ascx";
		/// <summary>
		/// State key under which InitView saves the current page URL; InitialLoad reads it to pick
		/// which page to build.
		/// </summary>
		private const string m_SVPAGEType = "PageType";

		/// <summary>
		/// State keys for a quantity table and added services; like every key this applet saves,
		/// they are cleared in CleanUpStateSettings.
		/// </summary>
		private const string m_SVQuantityTable = "QuantityCountDataTable";
		private const string m_SVServices = "AddedServices";


		/// <summary>
		/// Dialog size in pixels and title for the main move-out window.
		/// </summary>
		private const int m_MoveOutPageHeight = 350;
		private const int m_MoveOutPageWidth = 350;
		private const string m_MoveOutPageTitle = "Manage Move Out Account";

		/// <summary>
		/// Dialog size and title for the confirmation window.
		/// </summary>
		private const int m_CONFIRMWidth = 670;
		private const int m_CONFIRMHeight = 590;
		private const string m_CONFIRMATIONPageTitle = "Move Out Account - Confirmation";

		/// <summary>
		/// Dialog size for the date-change pages, shared by the move-out and move-in date titles
		/// below.
		/// </summary>
		private const int m_MOVEOUTDATEWidth = 400;
		private const int m_MOVEOUTDATEHeight = 256;
		private const string m_MOVEOUTDATEPageTitle = "Change Move Out Date";
		private const string m_MOVEINDATEPageTitle = "Change Move In Date";
		/// <summary>
		/// CompList IDs; SetDefaultValues registers components under these keys and the other
		/// methods fetch them with GetByID, so each key must match exactly between registration and
		/// lookup.
		/// </summary>
		private const string m_ADDRESSSERVICES = "AddressServiceCollection";
		private const string m_ACCOUNTCONTACT = "AccountContact";
		private const string m_MOVEOUTSETUP = "MoveOutSetup";
		private const string m_MOVEINSETUP = "MoveInSetup";
		private const string m_MOVEOUTHELPS = "MoveOutHelps";
		private const string m_ACCOUNTSERVICES = "AccountServiceCollection";
		private const string m_SERVICEOPTION = "ServiceOption";
		private const string m_MOVETOACCOUNT = "MoveToAccount";
		//moniker ids

		private const string m_ADDRESSSERVICESMoniker = "Welririx.Billing.AddressServiceCollection";
		private const string m_ACCOUNTCONTACTMoniker = "Welririx.Billing.AccountContact";
		/// <summary>
		/// Used twice: for the move-to account registered in SetDefaultValues, and for the
		/// temporary account that LoadAccountContact loads by key.
		/// </summary>
		private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
		private const string m_SENDBILLTOMoniker = "Welririx.Billing.SendBillTo";
		private const string m_ACCOUNTDIRECTDEBITSMoniker = "Welririx.Billing.AccountDirectDebitCollection";

		private const string m_SENDBILLTOSMoniker = "Welririx.Billing.SendBillToCollection";
		private const string m_ACCOUNTSERVICEMoniker = "Welririx.Billing.AccountService";
		private const string m_MOVEOUTSETUPMoniker = "Welririx.Billing.MoveOutSetup";
		private const string m_FORWARDINGADDRESSMoniker = "Welririx.Billing.ForwardingAddress";
		private const string m_MOVEOUTSETUPSMoniker = "Welririx.Billing.MoveOutSetupCollection";
		private const string m_MOVEOUTHELPSMoniker = "Welririx.Billing.MoveOutHelpCollection";
		private const string m_ACCOUNTSERVICESMoniker = "Welririx.Billing.AccountServiceCollection";
		private const string m_SERVICEFIELDMOVEOUTHELPSMoniker = "Welririx.Billing.ServiceFieldMoveOutHelpCollection";
		private const string m_ACCOUNTQUANTITYFIELDSMoniker = "Welririx.Billing.AccountQuantityFieldCollection";
		private const string m_ACCOUNTGARBAGEFIELDSMoniker = "Welririx.Billing.AccountGarbageFieldCollection";
		private const string m_QUANTITYFIELDMOVEOUTHELPSMoniker = "Welririx.Billing.QuantityFieldMoveOutHelpCollection";
		private const string m_GARBAGEFIELDMOVEOUTHELPSMoniker = "Welririx.Billing.GarbageFieldMoveOutHelpCollection";
		private const string m_SERVICEFIELDHELPSMoniker = "Welririx.Billing.ServiceFieldHelpCollection";
		private const string m_SERVICEFIELDRBOPTIONSMoniker = "Welririx.Billing.ServiceFieldRBOptionCollection";
        private const string m_SERVICEFIELDRBOPTIONHELPSMoniker = "Welririx.Billing.ServiceFieldRBOptionHelpCollection";
        private const string m_SERVICEFIELDMoniker = "Welririx.Billing.ServiceField";
		private const string m_QUANTITYFIELDSMoniker = "Welririx.Billing.QuantityFieldCollection";
		private const string m_QUANTITYFIELDHELPMoniker = "Welririx.Billing.QuantityFieldHelpCollection";
		private const string m_QUANTITYITEMSMoniker = "Welririx.Billing.QuantityItemCollection";
		private const string m_QUANTITYITEMHELPSMoniker = "Welririx.Billing.QuantityItemHelpCollection";
		private const string m_GARBAGEFIELDSMoniker = "Welririx.Billing.GarbageFieldCollection";
		private const string m_GARBAGEFIELDHELPMoniker = "Welririx.Billing.GarbageFieldHelpCollection";
		private const string m_GARBAGEITEMSMoniker = "Welririx.Billing.GarbageItemCollection";
		private const string m_GARBAGEITEMHELPSMoniker = "Welririx.Billing.GarbageItemHelpCollection";
		/// <summary>
		/// Solid-waste route monikers belong to the SolidWasteManagement namespace, not Billing.
		/// </summary>
		private const string m_SOLIDWASTEROUTEADDRESSMoniker = "Welririx.SolidWasteManagement.SolidWasteRouteAddress";
		private const string m_SOLIDWASTEROUTEMoniker = "Welririx.SolidWasteManagement.SolidWasteRoute";
		private const string m_GARBAGEFIELDMoniker = "Welririx.Billing.GarbageField";
		/// <summary>
		/// Address monikers come from the Property namespace.
		/// </summary>
		private const string m_ADDRESSALERTSMoniker = "Welririx.Property.AddressAlertCollection";
		private const string m_ACCOUNTSMoniker = "Welririx.Billing.AccountCollection";
		private const string m_RESPONSIBLEPARTYMoniker = "Welririx.Billing.ResponsibleParty";
		private const string m_MOVEINSETUPMoniker = "Welririx.Billing.MoveInSetup";
		private const string m_MOVEINSETUPSMoniker = "Welririx.Billing.MoveInSetupCollection";
		private const string m_ADDRESSMoniker = "Welririx.Property.Address";
		private const string m_MOVEINHELPSMoniker = "Welririx.Billing.MoveInHelpCollection";
		private const string m_KNOWLEDGEBASEMoniker = "Welririx.CRM.KnowledgeBase";
		private const string m_CALCDETAILSMoniker = "Welririx.Resources.RateTable.CalculationDetailCollection";


		//text line group area label IDs
		private const string m_MOVEOUTINSTRUCTIONSTITLEGroupArea = "gaMoveOutInstructionsTitle";
		/// <summary>
		/// IDs of the group areas, labels and text templates that build the move-out instructions
		/// section.
		/// </summary>
		private const string m_MOVEOUTINSTRUCTIONSGroupArea = "gaMoveOutInstructions";


		//text template IDs

		private const string m_MOVEOUTINSTRUCTIONSTextTemplate = "ttMoveOutInstructions";
		private const string m_MOVEOUTINSTRUCTIONSTITLELabel = "lblMoveOutInstructionsTitle";
		private const string m_MOVEOUTINSTRUCTIONSHELPLabel = "lblMoveOutInstructionsHelp";

		//group area IDs
		private const string m_MOVEOUTINSTRUCTIONSColorGroupArea = "cgaMoveOutInstructions";


		//Button IDs
		private const string m_MOVEOUTLEARNMOREButton = "btMoveOutLearnMore";





		/// <summary>
		/// Text template and label IDs for the service, quantity and garbage field lines in the
		/// instructions.
		/// </summary>
		private const string m_MOVEOUTSERVICEOPTIONSTextTemplate = "ttMoveOutInstructionServiceOptionsText";


		private const string m_MOVEOUTINSTRUCTIONSTEXTLabel = "lblMoveOutInstructionsText";
		private const string m_SERVICEFIELDTextTemplate = "ttInstructionsServiceField";
		private const string m_SERVICEFIELDLabel = "lblInstructionsServiceField";
		private const string m_SERVICEFIELDHelpLabel = "lblInstructionsServiceFieldHelp";
		private const string m_INSTRUCTIONSBLANKLINELabel = "lblInstructionsBlankLine";
		private const string m_QUANTITYFIELDBLANKLINELabel = "lblInstructionsQuantityFieldBlankLine";
		private const string m_QUANTITYFIELDTextTemplate = "ttInstructionsQuantityField";

		private const string m_QUANTITYFIELDLabel = "lblInstructionsQuantityField";
		private const string m_QUANTITYFIELDHelpLabel = "lblInstructionsQuantityFieldHelp";

		private const string m_GARBAGEFIELDBLANKLINELabel = "lblInstructionsGarbageFieldBlankLine";
		private const string m_GARBAGEFIELDTextTemplate = "ttInstructionsGarbageField";
		private const string m_GARBAGEFIELDLabel = "lblInstructionsGarbageField";
		private const string m_GARBAGEFIELDHelpLabel = "lblInstructionsGarbageFieldHelp";
		/// <summary>
		/// Label showing the date on the confirmation page.
		/// </summary>
		private const string m_CONFIRMATIONDATELabel = "lblConfirmationDate";


		//group area IDs
		private const string m_CONFIRMATIONGroupArea = "gaConfirmation";
		/// <summary>
		/// Group area and label IDs for the parts of the confirmation page.
		/// </summary>
		private const string m_MOVEOUTMAILINGADDRESSGroupArea = "gaMoveOutMailingAddress";
		private const string m_CONFIRMATION3GroupArea = "gaConfirmation3";
		private const string m_CONFIRMATIONPART3Label = "lblConfirmationPart3";
		private const string m_CONFIRMATIONNAMELabel = "lblConfirmationName";
		private const string m_CONFIRMATIONMESSAGELabel = "lblConfirmationMessage";
		private const string m_MOVEINCONFIRMATIONGroupArea = "gaMoveInConfirmation";
		private const string m_MOVEOUTADDRESSGroupArea = "gaMoveOutAddress";
		private const string m_MOVEINCONFIRMATIONADDRESSGroupArea = "gaMoveInConfirmationAddress";

		private const string m_STAYINGINAREAPROMPTGroupArea = "gaStayingInAreaPrompt";
		private const string m_UCCCONTAINERGroupArea = "gaUCCContainer";
		private const string m_FORWARDINGCONTACTINFORMATIONHEADINGGroupArea = "gaForwardingContactInformationHeading";
		private const string m_CONFIRMCONTACTINFORMATIONHEADINGGroupArea = "gaConfirmContactInformationHeading";
		private const string m_ACCOUNTPREFERENCESHEADINGGroupArea = "gaAccountPreferencesHeading";
		private const string m_FORWARDINGINFORMATIONGroupArea = "gaForwardingInformationHeading";
		private const string m_ACCOUNTPREFERENCESPROMPTGroupArea = "gaAccountPreferencesPrompt";
		private const string m_FORWARDINGINFORMATIONPROMPTGroupArea = "gaForwardingInformationPrompt";
		private const string m_FORWARDINGINFORMATIONOPTIONSGroupArea = "gaForwardingInformation";
		private const string m_MOVETOADDRESSPROMPTHEADINGGroupArea = "gaMoveToAddressPromptHeading";
		private const string m_MOVEINDATEGroupArea = "gaMoveInDate";
		private const string m_MOVETOADDRESSGroupArea = "gaMoveToAddressAlerts";
		private const string m_MOVEOUTDATEGroupArea = "gaMoveOutDate";
		private const string m_CREATEACCOUNTPROMPTGroupArea = "gaMoveInAddressPromptHeading";
		private const string m_BRINGFORWARDCONTACTSGroupArea = "gaBringForwardAllContacts";

		//label IDs
		private const string m_MOVEOUTADDRESSLabel = "lblMoveOutAddress";
		/// <summary>
		/// Label IDs for the headings and prompts of each move-out section.
		/// </summary>
		private const string m_STAYINGINAREAPROMPTLabel = "lblStayingInAreaPrompt";
		private const string m_FORWARDINGCONTACTINFORMATIONTITLELabel = "lblForwardingContactInformationTitle";
		private const string m_CONFIRMCONTACTINFORMATIONTITLELabel = "lblConfirmContactInformationTitle";
		private const string m_ACCOUNTPREFERENCESTITLELabel = "lblAccountPreferencesTitle";
		private const string m_FORWARDINGINFORMATIONTITLELabel = "lblForwardingInformationTitle";
		private const string m_ACCOUNTPREFERENCESPROMPTTITLELabel = "lblAccountPreferencesPromptTitle";
		private const string m_FORWARDINGINFORMATIONPROMPTTITLELabel = "lblForwardingInformationPromptTitle";
		/// <summary>
		/// The two radio buttons that offer the forwarding-information options.
		/// </summary>
		private const string m_FORWARDINGINFORMATIONOPTION1RadioButton = "rbForwardingInformationOption1";
		private const string m_FORWARDINGINFORMATIONOPTION2RadioButton = "rbForwardingInformationOption2";
		private const string m_MOVETOADDRESSPROMPTHEADINGLabel = "lblMoveToAddressPromptHeading";
		private const string m_OCCUPANTMESSAGELabel = "lblOccupantMessage";
		private const string m_CREATEACCOUNTPROMPTLabel = "lblMoveInAddressPromptHeading";
		private const string m_BRINGFORWARDCONTACTSPROMPTLabel = "lblBringForwardContacts";

		//edit box IDs
		private const string m_MOVEOUTDATEEditBox = "ebMoveOutDate";
		/// <summary>
		/// ValidateMoveOutDate reads the move-out box through GetControlValueContaining, which
		/// matches controls by this ID, and also passes the ID to DisplayMessage with the
		/// RequiredMoveOutDate message.
		/// </summary>
		private const string m_MOVEINDATEEditBox = "ebMoveInDate";

		//text template IDs
		private const string m_CREATEACCOUNTTextTemplate = "ttCreateAccount";
		private const string m_BRINGFORWARDCONTACTSTextTemplate = "ttBringForwardContacts";
		private const string m_STAYINGINAREATextTemplate = "ttStayingInArea";
		private const string m_OCCUPANTPROMPTTextTemplate = "ttOccupantPrompt";
		private const string m_FORWARDINGCONTACTINFORMATIONHEADINGTextTemplate = "ttForwardingContactInformationHeading";
		private const string m_CONFIRMCONTACTINFORMATIONHEADINGTextTemplate = "ttConfirmContactInformationHeading";
		private const string m_ACCOUNTPREFERENCESHEADINGTextTemplate = "ttAccountPreferencesHeading";
		private const string m_FORWARDINGINFORMATIONHEADINGTextTemplate = "ttForwardingInformationHeading";
		private const string m_ACCOUNTPREFERENCESPROMPTTextTemplate = "ttAccountPreferencesPrompt";
		private const string m_FORWARDINGINFORMATIONPROMPTTextTemplate = "ttForwardingInformationPrompt";
		private const string m_MOVETOADDRESSPROMPTHEADINGTextTemplate = "ttMoveToAddressPromptHeading";
		private const string m_OCCUPANTMESSAGETextTemplate = "ttOccupantMessage";

		//labels		
		private const string m_YESSTAYINGINAREALabel = "lblYesStayingInArea";
		private const string m_NOSTAYINGINAREALabel = "lblNoStayingInArea";

		//labels		
		private const string m_OCCUPANTPROMPTOWNERLabel = "lblOccupantPromptOwner";
		private const string m_OCCUPANTPROMPTTENANTLabel = "lblOccupantPromptTenant";
		private const string m_YESCREATEACCOUNTLabel = "lblYesCreateAccount";
		private const string m_YESACCOUNTPREFERENCESLabel = "lblYesAccountPreferences";
		private const string m_CANCELDIRECTDEBITACCOUNTPREFERENCESLabel = "lblCancelDirectDebitAccountPreferences";
		private const string m_NOCREATEACCOUNTLabel = "lblNoCreateAccount";
		private const string m_YESBRINGFORWARDCONTACTSLabel = "lblYesBringForwardContacts";
		private const string m_NOBRINGFORWARDCONTACTSLabel = "lblNoBringForwardContacts";
		private const string m_MOVEOUTHELPLabel = "lblMoveOutHelp";
		private const string m_MOVEINHELPLabel = "lblMoveInHelp";
		/// <summary>
		/// Edit box ID for the day phone on the contact section.
		/// </summary>
		private const string m_CCIDAYPHONEEditBox = "ebCIDayPhone";
		private const string m_SEASONALADDRESSHEADINGTextTemplate = "ttSeasonalAddressHeading";
		private const string m_SEASONALADDRESSTITLELabel = "lblSeasonalAddressTitle";
		private const string m_CLEARLabel = "lblClear";
		private const string m_SEASONALADDRESSHEADINGPage = "MoveOutAccountSeasonalAddressHeading.ascx";

		/// <summary>
		/// Edit box IDs for the start and end dates of a seasonal address.
		/// </summary>
		private const string m_SAEFFECTIVEFROMEditBox = "ebSAEffectiveFrom";
		private const string m_SAEFFECTIVETOEditBox = "ebSAEffectiveTo";

		private const string m_OWNERPROVIDEDSERVICES = "lblOwnerProvidedServices";
		private const string m_OWNERSERVICESMESSAGE = "lblOwnerServicesMessage";
		//user control IDs

		private const string m_MOVETOADDRESSTextTemplate = "ttMoveToAddress";
		private const string m_OCCUPANTDETAILSTextTemplate = "ttOccupantDetails";

		/// <summary>
		/// IDs of the user-control containers on the page.
		/// </summary>
		private const string m_ADDRESSALERTSUserControl = "UCCAddressAlerts";
		private const string m_OCCUPANTMESSAGEUserControl = "UCCOccupantMessage";
		private const string m_TENANTOROWNERUserControl = "UCCTenantOrOwner";
		private const string m_MoveOutAccountUCC1 = "UCC1";
		private const string m_MoveOutAccountUCC3 = "UCC3";
		private const string m_MoveOutAccountUCC2 = "UCC2";
		private const string m_MoveOutAccountUCC6 = "UCC6";
		private const string m_MoveOutAccountUCC5 = "UCC5";
		private const string m_MoveOutAccountUCC7 = "UCC7";
		private const string m_MoveOutAccountUCC4 = "UCC4";
		private const string m_MoveOutAccountUCC8 = "UCC8";
		private const string m_MoveOutAccountUCC9 = "UCC9";
		private const string m_MoveOutAccountUCC10 = "UCC10";
		private const string m_MoveOutAccountUCC11 = "UCC11";

		private const string m_SEASONALADDRESSUserControl = "UCCSeasonalAddress";
		private const string m_SEASONALADDRESSHEADINGUserControl = "UCCSeasonalAddressHeading";

		//line IDs

		private const string m_SPACERLabel = "lblSpacer";
		private const string m_OCCUPANTPROMPTTEXTLabel = "lblOccupantPromptText";

		private const string m_OCCUPANTPROMPTLabel = "lblOccupantPrompt";

		private const string m_ADDRESSACCOUNTFIELDSMoniker = "Welririx.Billing.AddressAccountFields";

		/// <summary>
		/// The group area ID keeps its spelling as written; it must match the page markup exactly.
		/// </summary>
		private const string m_BUSINESSTYPEGroupArea = "gaBuisinessType";
		private const string m_BUSINESSTYPEEditBox = "ebBusinessType";
		/// <summary>
		/// Holds the same moniker string as m_QUANTITYFIELDSMoniker.
		/// </summary>
		private const string m_QUANTITYFIELDMoniker = "Welririx.Billing.QuantityFieldCollection";
		private const string m_IDENTITYBANKINGMoniker = "Welririx.Resources.IdentityBanking";
		private const string m_ACCOUNTDIRECTDEBITMoniker = "Welririx.Billing.AccountDirectDebit";
		/// <summary>
		/// User control and CompList IDs for the direct-debit part of the account preferences.
		/// </summary>
		private const string m_DirectDebitPageDetail = "MoveOutAccountDirectDebitPageDetail.ascx";
		private const string m_IDENTITYBANKING = "IdentityBanking";
		private const string m_ACCOUNTDIRECTDEBIT = "AccountDirectDebit";

		/// <summary>
		/// Labels for the direct-debit choices.
		/// </summary>
		private const string m_DirectDebitNo = "lblDirectDebitNo";
		private const string m_DirectDebitYes = "lblDirectDebitYes";
		private const string m_DirectDebitPrevious = "lblDirectDebitPrevious";

		/// <summary>
		/// State key for an int array indexed by LinksClicked values; each slot holds
		/// m_NoLinkClicked or m_YesLinkClicked, and ValidateMoveInAddress reads the StayingInArea
		/// slot.
		/// </summary>
		private const string m_SVSELECTEDVALUESSTATUSArray = "arrSelectedValuesStatus";
		/// <summary>
		/// Link-click values stored in the selected-values array: 0 means not chosen, 1 means the
		/// yes link was clicked.
		/// </summary>
		private const int m_NoLinkClicked = 0;
		private const int m_YesLinkClicked = 1;
		/// <summary>
		/// Occupant choice codes, which also use 0 for nothing chosen, with 1 for owner and 2 for
		/// tenant.
		/// </summary>
		private const int m_OwnerSelected = 1;
		private const int m_TenantSelected = 2;
		private const int m_NoOwnerOrTenantSelected = 0;

		/// <summary>
		/// Builds the page address from PagePath; for a PagePath of "/Billing" it returns
		/// "/Billing/ManageMoveOutAccount.aspx".
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/" + m_PAGEURL;
			}
		}


		/// <summary>
		/// Reads the state entry and returns NullDefault.StringDefault when nothing has been saved;
		/// CleanUpStateSettings clears the entry under the same literal key.
		/// </summary>
		private string CheckContinueMethod
		{
			get
			{
				if (this.GetStateValue("CheckContinueMethod") != null)
				{
					return (string)this.GetStateValue("CheckContinueMethod");
				}
				else
				{
					return NullDefault.StringDefault;
				}
			}
			set
			{
				this.SaveStateValue("CheckContinueMethod", value);
			}
		}

		/// <summary>
		/// Creates components only when the base defaults succeed. A null MoveOutSetup,
		/// MoveInSetup, AccountContact or move-to Account adds a NULLComponent error. Null help,
		/// service, address-service, direct-debit and identity-banking components are skipped
		/// without any error. Errors are added with += and do not stop the other components from
		/// being created.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result += base.SetDefaultValues();

			if (result.IsSuccess)
			{
				IMoveOutSetup moveOutSetup = this.NewComponent(m_MOVEOUTSETUPMoniker, this.CurrentUser) as IMoveOutSetup;
				if (moveOutSetup != null)
				{
					this.CompList.Add(moveOutSetup, m_MOVEOUTSETUP);
				}
				else
				{
					result += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutSetup component in SetDefaultValues().");
				}
				IMoveInSetup moveInSetup = this.NewComponent(m_MOVEINSETUPMoniker, this.CurrentUser) as IMoveInSetup;
				if (moveInSetup != null)
				{
					this.CompList.Add(moveInSetup, m_MOVEINSETUP);
				}
				else
				{
					result += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveInSetup component in SetDefaultValues().");
				}
				// Optional component: if it cannot be created it is left out of CompList without
				// an error, so any lookup of it later returns nothing.
				IMoveOutHelpCollection moveOutHelps = this.NewComponent(m_MOVEOUTHELPSMoniker, this.CurrentUser) as IMoveOutHelpCollection;
				if (moveOutHelps != null)
				{
					this.CompList.Add(moveOutHelps, m_MOVEOUTHELPS);
				}

				IAccountContact acontact = this.NewComponent(m_ACCOUNTCONTACTMoniker, this.CurrentUser) as IAccountContact;
				if (acontact != null)
				{
					this.CompList.Add(acontact, m_ACCOUNTCONTACT);
				}
				else
				{
					result += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutSetup component in SetDefaultValues().");
				}

				// A new, unloaded account kept as the move-to account; ValidateMoveInAddress
				// treats its AddressKey of 1 or less as no address chosen yet.
				IAccount moveToAccount = this.NewComponent(m_ACCOUNTMoniker, this.CurrentUser) as IAccount;
				if (moveToAccount != null)
				{
					this.CompList.Add(moveToAccount, m_MOVETOACCOUNT);
				}
				else
				{
					result += new Result(this, ManageMoveOutAccountApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutSetup component in SetDefaultValues().");
				}

				IAccountServiceCollection accountServices = this.NewComponent(m_ACCOUNTSERVICESMoniker, this.CurrentUser) as IAccountServiceCollection;
				if (accountServices != null)
				{
					this.CompList.Add(accountServices, m_ACCOUNTSERVICES);
				}

				IAddressServiceCollection addressServices = this.NewComponent(m_ADDRESSSERVICESMoniker, this.CurrentUser) as IAddressServiceCollection;
				if (addressServices != null)
				{
					this.CompList.Add(addressServices, m_ADDRESSSERVICES);
				}

				IAccountDirectDebit directDebit = this.NewComponent(m_ACCOUNTDIRECTDEBITMoniker, this.CurrentUser) as IAccountDirectDebit;
				if (directDebit != null)
				{
					this.CompList.Add(directDebit, m_ACCOUNTDIRECTDEBIT);
				}

				IIdentityBanking identityBanking = this.NewComponent(m_IDENTITYBANKINGMoniker, this.CurrentUser) as IIdentityBanking;
				if (identityBanking != null)
				{
					this.CompList.Add(identityBanking, m_IDENTITYBANKING);
				}

			}

			return result;
		}

		/// <summary>
		/// Calls the base cleanup first, then clears every state key this applet saves; a new state
		/// key added elsewhere needs clearing here as well.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue(m_SVQuantityTable);
			this.ClearStateValue(m_SVPAGEType);
			this.ClearStateValue(m_SVServices);
			this.ClearStateValue(m_SVSELECTEDVALUESSTATUSArray);
			this.ClearStateValue("CheckContinueMethod");            
		}

		/// <summary>
		/// On a successful contact load, opens the 880 by 786 dialog and then saves the page-type
		/// marker whatever OpenModalWindow returned; on failure it adds a FAILEDLoad error and
		/// opens nothing.
		/// </summary>
		public Result InitView(int p_iAccountKey)
		{
			Result result = Result.Success;

			result += LoadAccountContact(p_iAccountKey);

			if (result.IsSuccess)
			{
				result += this.OpenModalWindow(this.PageUrl, 880, 786, "Move Out Account");

				this.SaveStateValue(m_SVPAGEType, m_PAGEURL);
			}
			else
			{
				result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load Address class in InitView().");
			}

			return result;
		}

		/// <summary>
		/// Loads the registered AccountContact. A key equal to NullDefault.IntDefault loads the
		/// contact with whatever keys it already holds; any other key first loads that account. If
		/// no contact is registered, it returns Success with nothing loaded, so InitView still
		/// opens the window.
		/// </summary>
		private Result LoadAccountContact(int p_iAccountKey)
		{
			Result result = Result.Success;

			IAccountContact acontact = this.CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;

			if (acontact != null)
			{
				if (p_iAccountKey != NullDefault.IntDefault)
				{
					IAccount account = this.NewComponent(m_ACCOUNTMoniker, this.CurrentUser) as IAccount;

					if (account != null)
					{
						// The key must be set before LoadByKey; if that load fails, the contact is
						// not touched and the failure is returned.
						account.AccountKey = p_iAccountKey;

						result += account.LoadByKey();

						if (result.IsSuccess)
						{
							// Points the contact at the account's responsible party and at the
							// account itself, so its Load reads that pair.
							acontact.Identity.IdentityKey = account.ResponsibleParty.IdentityKey;

							acontact.Account.AccountKey = account.AccountKey;

							result += acontact.Load();
						}
					}
				}
				else
				{
					result += acontact.Load();
				}
			}
			return result;
		}
		/// <summary>
		/// Expects InitView to have saved the page type, because Equals is called on the stored
		/// value. A value matching neither known page renders nothing and returns the base result.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result += base.InitialLoad();

			if (result.IsSuccess)
			{
				object pageType = this.GetStateValue(m_SVPAGEType);

				if (pageType.Equals(m_PAGEURL))
				{
                    IMoveOutSetup moveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
                    IAccountContact contact = this.CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
                    // If either component is missing from CompList, no setup step runs and the
                    // result stays a success.
                    if (moveOutSetup != null && contact != null)
					{
						// Stays true unless the occupant is a builder; it is passed to
						// RenderMoveOutSetup.
						bool stayingInAreaChanged = true;

						if (result.IsSuccess)
						{
							result += this.LoadMoveOutSetup(moveOutSetup);
						}

						if (result.IsSuccess)
						{
							// ToUpper makes the match case-insensitive, so "Builder" or "builder"
							// both turn off the staying-in-area default.
							if (contact.Account.Occupant.ToUpper().Equals("BUILDER"))
							{
								stayingInAreaChanged = false;
								moveOutSetup.StayInAreaDefault = false;
							}
						}

						if (result.IsSuccess)
						{
							// Runs after the builder override so the configuration sees that
							// default. Each step here runs only while every earlier step has
							// succeeded: load, override, configure, load move-in setup, then
							// render.
							result += this.SetDefaultMoveOutSetupConfiguration(moveOutSetup);
						}

						if (result.IsSuccess)
						{
							result += this.LoadMoveInSetup();
						}

						if (result.IsSuccess)

						{
							result += this.RenderMoveOutSetup(moveOutSetup, stayingInAreaChanged);
						}
					}
				}
				else if (pageType.Equals(m_CONFIRMATIONPageUrl))
				{
                    // The confirmation page skips the setup steps and only renders its details.
                    result += RenderConfirmationPageDetails();
				}
			}

			return result;
		}

         
		/// <summary>
		/// Can only clear the flag, never set it. The flag is cleared when the saved array marks
		/// StayingInArea as yes and the move-to account's AddressKey is 1 or less. For example, a
		/// slot value of 1 with AddressKey 0 gives false and the RequiredMoveOutAddress message.
		/// The message also shows whenever the caller passed false in.
		/// </summary>
		private Result ValidateMoveInAddress(
			ref bool p_bMoveInAddress)
		{
			Result result = Result.Success;

			object selectedValuesStatus = this.GetStateValue(m_SVSELECTEDVALUESSTATUSArray);
			if (selectedValuesStatus != null)
			{
				// The as cast gives null if something other than an int array was saved, and then
				// the check is skipped.
				int[] arrayLinksClicked = selectedValuesStatus as int[];
				if (arrayLinksClicked != null && arrayLinksClicked[(int)LinksClicked.StayingInArea] == m_YesLinkClicked)
				{
					IAccount moveToAccount = CompList.GetByID(m_MOVETOACCOUNT) as IAccount;
                    if (moveToAccount != null && moveToAccount.Address.AddressKey <= 1)
					{
						p_bMoveInAddress = false;
					}
				}
			}
			if (!p_bMoveInAddress)
			{
				result += this.DisplayMessage("RequiredMoveOutAddress", NullDefault.StringDefault);
			}

			return result;
		}

		/// <summary>
		/// A missing control value leaves the caller's flag as it was. Otherwise the flag is true
		/// only when the date differs from NullDefault.DateTimeDefault, and the value is copied
		/// onto the contact's account either way.
		/// </summary>
		private Result ValidateMoveOutDate(
			ref bool p_bMoveOutDate)
		{
            Result result = Result.Success;

            object dateTime = GetControlValueContaining(m_MOVEOUTDATEEditBox);
            if (dateTime != null)
            {
                // Convert.ToDateTime accepts a DateTime or a date string; the default date gives
                // false and causes the RequiredMoveOutDate message below.
                p_bMoveOutDate = System.Convert.ToDateTime(dateTime) == NullDefault.DateTimeDefault ? false : true;
                var accountContact = this.CompList.GetByID(m_ACCOUNTCONTACT) as IAccountContact;
                if (accountContact != null)
                {
                    // This direct cast works only when the control returns a boxed DateTime,
                    // unlike the Convert call above.
                    accountContact.Account.MoveOutDate = ((DateTime)dateTime);
                }
            }

			if (!p_bMoveOutDate)
			{
                result += this.DisplayMessage("RequiredMoveOutDate", m_MOVEOUTDATEEditBox);
			}

			return result;
		}

	}
}
