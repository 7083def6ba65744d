// Stand-in for the Welririx business layer (not to be had): the interfaces of the business components, with only
// the members the applets use, in the namespaces the applets import.
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.CRM;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.Core.Business
{
	// A business component: it loads and saves itself.
	public interface IComponent
	{
		Result Clear();
		Result CopyFrom(object p_Source);
	}

	// A collection of components: enumerable, indexable and counted; Load reads it with its filters and order.
	public interface IComponentCollection : IEnumerable
	{
		int Count { get; }
		object this[int p_Index] { get; }
		Result Load();
		Result Clear();
		Result SetOrderBy(string p_Field, OrderByDirection p_Direction);
		Result SetOrderBy(object[] p_FieldAndDirection);
	}
}

namespace Welririx.Billing
{
	using Welririx.Core.Business;
	using Welririx.WorkManagement;

	public enum MoveOutStatus { None = 0, MoveOut = 1, Completed = 2, Exception = 3 }

	public enum BillingFeatureSwitches { DonationEnabled = 1 }

	// A code with its description (business type, hold reason, contact type).
	public interface ICodeValue
	{
		string Code { get; set; }
		string Description { get; set; }
	}

	// A text held by a setup (confirmation and occupant messages).
	public interface IText
	{
		string Text { get; set; }
	}

	public interface IEmployee
	{
		int EmployeeID { get; set; }
		string Name { get; set; }
	}

	public interface IIdentity
	{
		int IdentityKey { get; set; }
		string FullName { get; set; }
	}

	public interface IResponsibleParty
	{
		string ResponsibleParty { get; set; }
	}

	public interface IAccount : IComponent
	{
		int AccountKey { get; set; }
		string Number { get; set; }
		AccountStatus Status { get; set; }
		string Occupant { get; set; }
		string Customer { get; set; }
		DateTime MoveInDate { get; set; }
		DateTime MoveOutDate { get; set; }
		MoveOutStatus MoveOutStatus { get; set; }
		MoveOutExceptionType MoveOutException { get; set; }
		ICodeValue MoveOutAdministrativeHoldReason { get; }
		DateTime MoveOutAdministrativeHoldDateTime { get; set; }
		IEmployee MoveOutAdministrativeHoldBy { get; }
		bool HasFinalBill { get; set; }
		decimal DepositDemand { get; set; }
		bool IsLoaded { get; }
		IAddress Address { get; }
		ICodeValue BusinessType { get; }
		IIdentity ResponsibleParty { get; }
		IIdentity Identity { get; }
		IResponsibleParty CurrentResponsibleParty { get; }
		ISendBillTo CurrentSendBillTo { get; }
		IAccount MovedOutAccount { get; }
		IAccountServiceCollection AccountServices { get; }
		IAccountContactCollection Contacts { get; }
		IDepositChargeCollection DepositCharges { get; }
		Result LoadByKey();
		Result LoadLatestAccountOnAddress(int p_AddressKey, string p_Occupant);
		Result LoadSecondLatestAccountOnAddress(int p_AddressKey, string p_Occupant);
		Result LoadInitialDepositChargeSetups(ref ILineItemSetupCollection p_Setups);
		Result ManageMoveOutAccount(DataTable p_Quantities, IContact p_Contact, IAccountContact p_ForwardingContact, DateTime p_MoveOutDate, bool p_CreateAccount, IAccountDirectDebit p_DirectDebit, bool p_CopyContacts);
		Result ProcessModifyMoveOut(IAccountServiceCollection p_Services, DateTime p_MoveOutDate, IContact p_Contact);
		Result ProcessCancelMoveOut(IAccountServiceCollection p_Services, IContact p_Contact);
	}

	public interface IAccountCollection : IComponentCollection
	{
		Result LoadAccountOnAddress(int p_AddressKey, string p_Occupant, AccountStatus p_Status);
		Result LoadAccountForBusinessType(int p_AddressKey, string p_BusinessType);
	}

	public interface IAccountContact : IComponent
	{
		IAccount Account { get; set; }
		IContact Contact { get; set; }
		IIdentity Identity { get; }
		Result Load();
	}

	public interface IAccountContactCollection : IComponentCollection
	{
		Result CopyFrom(IAccountContactCollection p_Source);
	}

