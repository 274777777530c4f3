/*
 * Records an int value for a named animator parameter, keeps only the parameter's name, and passes
 * itself to an executor that applies it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
    public class AnimatorParameterChangeInt: IAnimatorChange {
        public string Name { get; set; }

        public int Value { get; set; }

        /// <summary>
        /// Takes the typed int parameter, so only int parameters can be paired with an int value
        /// through this constructor.
        /// </summary>
        public AnimatorParameterChangeInt(AnimatorParameterInt parameter, int value) {
            this.Name = parameter.Name;
            this.Value = value;
        }

        public AnimatorParameterChangeInt() {
			
        }

        public void ExecuteOn(IAnimatorChangeExecutor executor) {
            executor.Execute(this);
        }

        public override string ToString() {
            return string.Format("{0}(name: '{1}', value: {2})", "AnimatorParameterChangeInt", this.Name, this.Value);
        }
    }
}
