// Stand-in for the Welririx billing setups and smaller components (not to be had): the move-out and move-in setup
// (MOVEOUTSETUP, MOVEINSETUP), direct debits (ACCOUNTDIRECTDEBIT, DIRECTDEBITSETUP), donations, feature switches,
// deposits (LINEITEMSETUP, DEPOSITCHARGE), address account fields, asset location and solid-waste routes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Billing
{
	public class MoveOutSetup : RowComponent, IMoveOutSetup
	{
		private readonly TextValue m_ModifyConfirmation = new TextValue();
		private readonly TextValue m_CancelConfirmation = new TextValue();

		protected override string Table { get { return "MOVEOUTSETUP"; } }
		protected override string KeyColumn { get { return "MOVEOUTSETUPKEY"; } }

		public int MoveOutSetupKey { get; set; }
		public string MoveOutDatePrompt { get; set; }
		public string StayInAreaPrompt { get; set; }
		public bool StayInAreaDefault { get; set; }
		public string MoveToAddressPrompt { get; set; }
		public string CreateAccountPrompt { get; set; }
		public bool CreateAccountDefault { get; set; }
		public string MoveInDatePrompt { get; set; }
		public string CopyContactsPrompt { get; set; }
		public bool CopyContactsDefault { get; set; }
		public string ForwardingInformationPrompt { get; set; }
		public string DirectDebitPrompt { get; set; }
		public string ConfirmationMessage { get; set; }
		public bool ShowMoveInAddressAlerts { get; set; }
		public bool ShowConfirmContactInformationSection { get; set; }
		public MoveServiceCategory NewServiceFlag { get; set; }
		public MoveServiceCategory MoveOutServiceInstructionFlag { get; set; }
		public int MoveOutInstructionsSectionOrder { get; set; }
		public int NewAccountServicesSectionOrder { get; set; }
		public int ForwardingInformationSectionOrder { get; set; }
		public int FowardingContactSectionOrder { get; set; }
		public int ConfirmContactSectionOrder { get; set; }
		public int AccountPreferencesSectionOrder { get; set; }
		public int ModifyMoveOutContactSectionOrder { get; set; }
		public int ModifyServicesSectionOrder { get; set; }
		public int ModifyMaxIntervalForNewRequests { get; set; }
		public int CancelConfirmContactSectionOrder { get; set; }
		public int CancelServicesSectionOrder { get; set; }
		public IText ModifyConfirmationMessage { get { return m_ModifyConfirmation; } }
		public IText CancelConfirmationMessage { get { return m_CancelConfirmation; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_ModifyConfirmation.Text = Str(p_Row["MODIFYCONFIRMATIONMESSAGE"]) ?? "";
			m_CancelConfirmation.Text = Str(p_Row["CANCELCONFIRMATIONMESSAGE"]) ?? "";
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["MODIFYCONFIRMATIONMESSAGE"] = m_ModifyConfirmation.Text;
			p_Values["CANCELCONFIRMATIONMESSAGE"] = m_CancelConfirmation.Text;
		}

		// Without a key, the setup (there is one).
		public override Result Load()
		{
			if (MoveOutSetupKey != NullDefault.IntDefault)
				return LoadByKey();
			DataRow l_Row = Row("SELECT * FROM MOVEOUTSETUP ORDER BY MOVEOUTSETUPKEY");
			if (l_Row == null)
				return Result.NoDataFound;
			Fill(l_Row);
			return Result.Success;
		}
	}

	public class MoveOutSetupCollection : RowCollection<MoveOutSetup>, IMoveOutSetupCollection
	{
		protected override string Table { get { return "MOVEOUTSETUP"; } }
		protected override string DefaultOrder { get { return "MOVEOUTSETUPKEY"; } }
	}

	public class MoveInSetup : RowComponent, IMoveInSetup
	{
		private readonly TextValue m_SecondOwner = new TextValue();
		private readonly TextValue m_SecondTenant = new TextValue();
		private readonly TextValue m_TenantNoOwner = new TextValue();

		protected override string Table { get { return "MOVEINSETUP"; } }
		protected override string KeyColumn { get { return "MOVEINSETUPKEY"; } }

		public int MoveInSetupKey { get; set; }
		public string MoveInDatePrompt { get; set; }
		public string OccupantPrompt { get; set; }
		public IText SecondOwnerMessage { get { return m_SecondOwner; } }
		public IText SecondTenantMessage { get { return m_SecondTenant; } }
		public IText TenantNoOwnerMessage { get { return m_TenantNoOwner; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_SecondOwner.Text = Str(p_Row["SECONDOWNERMESSAGE"]);
			m_SecondTenant.Text = Str(p_Row["SECONDTENANTMESSAGE"]);
			m_TenantNoOwner.Text = Str(p_Row["TENANTNOOWNERMESSAGE"]);
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["SECONDOWNERMESSAGE"] = m_SecondOwner.Text;
			p_Values["SECONDTENANTMESSAGE"] = m_SecondTenant.Text;
			p_Values["TENANTNOOWNERMESSAGE"] = m_TenantNoOwner.Text;
		}

		public override Result Load()
		{
			if (MoveInSetupKey != NullDefault.IntDefault)
				return LoadByKey();
			DataRow l_Row = Row("SELECT * FROM MOVEINSETUP ORDER BY MOVEINSETUPKEY");
			if (l_Row == null)
				return Result.NoDataFound;
			Fill(l_Row);
			return Result.Success;
		}
	}

	public class MoveInSetupCollection : RowCollection<MoveInSetup>, IMoveInSetupCollection
	{
		protected override string Table { get { return "MOVEINSETUP"; } }
		protected override string DefaultOrder { get { return "MOVEINSETUPKEY"; } }
	}

	// An account's direct debit, with the bank details it draws on.
	public class AccountDirectDebit : RowComponent, IAccountDirectDebit
	{
		private readonly Account m_Account = new Account();
		private readonly IdentityBanking m_Banking = new IdentityBanking();

		protected override string Table { get { return "ACCOUNTDIRECTDEBIT"; } }
		protected override string KeyColumn { get { return "ACCOUNTDIRECTDEBITKEY"; } }

		public int AccountDirectDebitKey { get; set; }
		public DateTime TransmitDate { get; set; }
		public int CycleDay { get; set; }
		public IAccount Account { get { return m_Account; } }
		public IIdentityBanking IdentityBankingInformation { get { return m_Banking; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_Account.AccountKey = Int(p_Row["ACCOUNTKEY"]);
			m_Banking.BankRoutingNumber = Str(p_Row["BANKROUTINGNUMBER"]);
			m_Banking.BankAccountNumber = Str(p_Row["BANKACCOUNTNUMBER"]);
			m_Banking.AccountHolder = Str(p_Row["ACCOUNTHOLDER"]);
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTKEY"] = DbInt(m_Account.AccountKey);
			p_Values["BANKROUTINGNUMBER"] = m_Banking.BankRoutingNumber;
			p_Values["BANKACCOUNTNUMBER"] = m_Banking.BankAccountNumber;
			p_Values["ACCOUNTHOLDER"] = m_Banking.AccountHolder;
		}

		protected override void OnClear() { m_Banking.Clear(); }

		public override Result CopyFrom(object p_Source)
		{
			Result l_Result = base.CopyFrom(p_Source);
			AccountDirectDebit l_Source = p_Source as AccountDirectDebit;
			if (l_Source != null)
				m_Banking.CopyFrom(l_Source.m_Banking);
			return l_Result;
		}

		// Has the direct debit bank details to save?
		public bool HasBanking { get { return !string.IsNullOrEmpty(m_Banking.BankRoutingNumber) || !string.IsNullOrEmpty(m_Banking.BankAccountNumber); } }
	}

	public class AccountDirectDebitCollection : RowCollection<AccountDirectDebit>, IAccountDirectDebitCollection
	{
		protected override string Table { get { return "ACCOUNTDIRECTDEBIT"; } }
		protected override string DefaultOrder { get { return "ACCOUNTDIRECTDEBITKEY DESC"; } }

		public int Account { get; set; }

		public AccountDirectDebitCollection() { Account = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "ACCOUNTKEY", Account); }

		public Result LoadAccountDirectDebit(int p_AccountKey)
		{
			Account = p_AccountKey;
			return Load();
		}
	}

	public class DirectDebitSetup : RowComponent, IDirectDebitSetup
	{
		protected override string Table { get { return "DIRECTDEBITSETUP"; } }
		protected override string KeyColumn { get { return "DIRECTDEBITSETUPKEY"; } }

		public int DirectDebitSetupKey { get; set; }
		public int DirectDebitCycle1Day { get; set; }
		public int DirectDebitCycle2Day { get; set; }
		public int DirectDebitCycle3Day { get; set; }
		public int DirectDebitCycle4Day { get; set; }
	}

	public class DonationSetup : RowComponent, IDonationSetup
	{
		protected override string Table { get { return "DONATIONSETUP"; } }
		protected override string KeyColumn { get { return "DONATIONSETUPKEY"; } }

		public int DonationSetupKey { get; set; }
		public decimal DonationAmount { get; set; }

		public Result GetDonationSetup()
		{
			DataRow l_Row = Row("SELECT * FROM DONATIONSETUP ORDER BY DONATIONSETUPKEY");
			if (l_Row == null)
				return Result.NoDataFound;
			Fill(l_Row);
			return Result.Success;
		}
	}

	public class FeatureSwitches : Component, IFeatureSwitches
	{
		public bool IsActivated { get; private set; }

		public Result LoadBySwitchType(BillingFeatureSwitches p_Switch)
		{
			object l_Value = Scalar("SELECT ISACTIVATED FROM FEATURESWITCH WHERE SWITCHTYPE = @p0", (int)p_Switch);
			IsActivated = Bool(l_Value);
			return l_Value == null ? Result.NoDataFound : Result.Success;
		}
	}

	// A charge line: the stand-in's initial deposit is the rate times the quantity.
	public class LineItemSetup : RowComponent, ILineItemSetup
	{
		protected override string Table { get { return "LINEITEMSETUP"; } }
		protected override string KeyColumn { get { return "LINEITEMSETUPKEY"; } }

		public int LineItemSetupKey { get; set; }
		public string Description { get; set; }
		public bool IsInitialDeposit { get; set; }
		public decimal DefaultQuantity { get; set; }
		public double Rate { get; set; }
		public string UnitOfMeasure { get; set; }

		public Result CalculateInitialDepositCharge(IAccount p_NewAccount, IAccount p_OldAccount, ref double p_Value, ref string p_UnitOfMeasure, ref decimal p_Subtotal, ref Welririx.Resources.RateTable.ICalculationDetailCollection p_Details)
		{
			p_Value = Rate == double.MinValue ? 0 : Rate;
			p_UnitOfMeasure = UnitOfMeasure;
			p_Subtotal = Convert.ToDecimal(p_Value);
			return Result.Success;
		}

		public Result RoundedAmount(double p_Amount, ref double p_Rounded)
		{
			p_Rounded = Math.Round(p_Amount, 2, MidpointRounding.AwayFromZero);
			return Result.Success;
		}
	}

	public class LineItemSetupCollection : RowCollection<LineItemSetup>, ILineItemSetupCollection
	{
		protected override string Table { get { return "LINEITEMSETUP"; } }
		protected override string DefaultOrder { get { return "LINEITEMSETUPKEY"; } }

		public bool InitialDepositsOnly { get; set; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			if (InitialDepositsOnly)
				p_Conditions.Add("ISINITIALDEPOSIT = 1");
		}
	}

	public class DepositCharge : RowComponent, IDepositCharge
	{
		private readonly Account m_Account = new Account();
		private readonly LineItemSetup m_LineItem = new LineItemSetup();
		private readonly EmployeePart m_ChargedBy = new EmployeePart();

		protected override string Table { get { return "DEPOSITCHARGE"; } }
		protected override string KeyColumn { get { return "DEPOSITCHARGEKEY"; } }

		public int DepositChargeKey { get; set; }
		public DateTime ChargedDateTime { get; set; }
		public double Quantity { get; set; }
		public double Value { get; set; }
		public string UnitOfMeasure { get; set; }
		public decimal Subtotal { get; set; }
		public decimal Amount { get; set; }
		public IAccount Account { get { return m_Account; } }
		public ILineItemSetup LineItemSetup { get { return m_LineItem; } }
		public IEmployee ChargedBy { get { return m_ChargedBy; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_Account.AccountKey = Int(p_Row["ACCOUNTKEY"]);
			m_LineItem.LineItemSetupKey = Int(p_Row["LINEITEMSETUPKEY"]);
			m_ChargedBy.EmployeeID = Int(p_Row["CHARGEDBY"]);
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTKEY"] = DbInt(m_Account.AccountKey);
			p_Values["LINEITEMSETUPKEY"] = DbInt(m_LineItem.LineItemSetupKey);
			p_Values["CHARGEDBY"] = DbInt(m_ChargedBy.EmployeeID);
		}
	}

	public class DepositChargeCollection : RowCollection<DepositCharge>, IDepositChargeCollection
	{
		protected override string Table { get { return "DEPOSITCHARGE"; } }
		protected override string DefaultOrder { get { return "DEPOSITCHARGEKEY"; } }

		public int Account { get; set; }

		public DepositChargeCollection() { Account = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "ACCOUNTKEY", Account); }

		public Result Add(IDepositCharge p_Charge) { return base.Add((DepositCharge)p_Charge); }

		// Writes the charges added (unless waived), each as a new row.
		public Result ManageDepositCharge(bool p_Waive, string p_Reason, Hashtable p_CalculationDetails)
		{
			if (p_Waive)
				return Result.Success;
			foreach (DepositCharge l_Charge in m_Items)
			{
				if (l_Charge.Account.AccountKey == NullDefault.IntDefault)
					l_Charge.Account.AccountKey = Account;
				l_Charge.DepositChargeKey = NullDefault.IntDefault;
				l_Charge.Save();
			}
			return Result.Success;
		}
	}

	public class AddressAccountFields : Component, IAddressAccountFields
	{
		private readonly AccountClass m_Class = new AccountClass();

		public IAccountClass AccountClass { get { return m_Class; } }

		public Result LoadAddressAccountFields(int p_AddressKey)
		{
			object l_Value = Scalar("SELECT ISBUSINESS FROM ADDRESS WHERE ADDRESSKEY = @p0", p_AddressKey);
			m_Class.IsBusiness = Bool(l_Value);
			return l_Value == null ? Result.NoDataFound : Result.Success;
		}
	}
}

namespace Welririx.AssetManagement
{
	// Which asset is at a position of an address now (table ASSET).
	public class LocationHistory : Component, ILocationHistory
	{
		private readonly Asset m_Asset = new Asset();

		public IAsset Asset { get { return m_Asset; } }

		public Result GetCurrentAsset(int p_AddressKey, int p_Position, int p_AssetType)
		{
			object l_Key = Scalar("SELECT ASSETKEY FROM ASSET WHERE ADDRESSKEY = @p0 AND POSITION = @p1 AND ASSETTYPE = @p2 ORDER BY ASSETKEY DESC", p_AddressKey, p_Position, p_AssetType);
			m_Asset.AssetKey = Int(l_Key);
			return l_Key == null ? Result.NoDataFound : Result.Success;
		}
	}
}

namespace Welririx.SolidWasteManagement
{
	public class SolidWasteRouteAddress : RowComponent, ISolidWasteRouteAddress
	{
		private readonly AddressKeyPart m_Address = new AddressKeyPart();
		private readonly RouteKeyPart m_Route = new RouteKeyPart();

		protected override string Table { get { return "SOLIDWASTEROUTEADDRESS"; } }
		protected override string KeyColumn { get { return "SOLIDWASTEROUTEADDRESSKEY"; } }

		public int SolidWasteRouteAddressKey { get; set; }
		public IAddressKey AddressKey { get { return m_Address; } }
		public IRouteKey RouteKey { get { return m_Route; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_Address.AddressKey = Int(p_Row["ADDRESSKEY"]);
			m_Route.RouteKey = Int(p_Row["ROUTEKEY"]);
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ADDRESSKEY"] = DbInt(m_Address.AddressKey);
			p_Values["ROUTEKEY"] = DbInt(m_Route.RouteKey);
		}
	}

	public class SolidWasteRoute : RowComponent, ISolidWasteRoute
	{
		protected override string Table { get { return "SOLIDWASTEROUTE"; } }
		protected override string KeyColumn { get { return "ROUTEKEY"; } }

		public int RouteKey { get; set; }
		public bool isSunday { get; set; }
		public bool isMonday { get; set; }
		public bool isTuesday { get; set; }
		public bool isWednesday { get; set; }
		public bool isThursday { get; set; }
		public bool isFriday { get; set; }
		public bool isSaturday { get; set; }
	}
}
