/*
 * Carries the arguments of one skill activation, so a list can go to
 * IMissionCommands.ActivateSkills.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Mission
{
    public struct SkillParameter
    {
        public Activity Skill;
        public ITriggerActivityContext ActivityContext;
        public Entity SourceEntity;
        public IntVector2D TargetPosition;
        public Entity TargetEntity;
        public Entity ExecutingEntity;
        /// <summary>
        /// The default of 0 matches the default targetAreaId of the single-skill ActivateSkill
        /// overloads.
        /// </summary>
        public int TargetAreaId;
    }
}
