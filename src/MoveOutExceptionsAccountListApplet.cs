/*
 * Lists active accounts whose move-out is held up by an exception code as a to-do grid, and lets
 * the user finalize the selected accounts. InitializeToDoListGrid defines the columns and then
 * attaches a pager built by GetFreeFormPagerForMoveOutGrid. UpdateToDoListGrid and the Finalize
 * action reuse that same pager to reload the grid. The pager's AfterPage handler fills in each
 * row's exception description through GetExceptionText. Finalizing loads the move-out setup once,
 * runs a new FinalizeMoveOutRun for each selected row, and folds every outcome into one Result.
 */
namespace Welririx.Billing
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Data;

	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Data;
	using Welririx.Core.Data.Paging;
	using Welririx.Core.AccessControl;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Events;
	using Welririx.UI.Web.Controls;


	/// <summary>
	/// Summary description for MoveOutExceptionsAccountListApplet.
	/// </summary>

	public class MoveOutExceptionsAccountListApplet : VisualApplet, IToDoList
	{
		//Define Moniker strings here
		const string m_ACCOUNTSMoniker = "Welririx.Billing.AccountCollection";

		public MoveOutExceptionsAccountListApplet()
		{
		}

		//Define Applet ResultCodes here
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes attached to the error Results that OnClickFinalizeMoveOutAccounts and
			/// LoadMoveOutSetup raise below.
			/// </summary>
			public const long FAILEDLoad = 1L;
			public static long NULLComponent = 0L;
			public static long NULLGridState = 2L;
		}

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			// Results are combined with +=, so the base class outcome is carried into the returned
			// value.
			result += base.SetDefaultValues();

			return result;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		public override Result InitView()
		{
			Result result = Result.Success;

			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();

			return result;
		}

		public Result InitializeToDoListGrid(Grid p_grid, IAccessUser p_user, StringDictionary p_parameters)
		{
			Result result = Result.Success;

			Grid grid = p_grid;

			grid.ID = "grdExceptionAccounts";

			// The column list is cleared first, so initializing the same grid again does not add
			// duplicate columns.
			grid.Columns.Clear();
			grid.MultiSelect = true;
			grid.CanSort = true;

			GridColumn column;


			// This hidden column holds the row key. Its name must match the gcAccountKey alias in
			// the pager's SELECT, because the grid key, the zoom and the finalize loop all read
			// it.
			column = new GridColumn("gcAccountKey", "Account Key");
			column.Format = EditBox.TextFormats.UnsignedInteger;
			column.HideAlways = true;
			column.ToolTip = "Account Key";
			grid.Columns.Add(column);

			grid.KeyColumn = "gcAccountKey";

			column = new GridColumn("gcAccountNumber", "Account #");
			column.Format = EditBox.TextFormats.Alphanumeric;
			column.Width = Unit.Pixel(160);
			column.ToolTip = "Customer Account";
			//set zoom access ID for account info viewer applet
			column.ZoomAccessID = 36321;
			// Zooming on an account number opens the account information viewer for the row's key
			// value.
			column.ZoomColumn = "gcAccountKey";
			column.Zoom = "Welririx.Billing.AccountInformationViewerApplet";
			grid.Columns.Add(column);

			column = new GridColumn("gcMoveOutDate", "Move Out Date");
			column.Format = EditBox.TextFormats.Date;
			column.Width = Unit.Pixel(100);
			column.ToolTip = "Move Out Date";
			grid.Columns.Add(column);

			column = new GridColumn("gcOccupantType", "Occupant");
			column.DataType = DataType.Select;
			column.Width = Unit.Pixel(64);
			column.ToolTip = "Occupant Type";
			grid.Columns.Add(column);

			// No database column feeds this one. The query returns an empty placeholder, and
			// MoveOutGridDelegate writes the text after each page loads.
			column = new GridColumn("gcExceptionDesc", "Exception");
			column.DataType = DataType.Select;
			column.Width = Unit.Pixel(440);
			column.ToolTip = "Exception";
			grid.Columns.Add(column);

			result += grid.AddData(GetFreeFormPagerForMoveOutGrid());

			return result;
		}

		//Filtering and sorting from the applet itself
		private FreeFormPager GetFreeFormPagerForMoveOutGrid()
		{
			Result result = Result.Success;
			// Every alias matches a grid column ID except gcException. That column carries the raw
			// exception code that the AfterPage handler converts into gcExceptionDesc.
			string selectText = "SELECT ACCOUNTKEY gcAccountKey,ACCOUNTNUMBER gcAccountNumber,MOVEOUTDATE gcMoveOutDate,OCCUPANT gcOccupantType,MOVEOUTEXCEPTION gcException,'' gcExceptionDesc";

			string fromText = "FROM Billing.ACCOUNT";
			// Keeps only rows with ACCOUNTSTATUS 'A', MOVEOUTSTATUS 3 and a positive
			// MOVEOUTEXCEPTION, and leaves out account key 1.
			string whereText = "ACCOUNTKEY <> 1  AND  NOT(ACCOUNTKEY = 1) AND ACCOUNTSTATUS = 'A' AND MOVEOUTSTATUS = 3 AND MOVEOUTEXCEPTION IS NOT NULL AND MOVEOUTEXCEPTION > 0";
			// Orders the rows by move-out date, oldest first.
			string orderBy = "ORDER BY MOVEOUTDATE asc";

			FreeFormPager pager = new FreeFormPager(selectText, fromText, whereText, orderBy, (CurrentUser as IReadOnlyComponent).GetProvider());
			// A new pager is built on each call, so the handler is attached exactly once per
			// pager.
			pager.AfterPage += new EventHandler<PagerEventArgs>(MoveOutGridDelegate);

			return pager;
		}

		private void MoveOutGridDelegate(object sender, PagerEventArgs e)
		{
			Result result = Result.Success;

			// Only the rows of the page just fetched are in this table, so descriptions are worked
			// out one page at a time.
			DataTable dt = (e.Pager as FreeFormPager).DataTable;

			foreach (DataRow dr in dt.Rows)
			{
				// This runs one lookup per row. A row with an administrative hold also loads its
				// account to get the hold reason.
				dr["gcExceptionDesc"] = GetExceptionText(Converter.CastToInt(dr["gcAccountKey"]), (MoveOutExceptionType)Converter.CastToInt(dr["gcException"]));
			}

			// AcceptChanges marks the filled-in descriptions as unchanged, so they are not left as
			// pending edits on the rows.
			dt.AcceptChanges();
		}

		#region IToDoList Members

		public Result OnValidate()
		{
			Result result = Result.Success;

			return result;
		}

		public Result PopulateToDoListActionCommands(MenuCommandCollection p_commands)
		{
			Result result = Result.Success;

			// The command refers to its handler by the method name string, so renaming
			// OnClickFinalizeMoveOutAccounts means changing this string as well.
			p_commands.Add(new MenuCommand("Finalize", @"OnClickFinalizeMoveOutAccounts"));

			return result;
		}

		public Result UpdateToDoListGrid(string p_gridId, GridState p_gsState, IAccessUser p_user, StringDictionary p_parameters)
		{
			Result result = Result.Success;

			result += p_gsState.AddData(GetFreeFormPagerForMoveOutGrid());

			return result;
		}

		/// <summary>
		/// OnClickFinalizeMoveOutAccount
		/// This is called when the ToDo list button (MoveOutExceptionsAccountList) 
		/// is clicked to finalize move out process for the selected account.
		/// </summary>
		/// <param name="p_Parameters"></param>
		/// <returns></returns>
		public Result OnClickFinalizeMoveOutAccounts(params object[] p_Parameters)
		{
			Result result = Result.Success;
			// The first parameter is a name fragment used to find the grid's state control. A
			// missing match leaves gsGrid null, which produces the NULLGridState error below.
			GridState gsGrid = GetControlValueContaining(Converter.CastToString(p_Parameters[0])) as GridState;

			if (gsGrid != null)
			{
				// With no rows selected, nothing is finalized and the method goes straight to the
				// refresh.
				if (gsGrid.SelectedRows.Count > 0)
				{
					bool bMoveOutSetupExists = true;
					IMoveOutSetup objMoveOutSetup = null;

					//Load move out setup info
					result += LoadMoveOutSetup(ref bMoveOutSetupExists, out objMoveOutSetup);
					if (result.IsSuccess)
					{
						// When no setup record exists, LoadMoveOutSetup has already shown a
						// warning and cleared the flag, so no account is finalized.
						if (bMoveOutSetupExists)
						{
							IFinalizeMoveOutRun objFinalizeMoveOutRun;
							IAccount objAccount;
							foreach (GridState.GridRow row in gsGrid.SelectedRows)
							{
								//Create a FinalizeMoveOutRun component
								objFinalizeMoveOutRun = NewComponent("Welririx.Billing.FinalizeMoveOutRun", CurrentUser) as IFinalizeMoveOutRun;
								if (objFinalizeMoveOutRun != null)
								{
									objAccount = (NewComponent("Welririx.Billing.Account", CurrentUser)) as IAccount;
									if (objAccount != null)
									{
										objAccount.AccountKey = Converter.CastToInt(row.Cells["gcAccountKey"].Value);
										Result accountResult = objAccount.LoadByKey();
										if (accountResult.IsSuccess)
										{
											//Set the current employee as the starter of the run.
											objFinalizeMoveOutRun.StartBy = CurrentUser.Employee;
											accountResult += objFinalizeMoveOutRun.FinalizeMoveOut(objAccount, objMoveOutSetup);
										}
										// Each account's outcome is added to the overall result,
										// but a failure does not stop the loop, so the remaining
										// accounts are still processed.
										result += accountResult;
									}
									else
									{
										result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, @"Account component is NULL in OnClickFinalizeMoveOutAccounts().");
									}
								}
								else
								{
									result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, @"FinalizeMoveOutRun component is NULL in OnClickFinalizeMoveOutAccounts().");
								}
							}
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLGridState, ResultSeverity.Error, @"Grid State is NULL in OnClickFinalizeMoveOutAccounts().");
			}

			// refresh the grid
			if (result.IsSuccess)
			{
				result += gsGrid.AddData(GetFreeFormPagerForMoveOutGrid());
			}
			return result;
		}

		/// <summary>
		/// DisplayMessage
		/// This sub displays a message. It is intended for logic where
		/// no result is set.
		/// </summary>
		/// <param name="p_sMsgID">p_sMsgID - string message ID</param>
		/// <returns>Result object</returns>
		private Result DisplayMessage(string p_sMsgID)
		{
			Result result = Result.Success;
			// The message ID doubles as the default text and as the lookup key. If the lookup
			// succeeds, it replaces sMessage with the localized string.
			string sMessage = p_sMsgID;

			result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);
			if ((result.IsSuccess) && (sMessage != null) && (sMessage.Length > 0))
			{
				result += this.OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Warning, "Move Out Account", NullDefault.StringDefault, null, null);
			}
			return result;
		}

		/// <summary>
		/// Gets text for exceptions that occur when  
		///		accountKey - Account key
		///		moveOutExceptionType - MoveOutExceptionType enumeration
		/// </summary>
		/// <param Name="accountKey"></param>
		/// <param Name="moveOutExceptionType"></param>
		/// <returns>String that contains exception text</returns>
		private string GetExceptionText(int accountKey, MoveOutExceptionType moveOutExceptionType)
		{

			Result result = Result.Success;
			IAccount objAccount = null;

			// Only an administrative hold needs the account loaded, because its text includes the
			// account's hold reason.
			if (moveOutExceptionType == MoveOutExceptionType.AdministrativeHold)
			{
				objAccount = NewComponent<IAccount>();
				objAccount.AccountKey = accountKey;
				objAccount.LoadByKey().Assert();
			}

			if (objAccount == null)
			{
				// The enum member's name is used as the localized string key. For example,
				// AdministrativeHold is looked up under "AdministrativeHold".
				return LoadLocalString(Enum.GetName(typeof(MoveOutExceptionType), moveOutExceptionType));
			}
			else
			{
				// The hold reason description is passed as an extra argument to the localized
				// text.
				return LoadLocalString(Enum.GetName(typeof(MoveOutExceptionType), moveOutExceptionType), objAccount.MoveOutAdministrativeHoldReason.Description);
			}
		}

		/// <summary>
		/// LoadMoveOutSetup
		/// This sub loads move out setup and creates a MoveOutSetup component in 
		/// if it exists else false is returned.
		/// </summary>
		/// <param name="p_bMoveOutSetupExists">ref bool p_bMoveOutSetupExists - Move out setup exists</param>
		/// <param name="p_objMoveOutSetup">out IMoveOutSetup p_objMoveOutSetup - MoveOutSetup component if it exists</param>
		/// <returns>Result object</returns>
		private Result LoadMoveOutSetup(ref bool p_bMoveOutSetupExists, out IMoveOutSetup p_objMoveOutSetup)
		{
			Result result = Result.Success;
			// The setup component is an empty holder that receives a copy of the stored record
			// below.
			p_objMoveOutSetup = NewComponent("Welririx.Billing.MoveOutSetup") as IMoveOutSetup;
			if (p_objMoveOutSetup != null)
			{
				IMoveOutSetupCollection colMoveOutSetup = NewComponent("Welririx.Billing.MoveOutSetupCollection", CurrentUser) as IMoveOutSetupCollection;
				if (colMoveOutSetup != null)
				{
					result += colMoveOutSetup.Load();
					if (result.IsSuccess)
					{
						if (colMoveOutSetup.Count > 0)
						{
							// Only the first record in the collection is used, and any others are
							// ignored.
							result += p_objMoveOutSetup.CopyFrom(colMoveOutSetup[0]);
						}
						else
						{
							// With zero setup records, the user sees the MoveOutSetupRequired
							// warning, and the caller receives false so that no account is
							// finalized.
							result += DisplayMessage(@"MoveOutSetupRequired");
							p_bMoveOutSetupExists = false;
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, @"Could not load MoveOutSetupCollection component in LoadMoveOutSetup().");
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, @"MoveOutSetupCollection component is NULL in LoadMoveOutSetup().");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, @"MoveOutSetup component is NULL in LoadMoveOutSetup().");
			}
			return result;
		}
		#endregion
	}
}
