/*
 * Keeps an ordered log of breadcrumbs, each pairing an entity with a target node entity, that
 * node's graph id and a caller-supplied timestamp. AddBreadCrumb appends to the end and
 * TryGetLatestBreadCrumbFor searches from the end, so list order, not TimeStamp, decides which
 * crumb counts as latest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [IgnoreForCoverage]
    [SavegameRuntimeAddedComponent]
    public class BreadCrumbComponent : IInstantiableComponent
    {
        [IncludeInSavegame] public List<BreadCrumb> BreadCrumbs { get; set; } = new List<BreadCrumb>(0);

        [UsedImplicitly]
        public BreadCrumbComponent()
        {
        }

        /// <summary>
        /// The copy gets a new list and new crumb objects holding the same Entity and Target
        /// references; GraphNodeID and TimeStamp are not set, so they read null and 0 in the copy.
        /// </summary>
        public object Instantiate()
        {
            return new BreadCrumbComponent
            {
                BreadCrumbs =
                    BreadCrumbs.ConvertAll(a => new BreadCrumb
                    {
                        Entity = a.Entity,
                        Target = a.Target
                    })
            };
        }

        public void AddBreadCrumb(Entity entity, Entity target, float timeStamp)
        {
            BreadCrumbs.Add(new BreadCrumb
            {
                Entity = entity,
                Target = target,
                GraphNodeID = target.GetComponent<GraphNodeComponent>().Id,
                TimeStamp = timeStamp
            });
        }

        public bool TryGetLatestBreadCrumbFor(Entity entity, out BreadCrumb breadCrumb)
        {
            // Example: if crumbs were appended for A, B, A, the third one is returned for A; with
            // no match breadCrumb is null and the method returns false.
            breadCrumb = BreadCrumbs.LastOrDefault(a => a.Entity == entity);
            return breadCrumb != null;
        }

        public class BreadCrumb
        {
            public Entity Entity { get; set; }

            public Entity Target { get; set; }

            public String GraphNodeID { get; set; }

            public float TimeStamp { get; set; }

            [UsedImplicitly]
            public BreadCrumb()
            {
            }
        }
    }
}
