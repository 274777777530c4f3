/*
 * Records a firing of a named animator trigger parameter. A trigger carries no value, so the
 * change passes itself to an executor and bases equality on the name alone.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
	public class AnimatorParameterChangeTrigger : IAnimatorChange, IEquatable<AnimatorParameterChangeTrigger> {

		public string Name { get; set; }

		public AnimatorParameterChangeTrigger(AnimatorParameterTrigger trigger) {
			Name = trigger.Name;
		}

		public AnimatorParameterChangeTrigger() {
			
		}

		public void ExecuteOn(IAnimatorChangeExecutor executor) {
			executor.Execute(this);
		}

		public bool Equals(AnimatorParameterChangeTrigger other) {
            return other?.Name == Name;
        }

		public override bool Equals(object obj) {
            var animatorParameterChangeTrigger = obj as AnimatorParameterChangeTrigger;
            if (animatorParameterChangeTrigger != null) return Equals(animatorParameterChangeTrigger);
            // Objects of any other type fall back to object reference equality, which cannot match
            // a different instance.
            return base.Equals(obj);
		}

		public override int GetHashCode() {
		    // Hashes only the name, which matches the name-only equality; a null name hashes to 0.
		    return Name != null ? Name.GetHashCode() : 0;
		}

		public override string ToString() {
            return string.Format("{0}(name: '{1}')", "AnimatorParameterChangeTrigger", this.Name);
        }
    }
}
