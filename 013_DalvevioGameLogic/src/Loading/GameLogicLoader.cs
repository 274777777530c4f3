/*
 * Wraps a JSON composite loader so callers can load an index of composites through a stream
 * factory and be told about each composite as it loads. Assigning Loader hooks that loader's
 * per-composite event to this class's own dispatcher, so listeners subscribe here rather than on
 * the loader itself.
 */
using Dalvevio.Core.Compatibility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.Loading;

namespace Dalvevio.GameLogic.Loading
{
    public class GameLogicLoader {
        public IJsonCompositeLoader Loader {
            private get { return mLoader; }
            // Each assignment adds the dispatcher to the new loader's event; assigning null throws
            // here because the event is reached through the value.
            set {
                mLoader = value;
                mLoader.OnCompositeLoaded += DispatchOnCompositeLoaded;
            }
        }

        public GameLogicLoader() {
            Loader = new JsonCompositeLoader();
        }

        public void SetLogAction(Action<string> logAction) {
            // Relies on Loader already being set, which the constructor guarantees.
            Loader.JsonFxSerializer.ReaderSettings.LogAction = logAction;
        }

        public IDictionary<string, IComposite> Load(string indexName, Func<string, Stream> getStreamForComposite) {
            return Loader.Load(indexName, getStreamForComposite);
        }

        public event Action<string, IComposite> OnCompositeLoaded {
            // Synchronized accessors lock on this instance, so concurrent subscribe and
            // unsubscribe calls do not lose each other's delegates.
            [MethodImpl( MethodImplOptions.Synchronized )] add { mOnCompositeLoadedDelegate += value; }
            [MethodImpl( MethodImplOptions.Synchronized )] remove { mOnCompositeLoadedDelegate -= value; }
        }

        private void DispatchOnCompositeLoaded(string compositeName, IComposite composite) {
            // With no subscribers, the loader's notification is dropped.
            if ( mOnCompositeLoadedDelegate != null ) {
                mOnCompositeLoadedDelegate(compositeName, composite);
            }
        }

        private IJsonCompositeLoader mLoader;
        private Action<string, IComposite> mOnCompositeLoadedDelegate;
    }
}
