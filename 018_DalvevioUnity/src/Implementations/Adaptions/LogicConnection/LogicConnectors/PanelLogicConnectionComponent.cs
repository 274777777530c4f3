using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    /// <summary>
    /// Panel connector: hands clipping, depth and alpha of the NGUI panel on the same GameObject to
    /// the logic layer. Its Name is the first segment of every element path of a parsed screen.
    /// </summary>
    [AddComponentMenu("NGUI/ToLogic/Panel Connector")]
    public class PanelLogicConnectionComponent : AnLogicConnectionComponent, IPanelLogicConnectionComponent
    {
        private UIPanel UIPanel { get; set; }

        public override string TemplateName
        {
            get { return "Panel"; }
        }

        protected override void Awake()
        {
            base.Awake();
            UIPanel = GameObject.GetComponent<UIPanel>();
        }

        public bool StaticWidgets
        {
            get { return UIPanel.widgetsAreStatic; }
            set { UIPanel.widgetsAreStatic = value; }
        }

        public Clipping Clipping
        {
            get { return UIPanel.clipping.ToClipping(); }
            set { UIPanel.clipping = value.ToUIDrawCallClipping(); }
        }

        public Vector4 ClipRange
        {
            get { return UIPanel.baseClipRegion; }
            set { UIPanel.baseClipRegion = value; }
        }

        public Vector2 ClipSoftness
        {
            get { return UIPanel.clipSoftness; }
            set { UIPanel.clipSoftness = value; }
        }

        public int Depth
        {
            get { return UIPanel.depth; }
            set { UIPanel.depth = value; }
        }

        public float Alpha
        {
            get { return UIPanel.alpha; }
            set { UIPanel.alpha = value; }
        }

        public bool ConstraintTargetToBounds(Transform target, bool immediate)
        {
            return UIPanel.ConstrainTargetToBounds(target, immediate);
        }

        // A panel has no look of its own to change; its widgets have their own connectors.
        protected override void Disable()
        {
        }

        protected override void Enable()
        {
        }
    }
}
