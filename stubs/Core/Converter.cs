// Stand-in for the Welririx framework (not to be had): the value helpers the applets call. A null, DBNull or
// unreadable value gives the NullDefault of the type asked for.
using System;
using System.Globalization;
using Welririx.Core.Business;

namespace Welririx.Core
{
	public static class Converter
	{
		private static bool IsEmpty(object p_Value)
		{
			return p_Value == null || p_Value is DBNull || (p_Value is string && ((string)p_Value).Trim().Length == 0);
		}

		public static int CastToInt(object p_Value)
		{
			if (IsEmpty(p_Value)) return NullDefault.IntDefault;
			if (p_Value is Enum) return Convert.ToInt32(p_Value);
			if (p_Value is bool) return (bool)p_Value ? 1 : 0;
			int l_Int;
			if (p_Value is string)
				return int.TryParse(((string)p_Value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l_Int) ? l_Int : NullDefault.IntDefault;
			try { return Convert.ToInt32(p_Value, CultureInfo.InvariantCulture); }
			catch (Exception) { return NullDefault.IntDefault; }
		}

		public static double CastToDouble(object p_Value)
		{
			if (IsEmpty(p_Value)) return NullDefault.DoubleDefault;
			double l_Double;
			if (p_Value is string)
				return double.TryParse(((string)p_Value).Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out l_Double) ? l_Double : NullDefault.DoubleDefault;
			try { return Convert.ToDouble(p_Value, CultureInfo.InvariantCulture); }
			catch (Exception) { return NullDefault.DoubleDefault; }
		}

		public static decimal ConvertToDecimal(object p_Value)
		{
			if (IsEmpty(p_Value)) return NullDefault.DecimalDefault;
			decimal l_Decimal;
			if (p_Value is string)
				return decimal.TryParse(((string)p_Value).Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out l_Decimal) ? l_Decimal : NullDefault.DecimalDefault;
			try { return Convert.ToDecimal(p_Value, CultureInfo.InvariantCulture); }
			catch (Exception) { return NullDefault.DecimalDefault; }
		}

		// Null stays null; a date gives its short date; anything else its invariant text.
		public static string CastToString(object p_Value)
		{
			if (p_Value == null || p_Value is DBNull) return NullDefault.StringDefault;
			if (p_Value is DateTime) return ((DateTime)p_Value).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
			IFormattable l_Formattable = p_Value as IFormattable;
			return l_Formattable != null ? l_Formattable.ToString(null, CultureInfo.InvariantCulture) : p_Value.ToString();
		}

		// "true", "yes", "y", "1", "on" (any case) are true.
		public static bool StringToBoolean(object p_Value)
		{
			if (p_Value is bool) return (bool)p_Value;
			string l_Text = CastToString(p_Value);
			if (l_Text == null) return false;
			switch (l_Text.Trim().ToLowerInvariant())
			{
				case "true": case "yes": case "y": case "1": case "on": case "t": return true;
				default: return false;
			}
		}
	}
}