	public interface ISendBillTo : IComponent
	{
		int SendBillToKey { get; set; }
		string SendToLine1 { get; set; }
		string SendToLine2 { get; set; }
		string AddressLine1 { get; set; }
		string AddressLine2 { get; set; }
		string City { get; set; }
		string State { get; set; }
		string PostalCode { get; set; }
		string Country { get; set; }
		IContact AddressContact { get; }
		Result LoadByKey();
	}

	public interface IServiceDefinition
	{
		string Service { get; set; }
	}

	public interface IRequestType { int RequestTypeKey { get; set; } }
	public interface IActivityDefinition { int ActivityDefinitionKey { get; set; } }
	public interface IFormulaHandler { int HandlerKey { get; set; } }

	public interface IServiceOptionsBase : IComponent
	{
		int ServiceOptionsKey { get; set; }
		IServiceDefinition ServiceDefinition { get; }
		ServiceAvailability Availability { get; set; }
		ServiceDefinitionAssetType AssetType { get; set; }
		int TitleBarColor { get; set; }
		string MoveInNotes { get; set; }
		string MoveOutNotes { get; set; }
		string MoveInRequestText { get; set; }
		string MoveOutRequestText { get; set; }
		IRequestType MoveOutRequestType { get; }
		IActivityDefinition MoveOutWOActivity { get; }
		IKnowledgeBase MoveInKnowledgeBase { get; }
		IKnowledgeBase MoveOutKnowledgeBase { get; }
		bool IsMoveOutRequestDifferentFromMoveIn { get; set; }
		IFormulaHandler MoveInSrWoConditionFormula { get; }
		IFormulaHandler MoveOutSrWoConditionFormula { get; }
		IServiceField ServiceField1 { get; }
		IServiceField ServiceField2 { get; }
		IServiceField ServiceField3 { get; }
	}

	public interface IAddressServiceBase
	{
		IServiceOptionsBase ServiceOptions { get; }
	}

	public interface IAddressService : IAddressServiceBase, IComponent
	{
		int AddressServiceKey { get; set; }
		IAddress Address { get; }
		string MoveInInstructions { get; set; }
		double ServiceField1Value { get; set; }
		double ServiceField2Value { get; set; }
		double ServiceField3Value { get; set; }
		IAddressServicePositionCollection AddressServicePositions { get; }
	}

	public interface IAddressServiceCollection : IComponentCollection
	{
		int Address { get; set; }
		Result LoadAddressServices(int p_AssetType);
		Result LoadAddressServices(int p_AddressKey, bool p_Provided, bool p_Optional);
	}

	public interface IAddressServicePosition
	{
		int Position { get; set; }
		ServiceDefinitionAssetType AssetType { get; set; }
		IAddress Address { get; }
		double ConsumptionPercentage { get; set; }
		bool IsSubtractive { get; set; }
	}

	public interface IAddressServicePositionCollection : IComponentCollection { }

	public interface IAccountService : IAddressServiceBase, IComponent
	{
		int AccountServiceKey { get; set; }
		IAccount Account { get; }
		IAddressService AddressService { get; }
		DateTime StartDateTime { get; set; }
		DateTime StopDateTime { get; set; }
		double ServiceField1Value { get; set; }
		double ServiceField2Value { get; set; }
		double ServiceField3Value { get; set; }
		AccountServiceAction PerformAction { get; set; }
		bool IsRendered { get; set; }
		IAccountServicePositionCollection AccountServicePositions { get; }
		IAccountGarbageFieldCollection AccountGarbageFields { get; }
	}

	public interface IAccountServiceCollection : IComponentCollection
	{
		int Account { get; set; }
		int MaxRecords { get; set; }
		Result Add(IAccountService p_Service);
		Result LoadAccountServices(int p_AccountKey, DateTime p_MoveOutDate);
		Result LoadAccountServices(int p_AccountKey, bool p_Active, bool p_Stopped);
		Result GetAccountBasedServices(IAccount p_Account, string p_Occupant);
	}

	public interface IAccountServicePosition
	{
		int Position { get; set; }
		ServiceDefinitionAssetType AssetType { get; set; }
		IAddress Address { get; }
		double ConsumptionPercentage { get; set; }
		bool IsSubtractive { get; set; }
		Result CanEstimateReading(DateTime p_Date, ref bool p_CanEstimate);
		Result DoesReadingExistForDateRange(DateTime p_From, DateTime p_To, ref bool p_Exists);
		Result FindMoveOutReading(DateTime p_Date, ref bool p_Found);
	}

