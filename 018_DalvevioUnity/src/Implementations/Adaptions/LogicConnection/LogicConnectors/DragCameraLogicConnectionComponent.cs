/*
 * Connects a UIDragCamera on the same GameObject to the logic layer under the template name
 * "DragCamera". Its only real behaviour is that assigning UIDraggableCamera forwards the value to
 * the UIDragCamera that Awake looked up.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [UnityEngine.AddComponentMenu("NGUI/ToLogic/DragCamera Connector")]
    public class DragCameraLogicConnectionComponent : AnLogicConnectionComponent, IDragCameraLogicConnectionComponent
    {
        public override string TemplateName
        {
            get { return "DragCamera";}
        }

        public void InitializeFromLocalization()
        {
        }

        public string LocalizationReference { get; set; }

        private UIDragCamera mDragCamera;

        public UIDraggableCamera UIDraggableCamera
        {
            // Set-only. It needs Awake to have run and found a UIDragCamera on this GameObject;
            // otherwise mDragCamera is null and the assignment throws.
            set { mDragCamera.draggableCamera = value; }
        }

        protected override void Awake()
        {
            base.Awake();
            mDragCamera = GetComponent<UIDragCamera>();
        }

        protected override void Disable()
        {
        }

        protected override void Enable()
        {
        }
    }
}
