// Stand-in for the Welririx resources module (not to be had): contacts (table CONTACT), bank details, rate tables.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Billing;
using Welririx.Business;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
	public class Contact : RowComponent, IContact
	{
		private readonly Identity m_Identity = new Identity();
		private readonly CodeValue m_ContactType = new CodeValue();

		protected override string Table { get { return "CONTACT"; } }
		protected override string KeyColumn { get { return "CONTACTKEY"; } }

		public int ContactKey { get; set; }
		public IIdentity Identity { get { return m_Identity; } }
		public ICodeValue ContactType { get { return m_ContactType; } }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
		public string DayPhone { get; set; }
		public string EveningPhone { get; set; }
		public string FaxNumber { get; set; }
		public string PagerNumber { get; set; }
		public string PagerPIN { get; set; }
		public string MobileNumber { get; set; }
		public string EMailAddress { get; set; }
		public string SeasonalAddressLine1 { get; set; }
		public string SeasonalAddressLine2 { get; set; }
		public string SeasonalCity { get; set; }
		public string SeasonalState { get; set; }
		public string SeasonalPostalCode { get; set; }
		public string SeasonalCountry { get; set; }
		public string SeasonalDayPhone { get; set; }
		public string SeasonalEveningPhone { get; set; }
		public string SeasonalFaxNumber { get; set; }
		public DateTime SeasonalEffectiveFrom { get; set; }
		public DateTime SeasonalEffectiveTo { get; set; }

		protected override void OnFill(DataRow p_Row)
		{
			m_Identity.IdentityKey = Int(p_Row["IDENTITYKEY"]);
			m_Identity.FullName = Str(Scalar("SELECT FULLNAME FROM IDENTITY WHERE IDENTITYKEY = @p0", m_Identity.IdentityKey));
			m_ContactType.Code = Str(p_Row["CONTACTTYPE"]);
		}

		protected override void OnSave(Dictionary<string, object> p_Values)
		{
			p_Values["IDENTITYKEY"] = DbInt(m_Identity.IdentityKey);
			p_Values["CONTACTTYPE"] = string.IsNullOrEmpty(m_ContactType.Code) ? "PRIMARY" : m_ContactType.Code;
		}
	}

	// Bank details for a direct debit: held with the account's direct debit, not a table of its own.
	public class IdentityBanking : Component, IIdentityBanking
	{
		public string BankRoutingNumber { get; set; }
		public string BankAccountNumber { get; set; }
		public string AccountHolder { get; set; }

		public IdentityBanking() { ClearValues(this); }

		public Result Clear()
		{
			ClearValues(this);
			return Result.Success;
		}

		public Result CopyFrom(object p_Source)
		{
			CopyValues(this, p_Source, 0);
			return Result.Success;
		}
	}
}

namespace Welririx.Resources.RateTable
{
	// The calculation details of a charge: the stand-in calculates a deposit from its line item's rate alone.
	public class CalculationDetailCollection : ComponentCollection<object>, ICalculationDetailCollection
	{
		public override Result Load() { return Result.Success; }
	}
}
