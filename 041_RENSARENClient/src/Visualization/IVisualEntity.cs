/*
 * Full contract for a character's visual entity. It extends the skill visual entity with
 * character, target-zone, selected-item, armor and entity view models, plus its Unity controller.
 * Initialize supplies those view models together with an observable busy flag. The remaining
 * members drive the visuals: weapon selection, equipping and mods, gear, cover, aiming, carrying
 * bodies, grid positioning, detection lines, idle barks and visibility.
 */
using System;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Animation.MetaGameplay;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;

namespace RENSAREN.Client.Visualization
{
    public interface IVisualEntity : ISkillVisualEntity
    {
        ICharacterViewModel CharacterViewModel { get; }
        ITargetZonesViewModel TargetZonesViewModel { get; }
        ISelectedItemViewModel SelectedItemViewModel { get; }
        IArmorViewModel ArmorViewModel { get; }
        IUnityEntityController CharacterController { get; }
        IEntityViewModel EntityViewModel { get; }

        /// <summary>
        /// Also takes an inventory view model and the isBusy observable, neither of which this
        /// interface exposes as a property.
        /// </summary>
        void Initialize( ICharacterViewModel characterViewModel, ISelectedItemViewModel selectedItemViewModel, IArmorViewModel armorViewModel, ISkillsViewModel skillsViewModel, ICharacterSceneTypeViewModel sceneTypeViewModel, IInventoryViewModel inventoryViewModel, IEntityViewModel entityViewModel, IObservableValue<bool> isBusy );
        void SelectCurrentWeapon( Entity weapon, Action callback );
        void PrepareWeapons( Entity[] weapons );
        void PropagateCharacterVisibility( VisualEntityVisibility newVisibility );
        void OnFinallyHide();
        /// <summary>
        /// The callback defaults to null here, while SelectCurrentWeapon and SetAiming give their
        /// callbacks no default.
        /// </summary>
        void MoveIntoCover( ICoverType cover, Action callback = null );
        void VisuallyUnEquipWeapon();
        void VisuallyReEquipWeapon();
        void VisuallyPickUpBody( IVisualEntity target );
        void VisuallyDropDownBody( IVisualEntity target );
        /// <summary>
        /// Takes an integer grid cell and a continuous position together, along with the path
        /// position properties.
        /// </summary>
        void SetPosition( IntVector2D gridPosition, Vector2D position, PathPositionProperties properties );
        void AddDetectionLine( GameObject line );
        void RemoveDetectionLines();
        void DisableWeaponOverrides();
        void ReenableWeaponOverrides();
        void AllowEquippedWeapon( bool allow );
        void EquipGear( Entity gear );
        void UnequipGear( Entity gear );
        void SetAiming( bool isAiming, Action onFinished );
        void UpdatePrefab( IUnityEntityController unityCharacterController );
        void ResumeIdleBarks();
        void PauseIdleBarks();
        void SetMissionStartState( bool missionStartupFinished );
        void UpdateWeaponMods( Entity weapon );
        void AttachSpecialBehaviour( string behaviour, bool attachBehaviour );
    }

    /// <summary>
    /// Visibility levels with explicit integer values from 0 to 2.
    /// </summary>
    public enum VisualEntityVisibility
    {
        Invisible = 0,
        Visible = 1,
        InFieldOfView = 2,
    }
}
