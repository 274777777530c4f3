/*
 * Describes an entity in the client's battlefield view. It combines per-frame updating, disposal,
 * timeline membership and hover handling in one contract. It exposes the entity's game-logic
 * identity, owning player, health, aether, remaining actions and action scope, and events are
 * declared for changes to these. UpdateExpected setters are paired with SyncToExpectedState, and
 * an idle reset reports completion through a callback.
 */
using System;

using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;

using UnityEngine;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using Dalvevio.Unity;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualEntity : IUpdateable, IDisposable, ITimelineEntity, IHoverableEntity
    {
        event EventHandler<OnActionScopeChangedEventArgs> OnActionScopeChanged;
        event EventHandler<OnAgentStatusValueUpdateEventArgs> OnStatusValueUpdate;
        event EventHandler OnVisibilityChanged;
        event Action<bool> OnAgentSelected;
        event Action<int> OnHealthChanged;
        event Action<AetherValue> OnAetherChanged;

        /// <summary>
        /// This is an unsigned 64-bit id, unlike the int ids that IVisualEntityManager and
        /// IVisualEntityRegistry use to index entities.
        /// </summary>
        ulong GameLogicId { get; }
        Vector2D LookDirection { get; set; }
        ICharacterEventHandler CharacterEventHandler { get; }
        RuntimeSkillData DefaultSkill { get; }
        float RelativeHealth { get; }
        string Name { get; }
        IVisualizationData VisualizationData { get; }
        RENSAREN.UnityCommons.Interfaces.Animation.IMecanimManager AnimationManager { get; }
        int MaxHealth { get; }
        /// <summary>
        /// This is the same ulong key that IVisualEntityManager.GetEntitiesControlledByPlayer and
        /// IVisualEntityRegistry.GetAgentsControlledByPlayer take as their argument.
        /// </summary>
        ulong PlayerID { get; }
        IScriptedActionVerificator ScriptedActionVerificator { get; }
        int Health { get; }
        AetherValue Aether { get; }
        int RemainingMovementActions { get; }
        int RemainingStandardActions { get; }
        int MovementRange { get; }
        ActionScope ActionScope { get; }
        ISkinData Skin { get; }
        ISkillLoadout SkillLoadout { get; }
        /// <summary>
        /// Visible and Bounds match the members of the same names and types on
        /// IVisualAgentComponent.
        /// </summary>
        bool Visible { get; set; }
        Bounds Bounds { get; }
        ICharacterStatusEffectsModel CharacterStatusEffects { get; }
        bool HasDied { get; set; }
        //General
        void SetActionScope(ActionScope actionScope);
        void UpdateExpectedPosition(Vector2D targetPosition);
        void UpdateExpectedHealth(int currentHealth);
        /// <summary>
        /// The parameter is an int, although the Aether property is an AetherValue.
        /// </summary>
        void UpdateExpectedAether(int currentRage);
        void Move(Vector2D delta);
        void SyncToExpectedState();
        /// <summary>
        /// Completion comes back through onReset rather than a return value, so work that must
        /// follow the reset belongs in that callback.
        /// </summary>
        void ResetToIdleAnimation(Action onReset);

        void SetActive(bool value);

        /// <summary>
        /// Takes a Dalvevio timeline that drives this entity's timed visuals.
        /// </summary>
        void SetTimeline(Dalvevio.Unity.Timelines.Interfaces.ITimeline timeline);
    }
}
