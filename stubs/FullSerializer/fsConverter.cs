// Stand-in for FullSerializer's fsConverter: the base of a class that writes and reads one kind of
// type by hand (named on that type by [fsObject(Converter = ...)]); it reaches the serializer that
// runs it through Serializer, to write the values it holds.
using System;

namespace FullSerializer
{
    public abstract class fsConverter
    {
        /// <summary>
        /// The serializer running this converter; set before any call.
        /// </summary>
        public fsSerializer Serializer;

        public virtual bool CanProcess(Type type)
        {
            return false;
        }

        /// <summary>
        /// Makes the instance that TryDeserialize then fills.
        /// </summary>
        public virtual object CreateInstance(fsData data, Type storageType)
        {
            return fsMetaType.CreateInstance(storageType);
        }

        public abstract fsResult TrySerialize(object instance, out fsData serialized, Type storageType);

        public abstract fsResult TryDeserialize(fsData data, ref object instance, Type storageType);
    }
}
