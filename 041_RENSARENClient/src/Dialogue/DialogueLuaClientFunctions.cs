/*
 * Exposes client-side functions to dialogue Lua scripts. The constructor registers eight public
 * methods with Lua through reflection, each under its name with a "Jan" prefix, and Dispose
 * unregisters them again. Most of these functions query the gameworld for entities whose
 * GameplayPropertiesComponent CharacterId equals the given id, look up each one's visual entity in
 * the registry, and change its animator parameters or look direction; entities without a visual
 * are skipped. The alert functions translate a key and show it through the gameworld's dialogue
 * system.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Multiplayer;

using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.Reflection;
using PixelCrushers.DialogueSystem;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Dialogue
{

	/// <summary>
	/// Implementation of a Lua dialogue API
	/// </summary>
	public class DialogueLuaClientFunctions : IDialogueLuaFunctions, IDisposable
	{
		readonly IGameworldInstance mGameWorld;
		readonly IVisualEntityRegistry mEntityRegistry;
		readonly IMultiplayerManager mContextMultiplayerManager;
		/// <summary>
		/// Holds the prefixed Lua names exactly as registered, so Dispose removes these names and
		/// no others.
		/// </summary>
		readonly List<string> mRegisteredFunctions = new List<string>();

		public DialogueLuaClientFunctions(IGameworldInstance instance, IVisualEntityRegistry entityRegistry, IMultiplayerManager contextMultiplayerManager)
		{
			mGameWorld = instance;
			mEntityRegistry = entityRegistry;
			mContextMultiplayerManager = contextMultiplayerManager;
			// Each string must name a public, non-overloaded method of this class: Type.GetMethod
			// returns null for an unknown name, and then reading IsStatic throws.
			RegisterMethod("StartSpecialIdle");
			RegisterMethod("StopSpecialIdle");
			RegisterMethod("StartSkill");
			RegisterMethod("StopSkill");
			RegisterMethod("RestoreLogicViewDirection");
			RegisterMethod("LookAt");
			RegisterMethod("PlayerTurnAlert");
			RegisterMethod("ShowAlert");		
		}

		/// <summary>
		/// Clearing the list after unregistering makes a second Dispose call do nothing.
		/// </summary>
		public void Dispose()
		{
			foreach (var name in mRegisteredFunctions)
				Lua.UnregisterFunction(name);
			mRegisteredFunctions.Clear();
		}

		void RegisterMethod(string methodName)
		{
			// For example "StartSkill" becomes the Lua function "JanStartSkill".
			var funcName = "Jan" + methodName;
			var method = typeof(DialogueLuaClientFunctions).GetMethod(methodName);
			// Static methods are registered without a target; instance methods are bound to this
			// object so they reach its fields.
			Lua.RegisterFunction(funcName, method.IsStatic ? null : this, method);
			mRegisteredFunctions.Add(funcName);
		}

		
        public void ShowAlert(string text)
        {
            mGameWorld.MetaSystemsContext.DialogueSystem.ShowAlert(
                mGameWorld,
                LocalizationManager.Translate(text));
        }

		/// <summary>
		/// Has an effect only in a multiplayer game; with a null manager or in single-player
		/// nothing is shown.
		/// </summary>
		public void PlayerTurnAlert(float number)
        {
           if (mContextMultiplayerManager != null && mContextMultiplayerManager.IsMultiplayerGame)
            {            
                // Lua numbers arrive as float and the cast truncates, so 2.0 and 2.7 both select
                // the Player2 text, while 1, 3 or 0 select the Player1 text.
                int number2 = (int)number;
                if (number2 == 2)
                    mGameWorld.MetaSystemsContext.DialogueSystem.ShowAlert(
                        mGameWorld,
                        LocalizationManager.Translate("PlayerReady.Player2"));
                else
                    mGameWorld.MetaSystemsContext.DialogueSystem.ShowAlert(
                        mGameWorld,
                        LocalizationManager.Translate("PlayerReady.Player1"));

            }
        }
		/// <summary>
		/// Every entity whose CharacterId matches is affected, not just the first. The float id is
		/// truncated, so 3.9 sets SpecialIdleID to 3, and the enforce flag is then switched on.
		/// </summary>
		public void StartSpecialIdle(string spawnPointId, float id)
		{
			foreach (var entity in mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId)
			)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeInt(AnimatorParameters.SpecialIdleID, (int)id));
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeBool(AnimatorParameters.EnforceSpecialIdle, true));
				}
			}
		}

		/// <summary>
		/// Undoes StartSpecialIdle by resetting SpecialIdleID to 0 and clearing the enforce flag.
		/// </summary>
		public void StopSpecialIdle(string spawnPointId)
		{
			foreach (var entity in mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId)
			)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeInt(AnimatorParameters.SpecialIdleID, 0));
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeBool(AnimatorParameters.EnforceSpecialIdle, false));
				}
			}
		}

		/// <summary>
		/// The skill id is applied before the Execute trigger is fired; the id is truncated, so 4.5
		/// becomes 4.
		/// </summary>
		public void StartSkill(string spawnPointId, float id)
		{
			foreach (var entity in mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId)
			)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeInt(AnimatorParameters.SkillAnimationID, (int)id));
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeTrigger(AnimatorParameters.Execute));
				}
			}
		}

		/// <summary>
		/// Only resets SkillAnimationID to 0; no trigger is fired.
		/// </summary>
		public void StopSkill(string spawnPointId)
		{
			foreach (var entity in mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId)
			)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					visualEntity.CharacterController.AnimatorController.ApplyChange(new AnimatorParameterChangeInt(AnimatorParameters.SkillAnimationID, 0));
				}
			}
		}

		/// <summary>
		/// The trigger is resolved before any entity is touched: when the id is unknown, an error
		/// is logged and no look direction changes.
		/// </summary>
		public void LookAt(string spawnPointId, string triggerId)
		{
			var query = mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId);
			SpawnPreviewInformation spawnInfo;
			if (!mGameWorld.EnvironmentEntity.GetComponent<ITriggerPositionComponent>().TryGet(triggerId, out spawnInfo))
			{
				Logger.Default.Error($"{nameof(LookAt)}(): Couldn't find trigger id '{triggerId}'"); return;
			}

			var targetPos = spawnInfo.CenterOfGravity;
			foreach (var entity in query)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					var myPos = visualEntity.WorldPosition.ToVector2D();
					// The new direction is the raw target-minus-own vector and is not normalized;
					// for a target at (5, 2) and an entity at (1, 2) it is (4, 0).
					visualEntity.LookDirection = targetPos - myPos;
				}
			}
		}

		/// <summary>
		/// Sets the visual look direction back to the direction held by the entity's logic agent,
		/// undoing what LookAt set.
		/// </summary>
		public void RestoreLogicViewDirection(string spawnPointId)
		{
			foreach (var entity in mGameWorld.MetaSystemsContext.EntitySystem.Query(e =>
				e.TryGetComponent<GameplayPropertiesComponent>(out var charConfigComponent) && charConfigComponent.CharacterId == spawnPointId)
			)
			{
				if (mEntityRegistry.TryGet<IVisualEntity>(entity.Id, out var visualEntity))
				{
					visualEntity.LookDirection = entity.GetAgentViewDirection().ToVector2D();
				}
			}
		}
	}
}
