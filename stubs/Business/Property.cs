// Stand-in for the Welririx property module (not to be had): addresses (table ADDRESS) and their alerts (ADDRESSALERT).
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	public class Address : RowComponent, IUSAddress
	{
		private AddressAlertCollection m_Alerts;

		protected override string Table { get { return "ADDRESS"; } }
		protected override string KeyColumn { get { return "ADDRESSKEY"; } }

		public int AddressKey { get; set; }
		public string StreetNumber { get; set; }
		public string PreDirection { get; set; }
		public string StreetName { get; set; }
		public string Suffix { get; set; }
		public string PostDirection { get; set; }
		public string StreetSubDesignation { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string Country { get; set; }
		public bool InArea { get; set; }
		public bool IsBusiness { get; set; }

		protected override string ColumnOf(string p_Property)
		{
			switch (p_Property)
			{
				case "StreetNumber": return "HOUSENUMBER";
				case "StreetName": return "STREET";
				case "StreetSubDesignation": return "SUBDESIGNATION";
				default: return base.ColumnOf(p_Property);
			}
		}

		// The address's alerts, loaded when first asked for.
		public IAddressAlertCollection Alerts
		{
			get
			{
				if (m_Alerts == null || m_Alerts.Address != AddressKey)
				{
					m_Alerts = new AddressAlertCollection { User = m_User, Address = AddressKey };
					if (AddressKey != NullDefault.IntDefault)
						m_Alerts.Load();
				}
				return m_Alerts;
			}
		}

		// The street line: number, directions, street, suffix and sub-designation.
		public string StreetLine
		{
			get
			{
				List<string> l_Parts = new List<string>();
				foreach (string l_Part in new[] { StreetNumber, PreDirection, StreetName, Suffix, PostDirection, StreetSubDesignation })
					if (!string.IsNullOrEmpty(l_Part))
						l_Parts.Add(l_Part);
				return string.Join(" ", l_Parts);
			}
		}

		public string CityLine
		{
			get { return (City ?? "") + (string.IsNullOrEmpty(State) ? "" : ", " + State) + (string.IsNullOrEmpty(Zip) ? "" : " " + Zip); }
		}

		public Result AsString(ref string p_Text)
		{
			EnsureLoaded();
			p_Text = StreetLine + (CityLine.Length > 0 ? ", " + CityLine : "");
			return Result.Success;
		}

		// The street as a contact's two address lines: the street, then the sub-designation (suite, unit) if any.
		public Result ConvertStreetToContactStrings(ref string p_Line1, ref string p_Line2)
		{
			EnsureLoaded();
			List<string> l_Parts = new List<string>();
			foreach (string l_Part in new[] { StreetNumber, PreDirection, StreetName, Suffix, PostDirection })
				if (!string.IsNullOrEmpty(l_Part))
					l_Parts.Add(l_Part);
			p_Line1 = string.Join(" ", l_Parts);
			p_Line2 = string.IsNullOrEmpty(StreetSubDesignation) ? NullDefault.StringDefault : StreetSubDesignation;
			return Result.Success;
		}

		public Result LoadAddressFields(ref AddressFields p_Fields)
		{
			EnsureLoaded();
			if (p_Fields == null)
				p_Fields = new AddressFields();
			p_Fields.AddressType = "USAddress";
			p_Fields.City = City;
			p_Fields.CityName = City;
			p_Fields.State = State;
			p_Fields.ZIP = Zip;
			p_Fields.PostalCode = Zip;
			p_Fields.Country = Country;
			return Result.Success;
		}

		public override string ToString()
		{
			string l_Text = null;
			AsString(ref l_Text);
			return l_Text;
		}
	}

	public class AddressAlert : RowComponent, IAddressAlert
	{
		private readonly AlertDefinition m_Definition = new AlertDefinition();

		protected override string Table { get { return "ADDRESSALERT"; } }
		protected override string KeyColumn { get { return "ADDRESSALERTKEY"; } }

		public int AddressAlertKey { get; set; }
		public int AddressKey { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		public IAlertDefinition AlertDefinition { get { return m_Definition; } }

		protected override void OnFill(DataRow p_Row) { m_Definition.Text = Str(p_Row["TEXT"]); }
		protected override void OnSave(Dictionary<string, object> p_Values) { p_Values["TEXT"] = m_Definition.Text; }
	}

	public class AddressAlertCollection : RowCollection<AddressAlert>, IAddressAlertCollection
	{
		protected override string Table { get { return "ADDRESSALERT"; } }
		protected override string DefaultOrder { get { return "ADDRESSALERTKEY"; } }

		public int Address { get; set; }

		public AddressAlertCollection() { Address = NullDefault.IntDefault; }

		protected override void Where(List<string> p_Conditions, List<object> p_Parameters)
		{
			Filter(p_Conditions, p_Parameters, "ADDRESSKEY", Address);
		}
	}
}
