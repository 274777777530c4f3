/*
 * Stands in for a visual agent with no character data of its own: what it reports comes from
 * properties set from outside, such as the game object, mecanim manager, ids, action scope and
 * position. Health and aether are staged through the UpdateExpected methods and copied into the
 * live values by SyncToExpectedState. The live values raise their change events only when the new
 * value differs. Position has no staging step: WorldPosition, UpdateExpectedPosition and Move all
 * read or write the same field. Each event is stored in a private delegate field, which lets
 * Dispose drop every subscriber at once.
 */
using System;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;
using Dalvevio.Unity.Timelines.Interfaces;
using AetherValue = RENSAREN.ServerClientCommons.Interfaces.AetherValue;

namespace RENSAREN.Client.Visualization.Agents
{
	using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
	/// <summary>
	/// Placeholder entity without character data, view or scene: test harnesses fill in the game
	/// object, mecanim manager and ids they need, and selection code uses it until a real agent is
	/// set. Health, aether, action scope and position are kept here, so timelines and the selection
	/// can run against it.
	/// </summary>
	public class FakeVisualEntity : IVisualEntity
	{
		private readonly IFloatingTextSpawner mFloatingTextSpawner;
		private EventHandler<OnActionScopeChangedEventArgs> mOnActionScopeChangedDelegate;
		private EventHandler<OnAgentStatusValueUpdateEventArgs> mOnStatusValueUpdateDelegate;
		private EventHandler mOnVisibilityChangedDelegate;
		private Action<bool> mOnAgentSelectedDelegate;
		private Action<int> mOnHealthChanged;
		private Action<AetherValue> mOnAetherChanged;
		private Action mOnHoverEnterDelegate;
		private Action mOnHoverLeaveDelegate;
		private ITimeline mTimeline;
		private int mHealth;
		private AetherValue mAether;
		/// <summary>
		/// Holds both the staged and the live position, so a Move shows at once in WorldPosition
		/// and Bounds.
		/// </summary>
		private Vector2D mExpectedPosition;
		/// <summary>
		/// Staged health and aether take effect only on SyncToExpectedState; until then Health and
		/// Aether keep their old values.
		/// </summary>
		private int mExpectedHealth;
		private int mExpectedAether;
		/// <summary>
		/// Stays in 0 to 2 and picks the spawn slot for ShowFloatingText.
		/// </summary>
		private int mFloatingTextSelector;

		/// <summary>
		/// The spawner may be null; floating texts are then dropped.
		/// </summary>
		public FakeVisualEntity(IFloatingTextSpawner floatingTextSpawner)
		{
			mFloatingTextSpawner = floatingTextSpawner;
			// Created once here; the private setter is not used again, so subscribers may hold
			// this instance.
			CharacterStatusEffects = new CharacterStatusEffectsModel();
			// All zero until set or SetActionScope is called.
			ActionScope = new ActionScope(0, 0, 0);
		}

		public event EventHandler<OnActionScopeChangedEventArgs> OnActionScopeChanged
		{
			add { mOnActionScopeChangedDelegate += value; }
			remove { mOnActionScopeChangedDelegate -= value; }
		}

		public event EventHandler<OnAgentStatusValueUpdateEventArgs> OnStatusValueUpdate
		{
			add { mOnStatusValueUpdateDelegate += value; }
			remove { mOnStatusValueUpdateDelegate -= value; }
		}

		public event EventHandler OnVisibilityChanged
		{
			add { mOnVisibilityChangedDelegate += value; }
			remove { mOnVisibilityChangedDelegate -= value; }
		}

