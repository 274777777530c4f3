/*
 * Acts as both a calculation and its own result. ApplyTo captures a guid, a prefab path and the
 * target position into fields, then adds this same instance as a source result. Later,
 * CreateVisualizationItem builds the visual object from those fields, while ApplyLogicStateChanges
 * changes no logic state. ApplyTo must therefore run before CreateVisualizationItem, and a second
 * ApplyTo on the same instance overwrites the values captured earlier.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using RENSAREN.Core.Compatibility.Guid;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SpawnGameObjectSourceCalculation : ASourceCalculation, ICalculationResult
	{
		[UsedImplicitly]
		public string PrefabPath { get; set; }

		#region Logic Calculation
		/// <summary>
		/// These fields are filled by ApplyTo and read by CreateVisualizationItem.
		/// </summary>
		private string mGuid;
		private string mPrefabPath;
		private IntVector2D mTargetPosition;

		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return ContextEntries.GUID;
				yield return ContextEntries.PrefabPath;
			}
		}

		[UsedImplicitly]
		public SpawnGameObjectSourceCalculation()
		{
		}

		/// <summary>
		/// Spawning only a visual object leaves the logic state untouched.
		/// </summary>
		public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			return LogicStateResult.Continue;
		}

		public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateVisualGameObjectVisualizationItem(mGuid, mPrefabPath, mTargetPosition);
		}
		#endregion // Logic Calculation

		public override void ApplyTo(ActivityParameters activityContext)
		{
			// If the GUID context entry is null, a fresh guid is generated for the object.
			mGuid = activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.GUID) ?? AGuidProvider.Current.NewGuid().ToString();
			// A configured PrefabPath is kept, so the context entry is only read when none is set.
			mPrefabPath = PrefabPath ?? activityContext.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.PrefabPath);
			// Captured now, because the factory call reads only this field and not the activity
			// context.
			mTargetPosition = activityContext.TargetPosition;
			activityContext.ResultBuilder.AddSourceResult(this);
		}
	}
}
