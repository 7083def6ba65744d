// Stand-in for the Welririx billing accounts (not to be had): the account (table ACCOUNT, the same Billing.ACCOUNT the
// move-out exceptions list reads), its contacts (CONTACT through ACCOUNTCONTACT), where its bills go (SENDBILLTO), and
// the move-out operations, which write the database plainly.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.Property;
using Welririx.Resources;
using Welririx.WorkManagement;

namespace Welririx.Billing
{
	public class Account : RowComponent, IAccount
	{
		private static readonly Dictionary<AccountStatus, string> m_StatusCodes = new Dictionary<AccountStatus, string>
		{
			{ AccountStatus.Active, "A" }, { AccountStatus.Pending, "P" }, { AccountStatus.Final, "F" }, { AccountStatus.Prospective, "R" }
		};

		private readonly Address m_Address = new Address();
		private readonly CodeValue m_BusinessType = new CodeValue();
		private readonly CodeValue m_HoldReason = new CodeValue();
		private readonly EmployeePart m_HoldBy = new EmployeePart();
		private readonly Identity m_Identity = new Identity();
		private readonly ResponsiblePartyName m_ResponsibleParty = new ResponsiblePartyName();
		private Account m_MovedOutAccount;
		private SendBillTo m_SendBillTo;
		private AccountServiceCollection m_Services;
		private AccountContactCollection m_Contacts;
		private DepositChargeCollection m_DepositCharges;

		protected override string Table { get { return "ACCOUNT"; } }
		protected override string KeyColumn { get { return "ACCOUNTKEY"; } }

		public int AccountKey { get; set; }
		public string Number { get; set; }
		public string Name { get; set; }
		public AccountStatus Status { get; set; }
		public string Occupant { get; set; }
		public string Customer { get; set; }
		public DateTime MoveInDate { get; set; }
		public DateTime MoveOutDate { get; set; }
		public MoveOutStatus MoveOutStatus { get; set; }
		public MoveOutExceptionType MoveOutException { get; set; }
		public DateTime MoveOutAdministrativeHoldDateTime { get; set; }
		public bool HasFinalBill { get; set; }
		public decimal DepositDemand { get; set; }

		public IAddress Address { get { return m_Address; } }
		public ICodeValue BusinessType { get { return m_BusinessType; } }
		public ICodeValue MoveOutAdministrativeHoldReason { get { return m_HoldReason; } }
		public IEmployee MoveOutAdministrativeHoldBy { get { return m_HoldBy; } }
		public IIdentity ResponsibleParty { get { return m_Identity; } }
		public IIdentity Identity { get { return m_Identity; } }

		public IResponsibleParty CurrentResponsibleParty
		{
			get
			{
				m_ResponsibleParty.ResponsibleParty = m_Identity.FullName ?? Name;
				return m_ResponsibleParty;
			}
		}

		public IAccount MovedOutAccount
		{
			get
			{
				if (m_MovedOutAccount == null)
					m_MovedOutAccount = new Account { User = m_User };
				return m_MovedOutAccount;
			}
		}

		// Where the account's bills go: its current send-bill-to, else its service address.
		public ISendBillTo CurrentSendBillTo
		{
			get
			{
				if (m_SendBillTo == null || m_SendBillTo.AccountKey != AccountKey)
				{
					m_SendBillTo = new SendBillTo { User = m_User };
					m_SendBillTo.LoadCurrent(this);
				}
				return m_SendBillTo;
			}
		}

		public IAccountServiceCollection AccountServices
		{
			get
			{
				if (m_Services == null)
				{
					m_Services = new AccountServiceCollection { User = m_User, Account = AccountKey };
					m_Services.SetOwner(this);
				}
				return m_Services;
			}
		}

		// The account's contacts, loaded when first asked for.
		public IAccountContactCollection Contacts
		{
			get { return Children(ref m_Contacts, () => new AccountContactCollection(this) { User = m_User }, AccountKey); }
		}

		public IDepositChargeCollection DepositCharges
		{
			get
			{
				if (m_DepositCharges == null)
					m_DepositCharges = new DepositChargeCollection { User = m_User, Account = AccountKey };
				return m_DepositCharges;
			}
		}

		protected override string ColumnOf(string p_Property)
		{
			switch (p_Property)
			{
				case "Number": return "ACCOUNTNUMBER";
				case "Status": return null;
				case "MoveOutAdministrativeHoldDateTime": return "MOVEOUTHOLDDATE";
				default: return base.ColumnOf(p_Property);
			}
		}

