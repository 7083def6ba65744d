// Stand-in for the Welririx business layer (not to be had): the business enumerations the applets use, one member
// for each concept.
namespace Welririx.Billing
{
	// Stored in ACCOUNT.ACCOUNTSTATUS as A, P, F, R; All and Move are filters (Move: active or pending).
	public enum AccountStatus { All = 0, Active = 1, Pending = 2, Final = 3, Prospective = 4, Move = 5 }

	// ACCOUNT.MOVEOUTEXCEPTION: why a move-out could not be finalized.
	public enum MoveOutExceptionType { None = 0, FinalBillNotCalculated = 1, AdministrativeHold = 2, OutstandingServiceRequests = 3, OtherOccupant = 4 }

	// How a service option is offered at an address: provided (always included) or optional (sign up or decline).
	public enum ServiceAvailability { NotAvailable = 0, Provided = 1, Optional = 2 }

	// How a quantity or garbage field prompts for its items: text links, radio buttons or numeric boxes.
	public enum MoveInItemPromptType { Text = 0, Radio = 1, Numeric = 2 }

	// Which services the move-out setup shows: the provided ones with the optional ones, or the optional ones only.
	public enum MoveServiceCategory { Optional = 0, Provided = 1 }

	// What the modify and cancel move-out do with a service's requests.
	public enum AccountServiceAction { None = 0, Stop = 1, Start = 2, Cancel = 3, Reschedule = 4, Restop = 5, RestopStartDayAfter = 6 }

	public enum ServiceDefinitionAssetType { None = 0, Meter = 1, AMRMeter = 2, DigitalMeter = 3, Refuse = 4, Recycling = 5, Stormwater = 6 }

	// The help lines of the move-out setup (MOVEOUTHELP.HELPLINE).
	public enum MoveOutHelpLines
	{
		MoveOutHelpLine = 0, Instructions = 1, StayingInArea = 2, Yes = 3, MoveToAddressPromptHeadingNonHotLink = 4, CreateAccountNonHotLink = 5,
		ProvidedServices = 6, OptionalServices = 7, ConfirmContactInformation = 8, SeasonalAddressHeadingHelp = 9, AccountPreferences = 10,
		AccountPreferencesNonHotLink = 11, ModifyContactInformation = 12, ModifyServices = 13, CancelServices = 14,
		MoveOutHelpLine7 = 15, MoveOutHelpLine8 = 16, MoveOutHelpLine10 = 17, MoveOutHelpLine11 = 18
	}

	// The occupant of an account, as the move-out applet keeps the choice (its OccupantType slot: 1 owner, 2 tenant).
	public enum ccbmOccupantType { None = 0, OWNER = 1, TENANT = 2 }

	// The help lines of the move-in setup (MOVEINHELP.HELPLINE).
	public enum MoveInHelpLines { ADD_OCCUPANT_PROMPT = 0 }
}

namespace Welririx.Constants
{
	public static class AccountStatus
	{
		public const int All = (int)Welririx.Billing.AccountStatus.All;
	}
}

namespace Welririx.CRM
{
	// The kind of a knowledge-base entry: a web address, a file, an intranet link or a text message.
	public enum Type { Message = 0, WebSite = 1, File = 2, Intranet = 3 }
}
