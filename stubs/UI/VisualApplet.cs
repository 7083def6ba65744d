// Stand-in for the Welririx web framework (not to be had): the applet base classes. An applet lives in the
// browser session; its pages find it by the "applet" query parameter; a click that names one of its public
// methods calls that method by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Label = Welririx.UI.Web.Controls.Label;
using Button = Welririx.UI.Web.Controls.Button;
using CheckBox = Welririx.UI.Web.Controls.CheckBox;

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
		// The applet's own page: its class name without "Applet" (ManageMoveOutAccountApplet: ManageMoveOutAccount.aspx).
		protected virtual string PageUrl { get { return PagePath + "/" + PageName + ".aspx"; } }

		protected string PageName
		{
			get
			{
				string l_Name = GetType().Name;
				return l_Name.EndsWith("Applet") && l_Name.Length > 6 ? l_Name.Substring(0, l_Name.Length - 6) : l_Name;
			}
		}

		protected virtual Result SetDefaultValues() { return Result.Success; }
		protected virtual Result InitialLoad() { return Result.Success; }
		protected virtual void CleanUpStateSettings() { }
		// Asked before the applet goes on from its page; the applet says whether it may.
		protected virtual Result CheckContinue() { return Result.Success; }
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
			m_Pages.Add(new PageStore(p_Url) { Title = p_Title });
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

		// Closes the window of the current page: back to the page beneath (the start page after the applet's first page).
		protected Result CloseWindow() { return CloseModalView((string)null); }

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
				return l_Method.Invoke(this, l_Call) as Result ?? Result.Success;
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

		#region Components and user
		private readonly CompList m_CompList = new CompList();

		// The components the applet works on, by the names it gives them.
		public CompList CompList { get { return m_CompList; } }

		// The signed-in user: the session's "Employee" (the start page sets it), else employee 1.
		public AccessUser CurrentUser
		{
			get
			{
				object l_Employee = HttpContext.Current == null || HttpContext.Current.Session == null ? null : HttpContext.Current.Session["Employee"];
				return new AccessUser(l_Employee is int ? (int)l_Employee : 1);
			}
		}

		protected object NewComponent(string p_Moniker, Core.AccessControl.IAccessUser p_User)
		{
			return ServerApplication.NewComponent(p_Moniker, p_User);
		}

		protected object NewComponent(string p_Moniker)
		{
			return ServerApplication.NewComponent(p_Moniker, CurrentUser);
		}

		// The component for an interface (IAccount: the moniker "Welririx.Billing.Account").
		protected T NewComponent<T>() where T : class
		{
			return ServerApplication.NewComponent<T>(CurrentUser);
		}

		// Sets the CompList component property that a path ("CompListId.Property") names.
		protected Result SetComponentProperty(string p_Path, object p_Value)
		{
			object l_Target;
			System.Reflection.PropertyInfo l_Property;
			if (!EditBox.Resolve(CompList, p_Path, out l_Target, out l_Property) || !l_Property.CanWrite)
				return new Result(this, 1, ResultSeverity.Error, "No component property " + p_Path);
			l_Property.SetValue(l_Target, p_Value is IConvertible && !l_Property.PropertyType.IsInstanceOfType(p_Value) ? Convert.ChangeType(p_Value, l_Property.PropertyType) : p_Value, null);
			return Result.Success;
		}
		#endregion

		#region Local strings
		// The applet's local string of that id, with {0}... filled from the arguments.
		protected string LoadLocalString(string p_Id, params object[] p_Arguments)
		{
			return ServerApplication.Strings.LoadLocalString(p_Id, this, p_Arguments);
		}
		#endregion

		#region Child applets and delegates
		// The part of the page that is the applet's view (a contained applet's: its control on its host's page).
		internal virtual Control ViewRoot { get { return CurrentPage; } }

		// The values of the applet's controls, by their names on the page (GetDecoratedName).
		public System.Collections.Hashtable ControlValues
		{
			get
			{
				System.Collections.Hashtable l_Values = new System.Collections.Hashtable();
				if (ViewRoot != null)
					foreach (Control l_Control in Controls.Page.All(ViewRoot).Where(c => c.ID != null && IsValueControl(c)))
						l_Values[l_Control.ClientID] = ValueOf(l_Control);
				return l_Values;
			}
		}

		private readonly List<VisualDelegate> m_ChildDelegates = new List<VisualDelegate>();

		// The contained applets (such as an address search) that the applet's pages hold: none here.
		protected List<VisualDelegate> ChildDelegates { get { return m_ChildDelegates; } }

		protected object GetDelegateProperty(VisualDelegate p_Delegate, string p_Property)
		{
			object l_Value;
			return p_Delegate != null && p_Delegate.Properties.TryGetValue(p_Property, out l_Value) ? l_Value : null;
		}

		protected Result SetDelegateProperty(VisualDelegate p_Delegate, string p_Property, object p_Value)
		{
			if (p_Delegate != null) p_Delegate.Properties[p_Property] = p_Value;
			return Result.Success;
		}

		protected Result ValidateChildApplets() { return Result.Success; }
		protected Result CancelChildApplets() { return Result.Success; }

		// The host's generic search window is not here: the user is told so.
		protected Result OpenGenericSearchWindow(Events.EventDelegate p_Callback, bool p_MultiSelect, bool p_Modal)
		{
			AppletHost.Messages.Add("The search window is not available here.");
			return Result.Success;
		}

		// True when every required box on the page has a value (a button that validates the page asks this).
		public bool CheckPageControls() { return ValidatePageControls(); }
		#endregion

		#region Controls of the current page
		// The page of the request being served (commands go to it).
		public Controls.Page Page { get { return CurrentPage; } }

		public virtual Control FindControl(string p_Id)
		{
			return CurrentPage == null ? null : Controls.Page.FindById(CurrentPage, p_Id);
		}

		// The control's name on the page (its client id: the ids of the views that hold it, then its own id), under
		// which FindControl and GetControlValueContaining find it; null when the page has no such control.
		protected string GetDecoratedName(string p_Id)
		{
			Control l_Control = FindControl(p_Id);
			return l_Control == null ? null : l_Control.ClientID;
		}

		protected Result GetDecoratorID(string p_Id, out string p_Decorated)
		{
			p_Decorated = GetDecoratedName(p_Id);
			return Result.Success;
		}

		private Control FindContaining(string p_IdPart)
		{
			if (CurrentPage == null || string.IsNullOrEmpty(p_IdPart)) return null;
			return Controls.Page.FindById(CurrentPage, p_IdPart)
				?? Controls.Page.FindDeep(CurrentPage, c => c.ID != null && c.ID.Contains(p_IdPart) && IsValueControl(c));
		}

		private static bool IsValueControl(Control p_Control)
		{
			return p_Control is ITextControl || p_Control is ICheckBoxControl || p_Control is Grid || p_Control is TextTemplate || p_Control is ListControl;
		}

		// The value of a control, typed by the control: a date box a DateTime, a numeric box a number, a check box or
		// radio button a bool, a label or text its text, a grid its GridState.
		public static object ValueOf(Control p_Control)
		{
			if (p_Control == null) return null;
			if (p_Control is Grid) return ((Grid)p_Control).State;
			if (p_Control is EditBox) return ((EditBox)p_Control).TypedValue;
			if (p_Control is ICheckBoxControl) return ((ICheckBoxControl)p_Control).Checked;
			if (p_Control is ListControl) return ((ListControl)p_Control).SelectedValue;
			if (p_Control is TextTemplate) return ((TextTemplate)p_Control).Text;
			if (p_Control is ITextControl) return ((ITextControl)p_Control).Text;
			return null;
		}

		protected object GetControlValue(string p_Id)
		{
			return ValueOf(FindControl(p_Id));
		}

		protected object GetControlValueContaining(string p_IdPart)
		{
			return ValueOf(FindContaining(p_IdPart));
		}

		// Sets what a control shows: text, a date, a number, checked or not.
		private static Result SetValue(Control p_Control, object p_Value, string p_Id)
		{
			if (p_Control == null)
				return new Result(null, 1, ResultSeverity.Warning, "No control " + p_Id + " on the page");
			if (p_Control is ICheckBoxControl)
				((ICheckBoxControl)p_Control).Checked = p_Value is bool ? (bool)p_Value : Converter.StringToBoolean(p_Value);
			else if (p_Control is TextTemplate)
				((TextTemplate)p_Control).Text = Converter.CastToString(p_Value);
			else if (p_Control is ListControl)
				((ListControl)p_Control).SelectedValue = Converter.CastToString(p_Value);
			else if (p_Control is ITextControl)
			{
				string l_Text;
				if (p_Value is DateTime)
					l_Text = (DateTime)p_Value == Core.Business.NullDefault.DateTimeDefault ? "" : ((DateTime)p_Value).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
				else if (p_Value is int && (int)p_Value == Core.Business.NullDefault.IntDefault)
					l_Text = "";
				else
					l_Text = Converter.CastToString(p_Value) ?? "";
				((ITextControl)p_Control).Text = l_Text;
			}
			return Result.Success;
		}

		protected Result SetControlValue(string p_Id, object p_Value)
		{
			return SetValue(FindControl(p_Id), p_Value, p_Id);
		}

		protected Result SetControlValueContaining(string p_IdPart, object p_Value)
		{
			return SetValue(FindContaining(p_IdPart), p_Value, p_IdPart);
		}

		// "enabled", "visible", "InfoViewer" (the method a label link calls), "InfoViewerEnable(d)" (the link on or
		// off), "LabelClass" (its style), "TextValue" (its text), "checked".
		protected Result SetControlAttribute(string p_Id, string p_Attribute, object p_Value)
		{
			return ApplyAttribute(FindControl(p_Id), p_Id, p_Attribute, p_Value);
		}

		internal static Result ApplyAttribute(Control p_Control, string p_Id, string p_Attribute, object p_Value)
		{
			if (p_Control == null)
				return Result.Success;  // a control that isn't on the page: nothing to do
			WebControl l_Web = p_Control as WebControl;
			switch ((p_Attribute ?? "").ToLowerInvariant())
			{
				case "enabled":
					if (l_Web != null) l_Web.Enabled = Converter.StringToBoolean(p_Value);
					break;
				case "visible":
					p_Control.Visible = Converter.StringToBoolean(p_Value);
					break;
				case "infoviewer":
					if (p_Control is Label) ((Label)p_Control).ClickRuleId = Converter.CastToString(p_Value);
					else if (p_Control is Button) ((Button)p_Control).ClickRuleId = Converter.CastToString(p_Value);
					break;
				case "infoviewerenable":
				case "infoviewerenabled":
					if (p_Control is Label) ((Label)p_Control).InfoViewerEnabled = Converter.StringToBoolean(p_Value);
					break;
				case "labelclass":
				case "class":
				case "cssclass":
					if (l_Web != null) l_Web.CssClass = Converter.CastToString(p_Value);
					break;
				case "textvalue":
				case "text":
					return SetValue(p_Control, p_Value, p_Id);
				case "checked":
					if (p_Control is ICheckBoxControl) ((ICheckBoxControl)p_Control).Checked = Converter.StringToBoolean(p_Value);
					break;
				default:
					if (l_Web != null) l_Web.Attributes[p_Attribute] = Converter.CastToString(p_Value);
					break;
			}
			return Result.Success;
		}

		// True when every required box on the page has a value; the others get a message beside them.
		protected bool ValidatePageControls()
		{
			if (CurrentPage == null) return true;
			bool l_Valid = true;
			foreach (EditBox l_Box in Controls.Page.All(CurrentPage).OfType<EditBox>())
			{
				if (!l_Box.Visible || !l_Box.Required) continue;
				if (string.IsNullOrEmpty((l_Box.Text ?? "").Trim()))
				{
					l_Box.ValidationMessage = "A value is required" + (string.IsNullOrEmpty(l_Box.Prompt) ? "." : ": " + l_Box.Prompt);
					l_Valid = false;
				}
			}
			return l_Valid;
		}
		#endregion

		#region Views
		// Shows the view (.ascx) in the container now and on the next requests of this page.
		protected Result SwapView(string p_ContainerId, string p_Url)
		{
			UserControlContainer l_Container = FindControl(p_ContainerId) as UserControlContainer;
			if (l_Container == null)
				return new Result(this, 1, ResultSeverity.Error, "No user control container " + p_ContainerId + " on the page");
			if (CurrentStore != null)
			{
				CurrentStore.DropArea(l_Container.ID + "_view");
				foreach (Control l_Old in Controls.Page.All(l_Container).Where(c => c.ID != null).ToList())
					CurrentStore.DropArea(l_Old.ClientID);
				CurrentStore.SetSwap(l_Container.ID, p_Url);
			}
			CurrentPage.Replaying = true;
			try { l_Container.Show(p_Url); }
			finally { CurrentPage.Replaying = false; }
			return Result.Success;
		}

		// A container for a view, for DynamicGUI.AddUserContrlContainer.
		protected UserControlContainer CreateUserControl(string p_Id, int p_Width, int p_Height, bool p_ResizesToContent, bool p_Border, string p_Padding)
		{
			return new UserControlContainer { ID = p_Id, Width = p_Width, Height = p_Height, ResizesToContent = p_ResizesToContent };
		}
		#endregion

		#region Messages and child applets
		private Result Message(string p_Text, string p_Title)
		{
			AppletHost.Messages.Add((string.IsNullOrEmpty(p_Title) ? "" : p_Title + ": ") + (p_Text ?? ""));
			return Result.Success;
		}

		// The message box: its text shows on the page that follows.
		protected Result OpenMessageBox(string p_Text, CmdShowMessageBox.MessageBoxType p_Type) { return Message(p_Text, null); }
		protected Result OpenMessageBox(string p_Text, CmdShowMessageBox.MessageBoxType p_Type, string p_Title) { return Message(p_Text, p_Title); }
		protected Result OpenMessageBox(string p_Text, CmdShowMessageBox.MessageBoxType p_Type, string p_Title, string p_Callback) { return Message(p_Text, p_Title); }
		protected Result OpenMessageBox(string p_Text, CmdShowMessageBox.MessageBoxType p_Type, string p_Title, string p_Callback, object p_YesArguments, object p_NoArguments) { return Message(p_Text, p_Title); }
		protected Result OpenMessageBox(string p_Text, CmdShowMessageBox.MessageBoxType p_Type, int p_Width, int p_Height, bool p_Scroll, string p_Title, string p_Callback) { return Message(p_Text, p_Title); }

		// Child applets of the host: the service request and work order viewers open a plain page that shows the row.
		protected Result CallChildApplet(string p_Moniker, string p_Callback, object[] p_Arguments)
		{
			string l_Key = p_Arguments != null && p_Arguments.Length > 0 ? Converter.CastToString(p_Arguments[0]) : "";
			string l_Url = AppletHost.VirtualRoot + "/ViewerStandIn.aspx?viewer=" + HttpUtility.UrlEncode(p_Moniker) + "&key=" + HttpUtility.UrlEncode(l_Key)
				+ "&back=" + HttpUtility.UrlEncode(HttpContext.Current == null ? AppletHost.StartPageUrl : HttpContext.Current.Request.RawUrl);
			AppletHost.Navigate(l_Url);
			return Result.Success;
		}

		// A contained applet of the page: the property module's address search is the page's AddressControl.
		protected Result GetChildApplet(string p_Moniker, out VisualApplet p_Applet)
		{
			p_Applet = null;
			Control l_View = null;
			if (p_Moniker == "Welririx.Property.AddressFullApplet" && CurrentPage != null)
				l_View = Controls.Page.FindDeep(CurrentPage, c => c is Welririx.Property.AddressControl);
			if (l_View == null)
				return new Result(this, 1, ResultSeverity.Error, "The child applet " + p_Moniker + " is not on the page");
			p_Applet = new ContainedView(this, l_View);
			return Result.Success;
		}
		#endregion
	}

	// A contained applet's view on its host applet's page.
	internal class ContainedView : VisualApplet
	{
		private readonly Control m_View;

		public ContainedView(VisualApplet p_Host, Control p_View)
		{
			m_View = p_View;
			CurrentPage = p_Host.CurrentPage;
			CurrentStore = p_Host.CurrentStore;
		}

		internal override Control ViewRoot { get { return m_View; } }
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

		protected override string PageUrl { get { return PagePath + "/" + PageName + ".ascx"; } }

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

namespace Welririx.UI.Web
{
	// A contained applet on an applet's page, and the component property it is bound to.
	public class VisualDelegate
	{
		public string Bind { get; set; }
		public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
	}

	public class ContainedVisualDelegate : VisualDelegate
	{
	}

	// An applet that fills a to-do list of the host: its grid, the commands of its menu, and its refresh.
	public interface IToDoList
	{
		Result InitializeToDoListGrid(Grid p_Grid, Core.AccessControl.IAccessUser p_User, System.Collections.Specialized.StringDictionary p_Parameters);
		Result PopulateToDoListActionCommands(MenuCommandCollection p_Commands);
		Result UpdateToDoListGrid(string p_GridId, GridState p_State, Core.AccessControl.IAccessUser p_User, System.Collections.Specialized.StringDictionary p_Parameters);
		Result OnValidate();
	}
}
