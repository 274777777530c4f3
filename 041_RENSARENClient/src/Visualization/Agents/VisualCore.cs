/*
 * VisualCore is the scene-side model of a core: it holds health, aether, action scope, skill
 * loadout and an expected state, and raises events when these change. It drives a
 * VisualCoreComponent on the core's GameObject through the Component property, reading and writing
 * position, facing, visibility and bounds there. The component calls back into the core on mouse
 * hover and reads its relative health to decide whether random animations run. Expected health,
 * aether and position are buffered by the UpdateExpected methods and applied later by
 * SyncToExpectedState or Move. Component must be assigned before any member that reaches
 * AgentComponent, or that member dereferences null.
 */
using Dalvevio.Core.Compatibility.AoT;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Component = UnityEngine.Component;
using Dalvevio.Unity.Timelines.Interfaces;
using AetherValue = RENSAREN.ServerClientCommons.Interfaces.AetherValue;

namespace RENSAREN.Client.Visualization.Agents
{
	using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
	using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
	/// <summary>
	/// Most event accessors below just combine delegates into private fields, and each raiser
	/// checks the field for null before invoking it.
	/// </summary>
	public class VisualCore : IVisualCore, IComponentController
	{
		private readonly IMecanimManager mMecanimManager;
		private readonly IGroundMeshUtility mGroundMeshUtility;
		private IVisualAgentComponent mComponent;
		private IScene mScene;
		private CharacterEventHandler mCharacterEventHandler;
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
		private Vector2D mExpectedPosition;
		private int mExpectedHealth;
		private int mExpectedAether;
		private Action mOnHoverEnterDelegate;
		private Action mOnHoverLeaveDelegate;
		private int mFloatingTextSelector;
		/// <summary>
		/// Static, so every core shares one fallback node, created on first use of ErrorNode.
		/// </summary>
		private static GameObject sErrorNode;

		public GameObject ErrorNode { get { return sErrorNode ?? (sErrorNode = new GameObject("Corrupted anchor (Check log)")); } }

        public event EventHandler<OnAgentStatusValueUpdateEventArgs> OnStatusValueUpdate
        {
            add { mOnStatusValueUpdateDelegate += value; }
            remove { mOnStatusValueUpdateDelegate -= value; }
        }

		public event EventHandler<OnActionScopeChangedEventArgs> OnActionScopeChanged
		{
			// Only this event and OnVisibilityChanged lock the instance while subscribing or
			// unsubscribing; the other events do not.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mOnActionScopeChangedDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mOnActionScopeChangedDelegate -= value; }
		}

		public event Action<bool> OnAgentSelected
		{
			add { mOnPlayerSelectedDelegate += value; }
			remove { mOnPlayerSelectedDelegate -= value; }
		}

		public event EventHandler OnVisibilityChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mOnVisibilityChangedDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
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

		public float RelativeHealth
		{
			// Float division, so Health 30 with MaxHealth 40 gives 0.75; a MaxHealth of 0 gives
			// infinity or NaN rather than an exception.
			get { return Health/(float) MaxHealth; }
		}
		

		public string Name { get { return CoreData.DisplayName; } }

		public GameObject GameObject { get { return AgentComponent != null ? AgentComponent.GameObject : null; } }

		public IMecanimManager MecanimManager
		{
			get { return mMecanimManager; }
		}

		public IVisualAgentComponent AgentComponent
		{
			get { return (IVisualAgentComponent) Component; }
		}

		public ISkillLoadout SkillLoadout { get; private set; }

		/// <summary>
		/// A core has no character data naming its default skill, so the first loadout slot, where
		/// agents keep theirs, stands for it; null for an empty loadout.
		/// </summary>
		public RuntimeSkillData DefaultSkill
		{
			get { return SkillLoadout.IsEmpty(0) ? null : SkillLoadout[0]; }
		}

		public int ID { get; private set; }

		/// <summary>
		/// Explicit interface member, reachable only through ITimelineEntity, and fixed to true for
		/// this type.
		/// </summary>
		bool ITimelineEntity.IsCore
		{
			get { return true; }
		}
		
		public ulong GameLogicId
		{
			get { return CoreData.Id; }
		}