		public event Action<bool> OnAgentSelected
		{
			add { mOnAgentSelectedDelegate += value; }
			remove { mOnAgentSelectedDelegate -= value; }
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

		public GameObject GameObject { get; set; }

		public IMecanimManager MecanimManager { get; set; }

		/// <summary>
		/// Alias of MecanimManager, so setting MecanimManager changes what both return.
		/// </summary>
		public IMecanimManager AnimationManager { get { return MecanimManager; } }

		public int ID { get; set; }

		/// <summary>
		/// Getter-only properties without an initializer keep their defaults (false, 0 or null) for
		/// the object's life.
		/// </summary>
		public bool IsCore { get; }

		public int TeamID { get; set; }

		public ulong FactionID { get; set; }

		public ulong GameLogicId { get; }

		public ulong PlayerID { get; }

		/// <summary>
		/// With no game object, ID 7 gives the name "FakeVisualEntity 7".
		/// </summary>
		public string Name { get { return GameObject != null ? GameObject.name : "FakeVisualEntity " + ID; } }

		public Vector2D WorldPosition
		{
			get { return mExpectedPosition; }
			set { mExpectedPosition = value; }
		}

		public Vector2D LookDirection { get; set; }

		/// <summary>
		/// Setting this property raises no event; SetActionScope sets it and also raises
		/// OnActionScopeChanged.
		/// </summary>
		public ActionScope ActionScope { get; set; }

		public int RemainingMovementActions { get { return ActionScope.RemainingMovementActions; } }

		public int RemainingStandardActions { get { return ActionScope.RemainingStandardActions; } }

		public int MovementRange { get { return ActionScope.MovementRange; } }

		/// <summary>
		/// Looked up below the game object each time; null without a game object or handler.
		/// </summary>
		public ICharacterEventHandler CharacterEventHandler
		{
			// Unity's lookup also checks the game object itself and, by default, skips inactive
			// children.
			get { return GameObject != null ? GameObject.GetComponentInChildren<CharacterEventHandler>() : null; }
		}

		public RuntimeSkillData DefaultSkill { get; }

		public IVisualizationData VisualizationData { get; }

		public IScriptedActionVerificator ScriptedActionVerificator { get; }

		public ISkinData Skin { get; }

		public ISkillLoadout SkillLoadout { get; }

		public ICharacterStatusEffectsModel CharacterStatusEffects { get; private set; }

		public bool HasDied { get; set; }

		public bool Hovered { get; }

		public int MaxHealth { get; }

		public float RelativeHealth
		{
			get { return Health/(float) MaxHealth; }
		}

		public int Health
		{
			get { return mHealth; }
			private set
			{
				// An unchanged value raises nothing, so ApplyDamage(0) fires no OnHealthChanged.
				if (mHealth == value)
					return;
				mHealth = value;
				if (mOnHealthChanged != null)
					mOnHealthChanged(value);
			}
		}

		public AetherValue Aether
		{
			get { return mAether; }
			private set
			{
				// An aether that Equals the current one is not stored again and raises no event.
				if (object.Equals(mAether, value))
					return;
				mAether = value;
				if (mOnAetherChanged != null)
					mOnAetherChanged(value);
			}
		}

		public bool Visible
		{
			// Without a game object the entity always counts as visible.
			get { return GameObject == null || GameObject.activeSelf; }
			// The visibility event fires on every set, even when the value is unchanged or there
			// is no game object.
			set
			{
				if (GameObject != null)
					GameObject.SetActive(value);
				if (mOnVisibilityChangedDelegate != null)
					mOnVisibilityChangedDelegate(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A point box at the game object's position; without a game object, at the world position.
		/// </summary>
		public Bounds Bounds
		{
			get { return new Bounds(GameObject != null ? GameObject.transform.position : mExpectedPosition.ToVector3(), Vector3.zero); }
		}

		/// <summary>
		/// Only the mecanim manager is advanced; no other state here changes with time.
		/// </summary>
		public void Update(float delta)
		{
			if (MecanimManager != null)
				MecanimManager.Update(delta);
		}

		public void SetActionScope(ActionScope actionScope)
		{
			// The event arguments carry the standard and movement counts of the scope just stored.
			ActionScope = actionScope;
			if (mOnActionScopeChangedDelegate != null)
				mOnActionScopeChangedDelegate(this, new OnActionScopeChangedEventArgs(actionScope.RemainingStandardActions, actionScope.RemainingMovementActions));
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

		public void Move(Vector2D delta)
		{
			// Adds the delta directly, e.g. (2,3) moved by (1,-1) gives (3,2).
			mExpectedPosition += delta;
		}

		public void SyncToExpectedState()
		{
			// Goes through the private setter, so OnHealthChanged fires only when the staged
			// health differs from the live one.
			Health = mExpectedHealth;
			// Keeps the current MaxAether and puts the staged amount in as the second argument,
			// e.g. max 10 with 4 staged gives new AetherValue(10, 4).
			Aether = new AetherValue(Aether.MaxAether, mExpectedAether);
		}

		public void ResetToIdleAnimation(Action onReset)
		{
			// Without a mecanim manager there is nothing to reset, so the callback runs at once.
			if (MecanimManager != null)
				MecanimManager.ResetIntoRootState(onReset);
			else if (onReset != null)
				onReset();
		}

		public void SetActive(bool value)
		{
			// Keeps no state and leaves the game object alone; it only passes the flag to
			// OnAgentSelected subscribers.
			if (mOnAgentSelectedDelegate != null)
				mOnAgentSelectedDelegate(value);
		}

		public void SetTimeline(ITimeline timeline)
		{
			mTimeline = timeline;
		}

		public void ApplyDamage(int damage)
		{
			// Applies at once, with no staging and no lower bound; a negative damage raises
			// health.
			Health -= damage;
		}

		public void ApplyAetherGain(int aetherGainToApply)
		{
			// Also goes through the private setter, so OnAetherChanged fires only when the result
			// differs from the current aether.
			Aether += aetherGainToApply;
		}

		public void ShowFloatingText(FloatingTextData data)
		{
			// With a null spawner the selector does not advance either.
			if (mFloatingTextSpawner == null)
				return;
			// Cycles 1, 2, 0, 1, … so consecutive texts spawn in different slots.
			mFloatingTextSelector++;
			if (mFloatingTextSelector > 2) mFloatingTextSelector = 0;
			mFloatingTextSpawner.Spawn(data, mFloatingTextSelector);
		}

		public void Dispose()
		{
			// The game object belongs to whoever set it; only the timeline and handlers are let go.
			mTimeline = null;
			// Afterwards the setters still change values but notify no one.
			mOnActionScopeChangedDelegate = null;
			mOnStatusValueUpdateDelegate = null;
			mOnVisibilityChangedDelegate = null;
			mOnAgentSelectedDelegate = null;
			mOnHealthChanged = null;
			mOnAetherChanged = null;
			mOnHoverEnterDelegate = null;
			mOnHoverLeaveDelegate = null;
		}
	}
}
