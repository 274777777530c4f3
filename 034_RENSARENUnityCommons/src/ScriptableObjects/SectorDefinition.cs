/*
 * Assets describing a sector graph. A sector points to its start node, and each node carries a
 * main-line flag, a location and outgoing links. Each link has a destination node and a travel
 * cost.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.ScriptableObjects
{
    [CreateAssetMenu(menuName = "JAN/Worldmap/Sector")]
    [IgnoreForCoverage]
    public class SectorDefinition : ScriptableObject
    {
        public SectorNodeDefinition StartNode;
    }

    /// <summary>
    /// Unlike the sector, this type has no Create menu entry.
    /// </summary>
    [IgnoreForCoverage]
    public class SectorNodeDefinition : ScriptableObject
    {
        public bool IsMainLine;
        public LocationDefinition Location;

        public List<Link> Links = new List<Link>();

        [System.Serializable]
        public class Link
        {
            public SectorNodeDefinition Destination;
            public TravelCost Cost = new TravelCost();

            [System.Serializable]
            public class TravelCost
            {
                /// <summary>
                /// Each link's distance defaults to 1.
                /// </summary>
                public float Distance = 1f;
            }
        }
    }
}
