/*
 * Carries a shell package's drop table and an optional category filter as plain JSON-serializable
 * data.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class AetherShellPackageToken : IJsonSerializableObject
    {
        /// <summary>
        /// Maps ulong keys to float probabilities. Nothing here checks the values or requires them
        /// to add up to any total.
        /// </summary>
        public Dictionary<ulong, float> DropProbabilities { get; set; }
        public ulong[] AetherShellCategoryFilter { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Keys repeat the property names, so a rename must update them too.
            return new Dictionary<string, SerializableMember>()
                     {
                         {"DropProbabilities", new SerializableMember(this, "DropProbabilities")},
                         {"AetherShellCategoryFilter", new SerializableMember(this, "AetherShellCategoryFilter")},
                     };
        }
    }
}
