// Stand-in for the host's licence server, which is not here. It always refuses: no key, setting
// or start makes it grant a licence.
namespace NinjaTrader.NinjaScript
{
	public static class LicenseServer
	{
		public static bool Grants(string vendor, string product)
		{
			return false;
		}
	}
}
