/*
 * Holds the extension and suffix for naming an append-repository file. CopyWithSuffix returns a
 * new configuration that keeps the extension and takes the given name as its suffix.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	[DataOnlyObject]
	public sealed class AppendRepositoryConfiguration
	{
		public string Extension { get; set; }
		public string Suffix { get; set; }
	}

	public static class AppendRepositoryConfigurationExtensions
	{
		public static AppendRepositoryConfiguration CopyWithSuffix(this AppendRepositoryConfiguration configuration, string name)
		{
			return new AppendRepositoryConfiguration
			{
				Extension = configuration.Extension,
				Suffix = name,
			};
		}
	}
}
