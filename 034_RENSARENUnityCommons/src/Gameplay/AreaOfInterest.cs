/*
 * Scene component for one area of interest. It holds serialized links to connected areas, guard
 * points, patrol routes, tag strings and a priority, and exposes them through IAreaOfInterest. Its
 * identifier is the name of its GameObject, so reading Id reads that name and setting Id renames
 * the object. In the editor it draws a blue gizmo line from itself to each connected area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
    [Serializable]
	[UsedImplicitly]
	[IgnoreForCoverage]
	[DisallowMultipleComponent]
	public class AreaOfInterest : AIdentifieableTriggerTeamSpecificArea, IAreaOfInterest
		
	{
		/// <summary>
		/// Connected areas of interest.
		/// </summary>
		[SerializeField]
		public List<AreaOfInterest> ConnectedAreasOfInterest = new List<AreaOfInterest>();
		
		/// <summary>
		/// Guard points of this area.
		/// </summary>
		[SerializeField]
		public List<GuardPoint> GuardPoints = new List<GuardPoint>();

		/// <summary>
		/// Patrol route of this area.
		/// </summary>
		[SerializeField]
		public List<PatrolRoute> PatrolRoutes = new List<PatrolRoute>();

        /// <summary>
        /// List of tags that are assigned to the area.
        /// </summary>
        [SerializeField]
        public List<string> TagStrings = new List<string>();

        [UsedImplicitly]
        [SerializeField]
        public AreaOfInterestPriority PriorityProperty;

        /// <summary>
        /// Read from gameObject.name on every access, so renaming the object in the scene changes
        /// the id.
        /// </summary>
        public string ID
        {
            get { return gameObject.name; }
        }

	    public AreaOfInterestPriority Priority
	    {
	        get { return PriorityProperty; }
	    }

	    public string Id
	    {
	        get { return ID; }
	        // Renames the GameObject; ID and Id then both return the new value.
	        set { gameObject.name = value; }
	    }

	    public List<string> TagsAsStrings
	    {
	        get { return TagStrings; }
	    }

        private void OnDrawGizmos()
        {
            // Null entries are skipped so an empty or destroyed reference in the list does not
            // throw while drawing; Unity's overloaded == treats destroyed objects as null.
            foreach (var connectedArea in this.ConnectedAreasOfInterest.Where(area => area != null))
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawLine(transform.position, connectedArea.transform.position);
            }
        }
    }
}
