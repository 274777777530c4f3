/*
 * Plain holder for the source and target root and anchor game objects that a visual effect works
 * between.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization
{
    public class VisualEffectData
    {
        public GameObject TargetAnchorObject { get; set; }
        public GameObject SourceRootObject { get; set; }
        public GameObject TargetRootObject { get; set; }
        public GameObject SourceAnchorObject { get; set; }
    }
}
