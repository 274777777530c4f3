/*
 * Declares the Unity side of an agent: an animatable component with a world position, a facing and
 * a visibility flag. It also reports its bounds and looks up anchor transforms by name.
 */
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Animation;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualAgentComponent : IUnityComponent, IAnimateable
    {
        void Dispose();

        Vector3 WorldPosition { get; set; }
        Vector3 ForwardDirection { get; set; }
        GameObject GameObject { get; }

        bool Visible { get; set; }
        Bounds Bounds { get; }

        Transform GetAnchorByName(string anchorName);
    }
}
