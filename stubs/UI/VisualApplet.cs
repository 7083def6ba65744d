// Stand-in for the Welririx web framework (not to be had): the applet base classes. An applet lives in the
// browser session; its pages find it by the "applet" query parameter; a click that names one of its public
// methods calls that method by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class VContext
	{
		public string SourceID { get; set; }
		public string InstanceId { get; set; }
		public Moniker Moniker { get; set; }
	}

	public class Moniker
	{
		public string MonikerName { get; set; }
		public Moniker(string p_Name) { MonikerName = p_Name; }
	}

	public abstract class VisualApplet
	{
		private readonly List<PageStore> m_Pages = new List<PageStore>();
		private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
		private readonly VContext m_VContext;

		public string InstanceId { get; private set; }

		// The page of the request being served, and what it showed.
		internal Controls.Page CurrentPage;
		internal PageStore CurrentStore;

		protected VisualApplet()
		{
			InstanceId = Guid.NewGuid().ToString("N").Substring(0, 12);
			m_VContext = new VContext { InstanceId = InstanceId, Moniker = new Moniker(GetType().FullName) };
		}

		public VContext VContext { get { return m_VContext; } }

		protected virtual string PagePath { get { return AppletHost.VirtualRoot; } }
		protected virtual string PageUrl { get { return PagePath + "/" + GetType().Name + ".aspx"; } }

		protected virtual Result SetDefaultValues() { return Result.Success; }
		protected virtual Result InitialLoad() { return Result.Success; }
		protected virtual void CleanUpStateSettings() { }
		public virtual Result InitView() { return Result.Success; }

		internal Result Start() { return SetDefaultValues(); }
		internal Result Load() { return InitialLoad(); }

		#region State values
		protected Result SaveStateValue(string p_Name, object p_Value)
		{
			m_State[p_Name] = p_Value;
			return Result.Success;
		}

		protected object GetStateValue(string p_Name)
		{
			object l_Value;
			return m_State.TryGetValue(p_Name, out l_Value) ? l_Value : null;
		}

		protected Result ClearStateValue(string p_Name)
		{
			m_State.Remove(p_Name);
			return Result.Success;
		}
		#endregion

		#region Windows
		internal IList<PageStore> Pages { get { return m_Pages; } }

		internal PageStore TopStore { get { return m_Pages.Count == 0 ? null : m_Pages[m_Pages.Count - 1]; } }

		// Shows the page over the current one: the browser is sent there.
		protected Result OpenModalWindow(string p_Url, int p_Width, int p_Height, string p_Title)
		{
			PageStore l_Store = new PageStore(p_Url) { Title = p_Title };
			m_Pages.Add(l_Store);
			AppletHost.Navigate(AppletHost.UrlFor(p_Url, this));
			return Result.Success;
		}

		// Closes the top page and returns to the one beneath, as it was, where the callback is then called.
		protected Result CloseModalView(string p_Callback, params object[] p_Arguments)
		{
			if (m_Pages.Count > 0)
				m_Pages.RemoveAt(m_Pages.Count - 1);
			PageStore l_Beneath = TopStore;
			if (l_Beneath == null)
				return CloseApplet();
			if (!string.IsNullOrEmpty(p_Callback))
				l_Beneath.Callbacks.Add(new KeyValuePair<string, object[]>(p_Callback, p_Arguments));
			AppletHost.Navigate(AppletHost.UrlFor(l_Beneath.Url, this));
			return Result.Success;
		}

		protected Result CloseModalView() { return CloseModalView((string)null); }
		protected Result CloseModalView(bool p_Success, params object[] p_Result) { return CloseModalView((string)null); }
		protected Result CloseModalView(string p_InstanceId, string p_Moniker, string p_Callback, object[] p_Arguments) { return CloseModalView(p_Callback, p_Arguments); }
		protected Result CloseView(bool p_Success) { return CloseModalView((string)null); }

		// Closes every page of the applet: back to the start page.
		protected Result CloseWindow() { return CloseApplet(); }

		private Result CloseApplet()
		{
			m_Pages.Clear();
			CleanUpStateSettings();
			AppletHost.Remove(this);
			AppletHost.Navigate(AppletHost.StartPageUrl);
			return Result.Success;
		}
		#endregion

		#region Rules
		// Calls the public method of the applet that a control names, with the overload that fits the arguments.
		public Result InvokeRule(string p_Method, string p_SourceId, params object[] p_Arguments)
		{
			m_VContext.SourceID = p_SourceId;
			object[] l_Args = p_Arguments ?? new object[0];
			foreach (MethodInfo l_Method in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == p_Method).OrderByDescending(m => m.GetParameters().Length == l_Args.Length))
			{
				object[] l_Call;
				if (!Fits(l_Method.GetParameters(), l_Args, out l_Call))
					continue;
				object l_Return = l_Method.Invoke(this, l_Call);
				return l_Return as Result ?? Result.Success;
			}
			throw new MissingMethodException(GetType().Name, p_Method);
		}

		private static bool Fits(ParameterInfo[] p_Parameters, object[] p_Args, out object[] p_Call)
		{
			p_Call = null;
			if (p_Parameters.Length == 1 && p_Parameters[0].ParameterType == typeof(object[]))
			{
				p_Call = new object[] { p_Args };
				return true;
			}
			if (p_Parameters.Length != p_Args.Length)
				return false;
			p_Call = new object[p_Args.Length];
			for (int i = 0; i < p_Args.Length; i++)
			{
				Type l_Type = p_Parameters[i].ParameterType;
				if (p_Args[i] == null || l_Type.IsInstanceOfType(p_Args[i]))
					p_Call[i] = p_Args[i];
				else
				{
					try { p_Call[i] = Convert.ChangeType(p_Args[i], l_Type); }
					catch (Exception) { return false; }
				}
			}
			return true;
		}
		#endregion

		#region Controls of the current page
		public virtual Control FindControl(string p_Id)
		{
			return CurrentPage == null ? null : Controls.Page.FindDeep(CurrentPage, c => c.ID == p_Id);
		}

		protected string GetDecoratedName(string p_Id) { return p_Id; }
		#endregion
	}

	// An applet that the shell opens in its own window and that returns to its caller.
	public abstract class ChildVisualApplet : VisualApplet
	{
	}

	// An applet whose page is a user control that a host page (a task manager) shows inside its own.
	public abstract class ContainedVisualApplet : VisualApplet
	{
		public object Key { get; private set; }
		public string ContainerId { get; private set; }

		protected override string PageUrl { get { return PagePath + "/" + GetType().Name + ".ascx"; } }

		// The host's address of the contained page.
		public string ViewUrl { get { return PageUrl; } }

		public Result InitViewEx(object p_Key, string p_Id)
		{
			Key = p_Key;
			ContainerId = p_Id;
			return Result.Success;
		}
	}
}