	public interface IAccountServicePositionCollection : IComponentCollection
	{
		Result Add(IAccountServicePosition p_Position);
	}

	public interface IServiceField : IComponent
	{
		int ServiceFieldKey { get; set; }
		string MoveInPrompt { get; set; }
		string MoveOutNotes { get; set; }
		Result Load();
		Result LoadByKey();
	}

	public interface IServiceFieldRBOption
	{
		int ServiceFieldRBOptionKey { get; set; }
		string OptionText { get; set; }
		double Value { get; set; }
		bool IsDefault { get; set; }
	}

	public interface IServiceFieldRBOptionCollection : IComponentCollection
	{
		int ServiceField { get; set; }
	}

	// The help links: a link text and the knowledge-base entry it opens.
	public interface IHelpLink
	{
		string HelpLinkText { get; set; }
		IKnowledgeBase KnowledgeBase { get; }
	}

	public interface IMoveOutHelp : IHelpLink { int MoveOutHelpKey { get; } }
	public interface IMoveInHelp : IHelpLink { int MoveInHelpKey { get; } }
	public interface IServiceFieldHelp : IHelpLink { int ServiceFieldHelpKey { get; } }
	public interface IServiceFieldMoveOutHelp : IHelpLink { int ServiceFieldMoveOutHelpKey { get; } }
	public interface IServiceFieldRBOptionHelp : IHelpLink { int ServiceFieldRBOptionHelpKey { get; } }
	public interface IQuantityFieldHelp : IHelpLink { int QuantityFieldHelpKey { get; } }
	public interface IQuantityFieldMoveOutHelp : IHelpLink { int QuantityFieldMoveOutHelpKey { get; } }
	public interface IQuantityItemHelp : IHelpLink { int QuantityItemHelpKey { get; } }
	public interface IGarbageFieldHelp : IHelpLink { int GarbageFieldHelpKey { get; } }
	public interface IGarbageFieldMoveOutHelp : IHelpLink { int GarbageFieldMoveOutHelpKey { get; } }
	public interface IGarbageItemHelp : IHelpLink { int GarbageItemHelpKey { get; } }

	public interface IMoveOutHelpCollection : IComponentCollection { Result LoadMoveOutHelp(MoveOutHelpLines p_Line); }
	public interface IMoveInHelpCollection : IComponentCollection { Result LoadMoveInHelp(MoveInHelpLines p_Line); }
	public interface IServiceFieldHelpCollection : IComponentCollection { int ServiceField { get; set; } }
	public interface IServiceFieldMoveOutHelpCollection : IComponentCollection { Result LoadServiceFieldMoveOutHelp(int p_ServiceFieldKey, MoveOutHelpLines p_Line); }
	public interface IServiceFieldRBOptionHelpCollection : IComponentCollection { int ServiceFieldRBOption { get; set; } }
	public interface IQuantityFieldHelpCollection : IComponentCollection { int QuantityField { get; set; } }
	public interface IQuantityFieldMoveOutHelpCollection : IComponentCollection { Result LoadQuantityFieldMoveOutHelp(int p_QuantityFieldKey, MoveOutHelpLines p_Line); }
	public interface IQuantityItemHelpCollection : IComponentCollection { int QuantityItem { get; set; } }
	public interface IGarbageFieldHelpCollection : IComponentCollection { int GarbageField { get; set; } }
	public interface IGarbageFieldMoveOutHelpCollection : IComponentCollection { Result LoadGarbageFieldMoveOutHelp(int p_GarbageFieldKey, MoveOutHelpLines p_Line); }
	public interface IGarbageItemHelpCollection : IComponentCollection { int GarbageItem { get; set; } }

	// What a quantity field and a garbage field have in common: how they prompt for their items.
	public interface IItemField
	{
		MoveInItemPromptType PromptType { get; set; }
		string MoveInPrompt { get; set; }
		string MoveOutNotes { get; set; }
		int MinimumQuantity { get; set; }
		int MaximumQuantity { get; set; }
		bool IsShowMinMaxRange { get; set; }
		string IncrementLinkText { get; set; }
		string DecrementLinkText { get; set; }
		string PostIncrementLinkText { get; set; }
		string TotalFieldText { get; set; }
	}

