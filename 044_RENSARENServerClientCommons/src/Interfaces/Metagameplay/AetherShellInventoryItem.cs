/*
 * Pairs a ulong AetherShellId with an int Number and exposes both to the JSON layer as a
 * dictionary from key to SerializableMember.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class AetherShellInventoryItem: IJsonSerializableObject
    {
        // JSON
        private ulong _aetherShellId;

        private int _number;

        public ulong AetherShellId
        {
            get => _aetherShellId;
            set
            {
                _aetherShellId = value;
            }
        }

        public int Number
        {
            get => _number;
            set
            {
                _number = value;
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on each call. Each key repeats the property name passed to
        /// SerializableMember, so the two strings must change together.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>()
            {
                { "AetherShellId", new SerializableMember(this,"AetherShellId") },
                { "Number", new SerializableMember(this,"Number") },
            };
        }
    }
}
