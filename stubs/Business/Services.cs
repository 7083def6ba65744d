// Stand-in for the Welririx billing services (not to be had): service options (SERVICEOPTIONS), the services at an
// address (ADDRESSSERVICE) and on an account (ACCOUNTSERVICE) with their positions, and the service fields.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.Property;

namespace Welririx.Billing
{
	public class ServiceOptions : RowComponent, IServiceOptionsBase
	{
		private readonly ServiceDefinition m_Definition = new ServiceDefinition();
		private readonly RequestType m_MoveOutRequestType = new RequestType();
		private readonly RequestType m_MoveInRequestType = new RequestType();
		private readonly ActivityDefinition m_MoveOutWOActivity = new ActivityDefinition();
		private readonly ActivityDefinition m_MoveInWOActivity = new ActivityDefinition();
		private readonly KnowledgeBase m_MoveInKnowledgeBase = new KnowledgeBase();
		private readonly KnowledgeBase m_MoveOutKnowledgeBase = new KnowledgeBase();
		private readonly FormulaHandler m_MoveInFormula = new FormulaHandler();
		private readonly FormulaHandler m_MoveOutFormula = new FormulaHandler();
		private readonly ServiceField m_Field1 = new ServiceField();
		private readonly ServiceField m_Field2 = new ServiceField();
		private readonly ServiceField m_Field3 = new ServiceField();

		protected override string Table { get { return "SERVICEOPTIONS"; } }
		protected override string KeyColumn { get { return "SERVICEOPTIONSKEY"; } }

		public int ServiceOptionsKey { get; set; }
		public ServiceAvailability Availability { get; set; }
		public ServiceDefinitionAssetType AssetType { get; set; }
		public int TitleBarColor { get; set; }
		public string MoveInNotes { get; set; }
		public string MoveOutNotes { get; set; }
		public string MoveInRequestText { get; set; }
		public string MoveOutRequestText { get; set; }
		public bool IsMoveOutRequestDifferentFromMoveIn { get; set; }
		public IServiceDefinition ServiceDefinition { get { return m_Definition; } }
		public IRequestType MoveOutRequestType { get { return m_MoveOutRequestType; } }
		public IRequestType MoveInRequestType { get { return m_MoveInRequestType; } }
		public IActivityDefinition MoveOutWOActivity { get { return m_MoveOutWOActivity; } }
		public IActivityDefinition MoveInWOActivity { get { return m_MoveInWOActivity; } }
		public IKnowledgeBase MoveInKnowledgeBase { get { return m_MoveInKnowledgeBase; } }
		public IKnowledgeBase MoveOutKnowledgeBase { get { return m_MoveOutKnowledgeBase; } }
		public IFormulaHandler MoveInSrWoConditionFormula { get { return m_MoveInFormula; } }
		public IFormulaHandler MoveOutSrWoConditionFormula { get { return m_MoveOutFormula; } }
		public IServiceField ServiceField1 { get { return m_Field1; } }
		public IServiceField ServiceField2 { get { return m_Field2; } }
		public IServiceField ServiceField3 { get { return m_Field3; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_Definition.Service = Str(p_Row["SERVICE"]);
			m_MoveOutRequestType.RequestTypeKey = Int(p_Row["MOVEOUTREQUESTTYPE"]);
			m_MoveInRequestType.RequestTypeKey = Int(p_Row["MOVEINREQUESTTYPE"]);
			m_MoveOutWOActivity.ActivityDefinitionKey = Int(p_Row["MOVEOUTWOACTIVITY"]);
			m_MoveInWOActivity.ActivityDefinitionKey = Int(p_Row["MOVEINWOACTIVITY"]);
			m_MoveInKnowledgeBase.KnowledgeBaseKey = Int(p_Row["MOVEINKNOWLEDGEBASE"]);
			m_MoveOutKnowledgeBase.KnowledgeBaseKey = Int(p_Row["MOVEOUTKNOWLEDGEBASE"]);
			m_MoveInFormula.HandlerKey = Int(p_Row["MOVEINSRWOCONDITIONFORMULA"]);
			m_MoveOutFormula.HandlerKey = Int(p_Row["MOVEOUTSRWOCONDITIONFORMULA"]);
			LoadField(m_Field1, p_Row["SERVICEFIELD1"]);
			LoadField(m_Field2, p_Row["SERVICEFIELD2"]);
			LoadField(m_Field3, p_Row["SERVICEFIELD3"]);
		}

		private void LoadField(ServiceField p_Field, object p_Key)
		{
			p_Field.User = m_User;
			p_Field.Clear();
			p_Field.ServiceFieldKey = Int(p_Key);
			if (p_Field.ServiceFieldKey != NullDefault.IntDefault)
				p_Field.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["SERVICE"] = m_Definition.Service;
			p_Values["MOVEOUTREQUESTTYPE"] = DbInt(m_MoveOutRequestType.RequestTypeKey);
			p_Values["MOVEINREQUESTTYPE"] = DbInt(m_MoveInRequestType.RequestTypeKey);
			p_Values["MOVEOUTWOACTIVITY"] = DbInt(m_MoveOutWOActivity.ActivityDefinitionKey);
			p_Values["MOVEINWOACTIVITY"] = DbInt(m_MoveInWOActivity.ActivityDefinitionKey);
		}
	}