	public interface IQuantityField : IItemField { int QuantityFieldKey { get; set; } }

	public interface IGarbageField : IItemField
	{
		int GarbageFieldKey { get; set; }
		string PickupText { get; set; }
	}

	public interface IQuantityFieldCollection : IComponentCollection { int ServiceOptions { get; set; } }
	public interface IGarbageFieldCollection : IComponentCollection { int ServiceOptions { get; set; } }

	public interface IQuantityItem
	{
		int QuantityItemKey { get; set; }
		IQuantityField QuantityField { get; }
		string Title { get; set; }
		string RadioButtonText { get; set; }
		string NumericFieldText { get; set; }
		string IncrementLinkText { get; set; }
		string PostIncrementLinkText { get; set; }
		int MinumumQuantity { get; set; }
		int MaximumQuantity { get; set; }
		bool IsDefault { get; set; }
	}

	public interface IGarbageItem
	{
		int GarbageItemKey { get; set; }
		IGarbageField GarbageField { get; }
		string Description { get; set; }
		string RadioButtonText { get; set; }
		string NumericFieldText { get; set; }
		string IncrementLinkText { get; set; }
		string PostIncrementLinkText { get; set; }
		int MinimumQuantity { get; set; }
		int MaximumQuantity { get; set; }
		bool IsDefault { get; set; }
	}

	public interface IQuantityItemCollection : IComponentCollection { int QuantityField { get; set; } }
	public interface IGarbageItemCollection : IComponentCollection { int GarbageField { get; set; } }

	public interface IAccountQuantityField
	{
		int AccountQuantityFieldKey { get; set; }
		IAccountService AccountService { get; }
		IQuantityField QuantityField { get; }
		IQuantityItem QuantityItem { get; }
		int Quantity { get; set; }
	}

	public interface IAccountGarbageField
	{
		int AccountGarbageFieldKey { get; set; }
		IAccountService AccountService { get; }
		IGarbageField GarbageField { get; }
		IGarbageItem GarbageItem { get; }
		int Quantity { get; set; }
	}

	public interface IAccountQuantityFieldCollection : IComponentCollection { int AccountService { get; set; } }
	public interface IAccountGarbageFieldCollection : IComponentCollection { int AccountService { get; set; } }

	public interface IMoveOutSetup : IComponent
	{
		string MoveOutDatePrompt { get; set; }
		string StayInAreaPrompt { get; set; }
		bool StayInAreaDefault { get; set; }
		string MoveToAddressPrompt { get; set; }
		string CreateAccountPrompt { get; set; }
		bool CreateAccountDefault { get; set; }
		string MoveInDatePrompt { get; set; }
		string CopyContactsPrompt { get; set; }
		bool CopyContactsDefault { get; set; }
		string ForwardingInformationPrompt { get; set; }
		string DirectDebitPrompt { get; set; }
		string ConfirmationMessage { get; set; }
		bool ShowMoveInAddressAlerts { get; set; }
		bool ShowConfirmContactInformationSection { get; set; }
		MoveServiceCategory NewServiceFlag { get; set; }
		MoveServiceCategory MoveOutServiceInstructionFlag { get; set; }
		int MoveOutInstructionsSectionOrder { get; set; }
		int NewAccountServicesSectionOrder { get; set; }
		int ForwardingInformationSectionOrder { get; set; }
		int FowardingContactSectionOrder { get; set; }
		int ConfirmContactSectionOrder { get; set; }
		int AccountPreferencesSectionOrder { get; set; }
		int ModifyMoveOutContactSectionOrder { get; set; }
		int ModifyServicesSectionOrder { get; set; }
		int ModifyMaxIntervalForNewRequests { get; set; }
		IText ModifyConfirmationMessage { get; }
		int CancelConfirmContactSectionOrder { get; set; }
		int CancelServicesSectionOrder { get; set; }
		IText CancelConfirmationMessage { get; }
	}

	public interface IMoveOutSetupCollection : IComponentCollection { }

