/*
 * Emits a local noise at each entity's grid position. The radius comes from the Radius expression,
 * unless the chosen entity has a status value with RadiusStatusValueId, which then replaces it.
 * The noise is appended to the shared NoiseInformation map under the local type. It is also
 * returned as a noise result carrying NoiseId and the local sound visualization flag.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SprintNoiseCalculation : ASharedEntityCalculation
	{
		[UsedImplicitly]
		public SprintNoiseCalculation()
		{
		}

		/// <summary>
		/// If the noise entity has a status value of the given <see cref="RadiusStatusValueId"/>,
		/// the status value 'is' the noise's radius.
		/// </summary>
		public int RadiusStatusValueId { get; set; } = -1;

		public int NoiseId { get; set; }

		public ACalculationExpression<int, ICalculationParameters> Radius { get; set; }

		public bool NoiseByExecutingEntity { get; set; }

		public bool IgnoreLocalSoundVisualization { get; set; }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			// Without a Radius expression no noise is produced, even if a status value could
			// supply the radius.
			if (Radius == null)
				return null;

			// The expression is evaluated first and runs even when a status value overrides its
			// result.
			var radius = Radius.Evaluate(calculationParameters);

			// The status value is read from the executing entity or from the entity itself, but
			// the noise position is always the entity's own.
			var entityForStatusValue = NoiseByExecutingEntity ? calculationParameters.ExecutingEntity : entity;

			StatusValueContainer statusValueContainer;
			StatusValue statusValue;
			// The default of -1 turns the override off. Equals compares the returned bool with
			// true. A fractional status value such as 4.7 becomes radius 4 through the int cast.
			if (RadiusStatusValueId > -1 && Equals(entityForStatusValue.TryGetComponent(out statusValueContainer), true) && statusValueContainer.TryGet(RadiusStatusValueId, out statusValue))
			{
				radius = (int)statusValue.Value;
			}

			var pos = entity.GetAgentGridPosition();
			// The list is created for the first local noise and later noises append to it, so
			// several entities in one pass add up in the map.
			if (!calculationParameters.NoiseInformation.ContainsKey(NoiseType.Local))
			{
				calculationParameters.NoiseInformation.Add(NoiseType.Local, new List<NoiseInfo> {new NoiseInfo {NoiseRange = radius, Position = pos}});
			}
			else
			{
				calculationParameters.NoiseInformation[NoiseType.Local].Add(new NoiseInfo {NoiseRange = radius, Position = pos });
			}

			return new NoiseCalculationResult(entity, pos, NoiseId, NoiseType.Local,radius, calculationParameters, IgnoreLocalSoundVisualization);
		}
	}
}
