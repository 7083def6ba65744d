// Stand-in for the Welririx billing service fields (not to be had): the quantity and garbage fields of a service
// option with their items (QUANTITYFIELD/QUANTITYITEM, GARBAGEFIELD/GARBAGEITEM), what an account service has of them
// (ACCOUNTQUANTITYFIELD, ACCOUNTGARBAGEFIELD), and the help links of every kind (HELP).
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;

namespace Welririx.Billing
{
	public abstract class ItemField : RowComponent, IItemField
	{
		public int ServiceOptionsKey { get; set; }
		public MoveInItemPromptType PromptType { get; set; }
		public string MoveInPrompt { get; set; }
		public string MoveOutNotes { get; set; }
		public int MinimumQuantity { get; set; }
		public int MaximumQuantity { get; set; }
		public bool IsShowMinMaxRange { get; set; }
		public string IncrementLinkText { get; set; }
		public string DecrementLinkText { get; set; }
		public string PostIncrementLinkText { get; set; }
		public string TotalFieldText { get; set; }
		public int DisplayOrder { get; set; }
	}

	public class QuantityField : ItemField, IQuantityField
	{
		protected override string Table { get { return "QUANTITYFIELD"; } }
		protected override string KeyColumn { get { return "QUANTITYFIELDKEY"; } }
		public int QuantityFieldKey { get; set; }
	}

	public class GarbageField : ItemField, IGarbageField
	{
		protected override string Table { get { return "GARBAGEFIELD"; } }
		protected override string KeyColumn { get { return "GARBAGEFIELDKEY"; } }
		public int GarbageFieldKey { get; set; }
		public string PickupText { get; set; }
	}

	public class QuantityFieldCollection : RowCollection<QuantityField>, IQuantityFieldCollection
	{
		protected override string Table { get { return "QUANTITYFIELD"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, QUANTITYFIELDKEY"; } }
		public int ServiceOptions { get; set; }
		public QuantityFieldCollection() { ServiceOptions = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "SERVICEOPTIONSKEY", ServiceOptions); }
	}

	public class GarbageFieldCollection : RowCollection<GarbageField>, IGarbageFieldCollection
	{
		protected override string Table { get { return "GARBAGEFIELD"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, GARBAGEFIELDKEY"; } }
		public int ServiceOptions { get; set; }
		public GarbageFieldCollection() { ServiceOptions = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "SERVICEOPTIONSKEY", ServiceOptions); }
	}

	public class QuantityItem : RowComponent, IQuantityItem
	{
		private readonly QuantityField m_Field = new QuantityField();

		protected override string Table { get { return "QUANTITYITEM"; } }
		protected override string KeyColumn { get { return "QUANTITYITEMKEY"; } }

		public int QuantityItemKey { get; set; }
		public string Title { get; set; }
		public string RadioButtonText { get; set; }
		public string NumericFieldText { get; set; }
		public string IncrementLinkText { get; set; }
		public string PostIncrementLinkText { get; set; }
		public int MinumumQuantity { get; set; }
		public int MaximumQuantity { get; set; }
		public bool IsDefault { get; set; }
		public int DisplayOrder { get; set; }
		public IQuantityField QuantityField { get { return m_Field; } }

		protected override string ColumnOf(string p_Property) { return p_Property == "MinumumQuantity" ? "MINIMUMQUANTITY" : base.ColumnOf(p_Property); }
		protected override void OnFill(DataRow p_Row) { m_Field.QuantityFieldKey = Int(p_Row["QUANTITYFIELDKEY"]); }
		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["QUANTITYFIELDKEY"] = DbInt(m_Field.QuantityFieldKey); }
	}

	public class GarbageItem : RowComponent, IGarbageItem
	{
		private readonly GarbageField m_Field = new GarbageField();

		protected override string Table { get { return "GARBAGEITEM"; } }
		protected override string KeyColumn { get { return "GARBAGEITEMKEY"; } }

		public int GarbageItemKey { get; set; }
		public string Description { get; set; }
		public string RadioButtonText { get; set; }
		public string NumericFieldText { get; set; }
		public string IncrementLinkText { get; set; }
		public string PostIncrementLinkText { get; set; }
		public int MinimumQuantity { get; set; }
		public int MaximumQuantity { get; set; }
		public bool IsDefault { get; set; }
		public int DisplayOrder { get; set; }
		public IGarbageField GarbageField { get { return m_Field; } }

		protected override void OnFill(DataRow p_Row) { m_Field.GarbageFieldKey = Int(p_Row["GARBAGEFIELDKEY"]); }
		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["GARBAGEFIELDKEY"] = DbInt(m_Field.GarbageFieldKey); }
	}

	public class QuantityItemCollection : RowCollection<QuantityItem>, IQuantityItemCollection
	{
		protected override string Table { get { return "QUANTITYITEM"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, QUANTITYITEMKEY"; } }
		public int QuantityField { get; set; }
		public QuantityItemCollection() { QuantityField = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "QUANTITYFIELDKEY", QuantityField); }
	}

