using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    /// <summary>
    ///     Represents an effect which moves the target somewhere.
    /// </summary>
    public class ForcedMovementEffect : AnEffect, IForcedMovementEffect
    {
        #region Data members

        /// <summary>
        /// Backing fields for the IForcedMovementEffect members; the constructor sets all four.
        /// </summary>
        private IEffect<ActivityParameters> _collisionEffect;

        private IEffect<ActivityParameters> _squashEffect;

        private IEffect<ActivityParameters> _removeEffect;

        private string _forcedMovementHint;

        /// <summary>
        ///     Initializes a new instance of <see cref="ForcedMovementEffect" />.
        /// </summary>
        public ForcedMovementEffect():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.ForcedMovementEffect)
        {
            // Null effects stand in so the evaluator can apply any of the three without null
            // checks.
            SquashEffect = new NullEffect<ActivityParameters>();
            RemoveEffect = new NullEffect<ActivityParameters>();
            CollisionEffect = new NullEffect<ActivityParameters>();
            // Default hint for the resulting forced movement operations.
            ForcedMovementHint = "ForcedMovement";
        }

        #endregion

        #region EffectBase members

        /// <summary>
        ///     Represents additional members besides <see cref="EffectBase.Id"/>.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Keys must match the property names for SerializableMember binding; the three
                // effects are serialized too.
                yield return new KeyValuePair<string, SerializableMember>("CollisionEffect", new SerializableMember(this, "CollisionEffect"));
                yield return new KeyValuePair<string, SerializableMember>("SquashEffect", new SerializableMember(this, "SquashEffect"));
                yield return new KeyValuePair<string, SerializableMember>("RemoveEffect", new SerializableMember(this, "RemoveEffect"));
                yield return new KeyValuePair<string, SerializableMember>("ForcedMovementHint", new SerializableMember(this, "ForcedMovementHint"));
            }
        }

        #region IForcedMovementEffect members

        /// <summary>
        ///     Gets or sets the effect, which is applied to the agent in
        ///     its role as a target when its collision points allow a desired move, but the effect was removed.
        /// </summary>
        /// <remarks>
        ///     The effect is applied before the forced movement, but after the <see cref="SquashEffect"/>.
        /// </remarks>
        [Pure]
        public IEffect<ActivityParameters> CollisionEffect
        {
            get { return _collisionEffect; }
            set { _collisionEffect = value; }
        }

        /// <summary>
        ///     Gets or sets the effect, which is applied when the target is stuck,
        ///     but the effect is removed anyway.
        /// </summary>
        /// <remarks>
        ///     The effect is applied before the forced movement, but after the <see cref="RemoveEffect"/>.
        /// </remarks>
        [Pure]
        public IEffect<ActivityParameters> SquashEffect
        {
            get { return _squashEffect; }
            set { _squashEffect = value; }
        }

        /// <summary>
        ///     Gets or sets the effect, which is applied when the target is stuck,
        ///     the effect is removed anyway and also when the <see cref="SquashEffect"/> is not applicable
        ///     either.
        /// </summary>
        /// <remarks>
        ///     The effect is applied before the forced movement.
        /// </remarks>
        [Pure]
        public IEffect<ActivityParameters> RemoveEffect
        {
            get { return _removeEffect; }
            set { _removeEffect = value; }
        }

        /// <summary>
        ///     Gets or sets a hint which should be used for the resulting forced movement operations.
        /// </summary>
        public string ForcedMovementHint
        {
            get { return _forcedMovementHint; }
            set { _forcedMovementHint = value; }
        }

        #endregion

        #endregion

        #region AnEffect members

        /// <summary>
        ///     Applies the forced movement effect to the target.
        /// </summary>
        /// <param name="context"></param>
        public override void ApplyTo(ActivityParameters context)
        {
            // SingleComponent expects the workspace to already hold exactly one
            // ForcedMovementResult before this effect runs.
            var result = context.Workspace.SingleComponent<ForcedMovementResult>();
            // The evaluator decides which of the collision, squash and remove effects to apply and
            // in what order, based on the result.
            context.GameworldInstance.ForcedMovementResultEvaluator.ApplyEffects(this, result, context);
        }

        #endregion
    }
}
