// Stand-in for the Welririx property module's address control (not to be had): the address search boxes.
using System.Web.UI.WebControls;

namespace Welririx.Property
{
	public class AddressControl : Panel
	{
	}
}
