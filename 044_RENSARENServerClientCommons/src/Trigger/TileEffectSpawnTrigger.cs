/*
 * A one-shot trigger that places a tile effect on the map when its event fires. Execute does three
 * things at one grid position. It registers a tile trigger, built by the gameworld's trigger
 * factory, with the gameworld controller. It asks the presentation system to show the tile. It
 * records a status effect on the game grid, built from the tile effect's flags.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger
{
    public class TileEffectSpawnTrigger : AOneShotTrigger
    {
        private readonly IntVector2D mPosition;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly Interfaces.Gameworld.TileEffect mTileEffect;
        private readonly IGameworldController mGameworldController;

        public TileEffectSpawnTrigger(ITriggerEvent triggerEvent, IntVector2D position,
            IGameworldInstance gameworldInstance,
            Interfaces.Gameworld.TileEffect tileEffect, IGameworldController gameworldController) : base(triggerEvent)
        {
            mPosition = position;
            mGameworldInstance = gameworldInstance;
            mTileEffect = tileEffect;
            mGameworldController = gameworldController;
        }

        /// <summary>
        /// Reports Mission scope, so the trigger system only consumes it when the scope passed to
        /// the consume call accepts Mission through ShouldBeConsumed.
        /// </summary>
        public override ITriggerScope Scope
        {
            get { return TriggerScope.Mission; }
        }

        protected override void Execute(Timeslice result)
        {
            mGameworldController.AddTrigger(mGameworldController.Gameworld.TriggerFactory.CreateTileTrigger(mPosition, mTileEffect));
            mGameworldInstance.GameworldPresentationSystem.SpawnTile(mPosition, mTileEffect);

            // Copies the tile effect's flags one to one into the grid status effect; the tile
            // effect's IsPositive value becomes IsBeneficial.
            var tileStatusEffect = new Gameworld.Map.TileStatusEffectBuilder()
                .IsStopper(mTileEffect.IsStopper)
                .IsWalkable(mTileEffect.IsWalkable)
                .CoverType(mTileEffect.CoverType)
                .RemovesTarget(mTileEffect.RemovesTarget)
                .IsBeneficial(mTileEffect.IsPositive)
                .Build();

            mGameworldInstance.MapRepresentation.GameGrid.AddTileStatusEffect(mPosition, tileStatusEffect);
        }
    }
}
