// Stand-in for the Welririx web framework (not to be had): DynamicGUI, which adds controls to a GroupArea at run
// time. Each control is added to the live page and recorded in the page's PageStore, so that the page makes it
// again on the next request (Page.Replay) until the applet clears the area or adds a control of the same id.
// A text template's "{0} {1}" places show the controls added while it is the parent, in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class DynamicGUI
	{
		public enum ControlAlignment { ControlNotSet = 0, Left, Center, Right, Top, RightColumn, Strech }

		private readonly Control m_Root;
		private Control m_Parent;

		public DynamicGUI(Control p_Root)
		{
			if (p_Root == null)
				throw new ArgumentNullException("p_Root");
			m_Root = p_Root;
			m_Parent = p_Root;
		}

		private string RootId { get { return m_Root.ID; } }

		private PageStore Store
		{
			get
			{
				Controls.Page l_Page = (m_Root.Page ?? (HttpContext.Current == null ? null : HttpContext.Current.Handler as System.Web.UI.Page)) as Controls.Page;
				return l_Page == null ? null : l_Page.Store;
			}
		}

		#region Parent
		// Controls added next go into the control of that id (a text template, a group area) inside the area.
		public Result SetParent(string p_Id)
		{
			Control l_Parent = p_Id == RootId ? m_Root : Controls.Page.FindDeep(m_Root, c => c.ID == p_Id || c.ClientID == p_Id);
			if (l_Parent == null)
				return new Result(this, 1, ResultSeverity.Error, "No control " + p_Id + " in " + RootId);
			m_Parent = l_Parent;
			return Result.Success;
		}

		public Result SetToDefaultParent()
		{
			m_Parent = m_Root;
			return Result.Success;
		}
		#endregion

		#region Adding
		// Adds the control that p_Create makes to the current parent now, and records it for the next requests.
		private Result Add(string p_Id, Func<Control> p_Create)
		{
			return Add(p_Id, p_Create, null);
		}

		// p_Live, when given, is the control shown now (the applet's own object); p_Create makes it again later.
		private Result Add(string p_Id, Func<Control> p_Create, Control p_Live)
		{
			string l_ParentId = m_Parent == m_Root ? null : m_Parent.ID;
			Control l_Old = Controls.Page.FindDeep(m_Root, c => c.ID == p_Id);
			if (l_Old != null && l_Old.Parent != null)
				l_Old.Parent.Controls.Remove(l_Old);
			PageStore l_Store = Store;
			if (l_Store != null && RootId != null)
				l_Store.AddSpec(m_Root.ClientID, new ControlSpec { Id = p_Id, ParentId = l_ParentId, Create = p_Create });
			m_Parent.Controls.Add(p_Live ?? p_Create());
			return Result.Success;
		}

		private static int Width(Control p_Control, int p_Width)
		{
			WebControl l_Web = p_Control as WebControl;
			if (l_Web != null && p_Width > 0)
				l_Web.Style[HtmlTextWriterStyle.Width] = p_Width + "px";
			return p_Width;
		}

		// A label; one with a rule method is a link that calls that applet method (whatever the flag after the rule:
		// the move-out applets pass false with the rule of every link they mean to be clicked).
		public Result AddLabel(string p_Id, string p_Text, string p_ClickRule, bool p_Enabled, ControlAlignment p_Alignment, bool p_NewLine, int p_Width, string p_ToolTip, bool p_Visible)
		{
			return Add(p_Id, () =>
			{
				Controls.Label l_Label = new Controls.Label { ID = p_Id, Text = p_Text ?? "", ClickRuleId = p_ClickRule, Enabled = p_Enabled || !string.IsNullOrEmpty(p_ClickRule), Visible = p_Visible, NewLine = p_NewLine };
				if (!string.IsNullOrEmpty(p_ToolTip)) l_Label.ToolTip = p_ToolTip;
				Width(l_Label, p_Width);
				return l_Label;
			});
		}

		public Result AddLabel(string p_Id, string p_Text, string p_ClickRule, bool p_Enabled, ControlAlignment p_Alignment, bool p_NewLine, int p_Width, string p_ToolTip)
		{
			return AddLabel(p_Id, p_Text, p_ClickRule, p_Enabled, p_Alignment, p_NewLine, p_Width, p_ToolTip, true);
		}

		// The form with the tool tip and the rule after the enabled flag.
		public Result AddLabel(string p_Id, string p_Text, bool p_Enabled, string p_ToolTip, string p_ClickRule, bool p_Visible, int p_Width, int p_Height, int p_TabIndex)
		{
			return AddLabel(p_Id, p_Text, p_ClickRule, p_Enabled, ControlAlignment.Left, false, p_Width, p_ToolTip, p_Visible);
		}

		public Result AddLabel(string p_Id, string p_Text, bool p_Enabled, string p_ToolTip, string p_ClickRule, bool p_Visible, int p_Width, ControlAlignment p_Alignment, int p_TabIndex)
		{
			return AddLabel(p_Id, p_Text, p_ClickRule, p_Enabled, p_Alignment, false, p_Width, p_ToolTip, p_Visible);
		}

		public Result AddLabel(string p_Id, string p_Text, string p_ClickRule)
		{
			return AddLabel(p_Id, p_Text, p_ClickRule, true, ControlAlignment.Left, false, 0, null, true);
		}

		// A text template: its "{0} {1}" places show the controls added while it is the parent.
		public Result AddTextTemplate(string p_Id, string p_Template, int p_Width, ControlAlignment p_Alignment, bool p_NewLine)
		{
			return Add(p_Id, () =>
			{
				TextTemplate l_Template = new TextTemplate { ID = p_Id, Text = p_Template };
				Width(l_Template, p_Width);
				return l_Template;
			});
		}

		public Result AddTextTemplate(string p_Id, string p_Template, int p_Width, bool p_NewLine, int p_Indent, int p_Position)
		{
			return AddTextTemplate(p_Id, p_Template, p_Width, ControlAlignment.Left, p_NewLine);
		}

		public Result AddTextTemplate(string p_Id, string p_Template, int p_Width, bool p_NewLine)
		{
			return AddTextTemplate(p_Id, p_Template, p_Width, ControlAlignment.Left, p_NewLine);
		}

		public Result AddTextTemplate(string p_Id, string p_Template, int p_Width)
		{
			return AddTextTemplate(p_Id, p_Template, p_Width, ControlAlignment.Left, true);
		}

		// Sets the template text of a text template in the area, now and on the next requests.
		public Result SetTextTemplateText(string p_Id, string p_Template)
		{
			TextTemplate l_Template = Controls.Page.FindDeep(m_Root, c => c.ID == p_Id) as TextTemplate;
			if (l_Template == null)
				return new Result(this, 1, ResultSeverity.Error, "No text template " + p_Id + " in " + RootId);
			l_Template.Text = p_Template;
			PageStore l_Store = Store;
			if (l_Store != null)
				l_Store.SetSpecText(RootId, p_Id, p_Template);
			return Result.Success;
		}

		// A radio button of a group (one of the group is checked); one with a rule method posts back and calls it.
		public Result AddRadioButton(string p_Id, string p_Text, int p_Width, bool p_Checked, string p_ClickRule, string p_Group, ControlAlignment p_Alignment, bool p_Enabled)
		{
			return Add(p_Id, () =>
			{
				Controls.RadioButton l_Radio = new Controls.RadioButton { ID = p_Id, Text = p_Text, Checked = p_Checked, ClickRuleId = p_ClickRule, GroupName = p_Group, Enabled = p_Enabled };
				Width(l_Radio, p_Width);
				return l_Radio;
			});
		}

		// A numeric box with its minimum and maximum; a rule method is called when its value changes.
		public Result AddEditBox(string p_Id, int p_Width, int p_MaxLength, bool p_Enabled, string p_Text, bool p_Required, EditBox.TextFormats p_Format,
			string p_Minimum, string p_Maximum, string p_ChangeRule, bool p_AutoPostBack, ControlAlignment p_Alignment, bool p_NewLine)
		{
			return Add(p_Id, () =>
			{
				EditBox l_Box = new EditBox { ID = p_Id, Text = p_Text ?? "", Enabled = p_Enabled, Required = p_Required, TextFormat = p_Format, Minimum = p_Minimum, Maximum = p_Maximum, ClickRuleId = p_ChangeRule };
				if (p_MaxLength > 0) l_Box.MaxLength = p_MaxLength;
				Width(l_Box, p_Width);
				return l_Box;
			});
		}

		// An edit box bound to a property of a CompList component (p_Path "CompListId.Property[.Property]").
		// The rest: editable, required, width, mask, validation mask, validation methods, default value, tool tip,
		// help key, label width, ... (as the applets pass them).
		public Result AddEditBox(string p_Id, string p_Text, bool p_ReadOnly, int p_MaxLines, string p_Moniker, string p_Path, EditBox.TextFormats p_Format, params object[] p_Rest)
		{
			bool l_Required = p_Rest.Length > 1 && p_Rest[1] is bool && (bool)p_Rest[1];
			string l_Mask = p_Rest.Length > 3 ? p_Rest[3] as string : null;
			string l_ClickRule = null, l_ToolTip = null;
			// The custom validation methods slot may name a rule method that the box calls (a pop-up); then the tool tip.
			for (int i = 5; i <= 6 && i < p_Rest.Length; i++)
				if (p_Rest[i] is string && ((string)p_Rest[i]).StartsWith("On")) l_ClickRule = (string)p_Rest[i];
			if (p_Rest.Length > 7) l_ToolTip = p_Rest[7] as string;
			EditBox.TextFormats l_Format = p_Format;
			if (l_Mask == "99/99/9999") l_Format = EditBox.TextFormats.Date;
			return Add(p_Id, () => new EditBox { ID = p_Id, Text = p_Text ?? "", Enabled = !p_ReadOnly, Required = l_Required, TextFormat = l_Format, ComponentPath = p_Path, ClickRuleId = l_ClickRule, Prompt = l_ToolTip });
		}

		// A group area inside the current parent.
		public Result AddGroupArea(string p_Id, ControlAlignment p_Alignment, bool p_NewLine)
		{
			return Add(p_Id, () => new GroupArea { ID = p_Id });
		}

		// A color group area that the applet made (title, header buttons); it is made again from what it had.
		public Result AddColorGroupArea(ColorGroupArea p_Area)
		{
			return Add(p_Area.ID, p_Area.Clone, p_Area);
		}

		// A user control container that the applet made (CreateUserControl); SwapView then shows a view in it.
		public Result AddUserContrlContainer(UserControlContainer p_Container)
		{
			string l_Id = p_Container.ID;
			return Add(l_Id, () => new UserControlContainer { ID = l_Id }, p_Container);
		}
		#endregion
	}
}