		protected override void OnFill(DataRow p_Row)
		{
			string l_Code = Str(p_Row["ACCOUNTSTATUS"]);
			Status = m_StatusCodes.Where(s => s.Value == l_Code).Select(s => s.Key).DefaultIfEmpty(AccountStatus.Active).First();
			m_Address.User = m_User;
			m_Address.Clear();
			m_Address.AddressKey = Int(p_Row["ADDRESSKEY"]);
			if (m_Address.AddressKey != NullDefault.IntDefault)
				m_Address.LoadByKey();
			m_BusinessType.Code = Str(p_Row["BUSINESSTYPE"]);
			m_HoldReason.Code = Str(p_Row["MOVEOUTHOLDCODE"]) ?? "";
			m_HoldReason.Description = Str(p_Row["MOVEOUTHOLDREASON"]) ?? "";
			m_HoldBy.EmployeeID = Int(p_Row["MOVEOUTHOLDBY"]);
			m_HoldBy.Name = Str(Scalar("SELECT NAME FROM EMPLOYEE WHERE EMPLOYEEID = @p0", DbInt(m_HoldBy.EmployeeID))) ?? "";
			m_Identity.IdentityKey = Int(p_Row["IDENTITYKEY"]);
			m_Identity.FullName = Str(Scalar("SELECT FULLNAME FROM IDENTITY WHERE IDENTITYKEY = @p0", DbInt(m_Identity.IdentityKey)));
			if (string.IsNullOrEmpty(Customer))
				Customer = Name;
			MovedOutAccount.AccountKey = Int(p_Row["MOVEDOUTACCOUNTKEY"]);
			m_SendBillTo = null;
			m_Contacts = null;
			m_DepositCharges = null;
			if (m_Services != null)
				m_Services.Account = AccountKey;
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTSTATUS"] = m_StatusCodes.ContainsKey(Status) ? m_StatusCodes[Status] : "A";
			p_Values["ADDRESSKEY"] = DbInt(m_Address.AddressKey);
			p_Values["BUSINESSTYPE"] = m_BusinessType.Code;
			p_Values["MOVEOUTHOLDCODE"] = string.IsNullOrEmpty(m_HoldReason.Code) ? null : m_HoldReason.Code;
			p_Values["MOVEOUTHOLDREASON"] = string.IsNullOrEmpty(m_HoldReason.Description) ? null : m_HoldReason.Description;
			p_Values["MOVEOUTHOLDBY"] = DbInt(m_HoldBy.EmployeeID);
			p_Values["IDENTITYKEY"] = DbInt(m_Identity.IdentityKey);
			p_Values["MOVEDOUTACCOUNTKEY"] = m_MovedOutAccount == null ? null : DbInt(m_MovedOutAccount.AccountKey);
			p_Values["MOVEOUTEXCEPTION"] = MoveOutException == MoveOutExceptionType.None ? null : (object)(int)MoveOutException;
			if (string.IsNullOrEmpty(Number))
				p_Values["ACCOUNTNUMBER"] = NextNumber();
		}

