/*
 * Defines the end-turn skill action that the factory chooses when an active end turn is requested.
 * The end-turn skill ID, the null trigger context and the null target entity are fixed here.
 * Position, communication target, dry runner and seeds come from the caller and pass unchanged to
 * ASingleSkillAction, which executes and dry-runs the skill.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    public class AIEndTurnActiveAction : ASingleSkillAction
    {
        /// <summary>
        /// Only the caller-supplied arguments vary between instances. The skill, context and target
        /// are the same for every object of this class.
        /// </summary>
        public AIEndTurnActiveAction(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity,
            IntVector2D gridPosition, IGameworldCommunicationTarget communicationAdapter,
            IActivitySystemDryRunner activitySystemDryRunner, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seedPackage)
            : base(entity, GameLogicIDs.Skills.AI_EndTurn, NullTriggerActivityContext.Instance,
                gridPosition, communicationAdapter, null, activitySystemDryRunner, seedPackage)
        {
        }
    }
}
