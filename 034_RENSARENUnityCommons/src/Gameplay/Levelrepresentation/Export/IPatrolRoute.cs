/*
 * A patrol route with an id and an ordered list of patrol points.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IPatrolRoute {
        string ID { get; }

        List<PatrolPoint> PatrolPoints { get; }
    }
}
