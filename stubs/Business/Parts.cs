// Stand-in for the Welririx business layer (not to be had): the small value parts of the components (codes, texts,
// keys, people), which the applets read and set through the component that holds them.
using Welririx.AssetManagement;
using Welririx.Billing;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.SolidWasteManagement;

namespace Welririx.Business
{
	public class CodeValue : Part, ICodeValue
	{
		public string Code { get; set; }
		public string Description { get; set; }
	}

	public class TextValue : Part, IText
	{
		public string Text { get; set; }
	}

	public class EmployeePart : Part, IEmployee
	{
		public int EmployeeID { get; set; }
		public string Name { get; set; }
		public EmployeePart() { EmployeeID = NullDefault.IntDefault; }
	}

	public class Identity : Part, IIdentity
	{
		public int IdentityKey { get; set; }
		public string FullName { get; set; }
		public Identity() { IdentityKey = NullDefault.IntDefault; }
	}

	public class ResponsiblePartyName : Part, IResponsibleParty
	{
		public string ResponsibleParty { get; set; }
	}

	public class ServiceDefinition : Part, IServiceDefinition
	{
		public string Service { get; set; }
	}

	public class RequestType : Part, IRequestType
	{
		public int RequestTypeKey { get; set; }
		public RequestType() { RequestTypeKey = NullDefault.IntDefault; }
	}

	public class ActivityDefinition : Part, IActivityDefinition
	{
		public int ActivityDefinitionKey { get; set; }
		public ActivityDefinition() { ActivityDefinitionKey = NullDefault.IntDefault; }
	}

	public class FormulaHandler : Part, IFormulaHandler
	{
		public int HandlerKey { get; set; }
		public FormulaHandler() { HandlerKey = NullDefault.IntDefault; }
	}

	public class AccountClass : Part, IAccountClass
	{
		public bool IsBusiness { get; set; }
	}

	public class AlertDefinition : Part, IAlertDefinition
	{
		public string Text { get; set; }
	}

	public class Asset : Part, IAsset
	{
		public int AssetKey { get; set; }
		public Asset() { AssetKey = NullDefault.IntDefault; }
	}

	public class AddressKeyPart : Part, IAddressKey
	{
		public int AddressKey { get; set; }
		public AddressKeyPart() { AddressKey = NullDefault.IntDefault; }
	}

	public class RouteKeyPart : Part, IRouteKey
	{
		public int RouteKey { get; set; }
		public RouteKeyPart() { RouteKey = NullDefault.IntDefault; }
	}
}
