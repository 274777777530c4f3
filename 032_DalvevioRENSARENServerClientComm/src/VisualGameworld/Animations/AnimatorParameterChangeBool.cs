/*
 * Records a bool value for a named animator parameter and passes itself to an executor to apply.
 * Equality compares both the name and the value, so two separately built changes with the same
 * data count as equal.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
	public class AnimatorParameterChangeBool : IAnimatorChange, IEquatable<AnimatorParameterChangeBool> {

		private string mName;
		public string Name { 
			get { return mName; }
			// Marks the setter as used implicitly, so code analysis does not report it as unused.
			[UsedImplicitly]
			set { mName = value; }
		}

		private bool mValue;
		public bool Value {
			get { return mValue; }
			[UsedImplicitly]
			set { mValue = value; }
		}

        public AnimatorParameterChangeBool(AnimatorParameterBool parameter, bool value) {
            this.Name = parameter.Name;
            this.Value = value;
        }

        [UsedImplicitly]
		public AnimatorParameterChangeBool() {
			
		}

        public void ExecuteOn(IAnimatorChangeExecutor executor) {
            executor.Execute(this);
        }

        public bool Equals(AnimatorParameterChangeBool other) {
            return other != null && Name == other.Name && Value == other.Value;
        }

        public override bool Equals(object obj) {
            var boolParameter = obj as AnimatorParameterChangeBool;
            // Null, or an object of any other type, gives false.
            return boolParameter != null && Equals(boolParameter);
        }

        public override int GetHashCode() {
            unchecked {
                // Multiplication binds before XOR. A null name counts as 0, and a bool hashes to 1
                // or 0, so Name null with Value true gives 0*397 ^ 1 = 1. Unchecked lets the
                // product wrap on overflow.
                return (Name != null ? Name.GetHashCode() : 0) * 397 ^ Value.GetHashCode();
            }
        }

        public override string ToString() {
            return string.Format("{0}(name: '{1}', value: {2})", "AnimatorParameterChangeBool", this.Name, this.Value);
        }
    }
}
