/*
 * Builds asset paths for one level by joining a base URL, a level folder and a file name, with
 * each folder part forced to end in a slash. Example: base "data" and level "Moon" give
 * "data/Moon/Moon.unity3d" and "data/Moon/grid.xml".
 */
namespace RENSAREN.Client.Interfaces.Mission
{
    public class LevelDataDefinition
    {
        private readonly string mBaseUrl;
        private readonly string mLevelPath;
        public LevelDataDefinition(string baseUrl, string levelName)
        {
            mBaseUrl = GetPathElement(baseUrl);
            LevelName = levelName;
            mLevelPath = GetPathElement(levelName);
        }

        public string LevelName { get; private set; }

        public string AssetBundlePath
        {
            get
            {
                // The file name uses the raw LevelName, while the folder part uses the
                // slash-terminated form.
                return GetPath(string.Format("{0}.unity3d", LevelName));
            }
        }

        public string GridDataPath
        {
            get
            {
                return GetPath("grid.xml");
            }
        }

        private string GetPath(string fileName)
        {
            return string.Format("{0}{1}{2}", mBaseUrl, mLevelPath, fileName);
        }
        private static string GetPathElement(string rawPathElement)
        {
            // Appends a slash only when missing, so "a" and "a/" both yield "a/"; a null input
            // throws.
            return rawPathElement.EndsWith("/")
                ? rawPathElement
                : rawPathElement + "/";
        }
    }
}