	public class GarbageItemCollection : RowCollection<GarbageItem>, IGarbageItemCollection
	{
		protected override string Table { get { return "GARBAGEITEM"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, GARBAGEITEMKEY"; } }
		public int GarbageField { get; set; }
		public GarbageItemCollection() { GarbageField = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "GARBAGEFIELDKEY", GarbageField); }
	}

	// An item of a quantity field that an account service has, with how many.
	public class AccountQuantityField : RowComponent, IAccountQuantityField
	{
		private readonly AccountService m_AccountService = new AccountService();
		private readonly QuantityField m_Field = new QuantityField();
		private readonly QuantityItem m_Item = new QuantityItem();

		protected override string Table { get { return "ACCOUNTQUANTITYFIELD"; } }
		protected override string KeyColumn { get { return "ACCOUNTQUANTITYFIELDKEY"; } }

		public int AccountQuantityFieldKey { get; set; }
		public int Quantity { get; set; }
		public IAccountService AccountService { get { return m_AccountService; } }
		public IQuantityField QuantityField { get { return m_Field; } }
		public IQuantityItem QuantityItem { get { return m_Item; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_AccountService.AccountServiceKey = Int(p_Row["ACCOUNTSERVICEKEY"]);
			m_Field.QuantityFieldKey = Int(p_Row["QUANTITYFIELDKEY"]);
			m_Field.LoadByKey();
			m_Item.QuantityItemKey = Int(p_Row["QUANTITYITEMKEY"]);
			m_Item.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTSERVICEKEY"] = DbInt(m_AccountService.AccountServiceKey);
			p_Values["QUANTITYFIELDKEY"] = DbInt(m_Field.QuantityFieldKey);
			p_Values["QUANTITYITEMKEY"] = DbInt(m_Item.QuantityItemKey);
		}

		internal void Set(int p_AccountServiceKey, int p_FieldKey, int p_ItemKey, int p_Quantity)
		{
			m_AccountService.AccountServiceKey = p_AccountServiceKey;
			m_Field.QuantityFieldKey = p_FieldKey;
			m_Item.QuantityItemKey = p_ItemKey;
			Quantity = p_Quantity;
		}
	}

	public class AccountGarbageField : RowComponent, IAccountGarbageField
	{
		private readonly AccountService m_AccountService = new AccountService();
		private readonly GarbageField m_Field = new GarbageField();
		private readonly GarbageItem m_Item = new GarbageItem();

		protected override string Table { get { return "ACCOUNTGARBAGEFIELD"; } }
		protected override string KeyColumn { get { return "ACCOUNTGARBAGEFIELDKEY"; } }

		public int AccountGarbageFieldKey { get; set; }
		public int Quantity { get; set; }
		public IAccountService AccountService { get { return m_AccountService; } }
		public IGarbageField GarbageField { get { return m_Field; } }
		public IGarbageItem GarbageItem { get { return m_Item; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_AccountService.AccountServiceKey = Int(p_Row["ACCOUNTSERVICEKEY"]);
			m_AccountService.LoadByKey();
			m_Field.GarbageFieldKey = Int(p_Row["GARBAGEFIELDKEY"]);
			m_Field.LoadByKey();
			m_Item.GarbageItemKey = Int(p_Row["GARBAGEITEMKEY"]);
			m_Item.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["ACCOUNTSERVICEKEY"] = DbInt(m_AccountService.AccountServiceKey);
			p_Values["GARBAGEFIELDKEY"] = DbInt(m_Field.GarbageFieldKey);
			p_Values["GARBAGEITEMKEY"] = DbInt(m_Item.GarbageItemKey);
		}

		internal void Set(int p_AccountServiceKey, int p_FieldKey, int p_ItemKey, int p_Quantity)
		{
			m_AccountService.AccountServiceKey = p_AccountServiceKey;
			m_Field.GarbageFieldKey = p_FieldKey;
			m_Item.GarbageItemKey = p_ItemKey;
			Quantity = p_Quantity;
		}
	}

	public class AccountQuantityFieldCollection : RowCollection<AccountQuantityField>, IAccountQuantityFieldCollection
	{
		protected override string Table { get { return "ACCOUNTQUANTITYFIELD"; } }
		protected override string DefaultOrder { get { return "ACCOUNTQUANTITYFIELDKEY"; } }
		public int AccountService { get; set; }
		public AccountQuantityFieldCollection() { AccountService = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "ACCOUNTSERVICEKEY", AccountService); }
	}

	public class AccountGarbageFieldCollection : RowCollection<AccountGarbageField>, IAccountGarbageFieldCollection
	{
		protected override string Table { get { return "ACCOUNTGARBAGEFIELD"; } }
		protected override string DefaultOrder { get { return "ACCOUNTGARBAGEFIELDKEY"; } }
		public int AccountService { get; set; }
		public AccountGarbageFieldCollection() { AccountService = NullDefault.IntDefault; }
		protected override void Where(List<string> p_Conditions, List<object> p_Parameters) { Filter(p_Conditions, p_Parameters, "ACCOUNTSERVICEKEY", AccountService); }
	}