		/// <summary>
		/// The handler is looked up once and cached; later calls return the cached instance.
		/// </summary>
		public ICharacterEventHandler CharacterEventHandler
		{
			get
			{
				if (mCharacterEventHandler != null)
					return mCharacterEventHandler;

				// This search skips inactive children, so a handler on an inactive object is not
				// found here.
				var handler =
					GameObject.GetComponentsInChildren<CharacterEventHandler>().FirstOrDefaultAotCompatible();
				if (handler != null)
				{
					mCharacterEventHandler = handler;
					return mCharacterEventHandler;
				}

				// This search includes inactive children and needs at least one Animator under the
				// object; the new handler goes on that Animator's GameObject.
				var animator = GameObject.GetComponentsInChildren<Animator>(true).FirstOrDefaultAotCompatible();
				mCharacterEventHandler = animator.gameObject.AddComponent<CharacterEventHandler>();

				return mCharacterEventHandler;
			}
		}

		public ulong PlayerID { get; private set; }

		public int Health {
			get { return mHealth; }
			private set
			{
				// Equal values return early, so OnHealthChanged fires only on a real change.
				if (object.Equals(mHealth, value))
					return;
				mHealth = value;
				if (mOnHealthChanged != null)
					mOnHealthChanged(value);
			}
		}


		public bool HasDied { get; set; }

		public AetherValue Aether
		{
			get { return mAether; }
			set
			{
				// Change detection depends on AetherValue's equality, so an equal value raises no
				// event.
				if (object.Equals(mAether, value))
					return;
				mAether = value;
				if (mOnAetherChanged != null)
					mOnAetherChanged(value);
			}
		}

		public int TeamID { get; private set; }

		public ulong FactionID { get; private set; }

		public ICoreData CoreData { get; private set; }

		public IEnumerable<ISkillData> AetherShells { get; private set; }

		public IVisualizationData VisualizationData
		{
			get { return CoreData.VisualizationData; }
		}

		public bool Visible
		{
			get { return AgentComponent.Visible; }
			set
			{
				// The event fires on every assignment, even when the value is unchanged.
				AgentComponent.Visible = value;

				if (mOnVisibilityChangedDelegate != null)
					mOnVisibilityChangedDelegate(this, EventArgs.Empty);
			}
		}

		public ActionScope ActionScope { get; private set; }

		public int RemainingMovementActions
		{
			get; private set;
		}

		public int RemainingStandardActions
		{
			get; private set;
		}

		public int MovementRange
		{
			get; private set;
		}

		public Bounds Bounds
		{
			get { return AgentComponent.Bounds; }
		}

		public ICharacterStatusEffectsModel CharacterStatusEffects { get; private set; }

		public Vector2D WorldPosition
		{
			get { return AgentComponent.WorldPosition.ToVector2D(); }
			set
			{
				// The stored expected position is where later Move deltas accumulate from. This
				// setter places the object exactly and does not snap it to the ground mesh.
				mExpectedPosition = value;
				AgentComponent.WorldPosition = mExpectedPosition.ToVector3();
			}
		}

		public Vector2D LookDirection
		{
			get
			{
				// The forward vector is converted to 2D and then normalized, so the result has
				// unit length whatever the 3D vector's length was.
				return
					Vector2D.Normalized(
						AgentComponent.ForwardDirection.ToVector2D());}
			set
			{
				AgentComponent.ForwardDirection = value.ToVector3();
			}
		}

		public IUnityComponent Component
		{
			get { return mComponent; }
			set
			{
				// A value that is not an IVisualAgentComponent throws InvalidCastException here.
				mComponent = (IVisualAgentComponent) value;

				// Reseeds the expected position from the new component's transform, so the next
				// Move starts from where the object actually stands.
				mExpectedPosition = WorldPosition;
			}
		}

