/*
 * Applies a looting flag to the game world instance instead of the target entity and timestamps
 * the change. ApplyLogicStateChanges sets IsLooting, stores the current local time in ticks as
 * LootStart when looting begins or as LootEnd when it stops, and then returns whatever the base
 * implementation returns.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using System.Diagnostics.CodeAnalysis;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetLootingCalculationResult : ACalculationResult
    {
        private readonly bool mIsLooting;




        public SetLootingCalculationResult(Entity entity, bool isLooting) 
                : base(entity)
        {
            mIsLooting = isLooting;
        }

        #region Overrides of CalculationResult


        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Overwrites the flag even if it already has the same value, so a repeated start also
            // resets LootStart.
            gameworldInstance.IsLooting = mIsLooting;

            if (mIsLooting)
            {
                // DateTime.Now.Ticks counts 100-nanosecond intervals of local time; only one of
                // the two timestamps is written per call, so the other keeps its earlier value.
                gameworldInstance.LootStart = DateTime.Now.Ticks;
            }
            else
            {
                gameworldInstance.LootEnd = DateTime.Now.Ticks;
            }

            return base.ApplyLogicStateChanges(entitySystem, gameworldInstance);
        }

        #endregion
    }
}
