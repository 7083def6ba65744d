// Stand-in for the Welririx data access layer (not to be had): the filters (operatives) a component's Load takes,
// and the sort order of a collection's load.
using System.Collections;
using System.Collections.Generic;

namespace Welririx.Core.Data
{
	public enum OrderByDirection { Ascending = 0, Descending = 1 }

	public enum ComparisonOperator { Equals = 0, NotEquals = 1, GreaterThan = 2, LessThan = 3, GreaterThanOrEqual = 4, LessThanOrEqual = 5 }

	// One filter: a property path of a component ("SolidWasteRouteAddress.AddressKey.AddressKey") compared to a value.
	public class DBOperative
	{
		public string Module { get; private set; }
		public string Path { get; private set; }
		public ComparisonOperator Operator { get; private set; }
		public object Value { get; private set; }

		public DBOperative(string p_Module, string p_Path, ComparisonOperator p_Operator, object p_Value)
		{
			Module = p_Module;
			Path = p_Path;
			Operator = p_Operator;
			Value = p_Value;
		}

		// The last segment of the path names the field ("...AddressKey.AddressKey" -> AddressKey).
		public string Field
		{
			get
			{
				string[] l_Parts = Path.Split('.');
				return l_Parts[l_Parts.Length - 1];
			}
		}

		public bool Matches(object p_Value)
		{
			int l_Compare = Comparer.Default.Compare(System.Convert.ToString(p_Value), System.Convert.ToString(Value));
			if (p_Value is int || Value is int)
				l_Compare = Comparer.Default.Compare(System.Convert.ToInt64(p_Value), System.Convert.ToInt64(Value));
			switch (Operator)
			{
				case ComparisonOperator.NotEquals: return l_Compare != 0;
				case ComparisonOperator.GreaterThan: return l_Compare > 0;
				case ComparisonOperator.LessThan: return l_Compare < 0;
				case ComparisonOperator.GreaterThanOrEqual: return l_Compare >= 0;
				case ComparisonOperator.LessThanOrEqual: return l_Compare <= 0;
				default: return l_Compare == 0;
			}
		}

		// The SQL comparison for the column, with the value as the parameter of that index.
		public string Sql(string p_Column, int p_Index)
		{
			string[] l_Operators = { "=", "<>", ">", "<", ">=", "<=" };
			return p_Column + " " + l_Operators[(int)Operator] + " @p" + p_Index;
		}
	}

	// A filter by the common id of a component's field.
	public class IDOperativeByCommonID : DBOperative
	{
		public IDOperativeByCommonID(string p_Module, string p_Path, ComparisonOperator p_Operator, object p_Value)
			: base(p_Module, p_Path, p_Operator, p_Value) { }
	}

	public class DBOperativeCollection : IEnumerable
	{
		private readonly List<DBOperative> m_Items = new List<DBOperative>();

		public int Count { get { return m_Items.Count; } }
		public DBOperative this[int p_Index] { get { return m_Items[p_Index]; } }

		public void Add(DBOperative p_Operative) { m_Items.Add(p_Operative); }

		public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
	}
}
