/*
 * Loads static JSON data as a TextAsset from the Resources folder under StaticData and returns its
 * text as a stream, throwing FileNotFoundException when no asset exists at that path.
 */
using System.IO;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Loading;
using UnityEngine;

namespace RENSAREN.UnityCommons.Json
{
    public class JsonCompositeResourceAdapter : IJsonCompositeAdapter
    {
        private const string DATA_PATH = "StaticData";

        public Stream GetJsonStream(string streamName)
        {
            // Backslashes become forward slashes for Resources.Load, so "Units\Heroes" gives
            // "StaticData/Units/Heroes"; no extension is added.
            var path = Path.Combine(DATA_PATH, streamName).Replace("\\","/");

            var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
            if (textAsset == null)
            {
                throw new FileNotFoundException(string.Format("Textresource {0} not found!", path));
            }
            
            return textAsset.text.ToStream();
        }
    }
}