	// A help link of any kind: its text and the knowledge-base entry it opens.
	public class HelpLink : RowComponent, IMoveOutHelp, IMoveInHelp, IServiceFieldHelp, IServiceFieldMoveOutHelp, IServiceFieldRBOptionHelp,
		IQuantityFieldHelp, IQuantityFieldMoveOutHelp, IQuantityItemHelp, IGarbageFieldHelp, IGarbageFieldMoveOutHelp, IGarbageItemHelp
	{
		private readonly KnowledgeBase m_KnowledgeBase = new KnowledgeBase();

		protected override string Table { get { return "HELP"; } }
		protected override string KeyColumn { get { return "HELPKEY"; } }

		public int HelpKey { get; set; }
		public string Kind { get; set; }
		public int OwnerKey { get; set; }
		public int HelpLine { get; set; }
		public string HelpLinkText { get; set; }
		public int DisplayOrder { get; set; }
		public IKnowledgeBase KnowledgeBase { get { return m_KnowledgeBase; } }

		public int MoveOutHelpKey { get { return HelpKey; } }
		public int MoveInHelpKey { get { return HelpKey; } }
		public int ServiceFieldHelpKey { get { return HelpKey; } }
		public int ServiceFieldMoveOutHelpKey { get { return HelpKey; } }
		public int ServiceFieldRBOptionHelpKey { get { return HelpKey; } }
		public int QuantityFieldHelpKey { get { return HelpKey; } }
		public int QuantityFieldMoveOutHelpKey { get { return HelpKey; } }
		public int QuantityItemHelpKey { get { return HelpKey; } }
		public int GarbageFieldHelpKey { get { return HelpKey; } }
		public int GarbageFieldMoveOutHelpKey { get { return HelpKey; } }
		public int GarbageItemHelpKey { get { return HelpKey; } }

		protected override void OnFill(DataRow p_Row)
		{
			m_KnowledgeBase.Clear();
			m_KnowledgeBase.KnowledgeBaseKey = Int(p_Row["KNOWLEDGEBASEKEY"]);
			if (m_KnowledgeBase.KnowledgeBaseKey != NullDefault.IntDefault)
				m_KnowledgeBase.LoadByKey();
		}

		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["KNOWLEDGEBASEKEY"] = DbInt(m_KnowledgeBase.KnowledgeBaseKey); }
	}

	// The help links of one kind (the moniker tells which), of their owner (a field, option or item) or help line.
	public class HelpCollection : RowCollection<HelpLink>, IMoveOutHelpCollection, IMoveInHelpCollection, IServiceFieldHelpCollection,
		IServiceFieldMoveOutHelpCollection, IServiceFieldRBOptionHelpCollection, IQuantityFieldHelpCollection, IQuantityFieldMoveOutHelpCollection,
		IQuantityItemHelpCollection, IGarbageFieldHelpCollection, IGarbageFieldMoveOutHelpCollection, IGarbageItemHelpCollection
	{
		private int m_Owner = NullDefault.IntDefault;
		private int m_Line = -1;

		public string Kind { get; private set; }

		public HelpCollection() : this("MOVEOUT") { }
		public HelpCollection(string p_Kind) { Kind = p_Kind; }

		protected override string Table { get { return "HELP"; } }
		protected override string DefaultOrder { get { return "DISPLAYORDER, HELPKEY"; } }

		public int ServiceField { get { return m_Owner; } set { m_Owner = value; } }
		public int ServiceFieldRBOption { get { return m_Owner; } set { m_Owner = value; } }
		public int QuantityField { get { return m_Owner; } set { m_Owner = value; } }
		public int QuantityItem { get { return m_Owner; } set { m_Owner = value; } }
		public int GarbageField { get { return m_Owner; } set { m_Owner = value; } }
		public int GarbageItem { get { return m_Owner; } set { m_Owner = value; } }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			p_Conditions.Add("KIND = @p" + p_Parameters.Count);
			p_Parameters.Add(Kind);
			Filter(p_Conditions, p_Parameters, "OWNERKEY", m_Owner);
			if (m_Line >= 0) { p_Conditions.Add("HELPLINE = @p" + p_Parameters.Count); p_Parameters.Add(m_Line); }
		}

		private Result LoadLine(int p_Owner, int p_Line)
		{
			m_Owner = p_Owner;
			m_Line = p_Line;
			return Load();
		}

		public Result LoadMoveOutHelp(MoveOutHelpLines p_Line) { return LoadLine(NullDefault.IntDefault, (int)p_Line); }
		public Result LoadMoveInHelp(MoveInHelpLines p_Line) { return LoadLine(NullDefault.IntDefault, (int)p_Line); }
		public Result LoadServiceFieldMoveOutHelp(int p_ServiceFieldKey, MoveOutHelpLines p_Line) { return LoadLine(p_ServiceFieldKey, (int)p_Line); }
		public Result LoadQuantityFieldMoveOutHelp(int p_QuantityFieldKey, MoveOutHelpLines p_Line) { return LoadLine(p_QuantityFieldKey, (int)p_Line); }
		public Result LoadGarbageFieldMoveOutHelp(int p_GarbageFieldKey, MoveOutHelpLines p_Line) { return LoadLine(p_GarbageFieldKey, (int)p_Line); }
	}
}