		private static string NextNumber()
		{
			object l_Max = Scalar("SELECT MAX(CAST(ACCOUNTNUMBER AS INTEGER)) FROM ACCOUNT");
			return (IsNull(l_Max) ? 1000001L : Convert.ToInt64(l_Max, CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture);
		}

		public override Result Save()
		{
			Result l_Result = base.Save();
			if (string.IsNullOrEmpty(Number))
				Number = Str(Scalar("SELECT ACCOUNTNUMBER FROM ACCOUNT WHERE ACCOUNTKEY = @p0", AccountKey));
			return l_Result;
		}

		protected override void OnClear()
		{
			m_MovedOutAccount = null;
			m_SendBillTo = null;
			m_Contacts = null;
			m_DepositCharges = null;
			if (m_Services != null)
				m_Services.Clear();
		}

		public override Result CopyFrom(object p_Source)
		{
			Result l_Result = base.CopyFrom(p_Source);
			Account l_Source = p_Source as Account;
			if (l_Source != null && l_Source.m_MovedOutAccount != null)
				MovedOutAccount.AccountKey = l_Source.m_MovedOutAccount.AccountKey;
			m_Contacts = null;
			m_SendBillTo = null;
			return l_Result;
		}

		// The latest account at the address (of that occupant, when given): the one that moved in last.
		public Result LoadLatestAccountOnAddress(int p_AddressKey, string p_Occupant) { return LoadNthOnAddress(p_AddressKey, p_Occupant, 0); }

		public Result LoadSecondLatestAccountOnAddress(int p_AddressKey, string p_Occupant) { return LoadNthOnAddress(p_AddressKey, p_Occupant, 1); }

		private Result LoadNthOnAddress(int p_AddressKey, string p_Occupant, int p_Skip)
		{
			DataRow l_Row = Row("SELECT * FROM ACCOUNT WHERE ADDRESSKEY = @p0 AND ACCOUNTKEY <> 1 AND (COALESCE(@p1, '') = '' OR UPPER(OCCUPANT) = UPPER(@p1))"
				+ " ORDER BY MOVEINDATE DESC, ACCOUNTKEY DESC LIMIT 1 OFFSET " + p_Skip, p_AddressKey, p_Occupant);
			if (l_Row == null)
			{
				Clear();
				return Result.NoDataFound;
			}
			Fill(l_Row);
			return Result.Success;
		}

		// The line items charged as an initial deposit on a new account.
		public Result LoadInitialDepositChargeSetups(ref ILineItemSetupCollection p_Setups)
		{
			LineItemSetupCollection l_Setups = p_Setups as LineItemSetupCollection ?? new LineItemSetupCollection { User = m_User };
			l_Setups.InitialDepositsOnly = true;
			p_Setups = l_Setups;
			return l_Setups.Load();
		}

		// --- The move-out operations -------------------------------------------------------------------------------

		// Called on the move-to account. The account that moves out is the forwarding contact's: it gets its move-out
		// date and a pending move-out, its running services stop on that date (with a move-out service request or work
		// order where their options name one), the contact's changes and the forwarding contact are stored; with a new
		// account asked for, this account is created at the move-to address with its services and items.
		public Result ManageMoveOutAccount(DataTable p_Quantities, IContact p_Contact, IAccountContact p_ForwardingContact, DateTime p_MoveOutDate,
			bool p_CreateAccount, IAccountDirectDebit p_DirectDebit, bool p_CopyContacts)
		{
			Result l_Result = Result.Success;
			if (p_MoveOutDate == DateTime.MinValue)
				return new Result(this, 1, ResultSeverity.Error, "A move-out date is required.");

			Account l_Moving = MovingAccount(p_ForwardingContact, p_Contact);
			if (l_Moving == null)
				return new Result(this, 2, ResultSeverity.Error, "The account that moves out is not known.");

			l_Moving.MoveOutDate = p_MoveOutDate.Date;
			l_Moving.MoveOutStatus = MoveOutStatus.MoveOut;
			l_Result += l_Moving.Save();
			l_Result += l_Moving.StopServices(p_MoveOutDate.Date);

			Contact l_Contact = p_Contact as Contact;
			if (l_Contact != null && l_Contact.ContactKey != NullDefault.IntDefault)
				l_Result += l_Contact.Save();

			if (p_ForwardingContact != null)
				l_Result += l_Moving.StoreForwardingContact(p_ForwardingContact.Contact);

			if (p_CreateAccount && m_Address.AddressKey != NullDefault.IntDefault)
				l_Result += CreateMoveToAccount(l_Moving, p_Quantities, p_DirectDebit, p_CopyContacts);
			return l_Result;
		}

		private static Account MovingAccount(IAccountContact p_ForwardingContact, IContact p_Contact)
		{
			int l_Key = NullDefault.IntDefault;
			if (p_ForwardingContact != null && p_ForwardingContact.Account != null)
				l_Key = p_ForwardingContact.Account.AccountKey;
			if (l_Key == NullDefault.IntDefault && p_Contact != null && p_Contact.ContactKey != NullDefault.IntDefault)
				l_Key = Int(Scalar("SELECT ACCOUNTKEY FROM ACCOUNTCONTACT WHERE CONTACTKEY = @p0", p_Contact.ContactKey));
			if (l_Key == NullDefault.IntDefault)
				return null;
			Account l_Account = new Account { AccountKey = l_Key };
			return l_Account.LoadByKey().IsNoDataFound ? null : l_Account;
		}

		// Stops the running services on the date, opening the move-out requests their options name.
		internal Result StopServices(DateTime p_Date)
		{
			AccountServiceCollection l_Services = new AccountServiceCollection { User = m_User };
			l_Services.SetOwner(this);
			l_Services.LoadAccountServices(AccountKey, true, false);
			foreach (AccountService l_Service in l_Services)
			{
				l_Service.StopDateTime = p_Date;
				l_Service.Save();
				OpenRequests(l_Service, "STOP", p_Date);
			}
			return Result.Success;
		}

		// Opens the service request and/or work order that the service's options name for a stop or a start.
		internal void OpenRequests(AccountService p_Service, string p_Kind, DateTime p_Date)
		{
			ServiceOptions l_Options = (ServiceOptions)p_Service.ServiceOptions;
			int l_Type = p_Kind == "STOP" || l_Options.MoveInRequestType.RequestTypeKey == NullDefault.IntDefault ? l_Options.MoveOutRequestType.RequestTypeKey : l_Options.MoveInRequestType.RequestTypeKey;
			int l_Activity = p_Kind == "STOP" || l_Options.MoveInWOActivity.ActivityDefinitionKey == NullDefault.IntDefault ? l_Options.MoveOutWOActivity.ActivityDefinitionKey : l_Options.MoveInWOActivity.ActivityDefinitionKey;
			int l_Asset = AssetOf(p_Service);
			string l_Text = (p_Kind == "STOP" ? l_Options.MoveOutRequestText : l_Options.MoveInRequestText) ?? ((p_Kind == "STOP" ? "Stop " : "Start ") + l_Options.ServiceDefinition.Service);
			if (l_Type != NullDefault.IntDefault && l_Type > 0)
			{
				ServiceRequest l_Request = new ServiceRequest
				{
					AccountKey = AccountKey, AddressKey = m_Address.AddressKey, AssetKey = l_Asset, AccountServiceKey = p_Service.AccountServiceKey,
					RequestTypeKey = l_Type, Kind = p_Kind, Description = l_Text, Status = "OPEN", ScheduledStartDateTime = p_Date
				};
				l_Request.Save();
			}
			if (l_Activity != NullDefault.IntDefault && l_Activity > 0)
			{
				WorkOrder l_Order = new WorkOrder
				{
					AccountKey = AccountKey, AddressKey = m_Address.AddressKey, AssetKey = l_Asset, AccountServiceKey = p_Service.AccountServiceKey,
					ActivityDefinitionKey = l_Activity, Kind = p_Kind, Description = l_Text, Status = "OPEN", ScheduledDateTime = p_Date
				};
				l_Order.Save();
			}
		}

		// The asset at the service's first position, if the address has one there.
		private int AssetOf(AccountService p_Service)
		{
			int l_Position = 1;
			ServiceDefinitionAssetType l_Type = p_Service.ServiceOptions.AssetType;
			foreach (AccountServicePosition l_Item in p_Service.AccountServicePositions)
			{
				l_Position = l_Item.Position;
				l_Type = l_Item.AssetType;
				break;
			}
			return Int(Scalar("SELECT ASSETKEY FROM ASSET WHERE ADDRESSKEY = @p0 AND POSITION = @p1 AND ASSETTYPE = @p2", DbInt(m_Address.AddressKey), l_Position, (int)l_Type));
		}

		// Stores the forwarding contact (an address to send the final bill to) and makes it where the bills go.
		internal Result StoreForwardingContact(IContact p_Contact)
		{
			Contact l_Source = p_Contact as Contact;
			if (l_Source == null || (string.IsNullOrEmpty(l_Source.AddressLine1) && string.IsNullOrEmpty(l_Source.City)))
				return Result.Success;
			Contact l_Forwarding = new Contact();
			l_Forwarding.CopyFrom(l_Source);
			l_Forwarding.ContactKey = NullDefault.IntDefault;
			l_Forwarding.ContactType.Code = "FORWARDING";
			if (l_Forwarding.Identity.IdentityKey == NullDefault.IntDefault)
				l_Forwarding.Identity.IdentityKey = m_Identity.IdentityKey;
			l_Forwarding.Save();
			Db.Insert("INSERT INTO ACCOUNTCONTACT (ACCOUNTKEY, CONTACTKEY) VALUES (@p0, @p1)", AccountKey, l_Forwarding.ContactKey);
			Db.Execute("UPDATE SENDBILLTO SET ISCURRENT = 0 WHERE ACCOUNTKEY = @p0", AccountKey);
			Db.Insert("INSERT INTO SENDBILLTO (ACCOUNTKEY, CONTACTKEY, SENDTOLINE1, ADDRESSLINE1, ADDRESSLINE2, CITY, STATE, POSTALCODE, COUNTRY, ISCURRENT) "
				+ "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, 1)", AccountKey, l_Forwarding.ContactKey, m_Identity.FullName ?? Name,
				l_Forwarding.AddressLine1, l_Forwarding.AddressLine2, l_Forwarding.City, l_Forwarding.State, l_Forwarding.PostalCode, l_Forwarding.Country);
			m_SendBillTo = null;
			return Result.Success;
		}

		// Creates this (move-to) account at its address, with the services chosen and their quantity and garbage items.
		private Result CreateMoveToAccount(Account p_Moving, DataTable p_Quantities, IAccountDirectDebit p_DirectDebit, bool p_CopyContacts)
		{
			AccountKey = NullDefault.IntDefault;
			Number = null;
			if (MoveInDate == DateTime.MinValue)
				MoveInDate = p_Moving.MoveOutDate;
			Status = MoveInDate.Date > ServerApplication.GetDateToday() ? AccountStatus.Pending : AccountStatus.Active;
			MoveOutDate = DateTime.MinValue;
			MoveOutStatus = MoveOutStatus.None;
			MoveOutException = MoveOutExceptionType.None;
			if (m_Identity.IdentityKey == NullDefault.IntDefault)
				m_Identity.IdentityKey = p_Moving.m_Identity.IdentityKey;
			if (string.IsNullOrEmpty(Name))
				Name = p_Moving.Name;
			if (string.IsNullOrEmpty(Customer))
				Customer = p_Moving.Customer;
			MovedOutAccount.AccountKey = p_Moving.AccountKey;
			Result l_Result = Save();

			Dictionary<string, int> l_Quantities = SumQuantities(p_Quantities);
			foreach (AccountService l_Service in AccountServices.Cast<AccountService>().ToList())
			{
				l_Service.SetAccount(this);
				l_Service.AccountServiceKey = NullDefault.IntDefault;
				if (l_Service.StartDateTime == DateTime.MinValue)
					l_Service.StartDateTime = MoveInDate;
				l_Service.StopDateTime = DateTime.MinValue;
				l_Result += l_Service.Save();
				((AccountServicePositionCollection)l_Service.AccountServicePositions).Save(l_Service.AccountServiceKey);
				SaveItems(l_Service, l_Quantities);
				OpenRequests(l_Service, "START", l_Service.StartDateTime);
			}

			if (p_CopyContacts)
				foreach (AccountContact l_Contact in p_Moving.Contacts)
					if (l_Contact.Contact.ContactType.Code != "FORWARDING")
						Db.Insert("INSERT INTO ACCOUNTCONTACT (ACCOUNTKEY, CONTACTKEY) VALUES (@p0, @p1)", AccountKey, l_Contact.Contact.ContactKey);

			AccountDirectDebit l_DirectDebit = p_DirectDebit as AccountDirectDebit;
			if (l_DirectDebit != null && l_DirectDebit.HasBanking)
			{
				l_DirectDebit.AccountDirectDebitKey = NullDefault.IntDefault;
				l_DirectDebit.Account.AccountKey = AccountKey;
				l_Result += l_DirectDebit.Save();
			}

			if (m_DepositCharges != null && m_DepositCharges.Count > 0)
			{
				m_DepositCharges.Account = AccountKey;
				foreach (DepositCharge l_Charge in m_DepositCharges)
					l_Charge.Account.AccountKey = AccountKey;
			}
			return l_Result;
		}

		// The items chosen, by "Q|field|item" or "G|field|item": a numeric entry counts its total, a link or radio
		// choice counts once per row (the default row, X, and each added one, Y).
		private static Dictionary<string, int> SumQuantities(DataTable p_Quantities)
		{
			Dictionary<string, int> l_Sums = new Dictionary<string, int>();
			if (p_Quantities == null)
				return l_Sums;
			foreach (DataRow l_Row in p_Quantities.Rows)
			{
				string l_Type = Str(l_Row["FieldType"]);
				int l_Field = Int(l_Row["FieldKey"]);
				int l_Item = Int(l_Row["ItemKey"]);
				if (l_Type == NullDefault.StringDefault || l_Field == NullDefault.IntDefault || l_Item == NullDefault.IntDefault)
					continue;
				string l_Increment = Str(l_Row["Increment"]);
				int l_Count = 0;
				if (l_Increment == "Y" || l_Increment == "X")
					l_Count = 1;
				else if (p_Quantities.Columns.Contains("NumericTotal") && Int(l_Row["NumericTotal"]) > 0)
					l_Count = Int(l_Row["NumericTotal"]);
				if (l_Count <= 0)
					continue;
				string l_Key = l_Type + "|" + l_Field + "|" + l_Item;
				int l_Sum;
				l_Sums.TryGetValue(l_Key, out l_Sum);
				l_Sums[l_Key] = l_Sum + l_Count;
			}
			return l_Sums;
		}

		private static void SaveItems(AccountService p_Service, Dictionary<string, int> p_Quantities)
		{
			int l_OptionsKey = p_Service.ServiceOptions.ServiceOptionsKey;
			foreach (KeyValuePair<string, int> l_Entry in p_Quantities)
			{
				string[] l_Parts = l_Entry.Key.Split('|');
				int l_Field = int.Parse(l_Parts[1], CultureInfo.InvariantCulture);
				int l_Item = int.Parse(l_Parts[2], CultureInfo.InvariantCulture);
				if (l_Parts[0] == "Q" && Int(Scalar("SELECT SERVICEOPTIONSKEY FROM QUANTITYFIELD WHERE QUANTITYFIELDKEY = @p0", l_Field)) == l_OptionsKey)
				{
					AccountQuantityField l_Quantity = new AccountQuantityField();
					l_Quantity.Set(p_Service.AccountServiceKey, l_Field, l_Item, l_Entry.Value);
					l_Quantity.Save();
				}
				else if (l_Parts[0] == "G" && Int(Scalar("SELECT SERVICEOPTIONSKEY FROM GARBAGEFIELD WHERE GARBAGEFIELDKEY = @p0", l_Field)) == l_OptionsKey)
				{
					AccountGarbageField l_Garbage = new AccountGarbageField();
					l_Garbage.Set(p_Service.AccountServiceKey, l_Field, l_Item, l_Entry.Value);
					l_Garbage.Save();
				}
			}
		}

		// The new move-out date; each service's requests as its PerformAction says; the contact saved.
		public Result ProcessModifyMoveOut(IAccountServiceCollection p_Services, DateTime p_MoveOutDate, IContact p_Contact)
		{
			if (p_MoveOutDate == DateTime.MinValue)
				return new Result(this, 1, ResultSeverity.Error, "A move-out date is required.");
			Result l_Result = Result.Success;
			DateTime l_OldDate = MoveOutDate;
			DateTime l_NewDate = p_MoveOutDate.Date;

			if (p_Services != null)
				foreach (AccountService l_Service in p_Services)
				{
					switch (l_Service.PerformAction)
					{
						case AccountServiceAction.Reschedule:
							Reschedule(l_Service, l_NewDate);
							break;
						case AccountServiceAction.Stop:
						case AccountServiceAction.Restop:
							OpenRequests(l_Service, "STOP", l_NewDate);
							break;
						case AccountServiceAction.RestopStartDayAfter:
							if (l_OldDate != DateTime.MinValue)
								OpenRequests(l_Service, "START", l_OldDate.AddDays(1));
							OpenRequests(l_Service, "STOP", l_NewDate);
							break;
					}
					if (l_Service.AccountServiceKey != NullDefault.IntDefault)
						Db.Execute("UPDATE ACCOUNTSERVICE SET STOPDATETIME = @p0 WHERE ACCOUNTSERVICEKEY = @p1 AND (STOPDATETIME IS NULL OR STOPDATETIME = @p2)",
							DbDate(l_NewDate), l_Service.AccountServiceKey, DbDate(l_OldDate));
					l_Service.PerformAction = AccountServiceAction.None;
				}

			MoveOutDate = l_NewDate;
			if (MoveOutStatus == MoveOutStatus.None)
				MoveOutStatus = MoveOutStatus.MoveOut;
			l_Result += Save();
			Contact l_Contact = p_Contact as Contact;
			if (l_Contact != null && l_Contact.ContactKey != NullDefault.IntDefault)
				l_Result += l_Contact.Save();
			return l_Result;
		}

		// Moves the service's open move-out requests and work orders to the new date.
		private void Reschedule(AccountService p_Service, DateTime p_Date)
		{
			Db.Execute("UPDATE SERVICEREQUEST SET SCHEDULEDSTARTDATETIME = @p0 WHERE ACCOUNTSERVICEKEY = @p1 AND KIND = 'STOP' AND STATUS = 'OPEN'", DbDate(p_Date), p_Service.AccountServiceKey);
			Db.Execute("UPDATE WORKORDER SET SCHEDULEDDATETIME = @p0 WHERE ACCOUNTSERVICEKEY = @p1 AND KIND = 'STOP' AND STATUS = 'OPEN'", DbDate(p_Date), p_Service.AccountServiceKey);
		}

		// The move-out cancelled: the services run on, their open move-out requests cancelled or start requests made
		// as each service's PerformAction says; the contact saved.
		public Result ProcessCancelMoveOut(IAccountServiceCollection p_Services, IContact p_Contact)
		{
			Result l_Result = Result.Success;
			DateTime l_OldDate = MoveOutDate;
			if (p_Services != null)
				foreach (AccountService l_Service in p_Services)
				{
					switch (l_Service.PerformAction)
					{
						case AccountServiceAction.Cancel:
							Db.Execute("UPDATE SERVICEREQUEST SET STATUS = 'CANCELLED' WHERE ACCOUNTSERVICEKEY = @p0 AND KIND = 'STOP' AND STATUS = 'OPEN'", l_Service.AccountServiceKey);
							Db.Execute("UPDATE WORKORDER SET STATUS = 'CANCELLED' WHERE ACCOUNTSERVICEKEY = @p0 AND KIND = 'STOP' AND STATUS = 'OPEN'", l_Service.AccountServiceKey);
							break;
						case AccountServiceAction.Start:
							DateTime l_Start = l_OldDate != DateTime.MinValue ? l_OldDate.AddDays(1) : ServerApplication.GetDateToday();
							if (l_Start < ServerApplication.GetDateToday())
								l_Start = ServerApplication.GetDateToday();
							OpenRequests(l_Service, "START", l_Start);
							break;
					}
					if (l_Service.AccountServiceKey != NullDefault.IntDefault)
						Db.Execute("UPDATE ACCOUNTSERVICE SET STOPDATETIME = NULL WHERE ACCOUNTSERVICEKEY = @p0", l_Service.AccountServiceKey);
					l_Service.PerformAction = AccountServiceAction.None;
				}

			MoveOutDate = DateTime.MinValue;
			MoveOutStatus = MoveOutStatus.None;
			MoveOutException = MoveOutExceptionType.None;
			if (Status == AccountStatus.Final)
				Status = AccountStatus.Active;
			l_Result += Save();
			Contact l_Contact = p_Contact as Contact;
			if (l_Contact != null && l_Contact.ContactKey != NullDefault.IntDefault)
				l_Result += l_Contact.Save();
			return l_Result;
		}
	}

