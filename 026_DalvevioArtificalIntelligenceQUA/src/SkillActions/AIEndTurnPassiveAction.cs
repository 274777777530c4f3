/*
 * Defines the end-turn skill action the factory uses when active is false, and for meta end-turn
 * actions, which pass IntVector2D.Zero as the position. The skill ID, the null trigger context and
 * the null target entity are fixed here. The remaining arguments pass unchanged to
 * ASingleSkillAction.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    public class AIEndTurnPassiveAction : ASingleSkillAction
    {
        /// <summary>
        /// Position, communication target, dry runner and seeds come from the caller. The skill,
        /// context and target are the same for every object of this class.
        /// </summary>
        public AIEndTurnPassiveAction(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity,
            IntVector2D gridPosition, IGameworldCommunicationTarget communicationAdapter,
            IActivitySystemDryRunner activitySystemDryRunner, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seedPackage)
            : base(entity, GameLogicIDs.Skills.AI_EndTurn, NullTriggerActivityContext.Instance,
                gridPosition, communicationAdapter, null, activitySystemDryRunner, seedPackage)
        {
        }
    }
}