	public class ServiceField : RowComponent, IServiceField
	{
		protected override string Table { get { return "SERVICEFIELD"; } }
		protected override string KeyColumn { get { return "SERVICEFIELDKEY"; } }

		public int ServiceFieldKey { get; set; }
		public string MoveInPrompt { get; set; }
		public string MoveOutNotes { get; set; }
	}

	public class ServiceFieldRBOption : RowComponent, IServiceFieldRBOption
	{
		protected override string Table { get { return "SERVICEFIELDRBOPTION"; } }
		protected override string KeyColumn { get { return "SERVICEFIELDRBOPTIONKEY"; } }

		public int ServiceFieldRBOptionKey { get; set; }
		public int ServiceFieldKey { get; set; }
		public string OptionText { get; set; }
		public double Value { get; set; }
		public bool IsDefault { get; set; }
		public int DisplayOrder { get; set; }
	}

	public class ServiceFieldRBOptionCollection : RowCollection<ServiceFieldRBOption>, IServiceFieldRBOptionCollection
	{
		protected override string Table { get { return "SERVICEFIELDRBOPTION"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, SERVICEFIELDRBOPTIONKEY"; } }

		public int ServiceField { get; set; }

		public ServiceFieldRBOptionCollection() { ServiceField = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "SERVICEFIELDKEY", ServiceField);
		}
	}

	// A position (meter, bin) of a service at an address.
	public class AddressServicePosition : RowComponent, IAddressServicePosition
	{
		private readonly Address m_Address = new Address();

		protected override string Table { get { return "ADDRESSSERVICEPOSITION"; } }
		protected override string KeyColumn { get { return "ADDRESSSERVICEPOSITIONKEY"; } }

		public int AddressServicePositionKey { get; set; }
		public int AddressServiceKey { get; set; }
		public int Position { get; set; }
		public ServiceDefinitionAssetType AssetType { get; set; }
		public double ConsumptionPercentage { get; set; }
		public bool IsSubtractive { get; set; }
		public IAddress Address { get { return m_Address; } }

		protected override void OnFill(DataRow p_Row) { m_Address.AddressKey = Int(p_Row["ADDRESSKEY"]); }
		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["ADDRESSKEY"] = DbInt(m_Address.AddressKey); }
	}

	public class AddressServicePositionCollection : RowCollection<AddressServicePosition>, IAddressServicePositionCollection
	{
		protected override string Table { get { return "ADDRESSSERVICEPOSITION"; } }
		protected override string DefaultOrder { get { return "POSITION, ADDRESSSERVICEPOSITIONKEY"; } }

		public int AddressService { get; set; }

		public AddressServicePositionCollection() { AddressService = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "ADDRESSSERVICEKEY", AddressService);
		}
	}

	public class AddressService : RowComponent, IAddressService
	{
		private readonly Address m_Address = new Address();
		private readonly ServiceOptions m_ServiceOptions = new ServiceOptions();
		private AddressServicePositionCollection m_Positions;

		protected override string Table { get { return "ADDRESSSERVICE"; } }
		protected override string KeyColumn { get { return "ADDRESSSERVICEKEY"; } }

		public int AddressServiceKey { get; set; }
		public string MoveInInstructions { get; set; }
		public double ServiceField1Value { get; set; }
		public double ServiceField2Value { get; set; }
		public double ServiceField3Value { get; set; }
		public IAddress Address { get { return m_Address; } }
		public IServiceOptionsBase ServiceOptions { get { return m_ServiceOptions; } }