	public class AccountCollection : RowCollection<Account>, IAccountCollection
	{
		protected override string Table { get { return "ACCOUNT"; } }
		protected override string DefaultOrder { get { return "MOVEINDATE DESC, ACCOUNTKEY DESC"; } }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { p_Conditions.Add("ACCOUNTKEY <> 1"); }

		// The accounts at the address of that occupant (any, when none is given) and status (All: any; Move: active
		// or pending).
		public Result LoadAccountOnAddress(int p_AddressKey, string p_Occupant, AccountStatus p_Status)
		{
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			Filter(l_Conditions, l_Parameters, "ADDRESSKEY", p_AddressKey);
			if (!string.IsNullOrEmpty(p_Occupant))
			{
				l_Conditions.Add("UPPER(OCCUPANT) = UPPER(@p" + l_Parameters.Count + ")");
				l_Parameters.Add(p_Occupant);
			}
			switch (p_Status)
			{
				case AccountStatus.All: break;
				case AccountStatus.Move: l_Conditions.Add("ACCOUNTSTATUS IN ('A', 'P')"); break;
				case AccountStatus.Active: l_Conditions.Add("ACCOUNTSTATUS = 'A'"); break;
				case AccountStatus.Pending: l_Conditions.Add("ACCOUNTSTATUS = 'P'"); break;
				case AccountStatus.Final: l_Conditions.Add("ACCOUNTSTATUS = 'F'"); break;
				case AccountStatus.Prospective: l_Conditions.Add("ACCOUNTSTATUS = 'R'"); break;
			}
			return Select(l_Conditions, l_Parameters);
		}

