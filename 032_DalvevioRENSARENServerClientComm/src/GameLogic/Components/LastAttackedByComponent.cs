/*
 * Remembers the most recent attack on an entity: the attacker, its position, its weapon and
 * whether it was a stealth kill, all saved. Reset returns these to empty values, and Instantiate
 * copies them into a new component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class LastAttackedByComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        [fsIgnore]
        public Entity LastAttacker { get; set; }

        /// <summary>
        /// Excluded from FullSerializer; the position is serialized only through the
        /// SerializableIntVector2 wrapper below, which converts to and from this value.
        /// </summary>
        [IncludeInSavegame]
        [fsIgnore]
        public IntVector2D LastAttackersPositionInternal { get; set; }

        [IncludeInSavegame]
        public SerializableIntVector2 LastAttackersPosition
        {
            get { return LastAttackersPositionInternal; }
            set { LastAttackersPositionInternal = value; }
        }

        [IncludeInSavegame]
        [fsIgnore]
        public Entity LastAttackersWeapon { get; set; }

        [IncludeInSavegame]
        [fsIgnore]
        public bool IsStealthKill { get; set; }

        [UsedImplicitly]
        public LastAttackedByComponent()
        {
        }

        public object Instantiate()
        {
            // Entities are copied as references, so the copy points to the same attacker and
            // weapon entities.
            return new LastAttackedByComponent
            {
                LastAttacker = LastAttacker,
                LastAttackersPosition = LastAttackersPosition,
                LastAttackersWeapon = LastAttackersWeapon,
                IsStealthKill = IsStealthKill
            };
        }

        public void Reset()
        {
            LastAttacker = null;
            // Goes through the wrapper property, which converts IntVector2D.Zero back into the
            // stored position.
            LastAttackersPosition = IntVector2D.Zero;
            LastAttackersWeapon = null;
            IsStealthKill = false;
        }
    }
}