		public VisualCore(
			int id, int health, AetherValue aether, ulong playerID, int teamID, 
			ICoreData coreData,			
			IEnumerable<ISkillData> aetherShells, 
			ISkillLoadout skillLoadout,
			IMecanimManager mecanimManager,
			IGroundMeshUtility groundMeshUtility,
			TimelineFactory timelineFactory,
			IUpdateDispatcher updateDispatcher,
			ISkinData skin,
			IFloatingTextSpawner floatingTextSpawner,
			ulong factionId)
		{
			ID = id;
			PlayerID = playerID;

			mMecanimManager = mecanimManager;
			mGroundMeshUtility = groundMeshUtility;
			mTimelineFactory = timelineFactory;
			mUpdateDispatcher = updateDispatcher;
			mSkin = skin;
			mFloatingTextSpawner = floatingTextSpawner;
			CharacterStatusEffects = new CharacterStatusEffectsModel();

			TeamID = teamID;
			CoreData = coreData;
			AetherShells = aetherShells;
			// No subscriber can exist yet, so setting Health here raises no event, and the
			// expected health starts equal to it.
			Health = mExpectedHealth = health;
			Aether = aether;
			// Only the current amount is buffered; SyncToExpectedState later pairs it with the
			// maximum held in Aether.
			mExpectedAether = Aether.CurrentAether;

			SkillLoadout = skillLoadout;
			// All counts stay zero until SetActionScope is called.
			ActionScope = new ActionScope(0,0,0);
			FactionID = factionId;
		}


		public void Update(float delta)
		{
			AnimationManager.Update(delta);
		}

		public IScriptedActionVerificator ScriptedActionVerificator { get; private set; }

		public void SetActionScope(ActionScope actionScope)
		{
			// The counts are copied into their own properties before the event, so handlers
			// already see the new values. The event receives standard actions first, then movement
			// actions.
			RemainingMovementActions = actionScope.RemainingMovementActions;
			RemainingStandardActions = actionScope.RemainingStandardActions;
			MovementRange = actionScope.MovementRange;
			ActionScope = actionScope;

			if (mOnActionScopeChangedDelegate != null)
				mOnActionScopeChangedDelegate(this, new OnActionScopeChangedEventArgs(actionScope.RemainingStandardActions, actionScope.RemainingMovementActions));
		}

		/// <summary>
		/// Each setter fires its change event only when the buffered value differs from the current
		/// one. The aether maximum is kept from the current value.
		/// </summary>
		public void SyncToExpectedState()
		{
			Health = mExpectedHealth;
			Aether = new AetherValue(Aether.MaxAether, mExpectedAether);
		}

		public void ResetToIdleAnimation(Action onReset)
		{
			AnimationManager.ResetIntoRootState(onReset);
		}

		/// <summary>
		/// Only stores the target; nothing moves until Move or a WorldPosition assignment.
		/// </summary>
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

		public void Move(Vector2D delta)
		{
			// Example: expected (2,3) plus delta (1,0) gives (3,3). The object is then placed at
			// the ground-mesh hit point for (3,3), so its height comes from the mesh.
			mExpectedPosition += delta;
			IntersectionResult grin = mGroundMeshUtility.GetIntersectionAt(mExpectedPosition);
			AgentComponent.WorldPosition = grin.Point;
		}

		public IMecanimManager AnimationManager { get { return mMecanimManager; } }

		public int MaxHealth
		{
			get { return CoreData.Hitpoints; }
		}

		public void Dispose()
		{
			// Hides the object and detaches this controller but does not destroy the GameObject;
			// VisualCoreComponent.Dispose does that.
			AgentComponent.Visible = false;
			AgentComponent.Controller = null;
		}

		public void ApplyDamage(int damage)
		{
			// Nothing clamps the result: 5 health minus 8 damage gives -3, and OnHealthChanged
			// fires with -3.
			Health -= damage;
		}

		public void ApplyAetherGain(int aetherGainToApply)
		{
			// The sum goes through the Aether setter, so OnAetherChanged fires only if the result
			// differs.
			Aether += aetherGainToApply;
		}

		public void ShowFloatingText(FloatingTextData data)
		{
			// The selector cycles 1, 2, 0, 1…, so the first text uses slot 1.
			mFloatingTextSelector++;
			if (mFloatingTextSelector > 2) mFloatingTextSelector = 0;
			mFloatingTextSpawner.Spawn(data, mFloatingTextSelector);
		}

		public void SetActive(bool isActive)
		{
			// Nothing is stored; subscribers of OnAgentSelected are only notified.
			if (mOnPlayerSelectedDelegate != null)
				mOnPlayerSelectedDelegate(isActive);
		}

		public void SetTimeline(ITimeline timeline)
		{
			mTimeline = timeline;
		}

