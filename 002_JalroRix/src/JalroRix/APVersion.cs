/*
 * Reports the client version as a fixed string from getVersion.
 */
namespace JalroRix
{
	public class APVersion
	{
		public static string getVersion()
		{
			return "2.0.2.7";
		}
	}
}
