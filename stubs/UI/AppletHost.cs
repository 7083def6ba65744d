// Stand-in for the Welririx web framework (not to be had): keeps the applets of a browser session,
// the stack of pages each one has open, and what each page showed, so that a page comes back as it was.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace Welririx.UI.Web
{
	// What an applet rendered into one page beyond its markup: swapped views, dynamic controls and control values.
	public class PageStore
	{
		public readonly string Url;
		public string Title;
		public bool Loaded;
		public readonly List<KeyValuePair<string, string>> Swaps = new List<KeyValuePair<string, string>>();
		public readonly Dictionary<string, List<Controls.ControlSpec>> Dynamic = new Dictionary<string, List<Controls.ControlSpec>>();
		public readonly Dictionary<string, Controls.ControlState> States = new Dictionary<string, Controls.ControlState>();
		public readonly List<KeyValuePair<string, object[]>> Callbacks = new List<KeyValuePair<string, object[]>>();

		// Ids that the applet gave again to controls of its views (old id, new id), in order.
		// (the container of the view that holds the control, or null for the page itself; old id; new id).
		public readonly List<Tuple<string, string, string>> Renames = new List<Tuple<string, string, string>>();
		// Areas whose markup content the applet cleared: the page clears them again before it fills them.
		public readonly HashSet<string> Cleared = new HashSet<string>();
		// Other things a page's controls keep (grids).
		public readonly System.Collections.Hashtable Items = new System.Collections.Hashtable();
		// The control to focus and the scripts to run when the page shows next (commands of the applet).
		public string Focus;
		public readonly List<string> Scripts = new List<string>();

		public PageStore(string p_Url) { Url = p_Url; }

		// A new view in a container: what the old view held (dynamic controls, values) is dropped.
		public void SetSwap(string p_Container, string p_Url)
		{
			foreach (KeyValuePair<string, string> l_Old in Swaps.Where(s => s.Key == p_Container).ToList())
			{
				States.Keys.Where(k => k.Contains(p_Container + "_view")).ToList().ForEach(k => States.Remove(k));
				Renames.RemoveAll(r => r.Item1 == p_Container);
			}
			Swaps.RemoveAll(s => s.Key == p_Container);
			Swaps.Add(new KeyValuePair<string, string>(p_Container, p_Url));
		}

		public void AddRename(string p_Container, string p_Old, string p_New)
		{
			Renames.Add(Tuple.Create(p_Container, p_Old, p_New));
			if (Cleared.Remove(p_Old))
				Cleared.Add(p_New);
		}

		// Records a control that DynamicGUI added to an area; one of the same id is replaced.
		public void AddSpec(string p_Area, Controls.ControlSpec p_Spec)
		{
			RemoveSpec(p_Spec.Id);
			List<Controls.ControlSpec> l_Specs;
			if (!Dynamic.TryGetValue(p_Area, out l_Specs))
				Dynamic[p_Area] = l_Specs = new List<Controls.ControlSpec>();
			l_Specs.Add(p_Spec);
		}

		// Forgets a dynamic control, the controls added inside it, and the areas filled inside it.
		public void RemoveSpec(string p_Id)
		{
			foreach (KeyValuePair<string, List<Controls.ControlSpec>> l_Area in Dynamic.ToList())
			{
				foreach (Controls.ControlSpec l_Spec in l_Area.Value.Where(s => s.Id == p_Id).ToList())
				{
					l_Area.Value.Remove(l_Spec);
					foreach (Controls.ControlSpec l_Child in l_Area.Value.Where(s => s.ParentId == p_Id).ToList())
						RemoveSpec(l_Child.Id);
					DropArea(p_Id);
				}
			}
		}

		// Forgets what DynamicGUI added to an area (the applet cleared it).
		public void DropArea(string p_Area)
		{
			List<Controls.ControlSpec> l_Specs;
			if (p_Area != null)
				Cleared.Remove(p_Area);
			if (p_Area == null || !Dynamic.TryGetValue(p_Area, out l_Specs))
				return;
			Dynamic.Remove(p_Area);
			foreach (Controls.ControlSpec l_Spec in l_Specs)
				DropArea(l_Spec.Id);
		}

		public void SetSpecText(string p_Area, string p_Id, string p_Text)
		{
			foreach (List<Controls.ControlSpec> l_Specs in Dynamic.Values)
				foreach (Controls.ControlSpec l_Spec in l_Specs.Where(s => s.Id == p_Id))
				{
					l_Spec.Text = p_Text;
					l_Spec.HasText = true;
				}
		}
	}

	public static class AppletHost
	{
		public const string m_APPLETParameter = "applet";
		public const string m_STARTPage = "Default.aspx";

		private static HttpSessionState Session { get { return HttpContext.Current.Session; } }

		// Creates an applet for this browser session and gives it its default values, as the shell does.
		public static T Create<T>() where T : VisualApplet, new()
		{
			return (T)Create(typeof(T));
		}

		public static VisualApplet Create(Type p_Type)
		{
			VisualApplet l_Applet = (VisualApplet)Activator.CreateInstance(p_Type);
			Register(l_Applet);
			l_Applet.Start().Assert();
			return l_Applet;
		}

		public static void Register(VisualApplet p_Applet)
		{
			Session["applet:" + p_Applet.InstanceId] = p_Applet;
		}

		public static VisualApplet Find(string p_InstanceId)
		{
			if (string.IsNullOrEmpty(p_InstanceId) || HttpContext.Current == null || Session == null) return null;
			return Session["applet:" + p_InstanceId] as VisualApplet;
		}

		public static void Remove(VisualApplet p_Applet)
		{
			Session.Remove("applet:" + p_Applet.InstanceId);
		}

		public static string StartPageUrl
		{
			get { return VirtualRoot + "/" + m_STARTPage; }
		}

		// The application's virtual folder without its closing slash ("" at the root).
		public static string VirtualRoot
		{
			get { return (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/'); }
		}

		// Sends the browser to the address once this request is done; the last call wins.
		public static void Navigate(string p_Url)
		{
			HttpContext l_Context = HttpContext.Current;
			if (l_Context == null) return;
			l_Context.Items["Welririx.Navigate"] = p_Url;
			l_Context.Response.StatusCode = 302;
			l_Context.Response.RedirectLocation = p_Url;
		}

		public static string PendingNavigation
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.Items["Welririx.Navigate"] as string; }
		}

		public static string UrlFor(string p_Url, VisualApplet p_Applet)
		{
			return p_Url + (p_Url.IndexOf('?') < 0 ? "?" : "&") + m_APPLETParameter + "=" + HttpUtility.UrlEncode(p_Applet.InstanceId);
		}

		// Messages for the page that the browser sees next (message boxes, text windows).
		public static List<string> Messages
		{
			get
			{
				List<string> l_Messages = Session["Welririx.Messages"] as List<string>;
				if (l_Messages == null)
					Session["Welririx.Messages"] = l_Messages = new List<string>();
				return l_Messages;
			}
		}
	}
}
