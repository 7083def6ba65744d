// Stand-in for the Welririx web grid (not to be had): a <table> of the rows that its data source gives (a
// FreeFormPager, or a collection component of the applet's CompList named by CompListId), with a tick box per row
// when MultiSelect. What it showed is kept for the page, so that a postback knows the ticked rows (GridState).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data.Paging;

namespace Welririx.UI.Web.Controls
{
	public enum DataType { Text, Select, Number, Date, Check }

	// What a grid showed, kept across requests of its page.
	internal class GridModel
	{
		public List<GridColumn> Columns = new List<GridColumn>();
		public bool MultiSelect;
		public bool CanSort;
		public string KeyColumn;
		public FreeFormPager Pager;
		public DataTable Data;
	}

	[ParseChildren(false)]
	public class Grid : WebControl, INamingContainer
	{
		private GridModel m_Model = new GridModel();

		public List<GridColumn> Columns { get { return m_Model.Columns; } }
		public bool MultiSelect { get { return m_Model.MultiSelect; } set { m_Model.MultiSelect = value; } }
		public bool CanSort { get { return m_Model.CanSort; } set { m_Model.CanSort = value; } }
		public string KeyColumn { get { return m_Model.KeyColumn; } set { m_Model.KeyColumn = value; } }
		// The CompList id of a collection component whose items are the rows (columns name their properties in DataField).
		public string CompListId { get; set; }

		public DataTable DataTable { get { return m_Model.Data; } }

		public Grid() : base(HtmlTextWriterTag.Table) { CssClass = "wx-grid"; }

