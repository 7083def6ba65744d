// Stand-in for the Welririx web controls (not to be had), built on System.Web's own controls so that they render
// real HTML. A control that names an applet method (a rule) posts back and calls it by name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	// What a control showed, kept so that the page comes back as it was.
	[Serializable]
	public class ControlState
	{
		public string Text;
		public bool Enabled = true;
		public bool Visible = true;
		public bool Checked;
		public string CssClass;
	}

	public interface IStatefulControl
	{
		ControlState SaveState();
		void LoadState(ControlState p_State);
	}

	// A control that an applet added at run time, made again on each request of its page.
	public class ControlSpec
	{
		public string ParentId;
		public Func<Control> Create;

		public static void Build(Control p_Root, IEnumerable<ControlSpec> p_Specs)
		{
			foreach (ControlSpec l_Spec in p_Specs)
			{
				Control l_Parent = l_Spec.ParentId == null ? p_Root : (Page.FindDeep(p_Root, c => c.ID == l_Spec.ParentId) ?? p_Root);
				l_Parent.Controls.Add(l_Spec.Create());
			}
		}
	}

	public class GroupArea : Panel
	{
		public GroupArea() { CssClass = "wx-grouparea"; }
	}

	public class ColorGroupArea : GroupArea
	{
		public ColorGroupArea() { CssClass = "wx-colorgrouparea"; }
	}

	public class TextTemplate : Panel, IStatefulControl
	{
		public string Text { get; set; }

		public ControlState SaveState() { return new ControlState { Text = Text, Visible = Visible }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Visible = p_State.Visible; }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(Text) && Controls.Count == 0)
				writer.WriteEncodedText(Text);
			base.RenderContents(writer);
		}
	}

	// A label; one with a rule renders as a link that calls the applet method.
	public class Label : System.Web.UI.WebControls.Label, IPostBackEventHandler, IStatefulControl
	{
		public string ClickRuleId { get; set; }
		public string ServerRuleParameter { get; set; }

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, CssClass = CssClass }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; CssClass = p_State.CssClass; }

		protected override void Render(HtmlTextWriter writer)
		{
			if (string.IsNullOrEmpty(ClickRuleId) || !Enabled)
			{
				base.Render(writer);
				return;
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, ServerRuleParameter ?? ""));
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "wx-link");
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.WriteEncodedText(Text ?? "");
			writer.RenderEndTag();
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			((Page)Page).RaiseRule(this, ClickRuleId, string.IsNullOrEmpty(eventArgument) ? new object[0] : new object[] { eventArgument });
		}
	}

	public class Button : System.Web.UI.WebControls.Button
	{
		public string ClickRuleId { get; set; }
		public string ServerRuleParameter { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			((Page)Page).RaiseRule(this, ClickRuleId, string.IsNullOrEmpty(ServerRuleParameter) ? new object[0] : new object[] { ServerRuleParameter });
		}
	}

	public class EditBox : TextBox, IStatefulControl
	{
		public enum TextFormats { Normal, Date, Numeric, NonNegative, Integer, Currency, Phone, Zip, Time, UpperCase }

		public TextFormats TextFormat { get; set; }
		public string ComponentPath { get; set; }

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; }
	}

	// Holds the user control that the applet swapped in.
	public class UserControlContainer : PlaceHolder
	{
		public string ViewUrl { get; private set; }

		public void Show(string p_Url)
		{
			Controls.Clear();
			ViewUrl = p_Url;
			if (string.IsNullOrEmpty(p_Url))
				return;
			Control l_View = Page.LoadControl(p_Url);
			l_View.ID = ID + "_view";
			Controls.Add(l_View);
		}
	}

	// The window's title bar.
	public class NavigationBar : WebControl
	{
		public string Title { get; set; }

		public NavigationBar() : base(HtmlTextWriterTag.H2) { CssClass = "wx-navigationbar"; }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.WriteEncodedText(string.IsNullOrEmpty(Title) ? Page.Title ?? "" : Title);
		}
	}

	[ParseChildren(false)]
	public class Grid : WebControl
	{
		private readonly List<GridColumn> m_Columns = new List<GridColumn>();

		public List<GridColumn> Columns { get { return m_Columns; } }
		public string CompListId { get; set; }

		public Grid() : base(HtmlTextWriterTag.Table) { CssClass = "wx-grid"; }

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is GridColumn)
				m_Columns.Add((GridColumn)obj);
		}
	}

	public class GridColumn : Control
	{
		public string HeaderText { get; set; }
		public string DataField { get; set; }

		public GridColumn() { }
		public GridColumn(string p_Id, string p_HeaderText) { ID = p_Id; HeaderText = p_HeaderText; }
	}
}