		public IAddressServicePositionCollection AddressServicePositions
		{
			get
			{
				if (m_Positions == null || m_Positions.AddressService != AddressServiceKey)
				{
					m_Positions = new AddressServicePositionCollection { User = m_User, AddressService = AddressServiceKey };
					if (AddressServiceKey != NullDefault.IntDefault)
						m_Positions.Load();
				}
				return m_Positions;
			}
		}

		protected override void OnFill(DataRow p_Row)
		{
			m_Address.User = m_User;
			m_Address.Clear();
			m_Address.AddressKey = Int(p_Row["ADDRESSKEY"]);
			m_Address.LoadByKey();
			m_ServiceOptions.User = m_User;
			m_ServiceOptions.Clear();
			m_ServiceOptions.ServiceOptionsKey = Int(p_Row["SERVICEOPTIONSKEY"]);
			m_ServiceOptions.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ADDRESSKEY"] = DbInt(m_Address.AddressKey);
			p_Values["SERVICEOPTIONSKEY"] = DbInt(m_ServiceOptions.ServiceOptionsKey);
		}
	}

	public class AddressServiceCollection : RowCollection<AddressService>, IAddressServiceCollection
	{
		protected override string Table { get { return "ADDRESSSERVICE"; } }
		protected override string DefaultOrder { get { return "ADDRESSSERVICEKEY"; } }

		public int Address { get; set; }

		public AddressServiceCollection() { Address = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "ADDRESSKEY", Address);
		}

		// The services at the address (the Address filter) whose options are of that asset type.
		public Result LoadAddressServices(int p_AssetType)
		{
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			l_Conditions.Add("SERVICEOPTIONSKEY IN (SELECT SERVICEOPTIONSKEY FROM SERVICEOPTIONS WHERE ASSETTYPE = @p" + l_Parameters.Count + ")");
			l_Parameters.Add(p_AssetType);
			return Select(l_Conditions, l_Parameters);
		}

