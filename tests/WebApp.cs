using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Xunit;

namespace Welririx.Billing.Tests
{
	// The web application started as the README does (web/start.sh), on a free loopback port with a fresh database.
	public sealed class WebApp : IDisposable
	{
		private readonly Process m_Process;
		public readonly string BaseUrl;
		public readonly string DatabasePath;
		private readonly string m_Run;

		public WebApp()
		{
			string l_Root = FindRoot();
			// A new directory per instance, so classes run in parallel never share files or a
			// database.
			string l_Run = m_Run = Path.Combine(Path.GetTempPath(), "moveout-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(l_Run);
			DatabasePath = Path.Combine(l_Run, "moveout.db");
			// The system picks an unused loopback port. The listener is stopped so the application
			// can bind it.
			int l_Port = FreePort();
			ProcessStartInfo l_Start = new ProcessStartInfo("bash", "\"" + Path.Combine(l_Root, "web", "start.sh") + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			l_Start.EnvironmentVariables["PORT"] = l_Port.ToString();
			l_Start.EnvironmentVariables["RUN_DIR"] = l_Run;
			l_Start.EnvironmentVariables["MOVEOUT_DATABASE"] = DatabasePath;
			l_Start.EnvironmentVariables["SKIP_BUILD"] = "1";
			m_Process = Process.Start(l_Start);
			// Blocks until the script prints its first line. If the script ends without one, null
			// becomes "" and the assert below fails showing it.
			string l_Line = m_Process.StandardOutput.ReadLine() ?? "";
			// The port printed is the one used, not l_Port.
			Match l_Address = Regex.Match(l_Line, @"http://127\.0\.0\.1:\d+/");
			Assert.True(l_Address.Success, "start.sh printed: " + l_Line);
			BaseUrl = l_Address.Value;
		}

		private static string FindRoot()
		{
			// Walks up from the test binaries to the directory holding web/start.sh. TrimEnd makes
			// GetDirectoryName return the parent. If there is no such directory, the walk reaches
			// null and Path.Combine throws.
			string l_Dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(l_Dir, "web", "start.sh")))
				l_Dir = Path.GetDirectoryName(l_Dir.TrimEnd(Path.DirectorySeparatorChar));
			return l_Dir;
		}

		private static int FreePort()
		{
			TcpListener l_Listener = new TcpListener(IPAddress.Loopback, 0);
			l_Listener.Start();
			int l_Port = ((IPEndPoint)l_Listener.LocalEndpoint).Port;
			l_Listener.Stop();
			return l_Port;
		}

		public Browser NewBrowser() { return new Browser(BaseUrl); }

		// A day p_Days from today, as the seed counts its dates from the day the database is made (as a date box takes it,
		// or in p_Format).
		public static string Day(int p_Days, string p_Format = "MM/dd/yyyy")
		{
			// The invariant culture fixes the separators and month names whatever the machine's
			// culture. For example, Day(10) is ten days on in MM/dd/yyyy.
			return DateTime.Today.AddDays(p_Days).ToString(p_Format, CultureInfo.InvariantCulture);
		}

		// One value from the application's database.
		public string Scalar(string p_Sql)
		{
			// A new connection per call, opened on the same file the application uses.
			using (SqliteConnection l_Connection = new SqliteConnection("Data Source=" + DatabasePath))
			{
				l_Connection.Open();
				using (SqliteCommand l_Command = new SqliteCommand(p_Sql, l_Connection))
					return Convert.ToString(l_Command.ExecuteScalar());
			}
		}

		// A change to the application's database, as another part of the billing system would make it.
		public void Execute(string p_Sql)
		{
			// Statements joined with ; all run in one command, and the result is dropped.
			Scalar(p_Sql);
		}

		public void Dispose()
		{
			// Sends TERM to the script's process, which can handle it, then waits up to 10 s for
			// it to end. The run continues either way.
			using (Process l_Kill = Process.Start("kill", "-TERM " + m_Process.Id))
				l_Kill.WaitForExit();
			m_Process.WaitForExit(10000);
			// Files still held open are left behind.
			try { Directory.Delete(m_Run, true); }
			catch (IOException) { }
		}
	}

	// Makes the requests a browser makes: follows redirects, keeps the session cookie, posts back a page's form.
	public sealed class Browser
	{
		/// <summary>
		/// One cookie container per Browser, so each NewBrowser is a session of its own.
		/// </summary>
		private readonly CookieContainer m_Cookies = new CookieContainer();
		private readonly Uri m_Base;
		public string Url { get; private set; }
		public string Html { get; private set; }

		public Browser(string p_BaseUrl) { m_Base = new Uri(p_BaseUrl); }

		public Browser Get(string p_Url)
		{
			// Resolved against the current page, or against the base for the first request.
			return Send(new Uri(Url == null ? m_Base : new Uri(Url), p_Url), null);
		}

		// Clicks a link of the page by its text, as a person does.
		public Browser Click(string p_LinkText)
		{
			// Matches only links whose whole content, trimmed, is the text. A __doPostBack href
			// becomes a postback.
			Match l_Link = Regex.Match(Html, "<a [^>]*href=\"([^\"]+)\"[^>]*>\\s*" + Regex.Escape(p_LinkText) + "\\s*</a>");
			Assert.True(l_Link.Success, "no link '" + p_LinkText + "' on " + Url + "\n" + Html);
			// Decoded first so that the quotes around the postback arguments read as '.
			string l_Href = WebUtility.HtmlDecode(l_Link.Groups[1].Value);
			Match l_PostBack = Regex.Match(l_Href, @"__doPostBack\('([^']*)','([^']*)'\)");
			if (l_PostBack.Success)
				return PostBack(l_PostBack.Groups[1].Value, l_PostBack.Groups[2].Value, null);
			return Get(l_Href);
		}

