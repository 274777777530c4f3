/*
 * Declares transitions into one state. The exporter emits a separate transition for each entry in
 * From, all going to To. It skips the component entirely when From is empty, To is 0 or there are
 * no activities.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class InteractiveObjectTransition : MonoBehaviour
    {
        [GameLogicIdField(typeof(InteractiveObjectStates))]
        public int[] From;

        [GameLogicIdField(typeof(InteractiveObjectStates))]
        public int To;

        /// <summary>
        /// Hidden from the default inspector but still serialized and exported.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        public List<EditorTriggerActivity> OnTransitionActivities = new List<EditorTriggerActivity>();
    }
}
