// Stand-in for the Welririx CRM and work management modules (not to be had): knowledge-base entries (KNOWLEDGEBASE),
// service requests (SERVICEREQUEST) and work orders (WORKORDER), which the move-out operations open, reschedule,
// restop and cancel.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CRM
{
	public class KnowledgeBase : RowComponent, IKnowledgeBase
	{
		protected override string Table { get { return "KNOWLEDGEBASE"; } }
		protected override string KeyColumn { get { return "KNOWLEDGEBASEKEY"; } }

		public int KnowledgeBaseKey { get; set; }
		public string Title { get; set; }
		public Type Type { get; set; }
		public string AttachedData { get; set; }
		public string Text { get; set; }

		// The text without its markup, line breaks kept.
		public string GetFilteredText()
		{
			if (Text == null) return NullDefault.StringDefault;
			string l_Text = Regex.Replace(Text, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
			l_Text = Regex.Replace(l_Text, "<[^>]*>", "");
			return l_Text.Replace("\r\n", "\n").Replace("\n", "<BR>");
		}
	}

	public class ServiceRequest : RowComponent, IServiceRequest
	{
		protected override string Table { get { return "SERVICEREQUEST"; } }
		protected override string KeyColumn { get { return "SERVICEREQUESTNUMBER"; } }

		public int ServiceRequestNumber { get; set; }
		public int AccountKey { get; set; }
		public int AddressKey { get; set; }
		public int AssetKey { get; set; }
		public int AccountServiceKey { get; set; }
		public int RequestTypeKey { get; set; }
		public string Kind { get; set; }
		public string Description { get; set; }
		public string Status { get; set; }
		public string AssignedTo { get; set; }
		public DateTime ScheduledStartDateTime { get; set; }
		public DateTime ResolvedDateTime { get; set; }
		public bool IsResolved { get; set; }

		// What the request lists show: its type (the request's text), the asset's type and id.
		public string RequestType { get { return Description; } }
		public string AssetType { get { return Assets.TypeOf(AssetKey); } }
		public string AssetID { get { return Assets.IdOf(AssetKey); } }
	}

	// The asset a request is about, as the lists show it.
	internal class Assets : Component
	{
		public static string TypeOf(int p_AssetKey)
		{
			object l_Type = p_AssetKey == NullDefault.IntDefault ? null : Scalar("SELECT ASSETTYPE FROM ASSET WHERE ASSETKEY = @p0", p_AssetKey);
			return l_Type == null ? NullDefault.StringDefault : ((Welririx.Billing.ServiceDefinitionAssetType)Int(l_Type)).ToString();
		}

		public static string IdOf(int p_AssetKey)
		{
			return p_AssetKey == NullDefault.IntDefault ? NullDefault.StringDefault : Str(Scalar("SELECT DESCRIPTION FROM ASSET WHERE ASSETKEY = @p0", p_AssetKey));
		}
	}

	public class ServiceRequestCollection : RowCollection<ServiceRequest>, IServiceRequestCollection
	{
		protected override string Table { get { return "SERVICEREQUEST"; } }
		protected override string DefaultOrder { get { return "SCHEDULEDSTARTDATETIME DESC, SERVICEREQUESTNUMBER DESC"; } }

		public Result Add(IServiceRequest p_Request) { return base.Add((ServiceRequest)p_Request); }

		// The account's requests of that type at the address (and asset, when one is given: a key above 1), the latest
		// first; cancelled ones are left out. Without a request type, the requests that have none.
		public Result GetAllServiceRequests(int p_AccountKey, int p_AddressKey, int p_AssetKey, int p_RequestTypeKey)
		{
			List<string> l_Conditions = new List<string> { "STATUS <> 'CANCELLED'" };
			List<object> l_Parameters = new List<object>();
			if (p_RequestTypeKey == NullDefault.IntDefault)
				l_Conditions.Add("REQUESTTYPEKEY IS NULL");
			Filter(l_Conditions, l_Parameters, "ACCOUNTKEY", p_AccountKey);
			Filter(l_Conditions, l_Parameters, "ADDRESSKEY", p_AddressKey);
			if (p_AssetKey > 1)
				Filter(l_Conditions, l_Parameters, "ASSETKEY", p_AssetKey);
			Filter(l_Conditions, l_Parameters, "REQUESTTYPEKEY", p_RequestTypeKey);
			return Select(l_Conditions, l_Parameters);
		}
	}
}

namespace Welririx.WorkManagement
{
	public class WorkOrder : RowComponent, IWorkOrder
	{
		protected override string Table { get { return "WORKORDER"; } }
		protected override string KeyColumn { get { return "WORKORDERNUMBER"; } }

		public int WorkOrderNumber { get; set; }
		public int AccountKey { get; set; }
		public int AddressKey { get; set; }
		public int AssetKey { get; set; }
		public int AccountServiceKey { get; set; }
		public int ActivityDefinitionKey { get; set; }
		public string Kind { get; set; }
		public string Description { get; set; }
		public string Status { get; set; }
		public string AssignedTo { get; set; }
		public DateTime ScheduledDateTime { get; set; }
		public DateTime CompletedDateTime { get; set; }
		public bool IsCompleted { get; set; }

		// What the work-order lists show: its activity (the order's text), the asset's type and id.
		public string Activity { get { return Description; } }
		public string AssetType { get { return Welririx.CRM.Assets.TypeOf(AssetKey); } }
		public string AssetID { get { return Welririx.CRM.Assets.IdOf(AssetKey); } }
	}

	public class WorkOrderCollection : RowCollection<WorkOrder>, IWorkOrderCollection
	{
		protected override string Table { get { return "WORKORDER"; } }
		protected override string DefaultOrder { get { return "SCHEDULEDDATETIME DESC, WORKORDERNUMBER DESC"; } }

		public Result Add(IWorkOrder p_WorkOrder) { return base.Add((WorkOrder)p_WorkOrder); }

		// The work orders of that activity at the address (and asset, when one is given), the latest first;
		// cancelled ones are left out.
		public Result GetWorkOrders(int p_AddressKey, int p_AssetKey, int p_ActivityDefinitionKey)
		{
			List<string> l_Conditions = new List<string> { "STATUS <> 'CANCELLED'" };
			List<object> l_Parameters = new List<object>();
			if (p_ActivityDefinitionKey == NullDefault.IntDefault)
				l_Conditions.Add("ACTIVITYDEFINITIONKEY IS NULL");
			Filter(l_Conditions, l_Parameters, "ADDRESSKEY", p_AddressKey);
			if (p_AssetKey > 1)
				Filter(l_Conditions, l_Parameters, "ASSETKEY", p_AssetKey);
			Filter(l_Conditions, l_Parameters, "ACTIVITYDEFINITIONKEY", p_ActivityDefinitionKey);
			return Select(l_Conditions, l_Parameters);
		}
	}
}
