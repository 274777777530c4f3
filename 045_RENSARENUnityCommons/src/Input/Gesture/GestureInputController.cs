/*
 * Drives a fixed set of gesture handlers once per call while enabled. The touch metrics are
 * refreshed first, then every inactive handler is cancelled and every active one is updated with
 * the given time. Handlers can be looked up by name, and disposing the controller disposes only
 * the metrics manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.Wrapper;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    public class GestureInputController : IGestureInputController
    {
        private readonly ITouchMetricsManager mMetricsManager;

        public IGestureHandler this[string name]
        {
            get
            {
                // This returns the first handler whose Name matches. If several share a name, only
                // the first can be reached this way.
                return mGesturesHandlers.FirstOrDefaultAotCompatible(g => g.Name == name);
            }
        }
        private readonly List<IGestureHandler> mGesturesHandlers;

        public bool Enabled { get; set; }

        public GestureInputController(
            ITouchMetricsManager metricsManager, 
            IEnumerable<IGestureHandler> gestureHandlers )
        {
            mMetricsManager = metricsManager;
            // The handlers are copied into a list once, so later changes to the source sequence
            // have no effect here.
            mGesturesHandlers = gestureHandlers.ToList();
        }

        public void ProcessTouches(float time)
        {
            // While disabled, even the metrics stay frozen; nothing at all is refreshed.
            if (!Enabled)
                return;
            mMetricsManager.Update(time);
            // The metrics must be updated before any handler runs so that handlers see this
            // frame's touch data.
            CancelGestures();
            UpdateActiveGestures(time);
        }

        private void UpdateActiveGestures(float dT)
        {
            mGesturesHandlers.Where(g => g.IsActive).Apply(g => g.Update(dT));
        }

        private void CancelGestures()
        {
            mGesturesHandlers.Where(g => !g.IsActive).Apply(g => g.Cancel());
        }

        public void Dispose()
        {
            mMetricsManager.Dispose();
        }
    }
}
