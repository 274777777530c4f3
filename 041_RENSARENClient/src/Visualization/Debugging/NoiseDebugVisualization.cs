/*
 * Shows a short-lived sphere for each local noise while the debug view is visible. On takes each
 * NoiseEvent, converts the noise's grid cell to world coordinates through the runtime grid, and
 * creates a NoiseOrb of the noise's radius at that spot. Each orb removes itself from
 * CurrentVisualizations when its sphere finishes fading. Dispose destroys every orb still in the
 * list.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Events;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using System;
using Vector3 = RENSAREN.Core.Compatibility.Math.Vector3D;

using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class NoiseDebugVisualization : INoiseDebugVisualization, IDisposable,
        IEventListener<NoiseEvent>
    {
        public NoiseDebugVisualization(IGameworldInstance instance)
        {
            mGameworldInstance = instance;
        }

        public bool Visible
        {
            get { return mVisible; }
            // Turning visibility off only stops new orbs from appearing; orbs already shown keep
            // fading out.
            set { mVisible = value; }
        }

        public void Dispose()
        {
            foreach (NoiseOrb orb in CurrentVisualizations)
            {
                orb.Dispose();
            }

            CurrentVisualizations.Clear();
        }

        public void On(NoiseEvent eventData)
        {
            if (!mVisible)
            {
                return;
            }

            // Noises of any other type are ignored.
            if (eventData.Type == NoiseType.Local)
            {
                IntVector2D vocalSource = eventData.Position;
                Vector2D position = mGameworldInstance.RuntimeGrid.MapToWorldCoordinates(vocalSource);
                // The 2D world position is laid on the ground plane: X stays X, Y becomes Z and
                // the height is 0. For example, (3, 7) becomes (3, 0, 7).
                var orbPosition = new Vector3(position.X, 0, position.Y);
                var orb = new NoiseOrb(mPrefabFactory, eventData.Radius, o => { OnFinished(o); }, orbPosition);
                CurrentVisualizations.Add(orb);
            }
        }

        private void OnFinished(NoiseOrb orb)
        {
            CurrentVisualizations.Remove(orb);
        }

        private List<NoiseOrb> CurrentVisualizations = new List<NoiseOrb>();

        /// <summary>
        /// The factory is static, so all instances share one.
        /// </summary>
        private static IPrefabFactory mPrefabFactory = new PrefabFactory("Noise");

        private IGameworldInstance mGameworldInstance;

        private bool mVisible;

        protected class NoiseOrb : IDisposable
        {
            public NoiseOrb(IPrefabFactory factory, float radius, Action<NoiseOrb> finishedCallback, Vector3 position)
            {
                mFinishedCallback = finishedCallback;
                Sphere = new SphereVisualizer(factory, "Prefabs/Map/Noise", radius, position, OnFinished);
            }

            private Action<NoiseOrb> mFinishedCallback;

            public SphereVisualizer Sphere;

            public void Dispose()
            {
                Sphere.Dispose();
            }

            private void OnFinished()
            {
                if (mFinishedCallback != null)
                {
                    mFinishedCallback(this);
                    // The callback is nulled after its first call, so the orb is reported to its
                    // owner at most once.
                    mFinishedCallback = null;
                }

                // The sphere is destroyed right after the owner drops the orb from its list.
                Dispose();
            }
        }
    }
}
