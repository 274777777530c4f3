/*
 * Groups several small target-side calculations and results. The look-at calculation points the
 * target toward the source. The area-of-effect tick checks a target for expired effect tiles and
 * later visualizes them. The tile visibility result either writes a list of tile modifications
 * into the target's tile visibility component or restores its height. The results shown here all
 * continue control flow, and the visibility result does so even when the target lacks a tile
 * visibility component.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    public class TargetLookAtSourceCalculation : AnEntityCalculation
    {
        public bool DoNotUpdatePerception { get; set; }

        [UsedImplicitly]
        public TargetLookAtSourceCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            var sourcePosition = parameters.SourceWorkspace.ModifiedSourcePosition;
            // A modified source position takes priority over where the source stands. If it is (4,
            // 2), the target faces (4, 2) whatever the source's own grid position.
            IntVector2D sourcePos = sourcePosition.HasValue ? sourcePosition.GetValueOrDefault() : parameters.Source.GetAgentGridPosition();
            // DoNotUpdatePerception is passed through unchanged to the look-at result.
            var calculationResult = new LookAtPositionCalculationResult(parameters.Target, sourcePos, DoNotUpdatePerception);
            parameters.ResultBuilder.AddEntityResult(parameters.Target, calculationResult);
        }
    }

    public class TickAreaOfEffectCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new TickAreaOfEffectCalculationResult(entity, calculationParameters.RandomNumberGenerator);
        }
    }

    public class TickAreaOfEffectCalculationResult : ACalculationResult
    {
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        private List<TileEffect> mExpiredAreaOfEffectTiles;

        public TickAreaOfEffectCalculationResult(Entity target, IRandomNumberGenerator randomNumberGenerator) : base(target)
        {
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The expired tiles are kept for CreateVisualizationItem, so this must run before the
            // visualization is built.
            mExpiredAreaOfEffectTiles = gameworldInstance.AreaOfEffectSystem.CheckExpiredAreaOfEffectTiles(Target);
            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            AreaOfEffectComponent aoeComponent;
            // Without an AreaOfEffectComponent no visualization is made, even if expired tiles
            // were found.
            if (!Target.TryGetComponent(out aoeComponent))
            {
                return null;
            }

            return visualizationItemFactory.CreateAoETilesExpiredVisualizationItem(Target,
                mExpiredAreaOfEffectTiles);
        }
    }

    public class TileVisbilityModificationCalculationResult : ACalculationResult
    {
        private readonly TileVisibilityOperation mOperation;
        private readonly List<VisibilityTile> mTiles;

        public TileVisbilityModificationCalculationResult(Entity target, List<VisibilityTile> tiles, TileVisibilityOperation op) : base(target)
        {
            mTiles = tiles;
            mOperation = op;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            TileVisibilityComponent tileVisibility;
            if (Target.TryGetComponent(out tileVisibility))
            {
                // Set with a null list changes nothing, and Restore ignores mTiles entirely.
                if (mOperation == TileVisibilityOperation.Set && mTiles != null)
                {
                    foreach (var visibilityTile in mTiles)
                    {
                        tileVisibility.SetTileModifications(visibilityTile);
                    }
                }
                else if (mOperation == TileVisibilityOperation.Restore)
                {
                    // Restore goes through RestoreHeight on the component and uses no per-tile
                    // data.
                    tileVisibility.RestoreHeight();
                }
            }


            return LogicStateResult.Continue;
        }

        /// <summary>
        /// Selects between writing the given tile modifications and restoring the component's
        /// height.
        /// </summary>
        public enum TileVisibilityOperation
        {
            Set,
            Restore
        }
    }
}
