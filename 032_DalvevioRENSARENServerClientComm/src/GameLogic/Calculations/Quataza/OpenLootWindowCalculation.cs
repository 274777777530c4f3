/*
 * Turns a loot interaction on a target into one of two results. A target that has health and
 * consciousness states and is not a player agent gets a multi-loot result holding a one-item list
 * of just that target. Every other target gets a single loot-window result. That single result
 * stamps the gameworld instance with the current Unity time when its logic changes apply, and
 * later builds its loot window visualization from the source and the target.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using UnityEngine;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class OpenLootWindowCalculation : AnEntityCalculation
    {
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            Entity lootable = parameters.Target;
            // Note the argument order: the multi-loot result takes the source first, while the
            // single result takes the target and then the source.
            if (lootable.HasHealthAndConsciousnessStates() && !lootable.IsPlayerAgent())
                parameters.ResultBuilder.AddEntityResult(parameters.Target, new OpenMultiLootWindowCalculationResult(parameters.Source, new List<Entity>() { lootable }));
            else
                parameters.ResultBuilder.AddEntityResult(parameters.Target, new OpenLootWindowCalculationResult(parameters.Target, parameters.Source));
        }
    }

    public class OpenLootWindowCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        public OpenLootWindowCalculationResult(Entity target, Entity source) : base(target)
        {
            mSource = source;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.LootWindowOpenTime = Time.time;
            
            return base.ApplyLogicStateChanges(entitySystem, gameworldInstance);
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateLootWindow(mSource, Target);
        }
    }
}
