/*
 * Abstract base for areas tied to teams, an optional unique GameObject and status value activation
 * conditions, all exposed through ITeamSpecificArea. The interface getters convert the editor
 * fields on demand: the single Team and the Teams array are merged into one set, and editor
 * conditions become StatusValueTriggerCondition objects. The static DetermineArea maps colliders
 * onto grid cells by casting vertical rays through each cell center of the scene's
 * GridViewComponent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.Core.Compatibility.Functional;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
    [Serializable]
    [IgnoreForCoverage]
    public abstract class TeamSpecificArea : MonoBehaviour, ITeamSpecificArea
    {
        [UsedImplicitly]
        [SerializeField]
        public int[] Teams = new int[0];

        [SerializeField]
        [UsedImplicitly]
        public List<EditableStatusValueCondition> ActivationConditions;

        [UsedImplicitly]
        public UniqueGameObjectIdentifier GameObject;

        /// <summary>
        /// -1 means no single team; any other value is added to Teams when ITeamSpecificArea.Team
        /// is read.
        /// </summary>
        [UsedImplicitly]
        public int Team;

        string ITeamSpecificArea.GameObject
        {
            get
            {
                if (GameObject == null)
                {
                    return null;
                }
                else
                {
                    return GameObject.Id;
                }
            }
        }

        int[] ITeamSpecificArea.Team
        {
            get
            {
                // Teams {1, 2} with Team 3 gives 1, 2 and 3; with Team 2 or -1 it gives just 1 and
                // 2. Duplicates collapse, and HashSet defines no order for the array.
                var allApplicableTeams = new HashSet<int>(Teams);

                // 1-n Mapping
                if (Team != -1)
                {
                    allApplicableTeams.Add(Team);
                }
                return allApplicableTeams.ToArray();
            }
        }

        IEnumerable<StatusValueTriggerCondition> ITeamSpecificArea.ActivationConditions
        {
            get
            {
                if (ActivationConditions == null)
                {
                    // A list that was never serialized yields an empty sequence instead of null.
                    return new StatusValueTriggerCondition[0];
                }
                else
                {
                    // This is a lazy projection: each enumeration creates new condition objects
                    // from the current list contents.
                    return ActivationConditions.Select(entry => new StatusValueTriggerCondition
                    {
                        StatusValue = entry.StatusValue,
                        Comparison = entry.Comparison,
                        Treshold = entry.Treshold,
                        Target = entry.Target
                    });
                }
            }
        }

        public static HashSet<IntVector2D> DetermineArea(Collider[] targetColliders, string objectName)
        {
            var hits = new HashSet<IntVector2D>();

            // A missing or empty collider array only logs an error and returns an empty set.
            if (targetColliders == null || targetColliders.Length == 0)
            {
                Debug.LogError(string.Format("Unable to export hits, because no collider in {0} was not found", objectName));
                return hits;
            }

            // Uses the first active GridViewComponent found; without one the result is empty.
            var gridComponent = FindObjectOfType<GridViewComponent>();
            if (gridComponent == null)
            {
                Debug.LogError(string.Format("Unable to export hits for {0}, because GridComponent was not found", objectName));
                return hits;
            }

            var width = gridComponent.Width;
            var height = gridComponent.Height;
            // Rays start at height 100 and point down, so collider parts above that height cannot
            // be hit.
            var deep = 100;

            var direction = Vector3.down;

            int count = targetColliders.Length;
            
            // Samples cell centers: for width 3, x takes 0.5, 1.5 and 2.5, and then 3.5 exceeds
            // the bound; z runs the same way up to height.
            for (float x = 0.5f + 0; x <= width; ++x)
            {
                for (float z = 0.5f + 0; z <= height; ++z)
                {
                    var origin = new Vector3(x, deep, z);
                    var ray = new UnityEngine.Ray(origin, direction);
                
                    for (int i = 0; i < count; i++)
                    {
                        RaycastHit hit;
                        if (targetColliders[i].Raycast(ray, out hit, float.MaxValue))
                        {
                            // Stored in a set, so a cell hit by several colliders appears only
                            // once.
                            hits.Add(origin.ToIntVector2D_XZ());
                        }
                    }
                }
            }

            if (hits.IsEmpty())
            {
                Debug.LogWarning(string.Format("{0} has no intersections with the game grid", objectName));
            }

            return hits;
        }
    }
}
