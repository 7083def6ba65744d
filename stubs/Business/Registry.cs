// Stand-in for the Welririx business layer (not to be had): registers each business component under its moniker.
using Welririx.AssetManagement;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.CRM;
using Welririx.Property;
using Welririx.Resources;
using Welririx.Resources.RateTable;
using Welririx.SolidWasteManagement;
using Welririx.WorkManagement;

namespace Welririx.Business
{
	public static class Registry
	{
		private static void Add<T>(string p_Moniker) where T : Component, new()
		{
			ServerApplication.Register(p_Moniker, u => new T { User = u });
		}

		private static void AddHelp(string p_Moniker, string p_Kind)
		{
			ServerApplication.Register(p_Moniker, u => new HelpCollection(p_Kind) { User = u });
		}

		public static void RegisterAll()
		{
			Add<Account>("Welririx.Billing.Account");
			Add<AccountCollection>("Welririx.Billing.AccountCollection");
			Add<AccountContact>("Welririx.Billing.AccountContact");
			Add<AccountDirectDebit>("Welririx.Billing.AccountDirectDebit");
			Add<AccountDirectDebitCollection>("Welririx.Billing.AccountDirectDebitCollection");
			Add<AccountGarbageFieldCollection>("Welririx.Billing.AccountGarbageFieldCollection");
			Add<AccountQuantityFieldCollection>("Welririx.Billing.AccountQuantityFieldCollection");
			Add<AccountService>("Welririx.Billing.AccountService");
			Add<AccountServiceCollection>("Welririx.Billing.AccountServiceCollection");
			Add<AccountServicePosition>("Welririx.Billing.AccountServicePosition");
			Add<AddressAccountFields>("Welririx.Billing.AddressAccountFields");
			Add<AddressServiceCollection>("Welririx.Billing.AddressServiceCollection");
			Add<DepositCharge>("Welririx.Billing.DepositCharge");
			Add<DirectDebitSetup>("Welririx.Billing.DirectDebitSetup");
			Add<DonationSetup>("Welririx.Billing.DonationSetup");
			Add<FeatureSwitches>("Welririx.Billing.FeatureSwitches");
			Add<FinalizeMoveOutRun>("Welririx.Billing.FinalizeMoveOutRun");
			Add<AccountContact>("Welririx.Billing.ForwardingAddress");
			Add<GarbageField>("Welririx.Billing.GarbageField");
			Add<GarbageFieldCollection>("Welririx.Billing.GarbageFieldCollection");
			AddHelp("Welririx.Billing.GarbageFieldHelpCollection", "GARBAGEFIELD");
			AddHelp("Welririx.Billing.GarbageFieldMoveOutHelpCollection", "GARBAGEFIELDMOVEOUT");
			Add<GarbageItemCollection>("Welririx.Billing.GarbageItemCollection");
			AddHelp("Welririx.Billing.GarbageItemHelpCollection", "GARBAGEITEM");
			Add<LineItemSetupCollection>("Welririx.Billing.LineItemSetupCollection");
			AddHelp("Welririx.Billing.MoveInHelpCollection", "MOVEIN");
			Add<MoveInSetup>("Welririx.Billing.MoveInSetup");
			Add<MoveInSetupCollection>("Welririx.Billing.MoveInSetupCollection");
			AddHelp("Welririx.Billing.MoveOutHelpCollection", "MOVEOUT");
			Add<MoveOutSetup>("Welririx.Billing.MoveOutSetup");
			Add<MoveOutSetupCollection>("Welririx.Billing.MoveOutSetupCollection");
			Add<QuantityFieldCollection>("Welririx.Billing.QuantityFieldCollection");
			AddHelp("Welririx.Billing.QuantityFieldHelpCollection", "QUANTITYFIELD");
			AddHelp("Welririx.Billing.QuantityFieldMoveOutHelpCollection", "QUANTITYFIELDMOVEOUT");
			Add<QuantityItemCollection>("Welririx.Billing.QuantityItemCollection");
			AddHelp("Welririx.Billing.QuantityItemHelpCollection", "QUANTITYITEM");
			Add<SendBillTo>("Welririx.Billing.SendBillTo");
			Add<SendBillToCollection>("Welririx.Billing.SendBillToCollection");
			Add<ServiceField>("Welririx.Billing.ServiceField");
			AddHelp("Welririx.Billing.ServiceFieldHelpCollection", "SERVICEFIELD");
			AddHelp("Welririx.Billing.ServiceFieldMoveOutHelpCollection", "SERVICEFIELDMOVEOUT");
			Add<ServiceFieldRBOptionCollection>("Welririx.Billing.ServiceFieldRBOptionCollection");
			AddHelp("Welririx.Billing.ServiceFieldRBOptionHelpCollection", "SERVICEFIELDRBOPTION");
			Add<LocationHistory>("Welririx.AssetManagement.LocationHistory");
			Add<KnowledgeBase>("Welririx.CRM.KnowledgeBase");
			Add<ServiceRequest>("Welririx.CRM.ServiceRequest");
			Add<ServiceRequestCollection>("Welririx.CRM.ServiceRequestCollection");
			Add<Address>("Welririx.Property.Address");
			Add<AddressAlertCollection>("Welririx.Property.AddressAlertCollection");
			Add<Contact>("Welririx.Resources.Contact");
			Add<IdentityBanking>("Welririx.Resources.IdentityBanking");
			Add<CalculationDetailCollection>("Welririx.Resources.RateTable.CalculationDetailCollection");
			Add<SolidWasteRoute>("Welririx.SolidWasteManagement.SolidWasteRoute");
			Add<SolidWasteRouteAddress>("Welririx.SolidWasteManagement.SolidWasteRouteAddress");
			Add<WorkOrder>("Welririx.WorkManagement.WorkOrder");
			Add<WorkOrderCollection>("Welririx.WorkManagement.WorkOrderCollection");
		}
	}
}
