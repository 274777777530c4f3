/*
 * Maps dynamic window IDs to factories that each build a scene logic object around a given logic
 * root. The table is filled once in the constructor and is not changed afterwards in this class.
 * Get looks up an ID and calls its factory, so every call returns a newly constructed scene. An
 * unknown ID raises an exception instead of returning null.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using GameLogicIDs = RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;

namespace RENSAREN.Client.UserInterface
{
	public class DynamicWindowLookup : IDynamicWindowLookup
	{
		/// <summary>
		/// Keys are window IDs; each value takes the logic root and constructs the matching scene.
		/// </summary>
		private readonly IDictionary<ulong, Func<ILogicRoot, IDynamicWindowScene>> mDictionary;

		public DynamicWindowLookup()
		{
			// Keys are compared with the AotCompatibleComparer passed here rather than the default
			// comparer. The collection initializer adds each pair through Add, so a repeated key
			// would throw an ArgumentException when the lookup is constructed. Supporting a new
			// window means adding an entry to this table.
			mDictionary = new Dictionary<ulong, Func<ILogicRoot, IDynamicWindowScene>>(new AotCompatibleComparer<ulong>())
			{
				{
					1376267ul,
					logicRoot => new UserInterface.Conversation01Scene.Conversation01SceneLogic(logicRoot)
				},
				{
					1376266ul,
					logicRoot => new UserInterface.TutorialChatBubbleScene.TutorialChatBubbleSceneLogic(logicRoot)
				},
				{
					1376273ul,
					logicRoot => new UserInterface.TutorialChatBubbleRightScene.TutorialChatBubbleRightSceneLogic(logicRoot)
				},
				{
					1376268ul,
					logicRoot => new UserInterface.Comic01Scene.Comic01SceneLogic(logicRoot)
				},
				{
					1376271ul,
					logicRoot => new UserInterface.Comic02Scene.Comic02SceneLogic(logicRoot)
				},
				{
					1376361ul,
					logicRoot => new UserInterface.TutorialArrowEnemyShipScene.TutorialArrowEnemyShipSceneLogic(logicRoot)
				},
				{
					1376356ul,
					logicRoot => new UserInterface.TutorialArrowScene.TutorialArrowSceneLogic(logicRoot)
				},
				{
					1376360ul,
					logicRoot => new UserInterface.TutorialArrowShell01Scene.TutorialArrowShell01SceneLogic(logicRoot)
				},
				{
					1376362ul,
					logicRoot => new UserInterface.TutorialArrowShell01Scene.TutorialArrowShell01SceneLogic(logicRoot)
				},
				{
					1376358ul,
					logicRoot => new UserInterface.TutorialArrowShowChampionAetherScene.TutorialArrowShowChampionAetherSceneLogic(logicRoot)
				},
				{
					1376357ul,
					logicRoot => new UserInterface.TutorialArrowSuperSkillScene.TutorialArrowSuperSkillSceneLogic(logicRoot)
				},
				{
					1376359ul,
					logicRoot => new UserInterface.TutorialArrowShowTurnSequenceScene.TutorialArrowShowTurnSequenceSceneLogic(logicRoot)
				},
				{
					1376363ul,
					logicRoot => new UserInterface.TutorialArrowMoveCameraScene.TutorialArrowMoveCameraSceneLogic(logicRoot)
				},
				{
					1376272ul,
					logicRoot => new UserInterface.UnlockWindowScene.UnlockWindowSceneLogic(logicRoot)
				},
				{
					1376364ul,
					logicRoot => new UserInterface.TutorialArrowShowShipAetherScene.TutorialArrowShowShipAetherSceneLogic(logicRoot)
				},
				{
					1381257ul,
					logicRoot => new UserInterface.TutorialArrowBuyHCScene.TutorialArrowBuyHCSceneLogic(logicRoot)
				},
				{
					1381256ul,
					logicRoot => new UserInterface.TutorialArrowShellCategoryScene.TutorialArrowShellCategorySceneLogic(logicRoot)
				},
				{
					1381258ul,
					logicRoot => new UserInterface.TutorialArrowMainGoalScene.TutorialArrowMainGoalSceneLogic(logicRoot)
				},
				{
					1376365ul,
					logicRoot => new UserInterface.TutorialArrowUltiSkillScene.TutorialArrowUltiSkillSceneLogic(logicRoot)
				},
				{
					1376274ul,
					logicRoot => new UserInterface.ChampionNameScene.ChampionNameSceneLogic(logicRoot)
				},
				{
					1376275ul,
					logicRoot => new UserInterface.TrophyScene.TrophySceneLogic(logicRoot)
				},
				{
					1376366ul,
					logicRoot => new UserInterface.TutorialArrowPlayerProfileScene.TutorialArrowPlayerProfileSceneLogic(logicRoot)
				},
				{
					1376276ul,
					logicRoot => new UserInterface.EulaScene.EulaSceneLogic(logicRoot)
				}
			};
		}

		/// <summary>
		/// Returns a new scene for windowId built on logicRoot, or throws if the ID has no entry.
		/// </summary>
		public IDynamicWindowScene Get(ulong windowId, ILogicRoot logicRoot)
		{
			// TryGetValue leaves factory null when the key is missing, so the null check below
			// covers unknown IDs.
			mDictionary.TryGetValue(windowId, out var factory);
			if (factory == null)
			{
				// The message formats the ID with IdToString against GameLogicIDs.DynamicWindowIds
				// instead of printing the raw number.
				throw new InvalidOperationException($"Type with ID {windowId.IdToString(typeof(GameLogicIDs.DynamicWindowIds))} is not found in the {nameof(DynamicWindowLookup)}! Make sure to use GameLogicIDs.DynamicWindowIds.xxx to request a dynamic window!");
			}

			// The factory runs on every call, so repeated calls with the same ID produce separate
			// scene instances.
			return factory(logicRoot);
		}
	}
}