	public interface IMoveInSetup : IComponent
	{
		string MoveInDatePrompt { get; set; }
		string OccupantPrompt { get; set; }
		IText SecondOwnerMessage { get; }
		IText SecondTenantMessage { get; }
		IText TenantNoOwnerMessage { get; }
	}

	public interface IMoveInSetupCollection : IComponentCollection { }

	public interface IAccountDirectDebit : IComponent
	{
		IAccount Account { get; }
		DateTime TransmitDate { get; set; }
		IIdentityBanking IdentityBankingInformation { get; }
	}

	public interface IAccountDirectDebitCollection : IComponentCollection
	{
		Result LoadAccountDirectDebit(int p_AccountKey);
	}

	public interface IDirectDebitSetup : IComponent
	{
		int DirectDebitSetupKey { get; set; }
		int DirectDebitCycle1Day { get; set; }
		int DirectDebitCycle2Day { get; set; }
		int DirectDebitCycle3Day { get; set; }
		int DirectDebitCycle4Day { get; set; }
		Result Load(DBOperativeCollection p_Operatives);
	}

	public interface IDonationSetup
	{
		decimal DonationAmount { get; set; }
		Result GetDonationSetup();
	}

	public interface IFeatureSwitches
	{
		bool IsActivated { get; }
		Result LoadBySwitchType(BillingFeatureSwitches p_Switch);
	}

	public interface ILineItemSetup
	{
		int LineItemSetupKey { get; set; }
		decimal DefaultQuantity { get; set; }
		Result LoadByKey();
		Result CalculateInitialDepositCharge(IAccount p_NewAccount, IAccount p_OldAccount, ref double p_Value, ref string p_UnitOfMeasure, ref decimal p_Subtotal, ref Welririx.Resources.RateTable.ICalculationDetailCollection p_Details);
		Result RoundedAmount(double p_Amount, ref double p_Rounded);
	}

	public interface ILineItemSetupCollection : IComponentCollection { }

	public interface IDepositCharge
	{
		int DepositChargeKey { get; set; }
		IAccount Account { get; }
		ILineItemSetup LineItemSetup { get; }
		IEmployee ChargedBy { get; }
		DateTime ChargedDateTime { get; set; }
		double Quantity { get; set; }
		double Value { get; set; }
		string UnitOfMeasure { get; set; }
		decimal Subtotal { get; set; }
		decimal Amount { get; set; }
	}

	public interface IDepositChargeCollection : IComponentCollection
	{
		Result Add(IDepositCharge p_Charge);
		Result ManageDepositCharge(bool p_Waive, string p_Reason, Hashtable p_CalculationDetails);
	}

	public interface IAccountClass { bool IsBusiness { get; set; } }

	public interface IAddressAccountFields
	{
		IAccountClass AccountClass { get; }
		Result LoadAddressAccountFields(int p_AddressKey);
	}

	public interface IFinalizeMoveOutRun
	{
		object StartBy { get; set; }
		Result FinalizeMoveOut(IAccount p_Account, IMoveOutSetup p_MoveOutSetup);
	}
}

namespace Welririx.Property
{
	using Welririx.Core.Business;

	public interface IAddress : IComponent
	{
		int AddressKey { get; set; }
		IAddressAlertCollection Alerts { get; }
		Result Load();
		Result AsString(ref string p_Text);
		Result ConvertStreetToContactStrings(ref string p_Line1, ref string p_Line2);
		Result LoadAddressFields(ref AddressFields p_Fields);
	}

	public interface IUSAddress : IAddress
	{
		string StreetNumber { get; set; }
		string PreDirection { get; set; }
		string StreetName { get; set; }
		string Suffix { get; set; }
		string PostDirection { get; set; }
		string StreetSubDesignation { get; set; }
	}

	// The parts of an address by its country's form.
	public class AddressFields
	{
		public string AddressType;
		public string City;
		public string State;
		public string ZIP;
		public string Province;
		public string PostalCode;
		public string Town;
		public string County;
		public string PostCode;
		public string Suburb;
		public string CityName;
		public string TownShip;
		public string Country;
	}

	public interface IAlertDefinition { string Text { get; set; } }

	public interface IAddressAlert
	{
		int AddressAlertKey { get; set; }
		IAlertDefinition AlertDefinition { get; }
		DateTime EffectiveDate { get; set; }
		DateTime ExpireDate { get; set; }
	}

