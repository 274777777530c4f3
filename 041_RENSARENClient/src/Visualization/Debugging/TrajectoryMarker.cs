/*
 * A per-sample marker that holds the sample's debug data and draws a blue debug line from itself
 * to its grid sample point every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class TrajectoryMarker : MonoBehaviour
    {
        public float DistanceToLink;
        public float DistanceToStartPoint;

        public List<string> DebugInfo;

        public Vector3 GridSamplePoint;

        // Update is called once per frame
        void Update()
        {
            // Debug.DrawLine with no duration lasts a single frame, so it is redrawn on each
            // Update.
            Debug.DrawLine(transform.position, GridSamplePoint, Color.blue);
        }
    }
}