		// An applet may give the grid its own id (a to-do list does): the page gives it that id again next time.
		public override string ID
		{
			get { return base.ID; }
			set
			{
				string l_Old = base.ID;
				base.ID = value;
				Welririx.UI.Web.Controls.Page.RecordRename(this, l_Old, value);
			}
		}

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is GridColumn)
				m_Model.Columns.Add((GridColumn)obj);
		}

		private string ModelKey { get { return "grid:" + (Page == null ? "" : Page.Request.Path) + ":" + ID; } }

		private IDictionary ModelStore
		{
			get
			{
				Page l_Page = Page as Page;
				if (l_Page != null && l_Page.Store != null) return l_Page.Store.Items;
				return HttpContext.Current == null || HttpContext.Current.Session == null ? null : new SessionDictionary();
			}
		}

		private class SessionDictionary : Hashtable
		{
			public override object this[object key]
			{
				get { return HttpContext.Current.Session[(string)key]; }
				set { HttpContext.Current.Session[(string)key] = value; }
			}
			public override bool Contains(object key) { return HttpContext.Current.Session[(string)key] != null; }
		}

		private void Keep()
		{
			IDictionary l_Store = ModelStore;
			if (l_Store != null && ID != null)
				l_Store[ModelKey] = m_Model;
		}

		// Puts back what the grid showed on this page before (its columns, pager and rows).
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			IDictionary l_Store = ModelStore;
			GridModel l_Kept = l_Store == null || ID == null ? null : l_Store[ModelKey] as GridModel;
			if (l_Kept != null && l_Kept != m_Model)
			{
				if (m_Model.Columns.Count > 0 && l_Kept.Columns.Count == 0)
					l_Kept.Columns.AddRange(m_Model.Columns);
				m_Model = l_Kept;
			}
		}

		// Runs the pager (its SELECT on the provider, then its AfterPage handlers) and shows its rows.
		public Result AddData(FreeFormPager p_Pager)
		{
			Result l_Result = p_Pager.Run();
			m_Model.Pager = p_Pager;
			m_Model.Data = p_Pager.DataTable;
			Keep();
			return l_Result;
		}

		// Runs the pager again (after the applet changed the rows).
		public Result Refresh()
		{
			return m_Model.Pager == null ? Result.Success : AddData(m_Model.Pager);
		}

		// The rows from the CompList collection component, one column per DataField.
		private void BindCompList()
		{
			Page l_Page = Page as Page;
			if (string.IsNullOrEmpty(CompListId) || l_Page == null || l_Page.Applet == null) return;
			IEnumerable l_Items = l_Page.Applet.CompList.GetByID(CompListId) as IEnumerable;
			if (l_Items == null) return;
			DataTable l_Table = new DataTable();
			foreach (GridColumn l_Column in Columns)
				l_Table.Columns.Add(l_Column.ColumnName, typeof(object));
			foreach (object l_Item in l_Items)
			{
				DataRow l_Row = l_Table.NewRow();
				foreach (GridColumn l_Column in Columns)
				{
					PropertyInfo l_Property = l_Column.DataField == null ? null : l_Item.GetType().GetProperty(l_Column.DataField);
					l_Row[l_Column.ColumnName] = l_Property == null ? null : l_Property.GetValue(l_Item, null);
				}
				l_Table.Rows.Add(l_Row);
			}
			m_Model.Data = l_Table;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			BindCompList();
			Keep();
		}

		private string SelectName { get { return UniqueID + "$sel"; } }

		private string RowKey(DataRow p_Row, int p_Index)
		{
			return !string.IsNullOrEmpty(KeyColumn) && p_Row.Table.Columns.Contains(KeyColumn) ? Convert.ToString(p_Row[KeyColumn], CultureInfo.InvariantCulture) : p_Index.ToString(CultureInfo.InvariantCulture);
		}

		// The rows shown and the ones ticked in the posted form.
		public GridState State
		{
			get
			{
				GridState l_State = new GridState(this);
				HashSet<string> l_Ticked = new HashSet<string>();
				if (Page != null && Page.IsPostBack)
				{
					string l_Posted = Page.Request.Form[SelectName];
					if (!string.IsNullOrEmpty(l_Posted))
						foreach (string l_Key in l_Posted.Split(','))
							l_Ticked.Add(l_Key);
				}
				if (m_Model.Data != null)
				{
					int i = 0;
					foreach (DataRow l_Row in m_Model.Data.Rows)
					{
						GridState.GridRow l_GridRow = new GridState.GridRow(l_Row);
						l_State.Rows.Add(l_GridRow);
						if (l_Ticked.Contains(RowKey(l_Row, i)))
							l_State.SelectedRows.Add(l_GridRow);
						i++;
					}
				}
				return l_State;
			}
		}

		private IEnumerable<GridColumn> Shown { get { return Columns.Where(c => !c.HideAlways); } }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			if (MultiSelect)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.RenderEndTag();
			}
			foreach (GridColumn l_Column in Shown)
			{
				if (!string.IsNullOrEmpty(l_Column.ToolTip)) writer.AddAttribute(HtmlTextWriterAttribute.Title, l_Column.ToolTip);
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.WriteEncodedText(l_Column.HeaderText ?? "");
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			if (m_Model.Data == null) return;
			int i = 0;
			foreach (DataRow l_Row in m_Model.Data.Rows)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "wx-grid-row");
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				if (MultiSelect)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
					writer.AddAttribute(HtmlTextWriterAttribute.Name, SelectName);
					writer.AddAttribute(HtmlTextWriterAttribute.Value, RowKey(l_Row, i));
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					writer.RenderEndTag();
					writer.RenderEndTag();
				}
				foreach (GridColumn l_Column in Shown)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					object l_Value = l_Row.Table.Columns.Contains(l_Column.ColumnName) ? l_Row[l_Column.ColumnName] : null;
					writer.WriteEncodedText(l_Column.FormatValue(l_Value));
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
				i++;
			}
		}
	}

	public class GridColumn : Control
	{
		public string HeaderText { get; set; }
		public string DataField { get; set; }
		public EditBox.TextFormats Format { get; set; }
		public bool HideAlways { get; set; }
		public string ToolTip { get; set; }
		public Unit Width { get; set; }
		public int ZoomAccessID { get; set; }
		public string ZoomColumn { get; set; }
		public string Zoom { get; set; }
		public DataType DataType { get; set; }

		// The data column it shows: DataField when given, else its id.
		public string ColumnName { get { return string.IsNullOrEmpty(DataField) ? ID : DataField; } }

		public GridColumn() { }
		public GridColumn(string p_Id, string p_HeaderText) { ID = p_Id; HeaderText = p_HeaderText; }

		internal string FormatValue(object p_Value)
		{
			if (p_Value == null || p_Value is DBNull) return "";
			if (Format == EditBox.TextFormats.Date || p_Value is DateTime)
			{
				DateTime l_Date;
				if (p_Value is DateTime) l_Date = (DateTime)p_Value;
				else if (!EditBox.TryParseDate(Convert.ToString(p_Value, CultureInfo.InvariantCulture), out l_Date)) return Convert.ToString(p_Value, CultureInfo.InvariantCulture);
				return l_Date == DateTime.MinValue ? "" : l_Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
			}
			return Convert.ToString(p_Value, CultureInfo.InvariantCulture);
		}
	}

	// The rows of a grid as the user left them: all rows, and the ticked ones.
	public class GridState
	{
		private readonly Grid m_Grid;
		private readonly List<GridRow> m_Rows = new List<GridRow>();
		private readonly List<GridRow> m_SelectedRows = new List<GridRow>();

		public GridState(Grid p_Grid) { m_Grid = p_Grid; }

		public string GridId { get { return m_Grid == null ? null : m_Grid.ID; } }
		public List<GridRow> Rows { get { return m_Rows; } }
		public List<GridRow> SelectedRows { get { return m_SelectedRows; } }

		// Fills the grid again from the pager.
		public Result AddData(FreeFormPager p_Pager)
		{
			if (m_Grid != null)
				return m_Grid.AddData(p_Pager);
			return p_Pager.Run();
		}

		public class GridRow
		{
			private readonly GridCellCollection m_Cells;

			public GridRow(DataRow p_Row) { m_Cells = new GridCellCollection(p_Row); }

			public GridCellCollection Cells { get { return m_Cells; } }
		}

		public class GridCellCollection
		{
			private readonly DataRow m_Row;

			public GridCellCollection(DataRow p_Row) { m_Row = p_Row; }

			public GridCell this[string p_Column]
			{
				get { return new GridCell(m_Row.Table.Columns.Contains(p_Column) ? m_Row[p_Column] : null); }
			}

			public GridCell GetByInternalColumnID(string p_Column) { return this[p_Column]; }
		}

		public class GridCell
		{
			public object Value { get; private set; }

			public GridCell(object p_Value) { Value = p_Value is DBNull ? null : p_Value; }
		}
	}
}
