// Stand-in for the Welririx framework (not to be had): the server application (components by moniker, today's
// date, local strings), the component list of an applet, the signed-in user and the value helpers.
using System;
using System.Collections.Generic;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;

namespace Welririx.Core
{
	public static class ServerApplication
	{
		private static readonly Dictionary<string, Func<IAccessUser, object>> m_Components = new Dictionary<string, Func<IAccessUser, object>>();

		static ServerApplication() { Welririx.Business.Registry.RegisterAll(); }

		// The business stand-ins register their classes here under the monikers the applets ask for.
		public static void Register(string p_Moniker, Func<IAccessUser, object> p_Create)
		{
			lock (m_Components)
				m_Components[p_Moniker] = p_Create;
		}

		public static object NewComponent(string p_Moniker, IAccessUser p_User)
		{
			Func<IAccessUser, object> l_Create;
			lock (m_Components)
				if (!m_Components.TryGetValue(p_Moniker, out l_Create))
					throw new ArgumentException("No component is registered under the moniker " + p_Moniker);
			return l_Create(p_User);
		}

		// The component for an interface: IAccount in Welririx.Billing is the moniker "Welririx.Billing.Account".
		public static T NewComponent<T>(IAccessUser p_User) where T : class
		{
			string l_Name = typeof(T).Name;
			if (typeof(T).IsInterface && l_Name.Length > 1 && l_Name[0] == 'I' && char.IsUpper(l_Name[1]))
				l_Name = l_Name.Substring(1);
			return NewComponent(typeof(T).Namespace + "." + l_Name, p_User) as T;
		}

		public static DateTime GetDateToday() { return DateTime.Today; }
		public static DateTime GetDateNow() { return DateTime.Now; }

		public static LocalStrings Strings { get { return LocalStrings.Instance; } }
	}

	// The components an applet works on, by the names it gives them.
	public class CompList
	{
		private readonly Dictionary<string, object> m_Items = new Dictionary<string, object>();

		public Result Add(object p_Component, string p_Id)
		{
			m_Items[p_Id] = p_Component;
			return Result.Success;
		}

		public object GetByID(string p_Id)
		{
			object l_Component;
			return m_Items.TryGetValue(p_Id, out l_Component) ? l_Component : null;
		}

		public Result Remove(string p_Id)
		{
			m_Items.Remove(p_Id);
			return Result.Success;
		}
	}
}

namespace Welririx.Core.AccessControl
{
	public interface IAccessUser
	{
		AccessEmployee Employee { get; }
		bool HasLicense(string p_License);
		bool HasPurchasedServerLicense(string p_License);
	}
}

namespace Welririx.Core.Business
{
	public static class NullDefault
	{
		public const string StringDefault = "";
		public const int IntDefault = 0;
		public static readonly DateTime DateDefault = DateTime.MinValue;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
		public const decimal DecimalDefault = decimal.MinValue;
		public const double DoubleDefault = double.MinValue;
		public const bool BoolDefault = false;
	}

	public interface IReadOnlyComponent
	{
		IDbProvider GetProvider();
	}
}
