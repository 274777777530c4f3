/*
 * Loads text by path and reports the outcome through a callback that takes a LoadResult.
 */
namespace RENSAREN.UnityCommons.Utilities
{
	public interface IResourceLoader 
	{
		void LoadText(string path, System.Action<LoadResult<string>> callback);
	}
}
