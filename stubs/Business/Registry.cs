// Stand-in for the Welririx business layer (not to be had): registers each business component under its moniker.
namespace Welririx.Business
{
	public static class Registry
	{
		public static void RegisterAll()
		{
		}
	}
}
