/*
 * Supplies a batch-processing task applet whose page is an .ascx control under the base page path,
 * and names that control as its task configuration page. Its configuration carries no data: the
 * getter returns empty text and the setter ignores what it is given. View setup defers to the base
 * class.
 */
using System.Text;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.BatchProcessing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	public class FinalizeMoveOutTaskManagerApplet : Welririx.UI.Web.ContainedVisualApplet, Welririx.Core.BatchProcessing.ITaskApplet
	{
		private string m_FINALIZEMOVEOUTTASKCONDITIONAscx = "FinalizeMoveOutTaskManager.ascx";

		protected override string PageUrl
		{
			get
			{
				// For example, a PagePath of "/a" gives "/a/FinalizeMoveOutTaskManager.ascx".
				return base.PagePath + "/" + m_FINALIZEMOVEOUTTASKCONDITIONAscx;
			}
		}

		#region ITaskApplet Members
		public string TaskConfig
		{
			get
			{
				StringBuilder returnConfig = new StringBuilder();

				return returnConfig.ToString();
			}
			set
			{
			}
		}

		public string TaskConfigPageName
		{
			get
			{
				return m_FINALIZEMOVEOUTTASKCONDITIONAscx;
			}
		}
		#endregion ITaskApplet Members

		public Result InitViewEx(object p_Key, string p_Id, string p_sConfig)
		{
			Result result = Result.Success;

			// The base result is folded into the starting Success with +=, so the caller receives
			// whatever the base initialisation reports.
			result += base.InitViewEx(p_Key, p_Id);

			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			return result;
		}
	}
}
