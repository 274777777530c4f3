/*
 * Defines a serializable activity with an aether-shell flag, and a container that looks up
 * activities across three groups: aether shells, character skills and ship skills. Lookups by id
 * go through the groups one after another and return the first match. Both types give JSON
 * serialization a map from member names to members.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public class EnyActivity : Dalvevio.GameLogic.Framework.Activity<ActivityParameters>
    {
        public bool IsAetherShell { get; set; }

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Each entry pairs a serialized name with a getter and a setter. IsAetherShell is
            // registered as object and cast back when set, so a value that is not a boxed bool
            // throws InvalidCastException during deserialization.
            return new MemberMapBuilder<EnyActivity>(this)
                .UlongEntry("Id", a => a.Id, (a, v) => a.Id = v)
                .Entry("PreCalculation", a => a.PreCalculation, (a, v) => a.PreCalculation = v)
                .Entry("Calculation", o => o.Calculation, (o, v) => o.Calculation = v)
                .Entry("Cost", o => o.Cost, (o, v) => o.Cost = v)
                .Entry("Condition", o => o.Condition, (o, v) => o.Condition = v)
                .Entry("Effect", o => o.Effect, (o, v) => o.Effect = v)
                .Entry<object>("IsAetherShell", o => o.IsAetherShell, (o, v) => o.IsAetherShell = (bool)v)
                .Build();
        }

    }

    public class EnyActivityContainer : IEnyActivityContainer, IJsonSerializableObject
    {
        [UsedImplicitlyAttribute]
        public ActivityContainer AetherShells { get; set; }

        [UsedImplicitlyAttribute]
        public ActivityContainer CharacterSkills { get; set; }

        [UsedImplicitlyAttribute]
        public ActivityContainer ShipSkills { get; set; }

        /// <summary>
        /// Groups are checked in the order character skills, aether shells, ship skills. If an id
        /// is present in more than one group, the character skill wins. An id found in no group
        /// throws ArgumentException rather than returning null.
        /// </summary>
        public EnyActivity GetById(ulong id)
        {
            if (CharacterSkills.DoesContain(id))
                return CharacterSkills[id];

            if (AetherShells.DoesContain(id))
                return AetherShells[id];

            if (ShipSkills.DoesContain(id))
                return ShipSkills[id];

            throw new ArgumentException(string.Format("Unknown activity id: '{0}'", id));
        }

        /// <summary>
        /// Gives the same yes or no answer as GetById would, without throwing. Callers can check
        /// with this first before using the indexer.
        /// </summary>
        public bool DoesContain(ulong id)
        {
            return AetherShells.DoesContain(id) || CharacterSkills.DoesContain(id) || ShipSkills.DoesContain(id);
        }

        /// <summary>
        /// Delegates to GetById, so an unknown id throws here too.
        /// </summary>
        public EnyActivity this[ulong id]
        {
            get { return GetById(id); }
        }

        #region JSON serialization

        /// <summary>
        /// Keys must match the property names, because each SerializableMember is bound by name to
        /// this instance.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var memberMap = new Dictionary<string, SerializableMember>
            {
                {
                    "AetherShells", new SerializableMember(this, "AetherShells")
                },
                {
                    "CharacterSkills", new SerializableMember(this, "CharacterSkills")
                },
                {
                    "ShipSkills", new SerializableMember(this, "ShipSkills")
                }
            };

            return memberMap;
        }

        #endregion
    }
}
