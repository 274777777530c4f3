/*
 * Serves JSON data for a composite loader by reading a text resource from Unity resources under a
 * fixed base path and returning its text as a stream.
 */
using System.IO;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.Unity.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.ResourceLoading
{
    public class JsonCompositeResourceAdapter : IJsonCompositeAdapter
    {
        private readonly string mDataPath;

        public JsonCompositeResourceAdapter(string dataPath)
        {
            mDataPath = dataPath;
        }

        public Stream GetJsonStream(string streamName)
        {
            // Backslashes become slashes, so "Data\Json" with "items" gives "Data/Json/items".
            var path = Path.Combine(mDataPath, streamName).Replace("\\", "/");
            TextAsset asset = UnityResources.Instance.Load<TextAsset>(path);
            // A missing resource throws rather than returning null.
            if (asset == null) throw new FileNotFoundException(string.Format("Textresource {0} not found!", path));
            return asset.text.ToStream();
        }
    }
}
