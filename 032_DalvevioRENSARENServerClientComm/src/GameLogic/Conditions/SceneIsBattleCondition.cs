/*
 * Scene-type condition that passes on any level not flagged as the world map, for both activity
 * and entity parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class SceneIsBattleCondition
		: ISceneTypeCondition
	{
		private static SceneIsBattleCondition sInstance;
		/// <summary>
		/// Lazily creates one shared instance on first access. The public constructor still allows
		/// separate instances, which give the same answer because the class holds no settings.
		/// </summary>
		public static SceneIsBattleCondition Instance
		{
			get { return sInstance ?? (sInstance = new SceneIsBattleCondition()); }
		}

		[UsedImplicitly]
		public SceneIsBattleCondition()
			: base()
		{
		}

		public bool IsFulfilledBy(ActivityParameters context)
		{
			return !context.GameworldInstance.LevelInformations.IsWorldMap;
		}

		public bool IsFulfilledBy(EntityCalculationParameters testee)
		{
			return !testee.GameworldInstance.LevelInformations.IsWorldMap;
		}
	}
}
