// Stand-in for the Welririx framework (not to be had): the signed-in user. The licence checks stand in for a
// licence server: they always answer false, and no setting changes that.
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core
{
	public class AccessUser : IAccessUser, IReadOnlyComponent
	{
		public int Employee { get; private set; }

		public AccessUser(int p_Employee) { Employee = p_Employee; }

		public bool HasLicense(string p_License) { return false; }
		public bool HasPurchasedServerLicense(string p_License) { return false; }

		public IDbProvider GetProvider() { return Database.Provider; }
	}
}
