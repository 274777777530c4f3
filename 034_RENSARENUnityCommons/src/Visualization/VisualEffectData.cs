/*
 * Plain holder for the source and target objects of a visual effect, each given as a root object
 * and an anchor object.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    public class VisualEffectData
    {
        public GameObject TargetAnchorObject { get; set; }

        public GameObject SourceRootObject { get; set; }

        public GameObject TargetRootObject { get; set; }

        public GameObject SourceAnchorObject { get; set; }
    }
}
