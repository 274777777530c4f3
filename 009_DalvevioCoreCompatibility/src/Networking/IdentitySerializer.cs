/*
 * Passes values of one type T through unchanged in both directions. Serialize and Deserialize
 * first check that the serializee and serialized type arguments are each exactly T, then hand the
 * value to Convert.ChangeType with T as the target. The content type is whatever the constructor
 * received, and T is the only type offered for deserialization.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class IdentitySerializer<T> : IWebSerializer, ISerializer
    {
        private readonly string mContentType;

        /// <summary>
        /// Without an argument the content type is null.
        /// </summary>
        public IdentitySerializer() : this(null)
        {
        }

        public IdentitySerializer(string contentType)
        {
            mContentType = contentType;
        }

        public TSerialized Serialize<TSerializee, TSerialized>(TSerializee serializee) where TSerializee : class
        {
            ValidateTypeArguments<TSerializee, TSerialized>();
            return (TSerialized) Convert.ChangeType(serializee, typeof (T));
        }

        public TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized) where TSerializee : class
        {
            ValidateTypeArguments<TSerializee, TSerialized>();
            return (TSerializee) Convert.ChangeType(serialized, typeof (T));
        }

        private void ValidateTypeArguments<TSerializee, TSerialized>() where TSerializee : class
        {
            // The serialized type is checked first, so only this message names the type that was
            // actually passed.
            if (typeof (TSerialized) != typeof (T))
            {
                throw new NotSupportedException(string.Format("{0} can only serialize and deserialize type {1}. Got type {2}", GetType().Name, typeof (T).Name, typeof (TSerialized).Name));
            }
            if (typeof (TSerializee) != typeof (T))
            {
                throw new NotSupportedException(string.Format("{0} can only serialize and deserialize type {1}", GetType().Name, typeof (T).Name));
            }
        }

        public string ContentType
        {
            get { return mContentType; }
        }

        public IEnumerable<Type> AcceptedTypesForDeserialization
        {
            get
            {
                yield return typeof (T);
            }
        }
    }
}