		// The running accounts of that business type at the address.
		public Result LoadAccountForBusinessType(int p_AddressKey, string p_BusinessType)
		{
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			Filter(l_Conditions, l_Parameters, "ADDRESSKEY", p_AddressKey);
			l_Conditions.Add("BUSINESSTYPE = @p" + l_Parameters.Count);
			l_Parameters.Add(p_BusinessType);
			l_Conditions.Add("ACCOUNTSTATUS IN ('A', 'P')");
			return Select(l_Conditions, l_Parameters);
		}
	}

	// A contact of an account.
	public class AccountContact : RowComponent, IAccountContact
	{
		private IAccount m_Account;
		private IContact m_Contact;
		private readonly Identity m_Identity = new Identity();

		protected override string Table { get { return "ACCOUNTCONTACT"; } }
		protected override string KeyColumn { get { return "ACCOUNTCONTACTKEY"; } }

		public int AccountContactKey { get; set; }

		public IAccount Account
		{
			get
			{
				if (m_Account == null)
					m_Account = new Account { User = m_User };
				return m_Account;
			}
			set { m_Account = value; }
		}

		public IContact Contact
		{
			get
			{
				if (m_Contact == null)
					m_Contact = new Contact { User = m_User };
				return m_Contact;
			}
			set { m_Contact = value; }
		}

