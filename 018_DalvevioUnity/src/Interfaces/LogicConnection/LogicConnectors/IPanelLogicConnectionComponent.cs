/*
 * Panel connector controlling clipping, clip range and softness, depth and alpha. It can also keep
 * a target transform within the panel's bounds, returning a bool.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IPanelLogicConnectionComponent : ILogicConnectorComponent
    {
        bool StaticWidgets { get; set; }

        Clipping Clipping { get; set; }

        Vector4 ClipRange { get; set; }

        Vector2 ClipSoftness { get; set; }

        int Depth { get; set; }

        float Alpha { get; set; }

        bool ConstraintTargetToBounds(Transform transform, bool immediate);
    }
}
