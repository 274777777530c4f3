/*
 * A field-of-view overlay. SetGridSize sizes it for a gameworld instance, and SetCell marks each
 * cell as visible now and as seen before.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.Utilities;

namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    public interface IFieldOfViewRenderer
    {
        /// <summary>
        /// enabled is lower case, matching Unity's Behaviour property, so a MonoBehaviour
        /// implementation satisfies it directly.
        /// </summary>
        bool enabled { get; set; }

        void SetGridSize(int width, int height, IGameworldInstance gameworldInstance);

        void SetCell(IntVector2D cell, bool isVisible, bool wasOnceSeen);
    }
}
