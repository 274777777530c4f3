/*
 * Data-only holder of an error code and its description.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Client.DTOs
{
	[DataOnlyObject]
	public sealed class SteamError
	{
		public int Code
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}
	}
}
