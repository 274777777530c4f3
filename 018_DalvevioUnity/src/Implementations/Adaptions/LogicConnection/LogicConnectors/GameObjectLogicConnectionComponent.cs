/*
 * Unity component that reflects the logic side's enable and disable by switching its whole game
 * object active or inactive, and reports the template name "GameObject".
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors {
    [AddComponentMenu("NGUI/ToLogic/Game Object Connector")]
    public class GameObjectLogicConnectionComponent : AnLogicConnectionComponent, IGameObjectLogicConnectionComponent {

        public override string TemplateName {
            get {
                return "GameObject";
            }
        }

        protected override void Disable() {
            // Deactivating the object also makes all of its children inactive in the hierarchy.
            base.gameObject.SetActive (false);
        }

        protected override void Enable() {
            base.gameObject.SetActive (true);
        }
    }
}
