/*
 * Records a target weight for an animator layer, keeps only the layer's name, and passes itself to
 * an executor that applies it.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
	public class AnimatorLayerWeightChange : IAnimatorChange {
        public string Name { get; set; }

        public float Weight { get; set; }

        public AnimatorLayerWeightChange(AnimatorLayer layer, float weight) {
            this.Name = layer.Name;
            this.Weight = weight;
        }

		public AnimatorLayerWeightChange() {
			
		}

        /// <summary>
        /// Calls the executor overload that takes this change type.
        /// </summary>
        public void ExecuteOn(IAnimatorChangeExecutor executor) {
            executor.Execute(this);
        }

        public override string ToString() {
            return string.Format("{0}(name: '{1}', weight: {2})", "AnimatorLayerWeightChange", this.Name, this.Weight);
        }
    }
}
