/*
 * A line-of-sight debug view built from source entities, each with its own set of target entities.
 * Results are read for one source and target pair. Update takes one entity and UpdateAll takes
 * none. It is disposable and joins the event system.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Visualization;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization
{
    public interface ILineOfSightVisualization : IDisposable, IEventSystemInterest
    {
        bool Visible { get; set; }

        bool IsDetailed { get; set; }

        IEnumerable<Entity> SourceEntities { get; }

        void Update(Entity entity);

        void UpdateAll();

        ISingleLosVisualizationResult GetResult(Entity source, Entity target);

        IEnumerable<Entity> GetTargetEntities(Entity entity);

        void RemoveSourceEntity(Entity entity);

        void AddSourceEntity(Entity entity);

        void RemoveTargetEntity(Entity source, Entity target);

        void AddTargetEntity(Entity source, Entity target);
    }
}
