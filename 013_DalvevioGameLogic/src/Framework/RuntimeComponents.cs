/*
 * Gives operations lazy access to the temporary state storage held on a composite: the storage is
 * fetched, or added if missing, on first read, and the same one is returned afterwards.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.GameLogic.Framework
{
    public class RuntimeComponents
    {
        private readonly Lazy<TemporaryRuntimeStateStorage> mTemporaryRuntimeStateStorage;

        public RuntimeComponents(IComposite composite)
        {
            mTemporaryRuntimeStateStorage = new Lazy<TemporaryRuntimeStateStorage>(() => composite.SingleOrAddComponent(() => new TemporaryRuntimeStateStorage()));
        }

        public TemporaryRuntimeStateStorage TemporaryRuntimeStateStorage
        {
            get { return mTemporaryRuntimeStateStorage.Value; }
        }
    }
}
