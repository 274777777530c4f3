/*
 * Shared float function that returns its input unchanged, for single values and sequences alike,
 * and serializes with no members.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    public class IdentityFloatFunction : IFloatFunction, IJsonSerializableObject
    {
        #region IJsonSerializableObject
        private static IDictionary<string, SerializableMember> sMemberMap;

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            // The empty member map is built on first request, and the same dictionary is then
            // returned for every instance.
            return sMemberMap ?? (sMemberMap = InitializeMemberMap());
        }

        private static IDictionary<string, SerializableMember> InitializeMemberMap()
        {
            return new Dictionary<string, SerializableMember>();
        }
        #endregion

        #region Singleton
        private static readonly IdentityFloatFunction sInstance = new IdentityFloatFunction();
        
        public static IdentityFloatFunction Instance
        {
            get
            {
                return sInstance;
            }
        }
        #endregion
        
        #region Implementation of IIdentifiable
        /// <summary>
        /// Does of course not provide an id. Returning 0.
        /// </summary>
        public ulong Id
        {
            // Fixed at 0 with no setter, so every use of this function reports the same id.
            get { return 0; }
        }
        #endregion

        #region Implementation of IFunction<float>
        public IEnumerable<float> Execute(IEnumerable<float> input)
        {
            // Returns the very sequence passed in, not a copy, so it stays lazy if the input was.
            return input;
        }

        public float Execute(float input)
        {
            return input;
        }
        #endregion

    }
}
