// Stand-in for the Welririx web framework (not to be had): the base of the applets' pages. It finds the page's
// applet, puts back what the applet rendered before (swapped views, dynamic controls, values), calls InitialLoad
// when the page first shows, the callbacks of a closed modal page, and keeps what the page shows for next time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		public VisualApplet Applet { get; private set; }
		public PageStore Store { get; private set; }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Applet = AppletHost.Find(Request.QueryString[AppletHost.m_APPLETParameter]);
			if (Applet == null)
			{
				AppletHost.Navigate(AppletHost.StartPageUrl);
				return;
			}
			string l_Path = Request.Path;
			Store = Applet.Pages.LastOrDefault(s => string.Equals(VirtualPathUtility.ToAbsolute(s.Url.Split('?')[0]), l_Path, StringComparison.OrdinalIgnoreCase));
			if (Store == null)
			{
				Store = new PageStore(Request.RawUrl.Split('?')[0]);
				Applet.Pages.Add(Store);
			}
			Applet.CurrentPage = this;
			Applet.CurrentStore = Store;
			if (!string.IsNullOrEmpty(Store.Title))
				Title = Store.Title;
			Replay();
		}

		// True while the page makes again what the applet rendered before (no change is recorded then).
		public bool Replaying { get; internal set; }

		// Puts back the views, the dynamic controls and (when the page is shown again) the values the page had.
		// A view may hold an area that the applet filled, and an area may hold a container with a view: so it goes
		// round until nothing more is found.
		private void Replay()
		{
			Replaying = true;
			try
			{
				ApplyRenames(this, null);
				// Areas first (an area that the applet cleared loses its markup content, containers placed in it come
				// back), then views into the containers found; each area and view once per control object.
				HashSet<Control> l_Built = new HashSet<Control>();
				bool l_More = true;
				for (int l_Pass = 0; l_More && l_Pass < 50; l_Pass++)
				{
					l_More = false;
					foreach (string l_Id in Store.Cleared.Union(Store.Dynamic.Keys).ToList())
					{
						Control l_Area = FindById(this, l_Id);
						if (l_Area == null || l_Built.Contains(l_Area)) continue;
						l_Built.Add(l_Area);
						if (Store.Cleared.Contains(l_Id))
							l_Area.Controls.Clear();
						List<ControlSpec> l_Specs;
						if (Store.Dynamic.TryGetValue(l_Id, out l_Specs))
							ControlSpec.Build(l_Area, l_Specs);
						l_More = true;
					}
					foreach (KeyValuePair<string, string> l_Swap in Store.Swaps.ToList())
					{
						UserControlContainer l_Container = FindById(this, l_Swap.Key) as UserControlContainer;
						if (l_Container == null || l_Container.ViewUrl == l_Swap.Value) continue;
						l_Container.Show(l_Swap.Value);
						ApplyRenames(l_Container, l_Container.ID);
						l_More = true;
					}
				}
				if (!IsPostBack)
				{
					foreach (IStatefulControl l_Control in All(this).OfType<IStatefulControl>())
					{
						ControlState l_State;
						if (Store.States.TryGetValue(((Control)l_Control).UniqueID, out l_State))
							l_Control.LoadState(l_State);
					}
				}
			}
			finally { Replaying = false; }
		}

		// Gives the controls of the page (p_Container null) or of a container's view the ids the applet gave them.
		private void ApplyRenames(Control p_Root, string p_Container)
		{
			foreach (Tuple<string, string, string> l_Rename in Store.Renames.Where(r => r.Item1 == p_Container))
			{
				Control l_Control = FindDeep(p_Root, c => c.ID == l_Rename.Item2 && ContainerOf(c) == p_Container);
				if (l_Control != null)
					l_Control.ID = l_Rename.Item3;
			}
		}

		// The id of the container whose view holds the control, or null.
		private static string ContainerOf(Control p_Control)
		{
			for (Control l_Parent = p_Control.Parent; l_Parent != null; l_Parent = l_Parent.Parent)
				if (l_Parent is UserControlContainer)
					return l_Parent.ID;
			return null;
		}

		// An applet gave a control a new id (not while the page is made again): recorded for the next requests.
		internal static void RecordRename(Control p_Control, string p_Old, string p_New)
		{
			Page l_Page = p_Control.Page as Page;
			if (p_Old == null || p_New == p_Old || l_Page == null || l_Page.Store == null || l_Page.Replaying)
				return;
			l_Page.Store.AddRename(ContainerOf(p_Control), p_Old, p_New);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Applet == null)
				return;
			if (IsPostBack)
			{
				// What the user typed into bound boxes goes into the components before any rule runs.
				foreach (EditBox l_Box in All(this).OfType<EditBox>().Where(b => !string.IsNullOrEmpty(b.ComponentPath)).ToList())
					l_Box.WriteTo(Applet.CompList);
				foreach (EditBox l_Box in All(this).OfType<EditBox>().ToList())
					l_Box.ValidationMessage = null;
				foreach (Label l_Label in All(this).OfType<Label>().ToList())
					l_Label.ValidationMessage = null;
				return;
			}
			if (!Store.Loaded)
			{
				Store.Loaded = true;
				Show(Applet.Load());
			}
			List<KeyValuePair<string, object[]>> l_Callbacks = Store.Callbacks.ToList();
			Store.Callbacks.Clear();
			foreach (KeyValuePair<string, object[]> l_Callback in l_Callbacks)
				Show(Applet.InvokeRule(l_Callback.Key, null, l_Callback.Value));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Applet == null)
				return;
			foreach (EditBox l_Box in All(this).OfType<EditBox>().Where(b => !string.IsNullOrEmpty(b.ComponentPath)).ToList())
				l_Box.ReadFrom(Applet.CompList);
			if (Store.Focus != null)
			{
				Control l_Focus = FindById(this, Store.Focus);
				if (l_Focus != null) SetFocus(l_Focus);
				Store.Focus = null;
			}
			foreach (string l_Script in Store.Scripts)
				ClientScript.RegisterStartupScript(GetType(), "wx" + l_Script.GetHashCode(), l_Script, true);
			Store.Scripts.Clear();
		}

		// Carries out a command of the applet on this page.
		public Core.Result AddCommand(Command p_Command)
		{
			p_Command.Execute(this);
			return Core.Result.Success;
		}

		private readonly List<string> m_Links = new List<string>();

		internal void AddLink(string p_Url)
		{
			m_Links.Add(p_Url);
		}

		// The control of that id, or of that client id.
		public static Control FindById(Control p_Root, string p_Id)
		{
			if (string.IsNullOrEmpty(p_Id)) return null;
			return FindDeep(p_Root, c => c.ID == p_Id) ?? FindDeep(p_Root, c => c.ID != null && c.ClientID == p_Id);
		}

		// A click on a control that names an applet method.
		public void RaiseRule(Control p_Source, string p_Method, params object[] p_Arguments)
		{
			if (Applet != null && !string.IsNullOrEmpty(p_Method))
				Show(Applet.InvokeRule(p_Method, p_Source == null ? null : p_Source.ID, p_Arguments));
		}

		// A failed result is shown to the user, as the framework's error window would.
		internal static void Show(Core.Result p_Result)
		{
			if (p_Result != null && !p_Result.IsSuccess && p_Result.Description.Length > 0)
				AppletHost.Messages.Add(p_Result.Description);
		}

		protected override void OnPreRenderComplete(EventArgs e)
		{
			base.OnPreRenderComplete(e);
			if (Store != null)
			{
				// A control inside a hidden one reads as hidden itself: what it had before is kept instead.
				foreach (IStatefulControl l_Control in All(this).OfType<IStatefulControl>())
					if (((Control)l_Control).Parent == null || ((Control)l_Control).Parent.Visible)
						Store.States[((Control)l_Control).UniqueID] = l_Control.SaveState();
			}
			// The messages and links go into the HTML, not into the control tree, so that the tree stays as it was saved.
			StringBuilder l_Banner = new StringBuilder();
			if (AppletHost.PendingNavigation == null && Form != null && AppletHost.Messages.Count > 0)
			{
				l_Banner.Append("<div class=\"wx-messages\" id=\"wxMessages\">");
				foreach (string l_Message in AppletHost.Messages)
					l_Banner.Append("<div class=\"wx-message\">").Append(HttpUtility.HtmlEncode(l_Message).Replace("\n", "<br/>")).Append("</div>");
				l_Banner.Append("</div>");
				AppletHost.Messages.Clear();
			}
			if (AppletHost.PendingNavigation == null && Form != null && m_Links.Count > 0)
			{
				l_Banner.Append("<div class=\"wx-links\" id=\"wxLinks\">");
				foreach (string l_Url in m_Links)
					l_Banner.Append("<a target=\"_blank\" class=\"wx-childbrowser\" href=\"").Append(HttpUtility.HtmlAttributeEncode(l_Url)).Append("\">").Append(HttpUtility.HtmlEncode(l_Url)).Append("</a> ");
				l_Banner.Append("</div>");
			}
			m_Banner = l_Banner.ToString();
		}

		private string m_Banner = "";

		protected override void Render(HtmlTextWriter writer)
		{
			if (AppletHost.PendingNavigation != null)
				return;
			if (m_Banner.Length == 0)
			{
				base.Render(writer);
				return;
			}
			System.IO.StringWriter l_Text = new System.IO.StringWriter();
			base.Render(new HtmlTextWriter(l_Text));
			string l_Html = l_Text.ToString();
			int l_Form = l_Html.IndexOf("<form", StringComparison.OrdinalIgnoreCase);
			int l_At = l_Form < 0 ? -1 : l_Html.IndexOf('>', l_Form);
			writer.Write(l_At < 0 ? m_Banner + l_Html : l_Html.Substring(0, l_At + 1) + m_Banner + l_Html.Substring(l_At + 1));
		}

		public static IEnumerable<Control> All(Control p_Root)
		{
			foreach (Control l_Child in p_Root.Controls)
			{
				yield return l_Child;
				foreach (Control l_Deep in All(l_Child))
					yield return l_Deep;
			}
		}

		public static Control FindDeep(Control p_Root, Func<Control, bool> p_Match)
		{
			return All(p_Root).FirstOrDefault(p_Match);
		}
	}
}
