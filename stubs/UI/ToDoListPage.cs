// Stand-in for the Welririx shell's to-do list (not to be had): the page that shows a to-do list applet's grid and
// the commands of its menu. The applet fills the grid (InitializeToDoListGrid) and names its commands
// (PopulateToDoListActionCommands); a command calls its applet method with the grid's id; Refresh asks the applet
// to fill the grid again (UpdateToDoListGrid). The markup holds a Grid "grdToDo" and a PlaceHolder "phCommands".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class ToDoListPage : Controls.Page
	{
		private const string m_COMMANDS = "todo:commands";

		protected Grid grdToDo;
		protected PlaceHolder phCommands;

		private IToDoList ToDoList { get { return Applet as IToDoList; } }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Store != null)
				AddCommands(Store.Items[m_COMMANDS] as MenuCommandCollection);
		}

		// A command is validated before it runs, as the shell does.
		protected override void OnLoad(EventArgs e)
		{
			if (IsPostBack && ToDoList != null)
				Show(ToDoList.OnValidate());
			bool l_First = Store != null && !Store.Loaded;
			base.OnLoad(e);
			if (!l_First || ToDoList == null)
				return;
			Result l_Result = ToDoList.InitializeToDoListGrid(grdToDo, Applet.CurrentUser, new StringDictionary());
			MenuCommandCollection l_Commands = new MenuCommandCollection();
			l_Result += ToDoList.PopulateToDoListActionCommands(l_Commands);
			Store.Items[m_COMMANDS] = l_Commands;
			AddCommands(l_Commands);
			Show(l_Result);
		}

		// One button per command, and Refresh; a command's method gets the grid's id.
		private void AddCommands(MenuCommandCollection p_Commands)
		{
			if (p_Commands == null || phCommands == null || phCommands.Controls.Count > 0)
				return;
			int i = 0;
			foreach (MenuCommand l_Command in p_Commands)
				phCommands.Controls.Add(new Controls.Button { ID = "btCommand" + i++, Text = l_Command.Text, ClickRuleId = l_Command.ClickRuleId, ServerRuleParameter = grdToDo.ID });
			Controls.Button l_Refresh = new Controls.Button { ID = "btRefresh", Text = "Refresh" };
			l_Refresh.Click += (s, a) => Show(ToDoList.UpdateToDoListGrid(grdToDo.ID, grdToDo.State, Applet.CurrentUser, new StringDictionary()));
			phCommands.Controls.Add(l_Refresh);
		}
	}
}
