/*
 * Records a float value for a named animator parameter, keeps only the parameter's name, and
 * passes itself to an executor that applies it. It defines no equality, so two changes compare by
 * reference.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
    public class AnimatorParameterChangeFloat: IAnimatorChange {
        public string Name { get; set; }

        public float Value { get; set; }

        public AnimatorParameterChangeFloat(AnimatorParameterFloat parameter, float value) {
            this.Name = parameter.Name;
            this.Value = value;
        }

        /// <summary>
        /// Leaves Name null and Value 0 until the properties are set.
        /// </summary>
        public AnimatorParameterChangeFloat() {
			
        }

        public void ExecuteOn(IAnimatorChangeExecutor executor) {
            executor.Execute(this);
        }

        public override string ToString() {
            return string.Format("{0}(name: '{1}', value: {2})", "AnimatorParameterChangeFloat", this.Name, this.Value);
        }
    }
}
