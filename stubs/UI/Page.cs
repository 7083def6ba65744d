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
		internal PageStore Store { get; private set; }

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

		// Puts back the views, the dynamic controls and (when the page is shown again) the values the page had.
		private void Replay()
		{
			foreach (KeyValuePair<string, string> l_Swap in Store.Swaps.ToList())
			{
				UserControlContainer l_Container = FindDeep(this, c => c.ID == l_Swap.Key) as UserControlContainer;
				if (l_Container != null)
					l_Container.Show(l_Swap.Value);
			}
			foreach (KeyValuePair<string, List<ControlSpec>> l_Area in Store.Dynamic.ToList())
			{
				Control l_Parent = FindDeep(this, c => c.ID == l_Area.Key);
				if (l_Parent != null)
					ControlSpec.Build(l_Parent, l_Area.Value);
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

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Applet == null || IsPostBack)
				return;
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

		// A click on a control that names an applet method.
		public void RaiseRule(Control p_Source, string p_Method, params object[] p_Arguments)
		{
			if (Applet != null && !string.IsNullOrEmpty(p_Method))
				Show(Applet.InvokeRule(p_Method, p_Source == null ? null : p_Source.ID, p_Arguments));
		}

		// A failed result is shown to the user, as the framework's error window would.
		private static void Show(Core.Result p_Result)
		{
			if (p_Result != null && !p_Result.IsSuccess && p_Result.Description.Length > 0)
				AppletHost.Messages.Add(p_Result.Description);
		}

		protected override void OnPreRenderComplete(EventArgs e)
		{
			base.OnPreRenderComplete(e);
			if (Store != null)
			{
				foreach (IStatefulControl l_Control in All(this).OfType<IStatefulControl>())
					Store.States[((Control)l_Control).UniqueID] = l_Control.SaveState();
			}
			if (AppletHost.PendingNavigation == null && Form != null && AppletHost.Messages.Count > 0)
			{
				StringBuilder l_Html = new StringBuilder("<div class=\"wx-messages\" id=\"wxMessages\">");
				foreach (string l_Message in AppletHost.Messages)
					l_Html.Append("<div class=\"wx-message\">").Append(HttpUtility.HtmlEncode(l_Message).Replace("\n", "<br/>")).Append("</div>");
				Form.Controls.AddAt(0, new LiteralControl(l_Html.Append("</div>").ToString()));
				AppletHost.Messages.Clear();
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (AppletHost.PendingNavigation == null)
				base.Render(writer);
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
