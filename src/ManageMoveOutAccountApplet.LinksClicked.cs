
/*
 * Adds a private nested enum of seven values to the partial applet class.
 */
namespace Welririx.Billing
    {
    public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
        {
        /// <summary>
        /// Values run 0 through 6 in declaration order, so reordering them changes their numbers.
        /// </summary>
        enum LinksClicked
            {
            StayingInArea,
            CreateAccount,
            CopyContacts,
            AccountPreferences,
            OccupantType,
            ForwardingAddress,
            NewAccountNoServices
            };
        }
	}
