/*
 * Keeps a string-keyed dictionary of CacheModel entries on disk. Saving turns memCache into JSON
 * and writes it through BinaryFormatter, either as the JSON string or, when encoding is on, as
 * LZF-compressed UTF-8 bytes. Loading reverses that path and rebuilds memCache from the parsed
 * JSON, and deleting removes the file. Save and load must use the same encode flag, because load
 * chooses its cast from that flag. A nested binder lets the formatter produce only a string or a
 * byte[].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

using FENREREN.Lib.CLZF2;
using FENREREN.Lib.JsonUtil;
using FENREREN.Core.Utils;

namespace FENREREN.Core.Storage{
	internal class FileCacheStorage: FileCacheService{

		// Constructor
		internal FileCacheStorage(bool encode, string filePath){
			compressAndEncodeData = encode;
			this.filePath = filePath != null ? filePath : string.Empty; 
		}

        //Synchronous Overrides
        public override bool SaveSyncHelper(){

			// Without memCache there is nothing to persist, so saving fails before the file is
			// opened.
			if(this.memCache == null) {
				throw new ArgumentNullException("data cannot be null.");
			}
			string json = JsonUtil.Serialize (memCache);
			Logger.I ("data: " + json);

			byte[] dataBuffer;
			if (compressAndEncodeData) {
				// UTF-8 here must match the UTF-8 decode in LoadSyncHelper.
				dataBuffer = CLZF2.Compress(System.Text.Encoding.UTF8.GetBytes(json));
			} else {
				dataBuffer = null;
			}
			// FileMode.Create truncates any existing file, so each save replaces the whole cache.
			Stream stream = new FileStream (filePath, FileMode.Create);
			BinaryFormatter binaryFomatter = new BinaryFormatter ();
			binaryFomatter.Binder = new VersionDeserializationBinder ();
			// Writes the compressed byte[] when encoding is on, and otherwise the JSON string
			// itself.
			if (compressAndEncodeData && dataBuffer != null) {
				binaryFomatter.Serialize (stream, dataBuffer);
			} else
				binaryFomatter.Serialize(stream, json);
			stream.Close ();
			return true;
		}

        public override bool DeleteFileSyncHelper()
        {
			if (File.Exists(filePath)) {
				File.Delete (filePath);
				return true;
			} else {
				throw new FileNotFoundException();
			}

        }

        public override bool LoadSyncHelper()
        {

            string json = null;

			if (filePath == null || !File.Exists(filePath)) {
				throw new FileNotFoundException();
			}

			Stream stream = new FileStream (filePath, FileMode.Open);
			BinaryFormatter binaryFormatter = new BinaryFormatter ();
			binaryFormatter.Binder = new VersionDeserializationBinder ();

            try {
				if (compressAndEncodeData) {
					// With the flag on, the file must hold a byte[]. A file saved with the flag
					// off holds a string, and this cast then fails.
					byte[] dataBuffer = (byte[])binaryFormatter.Deserialize (stream);
					byte[] decompBuffer = CLZF2.Decompress (dataBuffer);
					json = Encoding.UTF8.GetString (decompBuffer);
					Logger.I ("json: " + json);
				} else {
					json = (string)binaryFormatter.Deserialize (stream);
				}
			} catch (SerializationException e) {
				stream.Close ();
				throw e;
			}
			stream.Close ();
			bool isInitPerformDone = false;
			// memCache is replaced only when JSON was read. Otherwise it is left as it was and
			// false is returned.
			if (json != null) {
				Dictionary<string,object> dicData = JsonUtil.Deserialize (json);
				memCache = new Dictionary<string, CacheModel> ();
				foreach(KeyValuePair<string,object> entry in dicData){
					// Each value is expected to be a nested JSON object. Any other value reaches
					// the factory as null through the as cast.
					CacheModel model = Utils.DataModelFactory.CreateDataModel<CacheModel>(entry.Value as Dictionary<string,object>);
					memCache.Add (entry.Key, model);
					Logger.I ("Key: " + entry.Key);
					Logger.I ("Value: " + model.value);
				}
				isInitPerformDone = true;
			}
            return isInitPerformDone;

        }

        // VersionDeserialization for old data
        public sealed class VersionDeserializationBinder : SerializationBinder{

            public VersionDeserializationBinder()
            {
            }

			public override Type BindToType(string assemblyName, string typeName){

				if (!string.IsNullOrEmpty (assemblyName) && !string.IsNullOrEmpty (typeName)) {
					Type typeToDeserialize = null;
					assemblyName = Assembly.GetExecutingAssembly().FullName;
					typeToDeserialize = System.Type.GetType(String.Format("{0}, {1}",typeName, assemblyName));
					// Any type other than string or byte[], including a name that fails to
					// resolve, aborts deserialization.
					if (typeToDeserialize != typeof(string) && typeToDeserialize != typeof(byte[])) {
						throw new SerializationException("Unexpected type in cache file: " + typeName);
					}
					return typeToDeserialize; 
				}
				// When the assembly or type name is empty, this returns null and leaves the choice
				// of type to the formatter.
				return null;
			}

        }
    }
}
