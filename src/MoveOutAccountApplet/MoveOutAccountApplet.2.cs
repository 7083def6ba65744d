
namespace Welririx.Billing
    {
    public class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
        {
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
