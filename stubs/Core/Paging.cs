// Stand-in for the Welririx data paging (not to be had): a pager over the applet's own SQL. Run() puts the SELECT,
// FROM, WHERE and ORDER BY parts together, runs it on the provider and raises AfterPage with the rows.
using System;
using System.Data;
using Welririx.Core.Data;

namespace Welririx.Core.Data.Paging
{
	public class FreeFormPager
	{
		public string SelectText { get; private set; }
		public string FromText { get; private set; }
		public string WhereText { get; private set; }
		public string OrderBy { get; private set; }
		public IDbProvider Provider { get; private set; }
		public DataTable DataTable { get; private set; }

		public event EventHandler<Welririx.UI.Web.Events.PagerEventArgs> AfterPage;

		public FreeFormPager(string p_Select, string p_From, string p_Where, string p_OrderBy, IDbProvider p_Provider)
		{
			SelectText = p_Select;
			FromText = p_From;
			WhereText = p_Where;
			OrderBy = p_OrderBy;
			Provider = p_Provider;
		}

		public string Sql
		{
			get
			{
				string l_Sql = SelectText + " " + FromText;
				if (!string.IsNullOrEmpty(WhereText))
					l_Sql += (WhereText.TrimStart().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase) ? " " : " WHERE ") + WhereText;
				if (!string.IsNullOrEmpty(OrderBy))
					l_Sql += (OrderBy.TrimStart().StartsWith("ORDER BY", StringComparison.OrdinalIgnoreCase) ? " " : " ORDER BY ") + OrderBy;
				return l_Sql;
			}
		}

		public Result Run()
		{
			DataTable = Provider.Select(Sql);
			EventHandler<Welririx.UI.Web.Events.PagerEventArgs> l_Handler = AfterPage;
			if (l_Handler != null)
				l_Handler(this, new Welririx.UI.Web.Events.PagerEventArgs(this));
			return DataTable.Rows.Count == 0 ? Result.NoDataFound : Result.Success;
		}
	}
}

namespace Welririx.UI.Web.Events
{
	// A method of the applet that a window calls back when it closes.
	public delegate Welririx.Core.Result EventDelegate(params object[] p_Arguments);

	public class PagerEventArgs : EventArgs
	{
		public object Pager { get; private set; }

		public PagerEventArgs(object p_Pager) { Pager = p_Pager; }
	}
}