		public IIdentity Identity { get { return m_Identity; } }

		internal void SetAccount(IAccount p_Account) { m_Account = p_Account; }

		protected override void OnFill(DataRow p_Row)
		{
			if (m_Account == null || m_Account.AccountKey != Int(p_Row["ACCOUNTKEY"]))
			{
				Account l_Account = new Account { User = m_User, AccountKey = Int(p_Row["ACCOUNTKEY"]) };
				l_Account.LoadByKey();
				m_Account = l_Account;
			}
			Contact l_Contact = new Contact { User = m_User, ContactKey = Int(p_Row["CONTACTKEY"]) };
			l_Contact.LoadByKey();
			m_Contact = l_Contact;
			m_Identity.IdentityKey = l_Contact.Identity.IdentityKey;
			m_Identity.FullName = l_Contact.Identity.FullName;
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTKEY"] = DbInt(Account.AccountKey);
			p_Values["CONTACTKEY"] = DbInt(Contact.ContactKey);
		}

		// The account's contact of the identity set (else its primary contact, else its first): the account and the
		// contact loaded. Without an account, there is nothing to load.
		public override Result Load()
		{
			if (AccountContactKey != NullDefault.IntDefault)
				return LoadByKey();
			int l_AccountKey = m_Account == null ? NullDefault.IntDefault : m_Account.AccountKey;
			if (l_AccountKey == NullDefault.IntDefault)
				return Result.NoDataFound;
			DataRow l_Row = Row("SELECT AC.* FROM ACCOUNTCONTACT AC JOIN CONTACT C ON C.CONTACTKEY = AC.CONTACTKEY WHERE AC.ACCOUNTKEY = @p0"
				+ " ORDER BY CASE WHEN C.IDENTITYKEY = @p1 THEN 0 ELSE 1 END, CASE WHEN C.CONTACTTYPE = 'PRIMARY' THEN 0 ELSE 1 END, AC.ACCOUNTCONTACTKEY",
				l_AccountKey, DbInt(m_Identity.IdentityKey));
			m_Account = null;
			if (l_Row == null)
			{
				Account l_Account = new Account { User = m_User, AccountKey = l_AccountKey };
				l_Account.LoadByKey();
				m_Account = l_Account;
				return Result.NoDataFound;
			}
			Fill(l_Row);
			return Result.Success;
		}

