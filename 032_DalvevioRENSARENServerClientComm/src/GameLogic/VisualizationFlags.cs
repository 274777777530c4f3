/*
 * Settings for previewing an action. Defaults: no movement range, path info enabled, UI and input
 * marked busy, and an empty target marker.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class VisualizationFlags
    {
        /// <summary>
        /// MovementRangeFlags.None builds a new instance, so no instances share a flags object.
        /// </summary>
        public MovementRangeFlags ShowMovementRange { get; set; } = MovementRangeFlags.None;

        public bool ShowTargets { get; set; }

        public bool ShowProjectileLine { get; set; }

        public bool ShowTrajectoryLine { get; set; }

        public AreaOfEffectVisualization AreaOfEffect { get; set; }

        /// <summary>
        /// Each instance gets its own PathInfoFlags and SideSteppingFlags, so editing one settings
        /// object does not affect another.
        /// </summary>
        public PathInfoFlags PathInfo { get; set; } = new PathInfoFlags();

        public bool UseCustomCameraBehaviour { get; set; }

        public bool RememberPreviousPositionIfOutOfGrid { get; set; }

        public bool SetUiIsBusy { get; set; } = true;

        public bool SetInputIsBusy { get; set; } = true;

        public bool HideTargetList { get; set; }

        public SideSteppingFlags SideStepping { get; set; } = new SideSteppingFlags();

        public string TargetPositionMarker { get; set; } = "";
    }
}
