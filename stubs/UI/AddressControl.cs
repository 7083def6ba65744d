// Stand-in for the Welririx property module's address search (not to be had): a street search box, a Find button
// and the list of the database's addresses that match. The picked address goes into the CompList component that
// ComponentPath names ("MoveToAccount.Address": its AddressKey) when the page posts back. Its controls' ids hold
// "SearchEdit", as the applets that enable and disable them expect.
using System;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	public class AddressControl : Panel, INamingContainer
	{
		private EditBox m_Street;
		private System.Web.UI.WebControls.Button m_Find;
		private DropDownList m_Addresses;

		// The CompList component's address property ("MoveToAccount.Address") that the picked address goes into.
		public string ComponentPath { get; set; }

		public AddressControl() { CssClass = "wx-addresscontrol"; }

		protected override void CreateChildControls()
		{
			Controls.Clear();
			m_Street = new EditBox { ID = "ebStreetSearchEdit", Prompt = "Street" };
			m_Find = new System.Web.UI.WebControls.Button { ID = "btFindSearchEdit", Text = "Find", UseSubmitBehavior = false, CausesValidation = false };
			m_Addresses = new DropDownList { ID = "ddlAddressSearchEdit" };
			Controls.Add(m_Street);
			Controls.Add(new LiteralControl(" "));
			Controls.Add(m_Find);
			Controls.Add(new LiteralControl(" "));
			Controls.Add(m_Addresses);
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			EnsureChildControls();
		}

		private Core.CompList CompList
		{
			get
			{
				Welririx.UI.Web.Controls.Page l_Page = Page as Welririx.UI.Web.Controls.Page;
				return l_Page == null || l_Page.Applet == null ? null : l_Page.Applet.CompList;
			}
		}

		// The picked address goes into the component before the applet's rules run.
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			int l_Key;
			if (Page.IsPostBack && int.TryParse(m_Addresses.SelectedValue, out l_Key) && l_Key > 1)
				SetKey(l_Key);
		}

		private object Target
		{
			get
			{
				object l_Target;
				PropertyInfo l_Property;
				if (string.IsNullOrEmpty(ComponentPath) || !EditBox.Resolve(CompList, ComponentPath, out l_Target, out l_Property))
					return null;
				return l_Property.GetValue(l_Target, null);
			}
		}

		private int GetKey()
		{
			object l_Address = Target;
			PropertyInfo l_KeyProperty = l_Address == null ? null : l_Address.GetType().GetProperty("AddressKey");
			return l_KeyProperty == null ? 0 : Convert.ToInt32(l_KeyProperty.GetValue(l_Address, null));
		}

		private void SetKey(int p_Key)
		{
			object l_Address = Target;
			PropertyInfo l_KeyProperty = l_Address == null ? null : l_Address.GetType().GetProperty("AddressKey");
			if (l_KeyProperty != null && l_KeyProperty.CanWrite)
				l_KeyProperty.SetValue(l_Address, p_Key, null);
		}

		// The addresses whose street or number holds the search text.
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			string l_Search = (m_Street.Text ?? "").Trim();
			DataTable l_Rows = Database.Provider.Select(
				"SELECT ADDRESSKEY, TRIM(COALESCE(HOUSENUMBER,'') || ' ' || COALESCE(STREET,'') || ' ' || COALESCE(SUFFIX,'')) || ', ' || COALESCE(CITY,'') AS TEXT " +
				"FROM ADDRESS WHERE ADDRESSKEY > 1 AND (@p0 = '' OR (COALESCE(HOUSENUMBER,'') || ' ' || COALESCE(STREET,'')) LIKE '%' || @p0 || '%') ORDER BY STREET, HOUSENUMBER", l_Search);
			string l_Selected = m_Addresses.SelectedValue;
			int l_Current = GetKey();
			if (l_Current > 1) l_Selected = l_Current.ToString();
			m_Addresses.Items.Clear();
			m_Addresses.Items.Add(new ListItem("(pick an address)", "0"));
			foreach (DataRow l_Row in l_Rows.Rows)
				m_Addresses.Items.Add(new ListItem(Convert.ToString(l_Row["TEXT"]), Convert.ToString(l_Row["ADDRESSKEY"])));
			if (m_Addresses.Items.FindByValue(l_Selected ?? "") != null)
				m_Addresses.SelectedValue = l_Selected;
		}
	}
}
