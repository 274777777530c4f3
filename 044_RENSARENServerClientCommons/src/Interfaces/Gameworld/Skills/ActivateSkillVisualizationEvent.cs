/*
 * Data bag describing one skill activation for visualization: success, attacker and optional
 * defender, source and target cells, area-of-effect cells and effect feedback.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills
{
    public class ActivateSkillVisualizationEvent
    {
        public bool SkillWasSuccessful { get; set; }
        public RuntimeSkillData PresentationData { get; set; }

        public int AttackerId { get; set; }
        /// <summary>
        /// Nullable, so an activation can have no defender.
        /// </summary>
        public int? DefenderId { get; set; }

        public IntVector2D TargetGridPosition {get; set; }
        public IntVector2D SourceGridPosition { get; set; }
        /// <summary>
        /// True only when DefenderId has a value equal to AttackerId; a null DefenderId gives
        /// false.
        /// </summary>
        [Obsolete]
        public bool IsAppliedToAttacker => AttackerId == DefenderId;

        public IEffectFeedback EffectFeedback { get; set; }
        public IEnumerable<IntVector2D> AoETargetGridPositions { get; set; }
    }
}
