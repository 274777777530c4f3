/*
 * Supplies JSON data streams for the editor by reading text files from a fixed data folder, where
 * each stream name maps to a .txt file of that name.
 */
using System.IO;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.Core.Compatibility.Loading;

namespace RENSAREN.UnityCommons.Json
{
    public class JsonCompositeEditorAdapter : IJsonCompositeAdapter
    {
        private readonly string mDataPath;

        public JsonCompositeEditorAdapter(string dataPath)
        {
            mDataPath = dataPath;
        }

        #region Implementation of IJsonCompositeAdapter
        public Stream GetJsonStream(string streamName)
        {
            var filePath = Path.Combine(mDataPath, streamName + ".txt");
            var fileInfo = new FileInfo(filePath);
            // A missing file raises FileNotFoundException with the full path; an opened stream
            // belongs to the caller, who must dispose it.
            if(!fileInfo.Exists)
            {
                throw new FileNotFoundException(string.Format("Textresource {0} not found!", filePath));
            }

            var stream = fileInfo.OpenRead();
            return stream;
        }
        #endregion
    }
}