		public override Result CopyFrom(object p_Source)
		{
			Result l_Result = base.CopyFrom(p_Source);
			AccountContact l_Source = p_Source as AccountContact;
			if (l_Source != null)
			{
				m_Account = l_Source.m_Account;
				Contact l_Contact = new Contact { User = m_User };
				l_Contact.CopyFrom(l_Source.Contact);
				m_Contact = l_Contact;
			}
			return l_Result;
		}
	}

	public class AccountContactCollection : RowCollection<AccountContact>, IAccountContactCollection
	{
		private readonly Account m_Owner;

		public AccountContactCollection() { }
		public AccountContactCollection(Account p_Owner) { m_Owner = p_Owner; }

		protected override string Table { get { return "ACCOUNTCONTACT"; } }
		protected override string DefaultOrder { get { return "ACCOUNTCONTACTKEY"; } }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			if (m_Owner != null)
				Filter(p_Conditions, p_Parameters, "ACCOUNTKEY", m_Owner.AccountKey);
		}

		protected override AccountContact Make(DataRow p_Row)
		{
			AccountContact l_Contact = new AccountContact { User = m_User };
			if (m_Owner != null)
				l_Contact.SetAccount(m_Owner);
			l_Contact.Fill(p_Row);
			return l_Contact;
		}

