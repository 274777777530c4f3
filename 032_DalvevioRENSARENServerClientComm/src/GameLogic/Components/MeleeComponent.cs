using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Entities with this component can attack in melee. The limits say how far the target's cell
    /// may lie above or below the attacker's cell for each attack height.
    /// </summary>
    public class MeleeComponent : IInstantiableComponent
    {
        /// <summary>
        /// Height differences up to this, either way, count as the same level.
        /// </summary>
        public float MaxSameHeightDifference { get; set; } = 0.5f;

        /// <summary>
        /// The highest a target may stand above the attacker.
        /// </summary>
        public float MaxUpHeightDifference { get; set; } = 2f;

        /// <summary>
        /// The deepest a target may stand below the attacker.
        /// </summary>
        public float MaxDownHeightDifference { get; set; } = 2f;

        [UsedImplicitly]
        public MeleeComponent()
        { }

        /// <summary>
        /// heightDifference is the target's cell height less the attacker's. None when the target
        /// is out of reach above or below.
        /// </summary>
        public MeleeAttackHeight GetAttackType(float heightDifference)
        {
            if (Math.Abs(heightDifference) <= MaxSameHeightDifference)
            {
                return MeleeAttackHeight.Same;
            }

            if (heightDifference > 0f)
            {
                return heightDifference <= MaxUpHeightDifference ? MeleeAttackHeight.Up : MeleeAttackHeight.None;
            }

            return -heightDifference <= MaxDownHeightDifference ? MeleeAttackHeight.Down : MeleeAttackHeight.None;
        }

        public object Instantiate()
        {
            return new MeleeComponent
            {
                MaxSameHeightDifference = MaxSameHeightDifference,
                MaxUpHeightDifference = MaxUpHeightDifference,
                MaxDownHeightDifference = MaxDownHeightDifference
            };
        }
    }
}
