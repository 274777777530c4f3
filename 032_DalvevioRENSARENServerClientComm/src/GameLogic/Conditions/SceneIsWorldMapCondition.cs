/*
 * Scene-type condition that passes only when the current level is flagged as the world map, the
 * exact opposite of SceneIsBattleCondition.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class SceneIsWorldMapCondition
		: ISceneTypeCondition
	{
		private static SceneIsWorldMapCondition sInstance;
		/// <summary>
		/// Shared instance, created on first access. The class has no settings, so any instance
		/// gives the same answer.
		/// </summary>
		public static SceneIsWorldMapCondition Instance
		{
			get { return sInstance ?? (sInstance = new SceneIsWorldMapCondition()); }
		}
	
		[UsedImplicitly]
		public SceneIsWorldMapCondition()
			: base()
		{
		}

		public bool IsFulfilledBy(ActivityParameters context)
		{
			return context.GameworldInstance.LevelInformations.IsWorldMap;
		}

		public bool IsFulfilledBy(EntityCalculationParameters testee)
		{
			return testee.GameworldInstance.LevelInformations.IsWorldMap;
		}
	}
}
