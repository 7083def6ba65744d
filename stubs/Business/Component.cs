// Stand-in for the Welririx business layer (not to be had): the plain base of the business components, which
// load and save their rows in the SQLite database through Database.Provider, and of their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Business
{
	public abstract class Component : IReadOnlyComponent
	{
		protected IAccessUser m_User;

		public IAccessUser User { get { return m_User; } set { m_User = value; } }

		public IDbProvider GetProvider() { return Database.Provider; }

		protected static IDbProvider Db { get { return Database.Provider; } }

		// The first row of a query, or null.
		protected static DataRow Row(string p_Sql, params object[] p_Parameters)
		{
			DataTable l_Table = Db.Select(p_Sql, p_Parameters);
			return l_Table.Rows.Count > 0 ? l_Table.Rows[0] : null;
		}

		protected static DataTable Rows(string p_Sql, params object[] p_Parameters) { return Db.Select(p_Sql, p_Parameters); }

		protected static Result Found(DataRow p_Row) { return p_Row == null ? Result.NoDataFound : Result.Success; }

		public static int Int(object p_Value)
		{
			if (p_Value == null || p_Value == DBNull.Value || Convert.ToString(p_Value, CultureInfo.InvariantCulture) == "") return NullDefault.IntDefault;
			return Convert.ToInt32(p_Value, CultureInfo.InvariantCulture);
		}

		public static string Str(object p_Value)
		{
			return p_Value == null || p_Value == DBNull.Value ? NullDefault.StringDefault : Convert.ToString(p_Value, CultureInfo.InvariantCulture);
		}

		public static bool Bool(object p_Value)
		{
			if (p_Value == null || p_Value == DBNull.Value) return false;
			string l_Text = Convert.ToString(p_Value, CultureInfo.InvariantCulture);
			return l_Text == "1" || l_Text.Equals("Y", StringComparison.OrdinalIgnoreCase) || l_Text.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		public static double Dbl(object p_Value)
		{
			if (p_Value == null || p_Value == DBNull.Value || Convert.ToString(p_Value, CultureInfo.InvariantCulture) == "") return double.MinValue;
			return Convert.ToDouble(p_Value, CultureInfo.InvariantCulture);
		}

		public static decimal Dec(object p_Value)
		{
			if (p_Value == null || p_Value == DBNull.Value || Convert.ToString(p_Value, CultureInfo.InvariantCulture) == "") return NullDefault.DecimalDefault;
			return Convert.ToDecimal(p_Value, CultureInfo.InvariantCulture);
		}

		// Dates are stored as text: yyyy-MM-dd, or yyyy-MM-dd HH:mm:ss with a time.
		public static DateTime Date(object p_Value)
		{
			if (p_Value == null || p_Value == DBNull.Value || Convert.ToString(p_Value, CultureInfo.InvariantCulture) == "") return DateTime.MinValue;
			if (p_Value is DateTime) return (DateTime)p_Value;
			return DateTime.Parse(Convert.ToString(p_Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}

		public static object DbDate(DateTime p_Value)
		{
			if (p_Value == DateTime.MinValue || p_Value == DateTime.MinValue) return null;
			return p_Value.TimeOfDay == TimeSpan.Zero ? p_Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : p_Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static object DbInt(int p_Value) { return p_Value == NullDefault.IntDefault ? (object)null : p_Value; }
		public static object DbStr(string p_Value) { return p_Value; }
		public static object DbDbl(double p_Value) { return p_Value == double.MinValue ? (object)null : p_Value; }
		public static object DbDec(decimal p_Value) { return p_Value == NullDefault.DecimalDefault ? (object)null : p_Value; }
		public static object DbBool(bool p_Value) { return p_Value ? 1 : 0; }
	}

	// A collection of components: enumerable, indexable, counted; its loads fill it from the database.
	public abstract class ComponentCollection<T> : Component, IEnumerable where T : class
	{
		protected readonly List<T> m_Items = new List<T>();

		public int Count { get { return m_Items.Count; } }
		public T this[int p_Index] { get { return m_Items[p_Index]; } }
		public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }

		public virtual Result Add(T p_Item)
		{
			m_Items.Add(p_Item);
			return Result.Success;
		}

		public virtual Result Remove(T p_Item)
		{
			m_Items.Remove(p_Item);
			return Result.Success;
		}

		public virtual Result Clear()
		{
			m_Items.Clear();
			return Result.Success;
		}

		// Fills the collection with one component per row, made by the factory from the row.
		protected Result Fill(DataTable p_Table, Func<DataRow, T> p_Make)
		{
			m_Items.Clear();
			foreach (DataRow l_Row in p_Table.Rows)
				m_Items.Add(p_Make(l_Row));
			return m_Items.Count == 0 ? Result.NoDataFound : Result.Success;
		}
	}
}
