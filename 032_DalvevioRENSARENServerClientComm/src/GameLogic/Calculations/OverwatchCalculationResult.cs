/*
 * Arms overwatch on the target at apply time by finding the overwatch skill among the skills of
 * its currently selected item. The area and the area flag are captured at construction and copied
 * into the new component.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class OverwatchCalculationResult : ACalculationResult
    {
        private readonly bool mIsAreaOverwatch;
        /// <summary>
        /// Stores the reference it was given, so the component built later shares the caller's
        /// sequence.
        /// </summary>
        private readonly IEnumerable<IntVector2D> mOverwatchArea;

        public OverwatchCalculationResult(Entity target, IEnumerable<IntVector2D> overwatchArea, bool isAreaOverwatch)
            : base(target)
        {
            mOverwatchArea = overwatchArea;
            mIsAreaOverwatch = isAreaOverwatch;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Takes the first skill whose static data carries the tag "Overwatch"; FirstOrDefault
            // yields 0 when none does, so 0 marks "not found".
            var skillId = Target.GetComponent<CurrentSelectedItemComponent>().Entity.GetComponent<SelectedItemSkillComponent>().Skills.FirstOrDefault(s => gameworldInstance.StaticData.GameData.Skills[s].Tags.Contains("Overwatch"));

            if (skillId != default(int))
            {
                entitySystem.AddComponent(Target, new OverwatchComponent {Permanent = false, ActivityID = skillId, Armed = true, IsAreaOverwatch = mIsAreaOverwatch, OverwatchArea = mOverwatchArea});
            }
            else
            {
                // In this case no component is added, yet the result still returns Continue.
                Logger.Default.Error($"OverwatchCalculationResult.ApplySingleStateChange(): Couldn't find overwatch skill for entity: {Target}");
            }

            return ControlFlowResult.Continue;
        }
    }
}
