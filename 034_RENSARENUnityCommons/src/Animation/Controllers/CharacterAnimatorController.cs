/*
 * Wraps a set of Unity Animators and fans every call out to all of them. It also acts as the
 * executor for animator change objects. ApplyChange lets the change call back into the matching
 * Execute overload, and GetParametersAsChanges snapshots the current state as changes that
 * ApplyChanges can replay. A map of derived layers makes a layer-weight change on a base layer
 * also set the layers registered under it. A stack of speed snapshots lets PushSpeed and PopSpeed
 * nest temporary speed changes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.Core.Compatibility.Logging;
using System.Collections.Generic;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Animation.Controllers {
	public class CharacterAnimatorController : ICharacterAnimatorController, IAnimatorChangeExecutor {
		/// <summary>
		/// Enumerated on every call and never copied.
		/// </summary>
		readonly IEnumerable<Animator> mAnimators;
		/// <summary>
		/// Maps a base layer name to the layers that follow its weight. It is read by
		/// Execute(AnimatorLayerWeightChange).
		/// </summary>
		readonly Dictionary<string, List<AnimatorLayer>> mDerivedLayerWeights = new Dictionary<string, List<AnimatorLayer>>();
		/// <summary>
		/// Each entry holds every animator's speed as it was before one PushSpeed call.
		/// </summary>
		readonly Stack<Dictionary<Animator, float>> mSpeedStack = new Stack<Dictionary<Animator, float>>();

		public CharacterAnimatorController(IEnumerable<Animator> animators) {
			mAnimators = animators;
		}

		/// <summary>
		/// Derived layers take on the weight values from their base layers.
		/// This is a simply a convenience mechanism for setting the weights of several related layers with a single call.
		/// </summary>
		public void AddDerivedLayer(AnimatorLayer layer, List<AnimatorLayer> derivedLayers) {
			// Appends to any list already stored for the base name. Adding the same derived layer
			// twice stores it twice. The base layer's current weight is then copied to the new
			// derived layers on each animator: a base weight of 0.7 gives the derived layers 0.7.
			// GetLayerIndex returns -1 for unknown names, and the range check logs those per
			// animator.
			List<AnimatorLayer> derivedLayersList;
			if(!mDerivedLayerWeights.TryGetValue(layer.Name, out derivedLayersList)) {
				derivedLayersList = new List<AnimatorLayer>();
				mDerivedLayerWeights[layer.Name] = derivedLayersList;
			}

			derivedLayersList.AddRange(derivedLayers);

			foreach(var animator in mAnimators) {
				int baseIndex = animator.GetLayerIndex(layer.Name);
				if(baseIndex >= 0 && baseIndex < animator.layerCount) {
					var baseWeight = animator.GetLayerWeight(baseIndex);
					foreach(var derivedLayer in derivedLayers) {
						int derivedIndex = animator.GetLayerIndex(derivedLayer.Name);
						if(derivedIndex >= 0 && derivedIndex < animator.layerCount) {
							animator.SetLayerWeight(derivedIndex, baseWeight);
						}
						else {
							Logger.Default.Error($"{nameof(AddDerivedLayer)}: Unknown layer '{derivedLayer.Name}' in animator '{animator}' for '{layer.Name}'");
						}
					}
				}
				else {
					Logger.Default.Error($"{nameof(AddDerivedLayer)}: Unknown layer '{layer.Name}' in animator '{animator}'");
				}
			}
		}

		public void RemoveDerivedLayer(AnimatorLayer layer) {
			// Removes the layer from every base list that contains it. For each list it was
			// removed from, the layer's weight is reset to 0 on all animators.
			foreach(var kvp in mDerivedLayerWeights) {
				if(kvp.Value.Remove(layer)) {
					foreach(var animator in mAnimators) {
						int derivedIndex = animator.GetLayerIndex(layer.Name);
						if(derivedIndex >= 0 && derivedIndex < animator.layerCount) {
							animator.SetLayerWeight(derivedIndex, 0.0f);
						}
						else {
							Logger.Default.Error($"{nameof(AddDerivedLayer)}: Unknown layer '{layer.Name}' in animator '{animator}' for '{kvp.Key}'");
						}
					}
				}
			}
		}

		public float GetLayerWeight(AnimatorLayer layer) {
			// Reports the weight from the first animator only, and 0 when there are none.
			foreach (var animator in mAnimators) {
				int layerIndex = animator.GetLayerIndex(layer.Name);
				return animator.GetLayerWeight(layerIndex);
			}
			return 0.0f;
		}

		public void SetBool(string variable, bool value) {
			foreach(var animator in mAnimators) {
				animator.SetBool(variable, value);
			}
		}

		public void SetSpeed(float speed) {
			foreach(var animator in mAnimators) {
				animator.speed = speed;
			}
		}

		public void PushSpeed(float speed) {
			// Snapshots speeds per animator, so nested pushes unwind in reverse order. Starting at
			// 1, Push(0.5) then Push(0), the first Pop restores 0.5 and the second restores 1.
			var speedMementos = new Dictionary<Animator, float>();
			foreach (var animator in mAnimators) {
				speedMementos[animator] = animator.speed;
			}
			mSpeedStack.Push(speedMementos);
			
			SetSpeed(speed);
		}

		public void PopSpeed() {
			// Popping an empty stack logs an error and leaves the speeds unchanged.
			if (mSpeedStack.Count == 0) {
				Logger.Default.Error($"{nameof(CharacterAnimatorController)}.{nameof(PopSpeed)}(): No more speed mementos on stack!");
				return;
			}

			var speedMementos = mSpeedStack.Pop();
			foreach (var memento in speedMementos) {
				memento.Key.speed = memento.Value;
			}
		}

		public List<IAnimatorChange> GetParametersAsChanges() {
			// Entries are keyed by parameter name and by layer index. With several animators, the
			// last animator's value wins for any shared key. Triggers are skipped, so they are
			// never replayed. Layer weights come before parameters in the result, so replaying
			// sets the weights first.
			var floatChanges = new Dictionary<string, IAnimatorChange>();
			var layerChanges = new Dictionary<int, IAnimatorChange>();

			foreach(var animator in mAnimators) {
				foreach(var parameter in animator.parameters) {
					switch(parameter.type) {
						case AnimatorControllerParameterType.Float:
							floatChanges[parameter.name] = new AnimatorParameterChangeFloat() { Name = parameter.name, Value = animator.GetFloat(parameter.nameHash) };
							break;
						case AnimatorControllerParameterType.Int:
							floatChanges[parameter.name] = new AnimatorParameterChangeInt() { Name = parameter.name, Value = animator.GetInteger(parameter.nameHash) }; ;
							break;
						case AnimatorControllerParameterType.Bool:
							floatChanges[parameter.name] = new AnimatorParameterChangeBool() { Name = parameter.name, Value = animator.GetBool(parameter.nameHash) }; ;
							break;
						case AnimatorControllerParameterType.Trigger:
							break;
						default:
							Logger.Default.Error($"{nameof(CharacterAnimatorController)}.{nameof(GetParametersAsChanges)}(): Unkown animator parameter type {parameter.type}!");
							break;
					}
				}

				// Layer changes carry the layer name, so replaying goes through the name-based
				// Execute overload, which also propagates to derived layers.
				for(int layerIndex = 0; layerIndex < animator.layerCount; ++layerIndex) {
					layerChanges[layerIndex] = new AnimatorLayerWeightChange() { Name = animator.GetLayerName(layerIndex), Weight = animator.GetLayerWeight(layerIndex) };
				}
			}

			var result = new List<IAnimatorChange>(layerChanges.Count + floatChanges.Count);
			result.AddRange(layerChanges.Values);
			result.AddRange(floatChanges.Values);
			return result;
		}

		public void ApplyChanges(IEnumerable<IAnimatorChange> changes) {
			foreach(var change in changes) {
				ApplyChange(change);
			}
		}

		public void ApplyChange(IAnimatorChange change) {
			// The change dispatches itself to the Execute overload for its own type.
			change.ExecuteOn(this);
		}

		public void SetIKPositionWeight(int layerIndex) {
			// Gives both hands full IK position and rotation weight on every animator.
			foreach(var animator in mAnimators) {
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);
			}
		}

		public void Enable(bool enable) {
			foreach(var animator in mAnimators) {
				animator.enabled = enable;
			}
		}

		// We don't want to see this because it should be implemented by AnimatorParameterChange...
		// CharacterAnimatorController also has SetBool and SetSpeed which seems kind of redundant...
		public void Execute(AnimatorParameterChangeFloat floatChange) {
			foreach(var animator in mAnimators) {
				animator.SetFloat(floatChange.Name, floatChange.Value);
			}
		}

		// We don't want to see this because it should be implemented by AnimatorParameterChange...
		// CharacterAnimatorController also has SetBool and SetSpeed which seems kind of redundant...
		public void Execute(AnimatorParameterChangeBool boolChange) {
			foreach(var animator in mAnimators) {
				animator.SetBool(boolChange.Name, boolChange.Value);
			}
		}


		public void Execute(AnimatorParameterChangeTrigger trigger) {
			foreach(var animator in mAnimators) {
				// Resetting first clears any pending state of the trigger before it is set again.
				animator.ResetTrigger(trigger.Name);
				animator.SetTrigger(trigger.Name);
			}
		}


		/// <summary>
		/// Sets the base layer and then each derived layer to the same weight. Unknown names are
		/// skipped without a log.
		/// </summary>
		public void Execute(AnimatorLayerWeightChange layerWeightChange) {
			foreach(var animator in mAnimators) {
				SetLayerWeight(animator, layerWeightChange.Name, layerWeightChange.Weight);
				List<AnimatorLayer> derivedLayersList;
				if(mDerivedLayerWeights.TryGetValue(layerWeightChange.Name, out derivedLayersList)) {
					foreach(var derivedLayer in derivedLayersList) {
						SetLayerWeight(animator, derivedLayer.Name, layerWeightChange.Weight);
					}
				}
			}
		}

		// We don't want to see this because it should be implemented by AnimatorParameterChange...
		// CharacterAnimatorController also has SetBool and SetSpeed which seems kind of redundant...
		public void Execute(AnimatorParameterChangeInt intChange) {
			foreach(var animator in mAnimators) {
				animator.SetInteger(intChange.Name, intChange.Value);
			}
		}

		public float GetValue(AnimatorParameterFloat parameter) {
			// Reads the value from the first animator only, and returns 0 when there are none.
			foreach(var animator in mAnimators) {
				return animator.GetFloat(parameter.Name);
			}
			return 0.0f;
		}

		private static void SetLayerWeight(Animator animator, string layerName, float layerWeight) {
			// Unlike AddDerivedLayer, this skips an unknown layer silently.
			int layerIndex = animator.GetLayerIndex(layerName);
			if(layerIndex >= 0 && layerIndex < animator.layerCount) {
				animator.SetLayerWeight(layerIndex, layerWeight);
			}
		}

		/// <summary>
		/// This sets only the given layer and does not propagate to derived layers. Only
		/// Execute(AnimatorLayerWeightChange) does that.
		/// </summary>
		public void SetLayerWeight(AnimatorLayer layer, float weight) {
			foreach(var animator in mAnimators) {
				var index = animator.GetLayerIndex(layer.Name);
				animator.SetLayerWeight(index, weight);
			}
		}

		public void Trigger(AnimatorParameterTrigger trigger) {
			foreach(var animator in mAnimators) {
				animator.SetTrigger(trigger.Name);
			}
		}

		public void SetMecanimFloat(string variable, float value) {
			foreach(var animator in mAnimators) {
				animator.SetFloat(variable, value);
			}
		}

		/// <summary>
		/// Cross-fades every animator to the named state over the given duration.
		/// </summary>
		public void Crossfade(string targetAnimation, float duration) {
			foreach(var animator in mAnimators) {
				animator.CrossFade(targetAnimation, duration);
			}
		}
	}
}
