/*
 * Base record with the long Id that tables key on. DoNotLoad excludes Id from reflective loading,
 * so only the constructor sets it.
 */
using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [Serializable]
    public abstract class AStaticDataRecord : IStaticDataRecord
    {

        protected AStaticDataRecord(long id)
        {
            Id = id;
        }

        [DoNotLoad]
        public long Id { get; private set; }

    }
}
