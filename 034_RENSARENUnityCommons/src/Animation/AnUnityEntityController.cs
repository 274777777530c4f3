/*
 * Abstract MonoBehaviour base for the visual controller of a game entity. It holds the entity's
 * component collection, animation events, animator wrapper, outline and anchors. Members that
 * subclasses may override default to doing nothing or to logging a warning and calling the
 * callback at once. Timed changes go through ApplyChange, which starts them and keeps unfinished
 * ones for OnUpdate to tick. OnUpdate runs only while the instance is registered with the update
 * dispatcher. InitializeLogic hands over that dispatcher, and registration then follows the
 * enabled state. Initialize must run before any member that reads Components, Anchors or
 * AnimatorController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Animation.Changes;
using RENSAREN.UnityCommons.Animation.Controllers;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Physics = RENSAREN.UnityCommons.Visualization.Utilities.Physics;

namespace RENSAREN.UnityCommons.Animation {

	[IgnoreForCoverage]
	public abstract class AnUnityEntityController : MonoBehaviour, IUnityEntityController, IDisposable, IUpdatableSystem {

		/// <summary>
		/// Holds changes whose Start returned false. OnUpdate ticks them until their Update returns
		/// true and then drops them.
		/// </summary>
		private readonly List<IUnityCharacterControllerChange> mChanges = new List<IUnityCharacterControllerChange>();

		[NotNull]
		public IUnityComponentCollection Components {
			get;
			private set;
		}

		[NotNull]
		public ICharacterAnimationEvents AnimationEvents {
			get;
			private set;
		}

		[NotNull]
		public abstract IMovementControls MovementControls {
			get;
		}

		public ICharacterAnimatorController AnimatorController {
			get;
			private set;
		}

		/// <summary>
		/// Starts as a null-object outline, so OnUpdate and RemoveOutline can call into Outline
		/// before InitOutlineController builds a real one.
		/// </summary>
		public ICharacterOutline Outline { get; private set; } = new NullCharacterOutline();
		/// <summary>
		/// RemoveOutline clears this flag, and after that InitOutlineController never creates an
		/// outline again.
		/// </summary>
		private bool mAllowOutline = true;


		/// <summary>
		/// Relies on Anchors, which Initialize or a subclass has to assign first.
		/// </summary>
		public void SetIgnoredAnchors(GameObject gameObject, bool ignoredForTransforms) {
			if(ignoredForTransforms) {
				Anchors.AddIgnored(gameObject);
			}
			else {
				Anchors.RemoveIgnored(gameObject);
			}
		}

		/// <summary>
		/// Touches only the Collider on this GameObject itself. The base SetAllColliders just
		/// forwards here.
		/// </summary>
		public virtual void SetColliders(bool enabled) {
			gameObject.GetComponent<Collider>().enabled = enabled;
		}

		public virtual void SetAllColliders(bool enabled) {
			SetColliders(enabled);
		}

		public virtual void SetVisualState(int newState) {
		}

		public GameObject GameObject {
			get { return gameObject; }
		}

		/// <summary>
		/// By default it only warns and calls onFinished right away, so a caller waiting on the
		/// callback still goes on.
		/// </summary>
		public virtual void StartSkill(int skillId, bool shouldExplicitlyPerformVisible, Action onFinished = null) {
			Debug.LogWarning("DoAttack called in AnUnityEntityController");
			onFinished?.Invoke();
		}

		public abstract void SetUnarmedOverrideLayer(bool active);

		public abstract void SetPickable(bool pickable);

		public virtual void SideStepping(Vector3 sourceCellWorldPosition, Vector3 targetWorldPosition, Vector3? sideStepDirection, bool aimAtTarget, bool forceNewSideStepping, bool useExplicitSideStepExit, Action onFinished = null, bool isOverwatch = false) {
			Debug.LogWarning($"{nameof(SideStepping)} called in {nameof(AnUnityEntityController)}");
			onFinished?.Invoke();
		}

		public virtual void ReturnFromSideStepping(Vector3D sourceCellPosition, Func<ICoverType> coverType, bool alwaysExecuteLeaveSideStep, Action onFinished, bool shouldCrouch) {
			Debug.LogWarning($"{nameof(ReturnFromSideStepping)} called in {nameof(AnUnityEntityController)}");
			onFinished?.Invoke();
		}

		public virtual void EndSkill(Action callback) {
		}

		public virtual void StartDieAnimation() {
			Debug.LogWarning("StartDieAnimation called in AnUnityEntityController");
		}

		/// <summary>
		/// Sets the layer on the whole child hierarchy, not just on the root object.
		/// </summary>
		public void MoveToLayer(string layerName) {
			if (GameObject != null) {
				GameObject.SetLayerRecursive(LayerMask.NameToLayer(layerName));
			}
		}

		public ICoverType CurrentCover { get; protected set; }

		/// <summary>
		/// The base only records the cover and never invokes callback.
		/// </summary>
		public virtual void MoveIntoCover(ICoverType coverType, Action callback, bool setLookAtDirection = true, bool shouldCrouch = true) {
			CurrentCover = coverType;
		}

		public abstract void DisableUnarmedOverrideLayer();
		public abstract void RestoreUnarmedOverrideLayer();
		public abstract void SetRenderDisabledIfInvisible(bool deactivateRenderers);
		public abstract void SetRecoilSettings(RecoilSettingIds settingId);

		public IAnchorController Anchors {
			get;
			protected set;
		}

		private bool mVisible = true;
		public virtual bool Visible {
			get {
				return mVisible;
			}

			set {
				// Returns early when the value is unchanged, so the renderers are only touched on
				// a real change.
				if(mVisible == value) {
					return;
				}

				mVisible = value;
				foreach(var renderer in Components.Renderers) {
					renderer.enabled = value;
				}
			}
		}

		public object CharacterView { get; set; }

		public virtual Vector3 ForwardDirection {
			get {
				return transform.forward;
			}

			// Flattens the direction onto the horizontal plane. For example, (1,2,3) becomes
			// (1,0,3). A purely vertical (0,1,0) flattens to zero and is ignored, and the current
			// forward is kept.
			set {
				var result = CreateZeroSetVector3(value);
				if(result != Vector3.zero) {
					transform.forward = result;
				}
			}
		}

		public virtual Vector3 WorldPosition {
			get {
				return gameObject.transform.position;
			}

			set {
				// Positions are snapped onto the grid plane, so reading the position back can
				// differ from the value that was set.
				gameObject.transform.position = Physics.Instance.PlaceOnGridPlane(value);
			}
		}

		public virtual void SetAttackerDirection(Vector3 force) {
		}

		public virtual void SetRagdoll(bool active) {
		}

		public virtual void SetDeactivated(Action callback) {
			// The base runs the callback synchronously.
			callback();
		}

		public virtual void SetActivated(Action callback) {
			callback();
		}

		public virtual bool ShouldShowAimLine() {
			return false;
		}

		public virtual void SetAimingPosition(Vector3 position) {
		}

		public virtual void AimAtTarget(bool setAiming) {
		}

		public void SetHintColor(RENSAREN.Core.Compatibility.Color hintColor) {
			if(hintColor == null) {
				return;
			}

			// Only renderers whose material uses this exact shader name get the hint tint. Reading
			// Renderer.material gives a per-renderer material instance.
			var shaderOverrideRenderers = Components.Renderers.Where(r => r.material.shader.name == "CH/ColorCharacterShader");
			var shaderMaterials = shaderOverrideRenderers.Select(r => r.material);

			foreach(var mat in shaderMaterials) {
				mat.SetColor("_DetailColor", new UnityEngine.Color(hintColor.R, hintColor.G, hintColor.B, hintColor.A));
				mat.SetFloat("_DetailIntensity", 1.0f);
			}
		}

		public void ApplyChange(IUnityCharacterControllerChange change, Action onFinished = null) {
			// When Start returns true the change finished immediately and onFinished runs now.
			// Otherwise the change is kept, and OnUpdate drives it on later frames.
			if(!change.Start(this, onFinished)) {
				mChanges.Add(change);
				return;
			}
			onFinished?.Invoke();
		}

		public virtual void SetAiming(bool isAiming, Action onFinished) {
		}

		/// <summary>
		/// Initializes the logic of the AnUnityEntityController
		/// </summary>
		public virtual void InitializeLogic(CalculateLineOfSightToPosition calculateLineOfSightToPosition, IBattleAudioManager audioManager, Entity spawnDataEntity, IUpdateDispatcher updateDispatcher) {
			// The dispatcher is kept so that OnEnable, OnDisable, OnDestroy and Dispose can
			// register and unregister later. Registering only when already enabled avoids updates
			// while the component is disabled.
			mUpdateDispatcher = updateDispatcher;
			if(mEnabled) {
				mUpdateDispatcher.Register(this);
			}
		}

		public virtual void SetEnragedState(bool isEnraged) {
		}

		public void InitOutlineController() {
			// A real outline is built only when all of these hold: outlines are allowed, a global
			// OutlineController exists, the current outline is missing or the null object, and a
			// setup is present. Otherwise it does nothing.
			if(mAllowOutline && OutlineController.Instance != null) {
				if(Outline == null || Outline is NullCharacterOutline) {
					if(OutlineSetup != null) {
						Outline = new CharacterOutline(Components, OutlineController.Instance, OutlineSetup);
					}
				}
			}
		}

		public void RemoveOutline() {
			// Turns outlining off for good: the flag blocks recreation and the null object
			// replaces the real outline.
			mAllowOutline = false;
			Outline.RemoveAll();
			Outline = new NullCharacterOutline();
		}

		public void UpdateOutline(OutlineSetup setup) {
			// The setup is stored first, so a later InitOutlineController uses the new setup. When
			// Outline is the null object, the color goes to that object.
			OutlineSetup = setup;
			if (Outline != null) {
				Outline.Set(setup.Color);
			}
			else {
				InitOutlineController();
			}
		}

		public virtual OutlineSetup OutlineSetup { get; set; } = OutlineSetup.OUTLINE_ENTITY_DEFAULT;

		/// <summary>
		/// Maps each transform name in the hierarchy, the root included, to its transform. The walk
		/// is depth-first, so with duplicate names the one visited last wins.
		/// </summary>
		public Dictionary<string, Transform> GetTransformLookup() {
			var lookup = new Dictionary<string, Transform>();
			StoreBones(GameObject.transform, lookup);
			return lookup;
		}

		public void SetMaterialRenderQueue(int renderQueue) {
			foreach(var renderer in Components.Renderers) {
				foreach(var material in renderer.materials) {
					material.renderQueue = renderQueue;
				}
			}
		}

		protected virtual void Initialize() {
			// Order matters here. Components has to exist before InitOutlineController, which
			// passes it to the outline, and before the animator wrapper, which takes
			// Components.Animators.
			Anchors = new NullAnchorController(transform);
			Components = new UnityComponentCollection(gameObject);
			AnimationEvents = new CharacterAnimationEvents();
			InitOutlineController();
			AnimatorController = new CharacterAnimatorController(Components.Animators);
		}

		private void StoreBones(Transform transform, Dictionary<string, Transform> lookup) {
			lookup[transform.name] = transform;
			foreach(Transform child in transform) {
				StoreBones(child, lookup);
			}
		}

		/// <summary>
		/// Subclass hook that PublishAnimationEvent calls before notifying subscribers.
		/// </summary>
		protected virtual void AnimationEvent(string eventName) {
		}

		[UsedImplicitly]
		public void PublishAnimationEvent(string eventName) {
			AnimationEvent(eventName);
			// The null check covers events that fire before Initialize has created
			// AnimationEvents.
			if(AnimationEvents != null){
				AnimationEvents.Publish(eventName);
			}
		}

		[UsedImplicitly]
		public virtual void PublishAudioEvent(string eventName) {
			Logger.Default.Error($"{nameof(AnUnityEntityController)}.{nameof(PublishAudioEvent)}(): Not implemented for {GetType().Name}");
		}

		public abstract void SetStance(int stance);

		public abstract void RemoveSideSteppingFlag();

		public virtual void PauseIdleBarks() {
		}
		public virtual void ResumeIdleBarks() {
		}

		public virtual void CopyFrom(IUnityEntityController characterController) {
			Logger.Default.Error($"{nameof(AnUnityEntityController)}.{nameof(CopyFrom)}(): Not implemented for {GetType().Name}");
		}

		[UsedImplicitly]
		public virtual void SetAudioSwitches(string switches) {
			Logger.Default.Error($"{nameof(AnUnityEntityController)}.{nameof(SetAudioSwitches)}(): Not implemented for {GetType().Name}");
		}

		[UsedImplicitly]
		public virtual void PublishFootStepEvent(string eventName) {
			Logger.Default.Error($"{nameof(AnUnityEntityController)}.{nameof(PublishFootStepEvent)}(): Not implemented for {GetType().Name}");
		}

		/// <summary>
		/// Drops the vertical component and keeps x and z.
		/// </summary>
		protected static Vector3 CreateZeroSetVector3(Vector3 vector) {
			return new Vector3(vector.x, 0.0f, vector.z);
		}

		private void OnEnable() {
			mEnabled = true;
			mUpdateDispatcher?.Register(this);
		}

		private void OnDisable() {
			mEnabled = false;
			mUpdateDispatcher?.Unregister(this);
		}

		private void OnDestroy() {
			// Unregistering here means a destroyed controller no longer receives dispatcher
			// updates.
			mUpdateDispatcher?.Unregister(this);

			// Only the first Renderer found on this object or its children has its material
			// instances destroyed.
			var r = GetComponentInChildren<Renderer>();
			if (r != null) {
				foreach (var material in r.materials) {
					Destroy(material);
				}
			}
		}

		/// <summary>
		/// The dispatcher's delta is not used. OnUpdate reads Unity's Time.deltaTime instead.
		/// </summary>
		void IUpdatableSystem.Update(IDeltaTime deltaTime) {
			OnUpdate();
		}

		protected virtual void OnUpdate() {
			var deltaTime = Time.deltaTime;
			// Iterates backwards so that RemoveAt does not shift entries that have not been
			// visited yet.
			for(var i = mChanges.Count - 1; i >= 0; --i) {
				if(mChanges[i].Update(deltaTime)) {
					mChanges.RemoveAt(i);
				}
			}

			// Ticked every frame, which is safe with the null-object outline.
			Outline.Update();
		}

		/// <summary>
		/// The shared callback counts down and fires onFinished once, when the last change
		/// finishes. With 3 changes, completions take the count 3→2→1→0, and onFinished runs on the
		/// third. The sequence is enumerated twice, so it must yield the same items both times. An
		/// empty sequence never calls onFinished.
		/// </summary>
		public void ApplyChanges(IEnumerable<IUnityCharacterControllerChange> changes, Action onFinished = null) {
			Action callback = null;
			if(onFinished != null) {
				int runningChanges = changes.Count();
				callback = () => {
					if(--runningChanges == 0) {
						onFinished();
					}
				};
			}
			foreach(var change in changes) {
				ApplyChange(change, callback);
			}
		}

		public void Dispose() {
			// Only unregisters from the dispatcher.
			mUpdateDispatcher?.Unregister(this);
		}

		/// <summary>
		/// Tracks the Unity enabled state so that InitializeLogic knows whether to register right
		/// away.
		/// </summary>
		private bool mEnabled;

		private IUpdateDispatcher mUpdateDispatcher;
	}
}
