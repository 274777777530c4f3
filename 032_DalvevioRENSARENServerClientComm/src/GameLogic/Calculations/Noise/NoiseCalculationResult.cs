/*
 * Applies a noise to the world through the noise system and may queue a sound-wave timeline for
 * display. For gunshot and silenced gunshot noises from a non-player source, the noise position is
 * replaced by the calculation's target position, clamped onto the runtime grid. Local noises made
 * by a player agent get a timeline visualization unless the constructor flag suppresses it. The
 * visualization result is queued on the returned LogicStateResult rather than applied directly.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise
{
    public class NoiseCalculationResult : ACalculationResult {
        private readonly int mNoiseId;
        /// <summary>
        /// Not readonly because ApplyLogicStateChanges may overwrite it with the clamped target
        /// position before the noise system is told.
        /// </summary>
        private IntVector2D mNoisePosition;
        private readonly int mNoiseRadius;
        private readonly ICalculationParameters mCalculationParameters;
	    private readonly bool mIgnoreLocalSoundVisulization;
        private readonly NoiseType mNoiseType;

	    public NoiseCalculationResult(Entity target, IntVector2D noisePosition, int noiseId, NoiseType noiseType, int noiseRadius, ICalculationParameters calculationParameters, bool ignoreLocalSoundVisulization = false)
	        : base(target) {
	        mNoiseType = noiseType;
	        mNoiseId = noiseId;
	        mNoiseRadius = noiseRadius;
	        mCalculationParameters = calculationParameters;
	        mIgnoreLocalSoundVisulization = ignoreLocalSoundVisulization;

	        mNoisePosition = noisePosition;
	    }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
	        var result = new LogicStateResult {
	            Result = ControlFlowResult.Continue,
	            QueuedResults = new List<ICalculationResult>()
	        };

	        // Only these two noise ids from a non-player source take this path. All other noises
	        // keep the position given to the constructor.
	        var isNoiseForRoomEavesdroping = mNoiseId == GameLogicIDs.Noise.Gunshot || mNoiseId == GameLogicIDs.Noise.SilencedGunshot;
	        var isPlayer = mCalculationParameters.Source.IsPlayerAgent();
	        if (isNoiseForRoomEavesdroping && !isPlayer) {
                var x = mCalculationParameters.TargetPosition.X;
                var y = mCalculationParameters.TargetPosition.Y;
                // Off-grid coordinates are clamped per axis into 0..Dimensions-1. On a 20x15 grid,
                // a target of (25, -3) becomes (19, 0). An on-grid target is used unchanged, but
                // it still replaces the constructor's position.
                if (!gameworldInstance.RuntimeGrid.IsPositionOnGrid(mCalculationParameters.TargetPosition)) {
                    if (x > gameworldInstance.RuntimeGrid.Dimensions.X - 1) x = gameworldInstance.RuntimeGrid.Dimensions.X - 1;
                    if (x < 0) x = 0;

                    if (y > gameworldInstance.RuntimeGrid.Dimensions.Y - 1) y = gameworldInstance.RuntimeGrid.Dimensions.Y - 1;
                    if (y < 0) y = 0;
                }
	            mNoisePosition = new IntVector2D(x, y);
	        }

			gameworldInstance.NoiseSystem.OnNoise(Target, mNoisePosition, mNoiseType, mNoiseId, mNoiseRadius);

	        // Requires a local noise, a player-agent source and the suppress flag left false.
	        // Because the repositioning above applies only to non-players, this timeline always
	        // uses the constructor's position.
	        if (mNoiseType == NoiseType.Local && mCalculationParameters.Source.IsPlayerAgent() && !mIgnoreLocalSoundVisulization) {
	            var visualizationResult = GetNoiseVisualizationResult(gameworldInstance);
	            result.QueuedResults.Add(visualizationResult);
	        }

	        return result;
		}


        /// <summary>
        /// Converts the grid position to world coordinates and lifts it to the cell's height. It
        /// then passes radius and position as timeline variables.
        /// </summary>
        private TimelineCalculationResult GetNoiseVisualizationResult(IGameworldInstance gameworldInstance) {
			var runtimeCoords = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(mNoisePosition);
	        var stackHeight = 0.0f;
	        // Grid cells can be null. In that case the wave is drawn at height 0.
	        var runtimeCell = gameworldInstance.RuntimeGrid[mNoisePosition];
	        if (runtimeCell != null) {
				stackHeight = runtimeCell.Height;
	        }
			// The grid's 2D Y becomes the 3D Z axis, and the cell height goes into Y.
			var noisePosition = new Vector3D(runtimeCoords.X, stackHeight, runtimeCoords.Y);

	        const string timelineName = @"Timelines/General/SoundWaveTimeline";
            var variables = new Dictionary<string, object> { { "Radius", mNoiseRadius }, { "Position", noisePosition} };
	            
            return new TimelineCalculationResult(mCalculationParameters.Id, Target, null, null, mNoisePosition, mCalculationParameters.OriginalTargetPosition, null, timelineName, mCalculationParameters, null, variables);
        }
    }
}
