/*
 * Describes a critical hit by id and name, with health and stamina damage amounts plus lists of
 * affliction ids, status effect ids and activities to apply.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class CriticalHit
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public float HealthDamage { get; set; }
        public float StaminaDamage { get; set; }

        /// <summary>
        /// All three lists start empty, so readers can iterate them without null checks unless a
        /// setter replaces them with null.
        /// </summary>
        public List<int> Afflictions { get; set; } = new List<int>();
        public List<int> StatusEffects { get; set; } = new List<int>();
        public List<Activity> Activities { get; set; } = new List<Activity>();

        [UsedImplicitly]
        public CriticalHit()
        {
        }
    }
}
