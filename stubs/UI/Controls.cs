// Stand-in for the Welririx web controls (not to be had), built on System.Web's own controls so that they render
// real HTML. A control that names an applet method (a rule) posts back and calls it by name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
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
		public string ClickRuleId;
		public bool InfoViewerEnabled = true;
		public string Message;
	}

	public interface IStatefulControl
	{
		ControlState SaveState();
		void LoadState(ControlState p_State);
	}

	// A control that an applet added at run time, made again on each request of its page.
	public class ControlSpec
	{
		public string Id;
		public string ParentId;
		public Func<Control> Create;
		public string Text;
		public bool HasText;

		public static void Build(Control p_Root, IEnumerable<ControlSpec> p_Specs)
		{
			foreach (ControlSpec l_Spec in p_Specs.ToList())
			{
				Control l_Parent = l_Spec.ParentId == null ? p_Root : (Page.FindDeep(p_Root, c => c.ID == l_Spec.ParentId) ?? p_Root);
				Control l_Control = l_Spec.Create();
				if (l_Spec.HasText && l_Control is TextTemplate)
					((TextTemplate)l_Control).Text = l_Spec.Text;
				l_Parent.Controls.Add(l_Control);
			}
		}
	}

	// A control collection that tells the page's store when the applet clears it, so that what it held is not made again.
	internal class TrackedControlCollection : ControlCollection
	{
		public TrackedControlCollection(Control p_Owner) : base(p_Owner) { }

		public override void Clear()
		{
			foreach (Control l_Child in this.Cast<Control>().ToList())
				Forget(l_Child);
			Page l_Page = Owner.Page as Page;
			if (l_Page != null && l_Page.Store != null && !l_Page.Replaying && Owner.ID != null && Count > 0)
				l_Page.Store.Cleared.Add(Owner.ClientID);
			base.Clear();
		}

		public override void Remove(Control p_Value)
		{
			Forget(p_Value);
			base.Remove(p_Value);
		}

		private void Forget(Control p_Child)
		{
			Page l_Page = Owner.Page as Page;
			if (l_Page == null || l_Page.Store == null || l_Page.Replaying || p_Child.ID == null)
				return;
			l_Page.Store.RemoveSpec(p_Child.ID);
			l_Page.Store.DropArea(p_Child.ClientID);
		}
	}

	public class GroupArea : Panel, IStatefulControl
	{
		private readonly PositionedControlCollection m_PositionedControls;

		public ControlState SaveState() { return new ControlState { Visible = Visible, Enabled = Enabled, CssClass = CssClass }; }
		public void LoadState(ControlState p_State) { Visible = p_State.Visible; Enabled = p_State.Enabled; CssClass = p_State.CssClass; }

		public GroupArea()
		{
			CssClass = "wx-grouparea";
			m_PositionedControls = new PositionedControlCollection(this);
		}

		// Controls placed on the area's frame (its header buttons).
		public PositionedControlCollection PositionedControls { get { return m_PositionedControls; } }

		// A control placed on the area: it shows in the area now and on the next requests of the page.
		internal virtual void AddPositioned(Control p_Control)
		{
			Controls.Add(p_Control);
			Page l_Page = Page as Page;
			if (l_Page == null || l_Page.Store == null || l_Page.Replaying || ID == null || p_Control.ID == null)
				return;
			l_Page.Store.AddSpec(ClientID, new ControlSpec { Id = p_Control.ID, Create = Remake(p_Control) });
		}

		// How to make a control again on the next request (a new object with what it had).
		internal static Func<Control> Remake(Control p_Control)
		{
			UserControlContainer l_Container = p_Control as UserControlContainer;
			if (l_Container != null)
			{
				string l_Id = l_Container.ID;
				int l_Width = l_Container.Width, l_Height = l_Container.Height;
				bool l_Resizes = l_Container.ResizesToContent;
				return () => new UserControlContainer { ID = l_Id, Width = l_Width, Height = l_Height, ResizesToContent = l_Resizes };
			}
			if (p_Control is Button)
				return ((Button)p_Control).Clone;
			if (p_Control is ColorGroupArea)
				return ((ColorGroupArea)p_Control).Clone;
			return () => p_Control;
		}

		protected override ControlCollection CreateControlCollection() { return new TrackedControlCollection(this); }

		// An applet may give a group area a new id: the page gives it that id again next time.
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
	}

	public class ColorGroupArea : GroupArea
	{
		public enum TitleBarColor { None = 0, PlatinumLtMd, Platinum, Blue, Green, Red, Gray, Tan, Lemon }

		private readonly List<string> m_HeaderButtons = new List<string>();

		public string Title { get; set; }
		public TitleBarColor TitleColor { get; set; }
		public bool FollowsRightEdge { get; set; }
		public bool DebugShowTableLines { get; set; }
		public int HeaderButtonOffset { get; set; }
		public List<string> HeaderButtons { get { return m_HeaderButtons; } }

		// The header buttons' ids, comma-separated.
		public string HeaderButtonStrings
		{
			get { return string.Join(",", m_HeaderButtons); }
			set { m_HeaderButtons.Clear(); if (!string.IsNullOrEmpty(value)) m_HeaderButtons.AddRange(value.Split(',')); }
		}

		public ColorGroupArea() { CssClass = "wx-colorgrouparea"; }

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			AddHeaderControls();
		}

		private bool m_HeaderAdded;

		// Its positioned controls are its header buttons: they join the area when it starts.
		internal override void AddPositioned(Control p_Control)
		{
			if (m_HeaderAdded && p_Control.Parent == null)
				Controls.Add(p_Control);
		}

		// The header buttons are real child controls so that their clicks post back.
		private void AddHeaderControls()
		{
			if (m_HeaderAdded) return;
			m_HeaderAdded = true;
			foreach (Control l_Control in PositionedControls)
				if (l_Control.Parent == null)
					Controls.AddAt(0, l_Control);
		}

		protected override void AddedControl(Control control, int index)
		{
			base.AddedControl(control, index);
		}

		// A new area with the same title, header buttons and positioned controls (made again on each request).
		public Control Clone()
		{
			ColorGroupArea l_Area = new ColorGroupArea { ID = ID, Title = Title, TitleColor = TitleColor, FollowsRightEdge = FollowsRightEdge, HeaderButtonOffset = HeaderButtonOffset };
			l_Area.Width = Width;
			l_Area.m_HeaderButtons.AddRange(m_HeaderButtons);
			foreach (Control l_Control in PositionedControls)
			{
				Button l_Button = l_Control as Button;
				l_Area.PositionedControls.Add(l_Button != null ? l_Button.Clone() : l_Control);
			}
			return l_Area;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			AddHeaderControls();
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "wx-colorgrouparea-title");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.Write(Title ?? "");
			foreach (Control l_Control in PositionedControls)
			{
				writer.Write(" ");
				l_Control.RenderControl(writer);
			}
			writer.RenderEndTag();
			foreach (Control l_Child in Controls)
				if (!PositionedControls.Contains(l_Child))
					l_Child.RenderControl(writer);
		}
	}

	// The controls placed on a group area (PositionedControls): adding one puts it in the area.
	public class PositionedControlCollection : System.Collections.ObjectModel.Collection<Control>
	{
		private readonly GroupArea m_Owner;

		public PositionedControlCollection(GroupArea p_Owner) { m_Owner = p_Owner; }

		protected override void InsertItem(int index, Control item)
		{
			base.InsertItem(index, item);
			m_Owner.AddPositioned(item);
		}
	}

	// A text with places ({0}, {1}... and {img:File}) where the controls added to it show, in order.
	public class TextTemplate : Panel, IStatefulControl
	{
		public string Text { get { return (string)ViewState["Text"]; } set { ViewState["Text"] = value; } }

		public TextTemplate() { CssClass = "wx-texttemplate"; }

		protected override ControlCollection CreateControlCollection() { return new TrackedControlCollection(this); }

		public ControlState SaveState() { return new ControlState { Text = Text, Visible = Visible }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Visible = p_State.Visible; }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			List<Control> l_Children = Controls.Cast<Control>().ToList();
			HashSet<int> l_Shown = new HashSet<int>();
			string l_Text = Text ?? "";
			int i = 0;
			while (i < l_Text.Length)
			{
				int l_Open = l_Text.IndexOf('{', i);
				int l_Close = l_Open < 0 ? -1 : l_Text.IndexOf('}', l_Open);
				if (l_Open < 0 || l_Close < 0)
				{
					writer.Write(l_Text.Substring(i));
					break;
				}
				writer.Write(l_Text.Substring(i, l_Open - i));
				string l_Place = l_Text.Substring(l_Open + 1, l_Close - l_Open - 1);
				int l_Index;
				if (int.TryParse(l_Place.Split(',')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out l_Index))
				{
					if (l_Index >= 0 && l_Index < l_Children.Count)
					{
						l_Children[l_Index].RenderControl(writer);
						l_Shown.Add(l_Index);
					}
				}
				else if (l_Place.StartsWith("img:", StringComparison.OrdinalIgnoreCase))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, l_Place.Substring(4));
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				else
					writer.Write(l_Text.Substring(l_Open, l_Close - l_Open + 1));
				i = l_Close + 1;
			}
			// Controls that no place names show after the text.
			for (int j = 0; j < l_Children.Count; j++)
				if (!l_Shown.Contains(j))
					l_Children[j].RenderControl(writer);
		}
	}

	// A label (its text is HTML); one with a rule renders as a link that calls the applet method.
	public class Label : System.Web.UI.WebControls.Label, IPostBackEventHandler, IStatefulControl
	{
		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }
		public string ServerRuleParameter { get { return (string)ViewState["ServerRuleParameter"]; } set { ViewState["ServerRuleParameter"] = value; } }
		public bool InfoViewerEnabled { get { object l_Value = ViewState["InfoViewerEnabled"]; return l_Value == null || (bool)l_Value; } set { ViewState["InfoViewerEnabled"] = value; } }
		public bool NewLine { get; set; }
		public string ValidationMessage { get { return (string)ViewState["ValidationMessage"]; } set { ViewState["ValidationMessage"] = value; } }
		// Its place from the left (as the applets set it: "1", "20px").
		public string Left { get { return Style[HtmlTextWriterStyle.Left]; } set { Style[HtmlTextWriterStyle.Left] = value; } }

		public Label() { }

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, CssClass = CssClass, ClickRuleId = ClickRuleId, InfoViewerEnabled = InfoViewerEnabled, Message = ValidationMessage }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; CssClass = p_State.CssClass; ClickRuleId = p_State.ClickRuleId; InfoViewerEnabled = p_State.InfoViewerEnabled; ValidationMessage = p_State.Message; }

		public bool IsLink { get { return !string.IsNullOrEmpty(ClickRuleId) && InfoViewerEnabled && Enabled; } }

		protected override void Render(HtmlTextWriter writer)
		{
			if (NewLine) writer.Write("<br/>");
			if (!IsLink)
				base.Render(writer);
			else
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
				writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, ServerRuleParameter ?? ""));
				writer.AddAttribute(HtmlTextWriterAttribute.Class, string.IsNullOrEmpty(CssClass) ? "wx-link" : "wx-link " + CssClass);
				if (!string.IsNullOrEmpty(ToolTip)) writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(Text ?? "");
				writer.RenderEndTag();
			}
			ValidationSpan.Render(writer, ClientID, ValidationMessage);
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			((Page)Page).RaiseRule(this, ClickRuleId, string.IsNullOrEmpty(eventArgument) ? new object[0] : new object[] { eventArgument });
		}
	}

	internal static class ValidationSpan
	{
		public static void Render(HtmlTextWriter writer, string p_ClientId, string p_Message)
		{
			if (string.IsNullOrEmpty(p_Message)) return;
			writer.AddAttribute(HtmlTextWriterAttribute.Id, p_ClientId + "_msg");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "wx-validation");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			writer.WriteEncodedText(p_Message);
			writer.RenderEndTag();
		}
	}

	public class Button : System.Web.UI.WebControls.Button, IStatefulControl
	{
		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, ClickRuleId = ClickRuleId, Message = ServerRuleParameter }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; ClickRuleId = p_State.ClickRuleId; ServerRuleParameter = p_State.Message; }

		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }
		public string ServerRuleParameter { get { return (string)ViewState["ServerRuleParameter"]; } set { ViewState["ServerRuleParameter"] = value; } }
		// When set, the click calls the rule only if every required box of the page has a value.
		public bool ValidatesPageControls { get; set; }
		public string DownImageUrl { get; set; }
		public string OverImageUrl { get; set; }
		public string UpImageUrl { get; set; }

		public string ButtonText { get { return Text; } set { Text = value; } }

		public Button() { UseSubmitBehavior = false; CausesValidation = false; }

		// An image button of the real framework (no text): it shows "Learn more" or its tool tip as text here.
		// A button that calls nothing (no rule, no handler: a page button its applet has not wired) is not offered.
		protected override void Render(HtmlTextWriter writer)
		{
			if (string.IsNullOrEmpty(ClickRuleId) && Events[typeof(System.Web.UI.WebControls.Button).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)] == null)
				return;
			if (!string.IsNullOrEmpty(Text))
			{
				base.Render(writer);
				return;
			}
			Text = (ID ?? "").IndexOf("LearnMore", StringComparison.OrdinalIgnoreCase) >= 0 || string.IsNullOrEmpty(ToolTip) ? "Learn more" : ToolTip;
			base.Render(writer);
			Text = "";
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Page l_Page = (Page)Page;
			if (ValidatesPageControls && l_Page.Applet != null && !l_Page.Applet.CheckPageControls())
				return;
			l_Page.RaiseRule(this, ClickRuleId, string.IsNullOrEmpty(ServerRuleParameter) ? new object[0] : new object[] { ServerRuleParameter });
		}

		public Button Clone()
		{
			return new Button { ID = ID, Text = Text, ToolTip = ToolTip, ClickRuleId = ClickRuleId, ServerRuleParameter = ServerRuleParameter, CssClass = CssClass, Enabled = Enabled, ValidatesPageControls = ValidatesPageControls, DownImageUrl = DownImageUrl, OverImageUrl = OverImageUrl, UpImageUrl = UpImageUrl };
		}
	}

	// A radio button of a group; one with a rule posts back when it is picked and calls that applet method.
	public class RadioButton : System.Web.UI.WebControls.RadioButton, IStatefulControl
	{
		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }
		public string ServerRuleParameter { get { return (string)ViewState["ServerRuleParameter"]; } set { ViewState["ServerRuleParameter"] = value; } }

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, Checked = Checked, ClickRuleId = ClickRuleId }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; Checked = p_State.Checked; ClickRuleId = p_State.ClickRuleId; }

		protected override void OnPreRender(EventArgs e)
		{
			AutoPostBack = !string.IsNullOrEmpty(ClickRuleId);
			base.OnPreRender(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (Checked && !string.IsNullOrEmpty(ClickRuleId))
				((Page)Page).RaiseRule(this, ClickRuleId, string.IsNullOrEmpty(ServerRuleParameter) ? new object[0] : new object[] { ServerRuleParameter });
		}
	}

	public class CheckBox : System.Web.UI.WebControls.CheckBox, IStatefulControl
	{
		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }
		public bool IsVisible { get { return Visible; } set { Visible = value; } }

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, Checked = Checked, ClickRuleId = ClickRuleId }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; Checked = p_State.Checked; ClickRuleId = p_State.ClickRuleId; }

		protected override void OnPreRender(EventArgs e)
		{
			AutoPostBack = !string.IsNullOrEmpty(ClickRuleId);
			base.OnPreRender(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (!string.IsNullOrEmpty(ClickRuleId))
				((Page)Page).RaiseRule(this, ClickRuleId);
		}
	}

	// An item of a DropDownBox: its text, its value and its tool tip.
	public class DropDownItem
	{
		public string Text { get; private set; }
		public string Value { get; private set; }
		public string ToolTip { get; private set; }

		public DropDownItem(string p_Text, string p_Value, string p_ToolTip) { Text = p_Text; Value = p_Value; ToolTip = p_ToolTip; }

		public static implicit operator ListItem(DropDownItem p_Item)
		{
			ListItem l_Item = new ListItem(p_Item.Text, p_Item.Value);
			if (!string.IsNullOrEmpty(p_Item.ToolTip)) l_Item.Attributes["title"] = p_Item.ToolTip;
			return l_Item;
		}
	}

	// A drop-down list; one with a rule posts back when the choice changes and calls that applet method.
	public class DropDownBox : DropDownList, IStatefulControl
	{
		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }

		public ControlState SaveState() { return new ControlState { Text = string.Join("\n", Items.Cast<ListItem>().Select(i => i.Text + "\t" + i.Value)) + "\n\f" + SelectedValue, Enabled = Enabled, Visible = Visible }; }

		public void LoadState(ControlState p_State)
		{
			Enabled = p_State.Enabled;
			Visible = p_State.Visible;
			if (string.IsNullOrEmpty(p_State.Text)) return;
			string[] l_Parts = p_State.Text.Split(new[] { "\n\f" }, StringSplitOptions.None);
			Items.Clear();
			foreach (string l_Line in l_Parts[0].Split('\n').Where(l => l.Length > 0))
			{
				string[] l_Item = l_Line.Split('\t');
				Items.Add(new ListItem(l_Item[0], l_Item.Length > 1 ? l_Item[1] : l_Item[0]));
			}
			if (l_Parts.Length > 1 && Items.FindByValue(l_Parts[1]) != null) SelectedValue = l_Parts[1];
		}

		protected override void OnPreRender(EventArgs e)
		{
			AutoPostBack = !string.IsNullOrEmpty(ClickRuleId);
			base.OnPreRender(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!string.IsNullOrEmpty(ClickRuleId))
				((Page)Page).RaiseRule(this, ClickRuleId);
		}
	}

	// A text box. A date box gives a DateTime; a numeric one a number. With a ComponentPath ("CompListId.Property")
	// it shows that property of the applet's CompList component and writes the posted value back into it.
	public class EditBox : TextBox, IStatefulControl
	{
		public enum TextFormats { Normal, ActualText, Alphanumeric, Date, Numeric, NonNegative, Integer, UnsignedInteger, Currency, Phone, Zip, Time, UpperCase }

		public TextFormats TextFormat { get; set; }
		public string ComponentPath { get; set; }
		public bool Required { get; set; }
		public string Minimum { get; set; }
		public string Maximum { get; set; }
		public string ClickRuleId { get { return (string)ViewState["ClickRuleId"]; } set { ViewState["ClickRuleId"] = value; } }
		public string Prompt { get; set; }
		public string ValidationMessage { get; set; }
		public bool ShowPopupWhenDisabled { get; set; }
		// Its place from the left (as the applets set it: "1", "20px").
		public string Left { get { return Style[HtmlTextWriterStyle.Left]; } set { Style[HtmlTextWriterStyle.Left] = value; } }

		// The posted text could not be written into the component: the box keeps what the user typed.
		internal bool BindingFailed;

		public ControlState SaveState() { return new ControlState { Text = Text, Enabled = Enabled, Visible = Visible, Message = ValidationMessage, ClickRuleId = ClickRuleId }; }
		public void LoadState(ControlState p_State) { Text = p_State.Text; Enabled = p_State.Enabled; Visible = p_State.Visible; ValidationMessage = p_State.Message; ClickRuleId = p_State.ClickRuleId; }

		public bool IsNumeric
		{
			get { return TextFormat == TextFormats.Numeric || TextFormat == TextFormats.NonNegative || TextFormat == TextFormats.Integer || TextFormat == TextFormats.UnsignedInteger || TextFormat == TextFormats.Currency; }
		}

		// The value typed by the format: a DateTime (NullDefault when empty), a number, or the text.
		public object TypedValue
		{
			get
			{
				string l_Text = (Text ?? "").Trim();
				if (TextFormat == TextFormats.Date)
				{
					DateTime l_Date;
					return TryParseDate(l_Text, out l_Date) ? l_Date : Core.Business.NullDefault.DateTimeDefault;
				}
				if (IsNumeric)
				{
					int l_Int;
					decimal l_Decimal;
					if (int.TryParse(l_Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_Int)) return l_Int;
					if (decimal.TryParse(l_Text, NumberStyles.Number, CultureInfo.InvariantCulture, out l_Decimal)) return l_Decimal;
					return Core.Business.NullDefault.IntDefault;
				}
				return Text;
			}
		}

		public static bool TryParseDate(string p_Text, out DateTime p_Date)
		{
			return DateTime.TryParseExact(p_Text, new[] { "MM/dd/yyyy", "M/d/yyyy", "yyyy-MM-dd", "MM/dd/yy", "M/d/yy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out p_Date)
				|| DateTime.TryParse(p_Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out p_Date);
		}

		protected override void OnPreRender(EventArgs e)
		{
			AutoPostBack = !string.IsNullOrEmpty(ClickRuleId);
			if (TextFormat == TextFormats.Date && string.IsNullOrEmpty(Attributes["placeholder"]))
				Attributes["placeholder"] = "MM/DD/YYYY";
			base.OnPreRender(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!string.IsNullOrEmpty(ClickRuleId))
				((Page)Page).RaiseRule(this, ClickRuleId);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(Prompt))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.For, ClientID);
				writer.RenderBeginTag(HtmlTextWriterTag.Label);
				writer.Write(Prompt);
				writer.RenderEndTag();
				writer.Write(" ");
			}
			base.Render(writer);
			ValidationSpan.Render(writer, ClientID, ValidationMessage);
		}

		#region Component binding
		// The property of a CompList component that a path names; the last segment is the property.
		internal static bool Resolve(Core.CompList p_CompList, string p_Path, out object p_Target, out PropertyInfo p_Property)
		{
			p_Target = null;
			p_Property = null;
			if (p_CompList == null || string.IsNullOrEmpty(p_Path)) return false;
			string[] l_Parts = p_Path.Split('.');
			object l_Target = p_CompList.GetByID(l_Parts[0]);
			for (int i = 1; l_Target != null && i < l_Parts.Length; i++)
			{
				PropertyInfo l_Property = FindProperty(l_Target.GetType(), l_Parts[i]);
				if (l_Property == null) return false;
				if (i == l_Parts.Length - 1)
				{
					p_Target = l_Target;
					p_Property = l_Property;
					return true;
				}
				l_Target = l_Property.GetValue(l_Target, null);
			}
			return false;
		}

		private static PropertyInfo FindProperty(Type p_Type, string p_Name)
		{
			PropertyInfo l_Property = p_Type.GetProperty(p_Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (l_Property != null) return l_Property;
			foreach (Type l_Interface in p_Type.GetInterfaces())
				if ((l_Property = l_Interface.GetProperty(p_Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)) != null)
					return l_Property;
			return null;
		}

		// Shows the component's value.
		internal void ReadFrom(Core.CompList p_CompList)
		{
			object l_Target;
			PropertyInfo l_Property;
			if (BindingFailed || !Resolve(p_CompList, ComponentPath, out l_Target, out l_Property) || !l_Property.CanRead)
				return;
			object l_Value = l_Property.GetValue(l_Target, null);
			if (l_Value is DateTime)
			{
				DateTime l_Date = (DateTime)l_Value;
				Text = l_Date == Core.Business.NullDefault.DateTimeDefault || l_Date == DateTime.MinValue ? "" : l_Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
				if (TextFormat == TextFormats.Normal || TextFormat == TextFormats.ActualText) TextFormat = TextFormats.Date;
			}
			else if (l_Value is int && (int)l_Value == Core.Business.NullDefault.IntDefault)
				Text = "";
			else
				Text = Core.Converter.CastToString(l_Value) ?? "";
		}

		// Writes the posted text into the component, converted to the property's type.
		internal void WriteTo(Core.CompList p_CompList)
		{
			object l_Target;
			PropertyInfo l_Property;
			BindingFailed = false;
			if (!Resolve(p_CompList, ComponentPath, out l_Target, out l_Property) || !l_Property.CanWrite)
				return;
			string l_Text = (Text ?? "").Trim();
			Type l_Type = Nullable.GetUnderlyingType(l_Property.PropertyType) ?? l_Property.PropertyType;
			object l_Value;
			if (l_Type == typeof(DateTime))
			{
				DateTime l_Date;
				if (l_Text.Length == 0) l_Value = Core.Business.NullDefault.DateTimeDefault;
				else if (TryParseDate(l_Text, out l_Date)) l_Value = l_Date;
				else { BindingFailed = true; return; }
			}
			else if (l_Type == typeof(string))
				l_Value = l_Text;
			else if (l_Type == typeof(int))
			{
				l_Value = l_Text.Length == 0 ? Core.Business.NullDefault.IntDefault : Core.Converter.CastToInt(l_Text);
				if ((int)l_Value == Core.Business.NullDefault.IntDefault && l_Text.Length > 0 && l_Text != "0") { BindingFailed = true; return; }
			}
			else
			{
				try { l_Value = Convert.ChangeType(l_Text, l_Type, CultureInfo.InvariantCulture); }
				catch (Exception) { BindingFailed = true; return; }
			}
			l_Property.SetValue(l_Target, l_Value, null);
		}
		#endregion
	}

	// Holds the user control that the applet swapped in.
	public class UserControlContainer : PlaceHolder, IStatefulControl
	{
		public ControlState SaveState() { return new ControlState { Visible = Visible }; }
		public void LoadState(ControlState p_State) { Visible = p_State.Visible; }

		public string ViewUrl { get; private set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool ResizesToContent { get; set; }

		public void Show(string p_Url)
		{
			Page l_Page = Page as Page;
			bool l_Replaying = l_Page != null && l_Page.Replaying;
			if (l_Page != null) l_Page.Replaying = true;
			try { Controls.Clear(); }
			finally { if (l_Page != null) l_Page.Replaying = l_Replaying; }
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

	// The message box kinds the applets ask for.
	public class CmdShowMessageBox
	{
		public enum MessageBoxType { StandardType, Information, Warning, ERROR, OK, OkOnly_Stop, OkCancel, YesNo, ScrollableCancelType }
	}

	// A command of a to-do list's menu: its text and the applet method it calls.
	public class MenuCommand
	{
		public string Text { get; set; }
		public string ClickRuleId { get; set; }

		public MenuCommand(string p_Text, string p_ClickRuleId)
		{
			Text = p_Text;
			ClickRuleId = p_ClickRuleId;
		}
	}

	public class MenuCommandCollection : List<MenuCommand>
	{
	}
}

namespace Welririx.UI.Web.Controls
{
	// A command of the applet for the page that shows next.
	public abstract class Command
	{
		internal abstract void Execute(Page p_Page);
	}

	// A message beside a control.
	public class CmdSetValidationMsg : Command
	{
		private readonly string m_Id, m_Message;
		public CmdSetValidationMsg(string p_Id, string p_Message) { m_Id = p_Id; m_Message = p_Message; }

		internal override void Execute(Page p_Page)
		{
			Control l_Control = Page.FindById(p_Page, m_Id);
			if (l_Control is EditBox) ((EditBox)l_Control).ValidationMessage = m_Message;
			else if (l_Control is Label) ((Label)l_Control).ValidationMessage = m_Message;
			else AppletHost.Messages.Add(m_Message);
		}
	}

	public class CmdSetFocus : Command
	{
		private readonly string m_Id;
		public CmdSetFocus(string p_Id) { m_Id = p_Id; }

		internal override void Execute(Page p_Page) { if (p_Page.Store != null) p_Page.Store.Focus = m_Id; }
	}

	public class CmdSetControlAttribute : Command
	{
		private readonly string m_Id, m_Attribute;
		private readonly object m_Value;
		public CmdSetControlAttribute(string p_Id, string p_Attribute, object p_Value) { m_Id = p_Id; m_Attribute = p_Attribute; m_Value = p_Value; }

		internal override void Execute(Page p_Page) { VisualApplet.ApplyAttribute(Page.FindById(p_Page, m_Id), m_Id, m_Attribute, m_Value); }
	}

	// Opens the address in a new browser window (and shows a link to it, should the browser block the window).
	public class CmdOpenChildBrowser : Command
	{
		private readonly string m_Url;
		private readonly int m_Width, m_Height;
		public CmdOpenChildBrowser(string p_Url, int p_Width, int p_Height) { m_Url = p_Url; m_Width = p_Width; m_Height = p_Height; }

		internal override void Execute(Page p_Page)
		{
			string l_Url = System.Web.HttpUtility.JavaScriptStringEncode(m_Url ?? "");
			if (p_Page.Store != null)
				p_Page.Store.Scripts.Add("window.open('" + l_Url + "','_blank','width=" + m_Width + ",height=" + m_Height + ",scrollbars=yes');");
			p_Page.AddLink(m_Url);
		}
	}
}
