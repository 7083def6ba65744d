// Stand-in for the Welririx business layer (not to be had): the plain base of the business components. A component
// is one row of a table in the SQLite database (Database.Provider): its simple properties are the columns of the
// same name (upper case, or as ColumnOf maps them), LoadByKey reads the row, Save writes it back, Clear and
// CopyFrom do what they say. A collection loads its rows with the filters its properties hold, in the order set.
// An unset string (a NULL column) reads as NullDefault.StringDefault, as the applets compare it, and is saved as NULL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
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

		// The first column of the first row, or null.
		protected static object Scalar(string p_Sql, params object[] p_Parameters)
		{
			DataRow l_Row = Row(p_Sql, p_Parameters);
			return l_Row == null ? null : l_Row[0];
		}

		public static bool IsNull(object p_Value)
		{
			return p_Value == null || p_Value == DBNull.Value || Convert.ToString(p_Value, CultureInfo.InvariantCulture) == "";
		}

		public static int Int(object p_Value) { return IsNull(p_Value) ? NullDefault.IntDefault : Convert.ToInt32(p_Value, CultureInfo.InvariantCulture); }
		public static string Str(object p_Value) { return IsNull(p_Value) ? NullDefault.StringDefault : Convert.ToString(p_Value, CultureInfo.InvariantCulture); }
		public static double Dbl(object p_Value) { return IsNull(p_Value) ? double.MinValue : Convert.ToDouble(p_Value, CultureInfo.InvariantCulture); }
		public static decimal Dec(object p_Value) { return IsNull(p_Value) ? NullDefault.DecimalDefault : Convert.ToDecimal(p_Value, CultureInfo.InvariantCulture); }

		public static bool Bool(object p_Value)
		{
			if (IsNull(p_Value)) return false;
			string l_Text = Convert.ToString(p_Value, CultureInfo.InvariantCulture);
			return l_Text == "1" || l_Text.Equals("Y", StringComparison.OrdinalIgnoreCase) || l_Text.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		// Dates are stored as text: yyyy-MM-dd, or yyyy-MM-dd HH:mm:ss with a time.
		public static DateTime Date(object p_Value)
		{
			if (IsNull(p_Value)) return DateTime.MinValue;
			if (p_Value is DateTime) return (DateTime)p_Value;
			return DateTime.Parse(Convert.ToString(p_Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}

		public static object DbDate(DateTime p_Value)
		{
			if (p_Value == DateTime.MinValue) return null;
			return p_Value.TimeOfDay == TimeSpan.Zero ? p_Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : p_Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static object DbInt(int p_Value) { return p_Value == NullDefault.IntDefault ? (object)null : p_Value; }

		// A property value as the database stores it.
		public static object ToDb(object p_Value)
		{
			if (p_Value == null || NullDefault.StringDefault.Equals(p_Value)) return null;
			if (p_Value is int) return DbInt((int)p_Value);
			if (p_Value is DateTime) return DbDate((DateTime)p_Value);
			if (p_Value is double) return (double)p_Value == double.MinValue ? null : p_Value;
			if (p_Value is decimal) return (decimal)p_Value == NullDefault.DecimalDefault ? null : (object)Convert.ToDouble(p_Value, CultureInfo.InvariantCulture);
			if (p_Value is bool) return (bool)p_Value ? 1 : 0;
			if (p_Value is Enum) return Convert.ToInt32(p_Value, CultureInfo.InvariantCulture);
			return p_Value;
		}

		// A database value as a property of that type holds it.
		public static object FromDb(object p_Value, Type p_Type)
		{
			if (p_Type == typeof(int)) return Int(p_Value);
			if (p_Type == typeof(string)) return Str(p_Value);
			if (p_Type == typeof(DateTime)) return Date(p_Value);
			if (p_Type == typeof(double)) return Dbl(p_Value);
			if (p_Type == typeof(decimal)) return Dec(p_Value);
			if (p_Type == typeof(bool)) return Bool(p_Value);
			if (p_Type.IsEnum) return Enum.ToObject(p_Type, IsNull(p_Value) ? 0 : Int(p_Value));
			return p_Value;
		}

		public static object DefaultOf(Type p_Type)
		{
			if (p_Type == typeof(int)) return NullDefault.IntDefault;
			if (p_Type == typeof(string)) return NullDefault.StringDefault;
			if (p_Type == typeof(DateTime)) return DateTime.MinValue;
			if (p_Type == typeof(double)) return double.MinValue;
			if (p_Type == typeof(decimal)) return NullDefault.DecimalDefault;
			if (p_Type == typeof(bool)) return false;
			if (p_Type.IsEnum) return Enum.ToObject(p_Type, 0);
			return null;
		}

		public static bool IsSimple(Type p_Type)
		{
			return p_Type == typeof(int) || p_Type == typeof(string) || p_Type == typeof(DateTime) || p_Type == typeof(double)
				|| p_Type == typeof(decimal) || p_Type == typeof(bool) || p_Type.IsEnum;
		}

		// The public read-write properties of simple types.
		protected static IEnumerable<PropertyInfo> SimpleProperties(Type p_Type)
		{
			return p_Type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null && IsSimple(p.PropertyType));
		}

		// The public read-only properties that hold other components or values.
		protected static IEnumerable<PropertyInfo> PartProperties(Type p_Type)
		{
			return p_Type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !IsSimple(p.PropertyType) && p.DeclaringType != typeof(Component)
					&& !typeof(IEnumerable).IsAssignableFrom(p.PropertyType));
		}

		// Copies the simple properties of the source that this component also has, and (to the given depth) the parts.
		public static void CopyValues(object p_Target, object p_Source, int p_Depth)
		{
			if (p_Target == null || p_Source == null) return;
			foreach (PropertyInfo l_Property in SimpleProperties(p_Target.GetType()))
			{
				PropertyInfo l_From = p_Source.GetType().GetProperty(l_Property.Name, BindingFlags.Public | BindingFlags.Instance);
				if (l_From != null && l_From.CanRead && l_From.PropertyType == l_Property.PropertyType && l_From.GetIndexParameters().Length == 0)
					l_Property.SetValue(p_Target, l_From.GetValue(p_Source, null), null);
			}
			if (p_Depth <= 0) return;
			foreach (PropertyInfo l_Property in PartProperties(p_Target.GetType()))
			{
				PropertyInfo l_From = p_Source.GetType().GetProperty(l_Property.Name, BindingFlags.Public | BindingFlags.Instance);
				if (l_From == null || l_From.GetIndexParameters().Length != 0) continue;
				object l_TargetPart = l_Property.GetValue(p_Target, null);
				object l_SourcePart = l_From.GetValue(p_Source, null);
				if (l_TargetPart != null && l_SourcePart != null && !ReferenceEquals(l_TargetPart, l_SourcePart))
					CopyValues(l_TargetPart, l_SourcePart, p_Depth - 1);
			}
		}

		// Resets the simple properties to their null defaults.
		public static void ClearValues(object p_Target)
		{
			foreach (PropertyInfo l_Property in SimpleProperties(p_Target.GetType()))
				l_Property.SetValue(p_Target, DefaultOf(l_Property.PropertyType), null);
		}
	}

	// A plain value part of a component (a code, a text, a key): copied and cleared with it.
	public abstract class Part
	{
		protected Part() { Component.ClearValues(this); }

		public override string ToString()
		{
			PropertyInfo l_Property = GetType().GetProperties().FirstOrDefault(p => p.PropertyType == typeof(string));
			return l_Property == null ? base.ToString() : Convert.ToString(l_Property.GetValue(this, null));
		}
	}

	// One row of a table.
	public abstract class RowComponent : Component, IComponent
	{
		private static readonly Dictionary<string, HashSet<string>> m_Columns = new Dictionary<string, HashSet<string>>();

		protected abstract string Table { get; }
		protected abstract string KeyColumn { get; }

		public bool IsLoaded { get; protected set; }

		protected RowComponent() { ClearValues(this); }

		// A collection of the row's children, made when first asked for and read when the row has a key.
		protected T Children<T>(ref T p_Collection, Func<T> p_Create, int p_Key) where T : class, IComponentCollection
		{
			if (p_Collection == null)
			{
				p_Collection = p_Create();
				if (p_Key != NullDefault.IntDefault)
					p_Collection.Load();
			}
			return p_Collection;
		}

		// The column of a property, when it is not the property's name in upper case (null: not stored).
		protected virtual string ColumnOf(string p_Property) { return p_Property.ToUpperInvariant(); }

		protected static HashSet<string> Columns(string p_Table)
		{
			lock (m_Columns)
			{
				HashSet<string> l_Columns;
				if (!m_Columns.TryGetValue(p_Table, out l_Columns))
				{
					l_Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
					foreach (DataRow l_Row in Db.Select("PRAGMA table_info(" + p_Table + ")").Rows)
						l_Columns.Add(Convert.ToString(l_Row["name"]));
					m_Columns[p_Table] = l_Columns;
				}
				return l_Columns;
			}
		}

		private PropertyInfo KeyProperty
		{
			get { return SimpleProperties(GetType()).First(p => string.Equals(ColumnOf(p.Name), KeyColumn, StringComparison.OrdinalIgnoreCase)); }
		}

		internal int KeyValue
		{
			get { return (int)KeyProperty.GetValue(this, null); }
			set { KeyProperty.SetValue(this, value, null); }
		}

		// Fills the component from its row.
		public virtual void Fill(DataRow p_Row)
		{
			foreach (PropertyInfo l_Property in SimpleProperties(GetType()))
			{
				string l_Column = ColumnOf(l_Property.Name);
				if (l_Column != null && p_Row.Table.Columns.Contains(l_Column))
					l_Property.SetValue(this, FromDb(p_Row[l_Column], l_Property.PropertyType), null);
			}
			OnFill(p_Row);
			IsLoaded = true;
			m_LoadedKey = KeyValue;
		}

		private int m_LoadedKey = NullDefault.IntDefault;

		// Loads the row when the key was set since the last load (or never loaded).
		protected void EnsureLoaded()
		{
			int l_Key = KeyValue;
			if (l_Key != NullDefault.IntDefault && (!IsLoaded || l_Key != m_LoadedKey))
				LoadByKey();
		}

		// Fills the parts (addresses, codes, other components) from the row.
		protected virtual void OnFill(DataRow p_Row) { }

		// Adds the columns of the parts to the values saved.
		protected virtual void OnSave(Dictionary<string, object> p_Values) { }

		// Called when the parts are to be reset.
		protected virtual void OnClear() { }

		public virtual Result LoadByKey()
		{
			int l_Key = KeyValue;
			if (l_Key == NullDefault.IntDefault)
				return Result.NoDataFound;
			DataRow l_Row = Row("SELECT * FROM " + Table + " WHERE " + KeyColumn + " = @p0", l_Key);
			if (l_Row == null)
				return Result.NoDataFound;
			Fill(l_Row);
			return Result.Success;
		}

		public virtual Result Load() { return LoadByKey(); }

		// Loads the first row that the operatives select (each compares the column named by the last part of its path).
		public virtual Result Load(DBOperativeCollection p_Operatives)
		{
			List<string> l_Where = new List<string>();
			List<object> l_Parameters = new List<object>();
			foreach (DBOperative l_Operative in p_Operatives)
			{
				l_Where.Add(l_Operative.Sql(l_Operative.Field.ToUpperInvariant(), l_Parameters.Count));
				l_Parameters.Add(l_Operative.Value);
			}
			DataRow l_Row = Row("SELECT * FROM " + Table + (l_Where.Count > 0 ? " WHERE " + string.Join(" AND ", l_Where) : "") + " ORDER BY " + KeyColumn, l_Parameters.ToArray());
			if (l_Row == null)
				return Result.NoDataFound;
			Fill(l_Row);
			return Result.Success;
		}

		// Inserts the row when it has no key yet (or none in the table), else updates it.
		public virtual Result Save()
		{
			HashSet<string> l_Columns = Columns(Table);
			Dictionary<string, object> l_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (PropertyInfo l_Property in SimpleProperties(GetType()))
			{
				string l_Column = ColumnOf(l_Property.Name);
				if (l_Column != null && l_Columns.Contains(l_Column) && !string.Equals(l_Column, KeyColumn, StringComparison.OrdinalIgnoreCase))
					l_Values[l_Column] = ToDb(l_Property.GetValue(this, null));
			}
			OnSave(l_Values);
			foreach (string l_Column in l_Values.Keys.ToList())
				if (!l_Columns.Contains(l_Column) || string.Equals(l_Column, KeyColumn, StringComparison.OrdinalIgnoreCase))
					l_Values.Remove(l_Column);

			int l_Key = KeyValue;
			bool l_Exists = l_Key != NullDefault.IntDefault && Row("SELECT " + KeyColumn + " FROM " + Table + " WHERE " + KeyColumn + " = @p0", l_Key) != null;
			List<string> l_Names = l_Values.Keys.ToList();
			List<object> l_Parameters = l_Names.Select(n => l_Values[n]).ToList();
			if (l_Exists)
			{
				if (l_Names.Count > 0)
				{
					l_Parameters.Add(l_Key);
					Db.Execute("UPDATE " + Table + " SET " + string.Join(", ", l_Names.Select((n, i) => n + " = @p" + i)) + " WHERE " + KeyColumn + " = @p" + l_Names.Count, l_Parameters.ToArray());
				}
			}
			else
			{
				if (l_Key != NullDefault.IntDefault && l_Key > 0)
				{
					l_Names.Add(KeyColumn);
					l_Parameters.Add(l_Key);
				}
				string l_Sql = l_Names.Count == 0 ? "INSERT INTO " + Table + " DEFAULT VALUES"
					: "INSERT INTO " + Table + " (" + string.Join(", ", l_Names) + ") VALUES (" + string.Join(", ", l_Names.Select((n, i) => "@p" + i)) + ")";
				KeyValue = (int)Db.Insert(l_Sql, l_Parameters.ToArray());
			}
			IsLoaded = true;
			return Result.Success;
		}

		public virtual Result Delete()
		{
			if (KeyValue != NullDefault.IntDefault)
				Db.Execute("DELETE FROM " + Table + " WHERE " + KeyColumn + " = @p0", KeyValue);
			return Result.Success;
		}

		public virtual Result Clear()
		{
			ClearValues(this);
			foreach (PropertyInfo l_Property in PartProperties(GetType()))
			{
				object l_Part = l_Property.GetValue(this, null);
				if (l_Part is Part)
					ClearValues(l_Part);
			}
			OnClear();
			IsLoaded = false;
			return Result.Success;
		}

		public virtual Result CopyFrom(object p_Source)
		{
			if (p_Source == null)
				return new Result(this, 0, ResultSeverity.Error, "Nothing to copy from.");
			CopyValues(this, p_Source, 2);
			RowComponent l_Row = p_Source as RowComponent;
			if (l_Row != null)
				IsLoaded = l_Row.IsLoaded;
			return Result.Success;
		}

		public override string ToString() { return GetType().Name + " " + KeyValue; }
	}

	// A collection of components: enumerable, indexable, counted; its loads fill it from the database.
	public abstract class ComponentCollection<T> : Component, IComponentCollection where T : class
	{
		protected readonly List<T> m_Items = new List<T>();
		protected readonly List<string> m_OrderBy = new List<string>();

		public int Count { get { return m_Items.Count; } }
		public T this[int p_Index] { get { return m_Items[p_Index]; } }
		object IComponentCollection.this[int p_Index] { get { return m_Items[p_Index]; } }
		public IEnumerator GetEnumerator() { return m_Items.ToList().GetEnumerator(); }

		public int MaxRecords { get; set; }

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

		public Result SetOrderBy(string p_Field, OrderByDirection p_Direction)
		{
			m_OrderBy.Clear();
			m_OrderBy.Add(p_Field.ToUpperInvariant() + (p_Direction == OrderByDirection.Descending ? " DESC" : " ASC"));
			return Result.Success;
		}

		// Pairs of field and direction.
		public Result SetOrderBy(object[] p_FieldAndDirection)
		{
			m_OrderBy.Clear();
			for (int i = 0; i + 1 < p_FieldAndDirection.Length; i += 2)
				m_OrderBy.Add(Convert.ToString(p_FieldAndDirection[i]).ToUpperInvariant() + ((OrderByDirection)p_FieldAndDirection[i + 1] == OrderByDirection.Descending ? " DESC" : " ASC"));
			if (p_FieldAndDirection.Length == 1)
				m_OrderBy.Add(Convert.ToString(p_FieldAndDirection[0]).ToUpperInvariant());
			return Result.Success;
		}

		public abstract Result Load();
	}

	// A collection of the rows of one table: Load selects them with the filters of Where.
	public abstract class RowCollection<T> : ComponentCollection<T> where T : RowComponent, new()
	{
		protected abstract string Table { get; }
		protected abstract string DefaultOrder { get; }

		// The filters of a plain Load: conditions with their parameters (@p0... in order).
		protected virtual void Where(List<string> p_Conditions, List<object> p_Parameters) { }

		protected virtual T Make(DataRow p_Row)
		{
			T l_Item = new T();
			l_Item.User = m_User;
			l_Item.Fill(p_Row);
			return l_Item;
		}

		public override Result Load()
		{
			List<string> l_Conditions = new List<string>();
			List<object> l_Parameters = new List<object>();
			Where(l_Conditions, l_Parameters);
			return Select(l_Conditions, l_Parameters);
		}

		// Loads the rows that meet all the conditions, in the order set (else the default order).
		protected Result Select(List<string> p_Conditions, List<object> p_Parameters)
		{
			string l_Sql = "SELECT * FROM " + Table + (p_Conditions.Count > 0 ? " WHERE " + string.Join(" AND ", p_Conditions) : "")
				+ " ORDER BY " + (m_OrderBy.Count > 0 ? string.Join(", ", m_OrderBy) : DefaultOrder);
			if (MaxRecords > 0)
				l_Sql += " LIMIT " + MaxRecords;
			m_Items.Clear();
			foreach (DataRow l_Row in Rows(l_Sql, p_Parameters.ToArray()).Rows)
				m_Items.Add(Make(l_Row));
			return Result.Success;
		}

		// Adds "column = @pN" when the filter value is set.
		protected static void Filter(List<string> p_Conditions, List<object> p_Parameters, string p_Column, int p_Value)
		{
			if (p_Value == NullDefault.IntDefault) return;
			p_Conditions.Add(p_Column + " = @p" + p_Parameters.Count);
			p_Parameters.Add(p_Value);
		}
	}
}