		/// <summary>
		/// A list rather than a dictionary, as several boxes may share a name. The boxes are sent
		/// with the next post only.
		/// </summary>
		private readonly List<KeyValuePair<string, string>> m_Ticked = new List<KeyValuePair<string, string>>();

		// Ticks the check box of the page that has that value (a grid row's key), for the next post.
		public Browser Tick(string p_Value)
		{
			Match l_Box = Regex.Match(Html, "<input [^>]*type=\"checkbox\"[^>]*value=\"" + Regex.Escape(p_Value) + "\"[^>]*>");
			Assert.True(l_Box.Success, "no check box " + p_Value + " on " + Url);
			m_Ticked.Add(new KeyValuePair<string, string>(Attribute(l_Box.Value, "name"), p_Value));
			return this;
		}

		// Clicks a button of the page by its text.
		public Browser Press(string p_ButtonText)
		{
			Match l_Button = Regex.Match(Html, "<input [^>]*type=\"(submit|button)\"[^>]*value=\"" + Regex.Escape(p_ButtonText) + "\"[^>]*>");
			Assert.True(l_Button.Success, "no button '" + p_ButtonText + "' on " + Url + "\n" + Html);
			Match l_PostBack = Regex.Match(WebUtility.HtmlDecode(l_Button.Value), @"__doPostBack\('([^']*)','([^']*)'\)");
			if (l_PostBack.Success)
				return PostBack(l_PostBack.Groups[1].Value, l_PostBack.Groups[2].Value, null);
			// A plain submit posts its own name and value, with no event target.
			return PostBack(null, null, new Dictionary<string, string> { { Attribute(l_Button.Value, "name"), p_ButtonText } });
		}

		// Posts the form back with the event target and argument that a link or button carries, and the fields given.
		public Browser PostBack(string p_Target, string p_Argument, IDictionary<string, string> p_Fields)
		{
			Dictionary<string, string> l_Form = new Dictionary<string, string>();
			foreach (Match l_Input in Regex.Matches(Html, "<input [^>]*>"))
			{
				string l_Name = Attribute(l_Input.Value, "name"), l_Type = Attribute(l_Input.Value, "type") ?? "text";
				// Buttons and unchecked boxes and radios are left out, as a browser leaves them
				// out.
				if (l_Name == null || l_Type == "submit" || l_Type == "button" || ((l_Type == "checkbox" || l_Type == "radio") && !l_Input.Value.Contains("checked")))
					continue;
				// A checked box without a value sends on. Values are decoded here and encoded
				// again when sent.
				l_Form[l_Name] = WebUtility.HtmlDecode(Attribute(l_Input.Value, "value") ?? (l_Type == "checkbox" || l_Type == "radio" ? "on" : ""));
			}
			// Set after the scan, so the page's hidden fields of these names are replaced.
			l_Form["__EVENTTARGET"] = p_Target ?? "";
			l_Form["__EVENTARGUMENT"] = p_Argument ?? "";
			// Given fields come last: they override what the page holds and may add fields it
			// lacks.
			if (p_Fields != null)
				foreach (KeyValuePair<string, string> l_Field in p_Fields)
					l_Form[l_Field.Key] = l_Field.Value;
			// The first form's action, resolved relative to the current page.
			string l_Action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
			List<string> l_Pairs = new List<string>();
			// Ticked boxes are appended rather than merged, so a name may repeat.
			foreach (KeyValuePair<string, string> l_Field in l_Form.Concat(m_Ticked))
				l_Pairs.Add(Uri.EscapeDataString(l_Field.Key) + "=" + Uri.EscapeDataString(l_Field.Value));
			m_Ticked.Clear();
			return Send(new Uri(new Uri(Url), l_Action), string.Join("&", l_Pairs));
		}

		private static string Attribute(string p_Tag, string p_Name)
		{
			// Reads double-quoted values only, preceded by white space. p_Name goes into the
			// pattern unescaped.
			Match l_Match = Regex.Match(p_Tag, "\\s" + p_Name + "=\"([^\"]*)\"");
			return l_Match.Success ? l_Match.Groups[1].Value : null;
		}

		// A GET, or a form POST when there is a body; redirects are followed with the session cookie.
		private Browser Send(Uri p_Url, string p_Body)
		{
			HttpWebRequest l_Request = (HttpWebRequest)WebRequest.Create(p_Url);
			l_Request.CookieContainer = m_Cookies;
			l_Request.Timeout = 180000;
			if (p_Body != null)
			{
				l_Request.Method = "POST";
				l_Request.ContentType = "application/x-www-form-urlencoded";
				using (StreamWriter l_Writer = new StreamWriter(l_Request.GetRequestStream()))
					l_Writer.Write(p_Body);
			}
			HttpWebResponse l_Response;
			try { l_Response = (HttpWebResponse)l_Request.GetResponse(); }
			catch (WebException l_Error) when (l_Error.Response != null) { l_Response = (HttpWebResponse)l_Error.Response; }
			using (l_Response)
			using (StreamReader l_Reader = new StreamReader(l_Response.GetResponseStream()))
			{
				// ResponseUri is the address after redirects, which the tests check.
				Url = l_Response.ResponseUri.ToString();
				Html = l_Reader.ReadToEnd();
				Assert.True((int)l_Response.StatusCode < 400, Url + " answered " + (int)l_Response.StatusCode + "\n" + Html);
			}
			return this;
		}
	}
}
