// Stand-in for the Welririx framework (not to be had): the signed-in user. The licence checks stand in for a
// licence server: they always answer false, and no setting changes that.
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core
{
	public class AccessUser : IAccessUser, IReadOnlyComponent
	{
		public AccessEmployee Employee { get; private set; }

		public AccessUser(int p_Employee) { Employee = new AccessEmployee(p_Employee); }

		// The user as the components take it.
		public IAccessUser UserInfo { get { return this; } }

		public bool HasLicense(string p_License) { return false; }
		public bool HasPurchasedServerLicense(string p_License) { return false; }

		public IDbProvider GetProvider() { return Database.Provider; }
	}
}

namespace Welririx.Core.AccessControl
{
	// The employee that the user is; it stands for its id where a number is wanted.
	public class AccessEmployee
	{
		public int EmployeeID { get; private set; }

		public AccessEmployee(int p_EmployeeID) { EmployeeID = p_EmployeeID; }

		public static implicit operator int(AccessEmployee p_Employee) { return p_Employee == null ? Business.NullDefault.IntDefault : p_Employee.EmployeeID; }

		public override string ToString() { return EmployeeID.ToString(); }
	}
}
