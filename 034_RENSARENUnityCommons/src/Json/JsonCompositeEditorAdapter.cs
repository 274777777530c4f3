/*
 * Opens static JSON data straight from disk by joining a base folder with the stream name plus a
 * .txt extension. A missing file is logged and its FileNotFoundException is passed on. The caller
 * owns the returned stream and must dispose it.
 */
using System.IO;
using Dalvevio.Core.Compatibility.Loading;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.UnityCommons.Json
{
    public class JsonCompositeEditorAdapter : IJsonCompositeAdapter
    {
        private const string EXTENSION = ".txt";
        private readonly string mDataPath;

        public JsonCompositeEditorAdapter(string dataPath)
        {
            mDataPath = dataPath;
        }

        public Stream GetJsonStream(string streamName)
        {
            try
            {
                var path = Path.Combine(mDataPath, streamName + EXTENSION) ;
                
                var fileInfo = new FileInfo(path);
                if (!fileInfo.Exists)
                {
                    // Throwing here sends the missing-file case through the catch below, so it is
                    // logged in the same place as a file that vanishes before OpenRead.
                    throw new FileNotFoundException(string.Format("Textresource {0} not found!", path));
                }
                var stream = fileInfo.OpenRead();
                
                return stream;
            }
            catch (FileNotFoundException)
            {
                // The log names the bare stream name and the extension, while the rethrown
                // exception carries the full path.
                Logger.Default.Error(string.Format(
                    "JsonCompositeEditorAdapter.GetJsonStream(): File \"{0}\" not found. Currently used extension: {1}", 
                    streamName, EXTENSION));
                throw;
            }
        }
    }
}
