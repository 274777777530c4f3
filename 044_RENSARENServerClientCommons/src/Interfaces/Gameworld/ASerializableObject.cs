/*
 * Gives an object an id and a name-to-member map for JSON serialization. The map always holds Id,
 * with setter and getter lambdas that cast to and from ulong. Subclasses add their own entries
 * through AdditionalMembers.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ASerializableObject : IIdentifiable, IJsonSerializableObject
    {
        #region Constructors

        protected ASerializableObject(ulong id)
        {
            Id = id;
        }

        #endregion

        #region Public

        /// <summary>
        /// The private setter is reached through the map's Id setter lambda, which lets
        /// deserialization restore the id.
        /// </summary>
        public ulong Id { get; private set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var memberMap = new Dictionary<string, SerializableMember>
            {
                {"Id", new SerializableMember(this, typeof(ulong),
                        (o, v) => ((ASerializableObject)o).Id = (ulong)v, o => ((ASerializableObject)o).Id)}
            };
            memberMap.AddMany(AdditionalMembers);
            return memberMap;
        }

        #endregion

        /// <summary>
        /// Subclasses override this to list their extra members; by default it yields nothing, so
        /// the map holds only Id.
        /// </summary>
        protected virtual IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                yield break;
            }
        }
    }
}