	public interface IAddressAlertCollection : IComponentCollection
	{
		int Address { get; set; }
	}
}

namespace Welririx.CRM
{
	using Welririx.Core.Business;

	public interface IKnowledgeBase : IComponent
	{
		int KnowledgeBaseKey { get; set; }
		Type Type { get; set; }
		string AttachedData { get; set; }
		string Text { get; set; }
		Result LoadByKey();
		string GetFilteredText();
	}

	public interface IServiceRequest : IComponent
	{
		int ServiceRequestNumber { get; set; }
		DateTime ScheduledStartDateTime { get; set; }
		DateTime ResolvedDateTime { get; set; }
		bool IsResolved { get; set; }
		Result LoadByKey();
	}

	public interface IServiceRequestCollection : IComponentCollection
	{
		Result Add(IServiceRequest p_Request);
		Result GetAllServiceRequests(int p_AccountKey, int p_AddressKey, int p_AssetKey, int p_RequestTypeKey);
	}
}

namespace Welririx.WorkManagement
{
	using Welririx.Core.Business;

	public interface IWorkOrder : IComponent
	{
		int WorkOrderNumber { get; set; }
		DateTime ScheduledDateTime { get; set; }
		DateTime CompletedDateTime { get; set; }
		bool IsCompleted { get; set; }
		Result LoadByKey();
	}

	public interface IWorkOrderCollection : IComponentCollection
	{
		Result Add(IWorkOrder p_WorkOrder);
		Result GetWorkOrders(int p_AddressKey, int p_AssetKey, int p_ActivityDefinitionKey);
	}
}

namespace Welririx.Resources
{
	using Welririx.Billing;
	using Welririx.Core.Business;

	public interface IContact : IComponent
	{
		int ContactKey { get; set; }
		IIdentity Identity { get; }
		ICodeValue ContactType { get; }
		string AddressLine1 { get; set; }
		string AddressLine2 { get; set; }
		string City { get; set; }
		string State { get; set; }
		string PostalCode { get; set; }
		string Country { get; set; }
		string DayPhone { get; set; }
		string EveningPhone { get; set; }
		string FaxNumber { get; set; }
		string PagerNumber { get; set; }
		string PagerPIN { get; set; }
		string MobileNumber { get; set; }
		string EMailAddress { get; set; }
		string SeasonalAddressLine1 { get; set; }
		string SeasonalAddressLine2 { get; set; }
		string SeasonalCity { get; set; }
		string SeasonalState { get; set; }
		string SeasonalPostalCode { get; set; }
		string SeasonalCountry { get; set; }
		string SeasonalDayPhone { get; set; }
		string SeasonalEveningPhone { get; set; }
		string SeasonalFaxNumber { get; set; }
		DateTime SeasonalEffectiveFrom { get; set; }
		DateTime SeasonalEffectiveTo { get; set; }
		Result LoadByKey();
	}

	public interface IIdentityBanking : IComponent
	{
		string BankRoutingNumber { get; set; }
	}
}

namespace Welririx.Resources.RateTable
{
	using Welririx.Core.Business;

	public interface ICalculationDetailCollection : IComponentCollection { }
}

namespace Welririx.AssetManagement
{
	public interface IAsset { int AssetKey { get; set; } }

	public interface ILocationHistory
	{
		IAsset Asset { get; }
		Result GetCurrentAsset(int p_AddressKey, int p_Position, int p_AssetType);
	}
}

namespace Welririx.SolidWasteManagement
{
	using Welririx.Core.Data;

	public interface IAddressKey { int AddressKey { get; set; } }
	public interface IRouteKey { int RouteKey { get; set; } }

	public interface ISolidWasteRouteAddress
	{
		IAddressKey AddressKey { get; }
		IRouteKey RouteKey { get; }
		Result Load(DBOperativeCollection p_Operatives);
	}

	public interface ISolidWasteRoute
	{
		int RouteKey { get; set; }
		bool isSunday { get; set; }
		bool isMonday { get; set; }
		bool isTuesday { get; set; }
		bool isWednesday { get; set; }
		bool isThursday { get; set; }
		bool isFriday { get; set; }
		bool isSaturday { get; set; }
		Result Load();
	}
}
