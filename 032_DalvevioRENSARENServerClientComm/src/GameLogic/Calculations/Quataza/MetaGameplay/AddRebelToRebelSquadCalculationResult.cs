/*
 * Adds one rebel to a single squad. Applying it calls AddRebelToRebelSquad on the target with the
 * stored template id, and the result always returns Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class AddRebelToRebelSquadCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Resolved once by the calculation and handed in, so applying the result needs no further
        /// lookup.
        /// </summary>
        private readonly IRebelSupportSystem mRebelSupportSystem;
        private int mTemplateID; //given from calculation
        
        public AddRebelToRebelSquadCalculationResult(Entity target, int templateID, IRebelSupportSystem rebelSupportSystem) : base(target)
        {
            mRebelSupportSystem = rebelSupportSystem;
            mTemplateID = templateID;
        }

        #region Overrides of ACalculationResult

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            mRebelSupportSystem.AddRebelToRebelSquad(Target, mTemplateID);
            return LogicStateResult.Continue;
        }

        #endregion
    }
}