		public Transform GetAnchor(string name)
		{
			// Before a component is assigned, a warning is logged and the shared error node is
			// returned, so callers still get a usable transform.
			if (mComponent == null)
			{
				Logger.Warning("[Corrupted Anchor] Trying to access anchor although game object has not been initialized");
				return ErrorNode.transform;
			}

			return mComponent.GetAnchorByName(name);
		}

		public bool Hovered { get; private set; }

		public ISkinData Skin { get { return mSkin; } }

		public void HoverEnter()
		{
			// Hovered is set before the event, so handlers see the new state.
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

	/// <summary>
	/// A MonoBehaviour on the core's GameObject that exposes transform, visibility and anchors to
	/// its controller and forwards mouse hover to it.
	/// </summary>
	public class VisualCoreComponent : UnityComponent, IVisualAgentComponent, IAnimateable
	{
		public IRandomAnimationTrigger RandomAnimator { get; set; }
		
		/// <summary>
		/// The getter reports activeInHierarchy but the setter changes only this object's own
		/// active flag. Setting true therefore still reads false while a parent is inactive.
		/// </summary>
		public bool Visible { get { return gameObject.activeInHierarchy; } set { gameObject.SetActive(value); } }

		public void Awake()
		{
			// The anchor set is rooted at this object; anchor lookups themselves go through
			// GetAnchorByName.
			Anchors = new Attachable(gameObject, "");
		}

		public void Update()
		{
			// Random animations advance by the frame's delta time only while RandomAnimationActive
			// holds.
			if (RandomAnimationActive)
				RandomAnimator.Update(Time.deltaTime);
		}

		bool RandomAnimationActive
		{
			get
			{
				// Random animations require a strictly lower ratio: 30 of 40 (0.75) does not
				// qualify, 29 of 40 (0.725) does.
				return RandomAnimator != null &&
				       VisualEntity != null &&
				       VisualEntity.RelativeHealth < 0.75f;
			}
		}

		public Animator Animator
		{
			// Includes inactive children and takes the first Animator; with none the indexing
			// throws.
			get { return GetComponentsInChildren<Animator>(true)[0]; }
		}

		public Bounds Bounds
		{
			// Needs a collider on this object; the bounds are the collider's world-space bounds.
			get { return gameObject.collider.bounds; }
		}

		public void OnHealthChanged(int health)
		{
			// Drives the "Health" blend by the health fraction, for example 20 of 80 gives 0.25.
			VisualEntity.AnimationManager["Health"].SetBlending(health/(float) VisualEntity.MaxHealth);
		}

        [Obsolete]
        public void SetAgentIsOutOfSight()
		{
                 
		}

        [Obsolete]
		public void SetAgentIsInSight()
        {
        }

		IVisualEntity VisualEntity
		{
			// Whatever controller was assigned is cast to IVisualEntity; null stays null.
			get { return (IVisualEntity) Controller; }
		}

		public Vector3 WorldPosition
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Vector3 ForwardDirection
		{
			get { return transform.forward; }
			set { transform.forward = value; }
		}

		public GameObject GameObject
		{
			get { return gameObject; }
		}

		void OnMouseEnter()
		{
			// Unity calls this when the pointer enters the collider. The controller is cast to the
			// concrete VisualCore, so another controller type would throw.
			if(VisualEntity != null) ((VisualCore)VisualEntity).HoverEnter();
		}

		void OnMouseExit()
		{
			if (VisualEntity != null)((VisualCore)VisualEntity).HoverLeave();
		}

		public void Dispose()
		{
			// Destroys the whole GameObject, unlike VisualCore.Dispose, which only hides it.
			Destroy(gameObject);
		}

		public IAttachable Anchors { get; private set; }

		IComponentController mController;
		public override IComponentController Controller
		{
			get { return mController; }
			set { mController = value; }
		}
		
		public Transform GetAnchorByName(string anchorName)
		{
			// Names are compared with EndsWith rather than equality, so a child can match on a
			// suffix of its name.
			Transform returnValue = UnityCommons.CharacterCreation.TransformExtensions.FindChildRecursively(gameObject.transform, anchorName, (string a, string b) => a.EndsWith(b));

			// A missing anchor is logged and null is returned, unlike VisualCore.GetAnchor's
			// fallback node for a missing component.
			if (returnValue == null) Logger.Error("Anchor '{0}' could not be found on object '{1}", anchorName, gameObject.name);
			return returnValue;
		}
	}
}
