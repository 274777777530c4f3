/*
 * Describes one state of an interactive object. The exporter turns every one found below a root,
 * active or not, into a state definition, converts both activity lists into activity references,
 * and uses the active one as the initial state.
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
    public class InteractiveObjectState : MonoBehaviour
    {
        /// <summary>
        /// Grid sampling hits are matched to this state by this value.
        /// </summary>
        [GameLogicIdField(typeof(InteractiveObjectStates))]
        public int Id;

        [SerializeField]
        public List<EditorTriggerActivity> OnEnterActivities =
            new List<EditorTriggerActivity>();

        [SerializeField]
        public List<EditorTriggerActivity> OnExitActivities =
            new List<EditorTriggerActivity>();
    }
}
