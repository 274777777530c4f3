/*
 * Presents a world entity through the character-oriented visual entity interfaces, backed by a
 * Unity entity controller. The constructor links the controller back to this view, names its
 * GameObject after the entity and caches the entity's name. Initialize keeps only the inventory
 * and entity view models. Most action methods do nothing, and those that take a callback invoke it
 * at once. Visibility changes toggle only the controller's outline, and Dispose destroys the
 * controller's GameObject.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.Client.Visualization.Agents
{
	public class WorldObjectView : IVisualEntity, ISkillVisualEntity, IGenericVisualEntity, IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>, IInventoryVisualEntity, IVisualGameworldPropertiesUpdater
	{
		private Dictionary<TileEffect, UnityEngine.GameObject> mTileEffectGameObjectLookup;

		public Dictionary<TileEffect, UnityEngine.GameObject> TileEffectGameObjectLookup
		{
			get
			{
				Dictionary<TileEffect, UnityEngine.GameObject> result;
				// The dictionary is created on first read, so the property never returns null even
				// though the backing field starts null.
				if ((result = mTileEffectGameObjectLookup) == null)
				{
					result = (mTileEffectGameObjectLookup = new Dictionary<TileEffect, UnityEngine.GameObject>());
				}
				return result;
			}
		}

		/// <summary>
		/// Both controller and entity are dereferenced immediately, so neither may be null. The
		/// controller also needs a GameObject.
		/// </summary>
		public WorldObjectView(Entity entity, IUnityEntityController controller)
		{
			CharacterController = controller;
			CharacterController.CharacterView = this;
			CharacterController.GameObject.name = entity.ToString();
			Entity = entity;
			DisplayName = entity.GetName();
		}

		public IInventoryViewModel InventoryViewModel { get; private set; }

		public void Dispose()
		{
			// Destroys only the controller's GameObject. The view models from Initialize are not
			// disposed here.
			UnityEngine.Object.Destroy(CharacterController.GameObject);
		}

		public Entity Entity { get; private set; }

		public Vector2D LookDirection { get; set; }

		public string DisplayName { get; private set; }

		/// <summary>
		/// CharacterViewModel, SelectedItemViewModel, ArmorViewModel, SkillsViewModel and
		/// SceneTypeViewModel are never assigned, so they stay null even after Initialize.
		/// </summary>
		public ICharacterViewModel CharacterViewModel { get; private set; }

		public ISelectedItemViewModel SelectedItemViewModel { get; private set; }

		public IArmorViewModel ArmorViewModel { get; private set; }

		public ISkillsViewModel SkillsViewModel { get; private set; }

		public ICharacterSceneTypeViewModel SceneTypeViewModel { get; private set; }

		public IUnityEntityController CharacterController { get; private set; }

		public IEntityViewModel EntityViewModel { get; private set; }

		public VisualEntityVisibility Visibility { get; set; }

		/// <summary>
		/// Reads through to the controller on every access; no position is cached here.
		/// </summary>
		public UnityEngine.Vector3 WorldPosition
		{
			get
			{
				return CharacterController.WorldPosition;
			}
		}

		public IGenericVisualEntitySnapshot GetSnapshot()
		{
			return null;
		}

		public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
		{
		}

		/// <summary>
		/// Only inventoryViewModel and entityViewModel are stored. The other arguments, including
		/// isBusy, are ignored.
		/// </summary>
		public void Initialize(ICharacterViewModel characterViewModel, ISelectedItemViewModel selectedItemViewModel, IArmorViewModel armorViewModel, ISkillsViewModel skillsViewModel, ICharacterSceneTypeViewModel sceneTypeViewModel, IInventoryViewModel inventoryViewModel, IEntityViewModel entityViewModel, IObservableValue<bool> isBusy)
		{
			InventoryViewModel = inventoryViewModel;
			EntityViewModel = entityViewModel;
		}

		public void SelectCurrentWeapon(Entity weapon, Action callback)
		{
			// Completes at once: the callback, if given, runs synchronously before this method
			// returns.
			if (callback != null)
			{
				callback();
			}
		}

		public void PrepareWeapons(Entity[] weapons)
		{
		}

		public void PropagateCharacterVisibility(VisualEntityVisibility newVisibility)
		{
			Visibility = newVisibility;
			// Every visibility except Invisible shows the outline.
			bool isVisualized = Visibility != VisualEntityVisibility.Invisible;
			IUnityEntityController characterController = CharacterController;
			// Outline itself is not null-checked, so the controller must provide one.
			if (characterController != null)
			{
				characterController.Outline.SetActive(isVisualized);
			}
		}

		public void OnFinallyHide()
		{
		}

		public void MoveIntoCover(ICoverType cover, Action callback = null)
		{
			// Like SelectCurrentWeapon, the callback runs synchronously and no cover movement
			// takes place.
			if (callback != null)
			{
				callback();
			}
		}

		public void VisuallyUnEquipWeapon()
		{
		}

		public void VisuallyReEquipWeapon()
		{
		}

		public void VisuallyPickUpBody(IVisualEntity target)
		{
		}

		public void VisuallyDropDownBody(IVisualEntity target)
		{
		}

		public void SetPosition(IntVector2D gridPosition, Vector2D position, PathPositionProperties properties)
		{
		}

		public void AddDetectionLine(UnityEngine.GameObject line)
		{
		}

		public void RemoveDetectionLines()
		{
		}

		public void DisableWeaponOverrides()
		{
		}

		public void ReenableWeaponOverrides()
		{
		}

		public void AllowEquippedWeapon(bool allow)
		{
		}

		public void EquipGear(Entity gear)
		{
		}

		public void UnequipGear(Entity gear)
		{
		}

		public void SetAiming(bool isAiming, Action onFinished)
		{
		}

		public void UpdatePrefab(IUnityEntityController unityCharacterController)
		{
		}

		public void ResumeIdleBarks()
		{
		}

		public void PauseIdleBarks()
		{
		}

		public void SetMissionStartState(bool missionStartupFinished)
		{
		}

		public void UpdateWeaponMods(Entity weapon)
		{
		}

		public void AttachSpecialBehaviour(string behaviour, bool attachBehaviour)
		{
		}

		public ITargetZonesViewModel TargetZonesViewModel
		{
			// Always null, so callers must handle a missing target zones view model.
			get
			{
				return null;
			}
		}

		public void UpdateGameworldProperties(GameplayPropertiesComponent gameplayPropertiesComponent)
		{
		}
	}
}