		// The services at that address: the provided ones, the optional ones, or both.
		public Result LoadAddressServices(int p_AddressKey, bool p_Provided, bool p_Optional)
		{
			Address = p_AddressKey;
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			List<string> l_Kinds = new List<string>();
			if (p_Provided) l_Kinds.Add(((int)ServiceAvailability.Provided).ToString());
			if (p_Optional) l_Kinds.Add(((int)ServiceAvailability.Optional).ToString());
			if (l_Kinds.Count == 0) l_Kinds.Add("-1");
			l_Conditions.Add("SERVICEOPTIONSKEY IN (SELECT SERVICEOPTIONSKEY FROM SERVICEOPTIONS WHERE AVAILABILITY IN (" + string.Join(",", l_Kinds) + "))");
			return Select(l_Conditions, l_Parameters);
		}
	}

	// A position of an account's service, with the readings taken there.
	public class AccountServicePosition : RowComponent, IAccountServicePosition
	{
		private readonly Address m_Address = new Address();

		protected override string Table { get { return "ACCOUNTSERVICEPOSITION"; } }
		protected override string KeyColumn { get { return "ACCOUNTSERVICEPOSITIONKEY"; } }

		public int AccountServicePositionKey { get; set; }
		public int AccountServiceKey { get; set; }
		public int Position { get; set; }
		public ServiceDefinitionAssetType AssetType { get; set; }
		public double ConsumptionPercentage { get; set; }
		public bool IsSubtractive { get; set; }
		public IAddress Address { get { return m_Address; } }

		protected override void OnFill(DataRow p_Row) { m_Address.AddressKey = Int(p_Row["ADDRESSKEY"]); }
		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["ADDRESSKEY"] = DbInt(m_Address.AddressKey); }

		// A reading can be estimated on that date when the position's asset allows it (no asset: it can).
		public Result CanEstimateReading(DateTime p_Date, ref bool p_CanEstimate)
		{
			object l_Value = Scalar("SELECT CANESTIMATE FROM ASSET WHERE ADDRESSKEY = @p0 AND POSITION = @p1 AND ASSETTYPE = @p2", DbInt(m_Address.AddressKey), Position, (int)AssetType);
			p_CanEstimate = l_Value == null || Bool(l_Value);
			return Result.Success;
		}

		public Result DoesReadingExistForDateRange(DateTime p_From, DateTime p_To, ref bool p_Exists)
		{
			p_Exists = Scalar("SELECT COUNT(*) FROM READING WHERE ADDRESSKEY = @p0 AND POSITION = @p1 AND READINGDATE >= @p2 AND READINGDATE <= @p3",
				DbInt(m_Address.AddressKey), Position, DbDate(p_From.Date), DbDate(p_To.Date)) is long l_Count && l_Count > 0;
			return Result.Success;
		}

		public Result FindMoveOutReading(DateTime p_Date, ref bool p_Found)
		{
			p_Found = Scalar("SELECT COUNT(*) FROM READING WHERE ADDRESSKEY = @p0 AND POSITION = @p1 AND READINGDATE = @p2 AND ISMOVEOUT = 1",
				DbInt(m_Address.AddressKey), Position, DbDate(p_Date.Date)) is long l_Count && l_Count > 0;
			return Result.Success;
		}
	}

	public class AccountServicePositionCollection : RowCollection<AccountServicePosition>, IAccountServicePositionCollection
	{
		protected override string Table { get { return "ACCOUNTSERVICEPOSITION"; } }
		protected override string DefaultOrder { get { return "POSITION, ACCOUNTSERVICEPOSITIONKEY"; } }

		public int AccountService { get; set; }

		public AccountServicePositionCollection() { AccountService = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "ACCOUNTSERVICEKEY", AccountService);
		}

		public Result Add(IAccountServicePosition p_Position) { return base.Add((AccountServicePosition)p_Position); }

		// Writes the positions for the account service.
		public Result Save(int p_AccountServiceKey)
		{
			foreach (AccountServicePosition l_Position in m_Items)
			{
				l_Position.AccountServiceKey = p_AccountServiceKey;
				l_Position.Save();
			}
			return Result.Success;
		}
	}

	public class AccountService : RowComponent, IAccountService
	{
		private Account m_Account;
		private readonly AddressService m_AddressService = new AddressService();
		private readonly ServiceOptions m_ServiceOptions = new ServiceOptions();
		private AccountServicePositionCollection m_Positions;
		private AccountQuantityFieldCollection m_QuantityFields;
		private AccountGarbageFieldCollection m_GarbageFields;

		protected override string Table { get { return "ACCOUNTSERVICE"; } }
		protected override string KeyColumn { get { return "ACCOUNTSERVICEKEY"; } }

		public int AccountServiceKey { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
		public double ServiceField1Value { get; set; }
		public double ServiceField2Value { get; set; }
		public double ServiceField3Value { get; set; }
		public AccountServiceAction PerformAction { get; set; }
		public bool IsRendered { get; set; }

		public IAccount Account
		{
			get
			{
				if (m_Account == null)
					m_Account = new Account { User = m_User };
				return m_Account;
			}
		}

		public IAddressService AddressService { get { return m_AddressService; } }

		// The options of the service at the address, else the account service's own.
		public IServiceOptionsBase ServiceOptions
		{
			get { return m_ServiceOptions; }
		}

		public IAccountServicePositionCollection AccountServicePositions
		{
			get { return Children(ref m_Positions, () => new AccountServicePositionCollection { User = m_User, AccountService = AccountServiceKey }, AccountServiceKey); }
		}

		public IAccountQuantityFieldCollection AccountQuantityFields
		{
			get { return Children(ref m_QuantityFields, () => new AccountQuantityFieldCollection { User = m_User, AccountService = AccountServiceKey }, AccountServiceKey); }
		}

		public IAccountGarbageFieldCollection AccountGarbageFields
		{
			get { return Children(ref m_GarbageFields, () => new AccountGarbageFieldCollection { User = m_User, AccountService = AccountServiceKey }, AccountServiceKey); }
		}

		// The account the service belongs to (shared by the services of one account).
		internal void SetAccount(Account p_Account) { m_Account = p_Account; }

		protected override void OnFill(DataRow p_Row)
		{
			int l_AccountKey = Int(p_Row["ACCOUNTKEY"]);
			if (m_Account == null || m_Account.AccountKey != l_AccountKey)
			{
				m_Account = new Account { User = m_User, AccountKey = l_AccountKey };
				m_Account.LoadByKey();
			}
			m_AddressService.User = m_User;
			m_AddressService.Clear();
			m_AddressService.AddressServiceKey = Int(p_Row["ADDRESSSERVICEKEY"]);
			if (m_AddressService.AddressServiceKey != NullDefault.IntDefault)
				m_AddressService.LoadByKey();
			m_ServiceOptions.User = m_User;
			m_ServiceOptions.Clear();
			m_ServiceOptions.ServiceOptionsKey = Int(p_Row["SERVICEOPTIONSKEY"]);
			m_ServiceOptions.LoadByKey();
			m_Positions = null;
			m_QuantityFields = null;
			m_GarbageFields = null;
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTKEY"] = DbInt(Account.AccountKey);
			p_Values["ADDRESSSERVICEKEY"] = DbInt(m_AddressService.AddressServiceKey);
			int l_OptionsKey = m_ServiceOptions.ServiceOptionsKey != NullDefault.IntDefault ? m_ServiceOptions.ServiceOptionsKey : m_AddressService.ServiceOptions.ServiceOptionsKey;
			p_Values["SERVICEOPTIONSKEY"] = DbInt(l_OptionsKey);
		}

		// Makes this service the start of the address service on the account, from the given date.
		public Result StartFrom(IAddressService p_AddressService, Account p_Account, DateTime p_Start)
		{
			m_Account = p_Account;
			m_AddressService.CopyFrom(p_AddressService);
			m_ServiceOptions.CopyFrom(p_AddressService.ServiceOptions);
			StartDateTime = p_Start;
			return Result.Success;
		}

		public override Result CopyFrom(object p_Source)
		{
			Result l_Result = base.CopyFrom(p_Source);
			AccountService l_Source = p_Source as AccountService;
			if (l_Source != null)
				m_Account = l_Source.m_Account;
			return l_Result;
		}
	}

	public class AccountServiceCollection : RowCollection<AccountService>, IAccountServiceCollection
	{
		protected override string Table { get { return "ACCOUNTSERVICE"; } }
		protected override string DefaultOrder { get { return "ACCOUNTSERVICEKEY"; } }

		private Account m_Owner;

		public int Account { get; set; }

		public AccountServiceCollection() { Account = NullDefault.IntDefault; }

		internal void SetOwner(Account p_Owner) { m_Owner = p_Owner; }

		protected override AccountService Make(DataRow p_Row)
		{
			AccountService l_Service = new AccountService { User = m_User };
			if (m_Owner != null && m_Owner.AccountKey == Int(p_Row["ACCOUNTKEY"]))
				l_Service.SetAccount(m_Owner);
			l_Service.Fill(p_Row);
			return l_Service;
		}

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "ACCOUNTKEY", Account);
		}

		public Result Add(IAccountService p_Service) { return base.Add((AccountService)p_Service); }

		// The account's services that run on the move-out date: not stopped before it (no date: not stopped before
		// today, so a pending stop still counts).
		public Result LoadAccountServices(int p_AccountKey, DateTime p_MoveOutDate)
		{
			Account = p_AccountKey;
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			DateTime l_Date = p_MoveOutDate == DateTime.MinValue ? ServerApplication.GetDateToday() : p_MoveOutDate.Date;
			l_Conditions.Add("(STOPDATETIME IS NULL OR STOPDATETIME >= @p" + l_Parameters.Count + ")");
			l_Parameters.Add(DbDate(l_Date));
			return Select(l_Conditions, l_Parameters);
		}

		// The account's active services (not stopped), its stopped ones, or both.
		public Result LoadAccountServices(int p_AccountKey, bool p_Active, bool p_Stopped)
		{
			Account = p_AccountKey;
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			if (p_Active && !p_Stopped)
				l_Conditions.Add("STOPDATETIME IS NULL");
			else if (p_Stopped && !p_Active)
				l_Conditions.Add("STOPDATETIME IS NOT NULL");
			else if (!p_Active && !p_Stopped)
				l_Conditions.Add("0 = 1");
			return Select(l_Conditions, l_Parameters);
		}

		// The running services of an account of that business type at the move-to address, for the new occupant.
		public Result GetAccountBasedServices(IAccount p_Account, string p_Occupant)
		{
			return LoadAccountServices(p_Account.AccountKey, true, false);
		}
	}
}
