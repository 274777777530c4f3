/*
 * Reads an index stream that holds an array of stream names. It then opens each named stream,
 * deserializes it as a Composite and collects the results in a dictionary keyed by that name. The
 * caller's getStreamForComposite supplies every stream, the index included, and each stream is
 * disposed once it has been read. One serializer is shared by all reads of a loader instance.
 * After each composite is added, OnCompositeLoaded subscribers receive its name and value, so they
 * see composites in index order while later ones are still unloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.Core.Compatibility.Loading
{
	public class JsonCompositeLoader : IJsonCompositeLoader
	{

		private Action<string, IComposite> mOnCompositeLoadedDelegate;

        public JsonCompositeLoader()
        {
            JsonFxSerializer = new JsonFxSerializer(false);
            // Reference caching is switched on with the "@Ref" marker before any Load, so it
            // covers every deserialization this instance performs.
            JsonFxSerializer.EnableReferenceCache("@Ref");
        }

	    public IJsonFxSerializer JsonFxSerializer { get; internal set; }

        public IDictionary<string, IComposite> Load(string indexName, Func<string, Stream> getStreamForComposite)
	    {
            using (var indexStream = getStreamForComposite(indexName))
            {
                var newComposites = JsonFxSerializer.Deserialize<string[]>(indexStream);
                var result = new Dictionary<string, IComposite>();
                newComposites.Apply(n => LoadSingleStream(getStreamForComposite, n, result));
                return result;
            }
	    }

	    private void LoadSingleStream(
            Func<string, Stream> getStreamForComposite,
            string streamName,
            IDictionary<string, IComposite> result)
	    {
            using (var compositeStream = getStreamForComposite(streamName))
            {
                var newComposite = JsonFxSerializer.Deserialize<Composite>(compositeStream);
                // Dictionary.Add throws ArgumentException when the index lists a name twice, and
                // the duplicate composite is then never dispatched.
                result.Add(streamName, newComposite);
                DispatchOnCompositeLoaded(streamName, newComposite);
            }
        }

        #region OnCompositeLoadedObserver

        public event Action<string, IComposite> OnCompositeLoaded
		{
			// Synchronized locks the loader instance; += and -= on a delegate field are not
			// atomic, so the lock keeps concurrent subscribe and unsubscribe calls from losing
			// handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mOnCompositeLoadedDelegate += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mOnCompositeLoadedDelegate -= value;
			}
		}

		private void DispatchOnCompositeLoaded(string compositeName, IComposite composite)
		{
			// With no subscribers the field is null, so the check avoids a NullReferenceException.
			if (mOnCompositeLoadedDelegate != null)
			{
				mOnCompositeLoadedDelegate(compositeName, composite);
			}
		}

		#endregion


	}

}
