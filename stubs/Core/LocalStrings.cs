// Stand-in for the Welririx framework (not to be had): local strings. Each applet's strings come from the
// resource file that ships beside it in src/, embedded in its assembly under the applet's class name.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Resources;

namespace Welririx.Core
{
	public class LocalStrings
	{
		public static readonly LocalStrings Instance = new LocalStrings();

		private readonly ConcurrentDictionary<Type, ResourceManager> m_Managers = new ConcurrentDictionary<Type, ResourceManager>();

		// The string of that id for the applet, with {0}... filled from the arguments; a missing id is an error that names it.
		public string LoadLocalString(string p_Id, object p_Applet, params object[] p_Arguments)
		{
			Type l_Type = p_Applet is Type ? (Type)p_Applet : p_Applet.GetType();
			ResourceManager l_Manager = m_Managers.GetOrAdd(l_Type, t => new ResourceManager(t.Name, t.Assembly));
			string l_Text = null;
			try { l_Text = l_Manager.GetString(p_Id, CultureInfo.InvariantCulture); }
			catch (MissingManifestResourceException) { }
			if (l_Text == null)
				throw new MissingManifestResourceException("No local string '" + p_Id + "' for " + l_Type.Name);
			if (p_Arguments != null && p_Arguments.Length == 1 && p_Arguments[0] is string[])
				p_Arguments = (object[])p_Arguments[0];
			return p_Arguments == null || p_Arguments.Length == 0 ? l_Text : string.Format(l_Text, p_Arguments);
		}

		public Result LoadLocalString(ref string p_Text, object p_Applet, string p_Id, params object[] p_Arguments)
		{
			p_Text = LoadLocalString(p_Id, p_Applet, p_Arguments);
			return Result.Success;
		}
	}
}
