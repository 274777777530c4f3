/*
 * Detaches the target object from its parent, keeping its world pose when WorldPositionStays is
 * set, and finishes at once.
 */
namespace RENSAREN.UnityCommons.Effects {
	public class UnparentEffect : AVisualEffect {
		public bool WorldPositionStays;

		protected override void Execute() {
			TargetObjectController.GameObject.transform.SetParent(null, WorldPositionStays);
			FinishEffect();
		}
	}
}
