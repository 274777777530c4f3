/*
 * Client-side model of one character placed in a scene. It holds the character's data, skills,
 * health, aether, team and action budget, and forwards position, facing, visibility and animation
 * work to a Unity component and an animation manager. Callers record target values through the
 * UpdateExpected methods, change the shown values with Move, ApplyDamage and ApplyAetherGain, and
 * can snap back to the targets with SyncToExpectedState. Changes to health, aether, visibility,
 * action scope, selection and hover are announced through events backed by private delegate
 * fields. Component must be assigned before any member that reads AgentComponent is used.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.UnityCommons.Interfaces.Animation;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class VisualAgent : IVisualAgent, IHoverableEntity, IComponentController
    {
        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds where
        /// the VERBOSE symbol is not defined, so the message text is not even built.
        /// </summary>
        [System.Diagnostics.Conditional("VERBOSE")]
        private void LogWarning(string message)
        {
            Debug.LogWarning(string.Format("VisualAgent.cs:{0}", message));
        }

        private readonly IMecanimManager mMecanimManager;
        private IUnityComponent mComponent;
        private IScene mScene;

        private EventHandler<OnFloatingTextEventArgs> mOnShowFloatingTextDelegate;
        private EventHandler<OnAgentStatusValueUpdateEventArgs> mOnStatusValueUpdateDelegate;
        private EventHandler<OnActionScopeChangedEventArgs> mOnActionScopeChangedDelegate;
        private EventHandler mOnVisibilityChangedDelegate;

        private Action<bool> mOnPlayerSelectedDelegate;

        private ITimeline mTimeline;

        private int mHealth;

        private Action<int> mOnHealthChanged;
        private Action<AetherValue> mOnAetherChanged;
        private AetherValue mAether;

        private readonly TimelineFactory mTimelineFactory;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly ISkinData mSkin;
        private readonly IFloatingTextSpawner mFloatingTextSpawner;

        public event EventHandler<OnAgentStatusValueUpdateEventArgs> OnStatusValueUpdate
        {
            add { mOnStatusValueUpdateDelegate += value; }
            remove { mOnStatusValueUpdateDelegate -= value; }
        }

        public event EventHandler<OnActionScopeChangedEventArgs> OnActionScopeChanged
        {
            add { mOnActionScopeChangedDelegate += value; }
            remove { mOnActionScopeChangedDelegate -= value; }
        }

        public event Action<bool> OnAgentSelected
        {
            add { mOnPlayerSelectedDelegate += value; }
            remove { mOnPlayerSelectedDelegate -= value; }
        }

        public event EventHandler OnVisibilityChanged
        {
            add { mOnVisibilityChangedDelegate += value; }
            remove { mOnVisibilityChangedDelegate -= value; }
        }

        public event Action<int> OnHealthChanged
        {
            add { mOnHealthChanged += value; }
            remove { mOnHealthChanged -= value; }
        }

        public event Action<AetherValue> OnAetherChanged
        {
            add { mOnAetherChanged += value; }
            remove { mOnAetherChanged -= value; }
        }

        /// <summary>
        /// Target position the agent should reach. The WorldPosition setter keeps it equal to the
        /// last position written, and Move adds to it.
        /// </summary>
        private Vector2D mExpectedPosition;

        /// <summary>
        /// Target health and aether values from UpdateExpectedHealth and UpdateExpectedAether. They
        /// only reach the shown Health and Aether when SyncToExpectedState runs.
        /// </summary>
        private int mExpectedHealth;
        private int mExpectedAether;

        /// <summary>
        /// Float division, so 30 health out of 40 max gives 0.75. A MaxHealth of zero yields
        /// infinity or NaN rather than an exception.
        /// </summary>
        public float RelativeHealth
        {
            get { return Health/(float) MaxHealth; }
        }

        private Action mOnHoverEnterDelegate;
        private Action mOnHoverLeaveDelegate;

        public event Action OnHoverEnter
        {
            add { mOnHoverEnterDelegate += value; }
            remove { mOnHoverEnterDelegate -= value; }
        }

        public event Action OnHoverLeave
        {
            add { mOnHoverLeaveDelegate += value; }
            remove { mOnHoverLeaveDelegate -= value; }
        }

        public string Name
        {
            get { return CharacterData.DisplayName; }
        }

        public ICharacterData CharacterData { get; private set; }

        public IVisualizationData VisualizationData
        {
            get { return CharacterData.VisualizationData; }
        }

        public GameObject GameObject
        {
            // Returns null while no component is attached. Members that use GameObject or
            // AgentComponent without checking need a component to be present.
            get { return AgentComponent != null ? AgentComponent.GameObject : null; }
        }

        public IMecanimManager MecanimManager
        {
            get { return mMecanimManager; }
        }

        public IVisualAgentComponent AgentComponent
        {
            // An explicit cast, so a Component that does not implement IVisualAgentComponent makes
            // every reader of AgentComponent throw InvalidCastException.
            get { return (IVisualAgentComponent) Component; }
        }

        public ISkillLoadout SkillLoadout { get; private set; }
        public IScriptedActionVerificator ScriptedActionVerificator { get; private set; }

        public int ID { get; private set; }
        /// <summary>
        /// Explicit interface member: a visual agent always reports itself as not core to timeline
        /// code.
        /// </summary>
        bool ITimelineEntity.IsCore { get { return false; } }

        public ulong GameLogicId
        {
            get { return CharacterData.Id; }
        }

        private ICharacterEventHandler mCharacterEventHandler;

        public ICharacterEventHandler CharacterEventHandler
        {
            // The handler is looked up once and then cached. If no CharacterEventHandler exists
            // among the children, one is added to the GameObject of the first Animator found, and
            // the search for that Animator includes inactive children.
            get
            {
                if (mCharacterEventHandler != null)
                    return mCharacterEventHandler;

                var eventHandler = GameObject.GetComponentsInChildren<CharacterEventHandler>().FirstOrDefaultAotCompatible();

                if (eventHandler != null)
                {
                    mCharacterEventHandler = eventHandler;

                    return mCharacterEventHandler;
                }

                var animator = GameObject.GetComponentsInChildren<Animator>(true).FirstOrDefaultAotCompatible();

                mCharacterEventHandler = animator.gameObject.AddComponent<CharacterEventHandler>();

                return mCharacterEventHandler;
            }
        }

        public RuntimeSkillData DefaultSkill
        {
            // Matches the loadout entry whose Id, cast to ulong, equals the character's default
            // skill Id. First throws InvalidOperationException when nothing matches.
            get { return SkillLoadout.First(s => (ulong)s.Id == CharacterData.DefaultSkill.Id); }
        }

        /// <summary>
        /// Index passed to the floating text spawner. It cycles through 0, 1 and 2.
        /// </summary>
        private int mFloatingTextSelector = 0;

        public ulong PlayerID { get; private set; }

        public int Health
        {
            get { return mHealth; }
            // Assigning the same value returns early, so OnHealthChanged fires only on a real
            // change.
            private set
            {
                if (Equals(mHealth, value))
                    return;

                mHealth = value;

                if(mOnHealthChanged != null) mOnHealthChanged(value);
            }
        }

        public bool HasDied { get; set; }

        public AetherValue Aether
        {
            get { return mAether; }
            // Like Health, this raises OnAetherChanged only when the new value differs according
            // to Equals.
            private set
            {
                if (Equals(mAether, value))
                    return;

                mAether = value;

                if (mOnAetherChanged != null) mOnAetherChanged(value);
            }
        }

        public int TeamID { get; private set; }
        public ulong FactionID { get; private set; }

        public bool Visible
        {
            get { return AgentComponent.Visible; }
            // The event is raised on every assignment, even when the visibility does not change.
            set
            {
                AgentComponent.Visible = value;

                if(mOnVisibilityChangedDelegate != null) mOnVisibilityChangedDelegate(this, EventArgs.Empty);
            }
        }

        public ActionScope ActionScope { get; private set; }

        public int RemainingMovementActions { get; private set; }
        public int RemainingStandardActions { get; private set; }
        public int MovementRange { get; private set; }

        public Bounds Bounds
        {
            get { return AgentComponent.Bounds; }
        }

        public ICharacterStatusEffectsModel CharacterStatusEffects { get; private set; }

        public Vector2D WorldPosition
        {
            get { return AgentComponent.WorldPosition.ToVector2D(); }
            // Writing the position also overwrites the expected position, so later Move calls
            // build on this value.
            set
            {
                mExpectedPosition = value;
                AgentComponent.WorldPosition = mExpectedPosition.ToVector3();
            }
        }

        public Vector2D LookDirection
        {
            // The forward vector is projected to 2D and then normalized.
            get {return Vector2D.Normalized(AgentComponent.ForwardDirection.ToVector2D()); }
            set
            {
                AgentComponent.ForwardDirection = value.ToVector3();
            }
        }

        public IUnityComponent Component
        {
            get { return mComponent; }
            // mComponent must be assigned before WorldPosition is read, because that getter goes
            // through AgentComponent. Clearing the component resets the expected position to zero.
            set {
                mComponent = value;
                mExpectedPosition = mComponent != null ? WorldPosition : Vector2D.Zero;
            }
        }

        /// <summary>
        /// Health and the expected health start equal, and the expected aether copies the current
        /// value of the aether passed in, so SyncToExpectedState right after construction changes
        /// nothing. The action scope starts with zero actions and zero range.
        /// </summary>
        public VisualAgent(int id, int health, AetherValue aether, ulong playerID, int teamID, ICharacterData characterData, ISkillLoadout skillLoadout, IMecanimManager mecanimManager, TimelineFactory timelineFactory, IUpdateDispatcher updateDispatcher, IScriptedActionVerificator scriptedActionVerificator, ISkinData skin, IFloatingTextSpawner floatingTextSpawner, ulong factionID)
        {
            ID = id;
            PlayerID = playerID;
            mMecanimManager = mecanimManager;
            mTimelineFactory = timelineFactory;
            mUpdateDispatcher = updateDispatcher;
            mSkin = skin;
            mFloatingTextSpawner = floatingTextSpawner;
            CharacterStatusEffects = new CharacterStatusEffectsModel();

            TeamID = teamID;
            Health = mExpectedHealth = health;
            Aether = aether;
            mExpectedAether = Aether.CurrentAether;
            CharacterData = characterData;
            SkillLoadout = skillLoadout;
            ScriptedActionVerificator = scriptedActionVerificator;

            ActionScope = new ActionScope(0, 0, 0);

            FactionID = factionID;
        }

        public void Update(float delta)
        {
            AnimationManager.Update(delta);
        }

        /// <summary>
        /// The remaining-action counters and the movement range are copied out of the scope before
        /// listeners are told about it, so handlers read values that are already updated.
        /// </summary>
        public void SetActionScope(ActionScope actionScope)
        {
            RemainingMovementActions = actionScope.RemainingMovementActions;
            RemainingStandardActions = actionScope.RemainingStandardActions;
            MovementRange = actionScope.MovementRange;
            ActionScope = actionScope;

            if (mOnActionScopeChangedDelegate != null)
                mOnActionScopeChangedDelegate(this, new OnActionScopeChangedEventArgs(actionScope.RemainingStandardActions, actionScope.RemainingMovementActions));
        }

        /// <summary>
        /// Aether keeps its current maximum; only the current amount is replaced by the expected
        /// one.
        /// </summary>
        public void SyncToExpectedState()
        {
            WorldPosition = mExpectedPosition;
            Health = mExpectedHealth;
            Aether = new AetherValue(Aether.MaxAether, mExpectedAether);
        }

        public void ResetToIdleAnimation(Action onSynced)
        {
            // onSynced is handed to the animation manager, which decides when it is called.
            AnimationManager.ResetIntoRootState(onSynced);
        }

        public void UpdateExpectedPosition(Vector2D targetPosition)
        {
            mExpectedPosition = targetPosition;
        }

        public void UpdateExpectedHealth(int currentHealth)
        {
            mExpectedHealth = currentHealth;
        }

        public void UpdateExpectedAether(int currentRage)
        {
            mExpectedAether = currentRage;
        }

        /// <summary>
        /// Moves relative to the expected position rather than the rendered one. Because the setter
        /// stores the result, moving by (1,0) from an expected (1,0) gives (2,0), and doing it
        /// again gives (3,0).
        /// </summary>
        public void Move(Vector2D delta)
        {
            WorldPosition = mExpectedPosition + delta;
        }

        public IMecanimManager AnimationManager
        {
            get { return mMecanimManager; }
        }

        public int MaxHealth
        {
            get { return CharacterData.Hitpoints; }
        }

        /// <summary>
        /// Disposing only hides the component. Event subscriptions and references stay in place.
        /// </summary>
        public void Dispose()
        {
            AgentComponent.Visible = false;
        }

        public void ApplyDamage(int damage)
        {
            // The damage is subtracted as given, with no clamping here. The change goes through
            // the Health setter, so listeners hear about it only if the value actually changes.
            Health -= damage;
        }

        public void ApplyAetherGain(int aetherGainToApply)
        {
            // Relies on AetherValue's addition operator with an int, and the result goes through
            // the Aether setter so change listeners fire.
            Aether += aetherGainToApply;
        }

        public void ShowFloatingText(FloatingTextData data)
        {
            // The selector is incremented before use, so the first text uses index 1, then 2, then
            // 0, and so on. This spreads consecutive texts over three slots.
            mFloatingTextSelector++;
            if(mFloatingTextSelector > 2)
                mFloatingTextSelector = 0;
            mFloatingTextSpawner.Spawn(data, mFloatingTextSelector);
        }

        /// <summary>
        /// Only raises OnAgentSelected with the flag; the agent keeps no selection state of its
        /// own.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (mOnPlayerSelectedDelegate != null)
                mOnPlayerSelectedDelegate(isActive);
        }

        public void SetTimeline(ITimeline timeline)
        {
            mTimeline = timeline;
        }

        public bool Hovered { get; private set; }

        public ISkinData Skin
        {
            get { return mSkin; }
        }

        /// <summary>
        /// Hovered is updated before the handlers run, so they see the new state. HoverLeave
        /// follows the same order.
        /// </summary>
        public void HoverEnter()
        {
            Hovered = true;
            if (mOnHoverEnterDelegate != null)
                mOnHoverEnterDelegate();
        }

        public void HoverLeave()
        {
            Hovered = false;
            if (mOnHoverLeaveDelegate != null)
                mOnHoverLeaveDelegate();
        }
    }
}