		// The contacts of the other account, as contacts of this one (written when this account is saved as new).
		public Result CopyFrom(IAccountContactCollection p_Source)
		{
			m_Items.Clear();
			foreach (AccountContact l_Source in p_Source)
			{
				AccountContact l_Copy = new AccountContact { User = m_User };
				l_Copy.CopyFrom(l_Source);
				if (m_Owner != null)
					l_Copy.SetAccount(m_Owner);
				m_Items.Add(l_Copy);
			}
			return Result.Success;
		}
	}

	// Where an account's bills go.
	public class SendBillTo : RowComponent, ISendBillTo
	{
		private readonly Contact m_Contact = new Contact();

		protected override string Table { get { return "SENDBILLTO"; } }
		protected override string KeyColumn { get { return "SENDBILLTOKEY"; } }

		public int SendBillToKey { get; set; }
		public int AccountKey { get; set; }
		public string SendToLine1 { get; set; }
		public string SendToLine2 { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
		public bool IsCurrent { get; set; }
		public IContact AddressContact { get { return m_Contact; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_Contact.Clear();
			m_Contact.ContactKey = Int(p_Row["CONTACTKEY"]);
			if (m_Contact.ContactKey != NullDefault.IntDefault)
				m_Contact.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["CONTACTKEY"] = DbInt(m_Contact.ContactKey); }

		// The account's current send-bill-to; without one, its name at its service address.
		internal void LoadCurrent(Account p_Account)
		{
			AccountKey = p_Account.AccountKey;
			DataRow l_Row = p_Account.AccountKey == NullDefault.IntDefault ? null
				: Row("SELECT * FROM SENDBILLTO WHERE ACCOUNTKEY = @p0 AND ISCURRENT = 1 ORDER BY SENDBILLTOKEY DESC", p_Account.AccountKey);
			if (l_Row != null)
			{
				Fill(l_Row);
				return;
			}
			Address l_Address = (Address)p_Account.Address;
			string l_Line1 = null, l_Line2 = null;
			l_Address.ConvertStreetToContactStrings(ref l_Line1, ref l_Line2);
			SendToLine1 = p_Account.CurrentResponsibleParty.ResponsibleParty;
			AddressLine1 = l_Line1;
			AddressLine2 = l_Line2;
			City = l_Address.City;
			State = l_Address.State;
			PostalCode = l_Address.Zip;
			Country = l_Address.Country;
			m_Contact.Identity.IdentityKey = p_Account.Identity.IdentityKey;
		}
	}

	public class SendBillToCollection : RowCollection<SendBillTo>
	{
		protected override string Table { get { return "SENDBILLTO"; } }
		protected override string DefaultOrder { get { return "SENDBILLTOKEY DESC"; } }

		public int Account { get; set; }

		public SendBillToCollection() { Account = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "ACCOUNTKEY", Account); }
	}

	// The finalize move-out batch run, for one account at a time: the account is finalized (final status, move-out
	// completed, its exception cleared) and its services stop on the move-out date.
	public class FinalizeMoveOutRun : Component, IFinalizeMoveOutRun
	{
		public object StartBy { get; set; }

		private int StartedBy
		{
			get
			{
				if (StartBy is int) return (int)StartBy;
				if (StartBy == null) return NullDefault.IntDefault;
				PropertyInfo l_Property = StartBy.GetType().GetProperty("EmployeeID");
				return l_Property == null ? NullDefault.IntDefault : Convert.ToInt32(l_Property.GetValue(StartBy, null), CultureInfo.InvariantCulture);
			}
		}

		public Result FinalizeMoveOut(IAccount p_Account, IMoveOutSetup p_MoveOutSetup)
		{
			if (p_Account == null || p_Account.AccountKey == NullDefault.IntDefault)
				return new Result(this, 1, ResultSeverity.Error, "No account to finalize.");
			if (p_MoveOutSetup == null)
				return new Result(this, 2, ResultSeverity.Error, "No move-out setup.");
			if (p_Account.MoveOutStatus != MoveOutStatus.MoveOut && p_Account.MoveOutStatus != MoveOutStatus.Exception)
				return new Result(this, 3, ResultSeverity.Error, "Account " + p_Account.Number + " has no move-out to finalize.");

			DateTime l_Date = p_Account.MoveOutDate == DateTime.MinValue ? ServerApplication.GetDateToday() : p_Account.MoveOutDate;
			Db.Execute("UPDATE ACCOUNTSERVICE SET STOPDATETIME = @p0 WHERE ACCOUNTKEY = @p1 AND STOPDATETIME IS NULL", DbDate(l_Date), p_Account.AccountKey);
			Db.Execute("UPDATE ACCOUNT SET ACCOUNTSTATUS = 'F', MOVEOUTSTATUS = @p0, MOVEOUTEXCEPTION = NULL, MOVEOUTDATE = @p1, FINALIZEDDATE = @p2, FINALIZEDBY = @p3 WHERE ACCOUNTKEY = @p4",
				(int)MoveOutStatus.Completed, DbDate(l_Date), DbDate(ServerApplication.GetDateToday()), DbInt(StartedBy), p_Account.AccountKey);
			p_Account.Status = AccountStatus.Final;
			p_Account.MoveOutStatus = MoveOutStatus.Completed;
			p_Account.MoveOutException = MoveOutExceptionType.None;
			return Result.Success;
		}
	}
}
