/*
 * Holds the starting values a new account begins with (Elo scores for player and AI, soft and hard
 * currency, experience, level, experience required, and a save-point trigger) and exposes them to
 * JSON serialization through a member map built on demand.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class StaticAccountData : IJsonSerializableObject
    {
        public int StartingEloScore { get; set; }
        public int StartingAiEloScore { get; set; }
        public int StartingSoftCurrencyValue { get; set; }
        public int StartingExperience { get; set; }
        public int StartingLevel { get; set; }
        public int StartingExperienceRequired { get; set; }
        public int StartHardCurrencyValue { get; set; }
        public int InitialSavePointTrigger { get; set; }

        /// <summary>
        /// Builds a new dictionary on each call. Each key is the same string as the property name
        /// handed to its SerializableMember, so a renamed or added property needs its entry changed
        /// here too.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                   {
                       { "StartingEloScore", new SerializableMember(this, "StartingEloScore") },
                       { "StartingAiEloScore", new SerializableMember(this, "StartingAiEloScore") },
                       { "StartingSoftCurrencyValue", new SerializableMember(this, "StartingSoftCurrencyValue") },
                       { "StartingExperience", new SerializableMember(this, "StartingExperience") },
                       { "StartingExperienceRequired", new SerializableMember(this, "StartingExperienceRequired") },
                       { "StartingLevel", new SerializableMember(this, "StartingLevel") },
                       { "StartHardCurrencyValue", new SerializableMember(this, "StartHardCurrencyValue") },
                       { "InitialSavePointTrigger", new SerializableMember(this, "InitialSavePointTrigger") }
                   };
        }
    }
}
