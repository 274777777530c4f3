/*
 * Runtime state for one area-of-interest definition. It tracks whether the area is suspended and,
 * through IsActive, whether it may be used right now. At construction it creates runtime guard
 * points and patrol routes from the definition, and it writes back-references into the definition
 * objects. The controller later fills ConnectedRuntimeAreasOfInterest once all areas exist.
 * Suspension is changed only through SuspendOperation and ResumeOperation, and GetSnapshot records
 * it by Id.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class RuntimeAreaOfInterestTrigger : ISuspendableTrigger, IIdentifieableTrigger
    {
        private readonly IStatusValueSystem mStatusValueSystem;

        public ITriggerDefinition Definition
        {
            get { return AreaOfInterestDefinition; }
        }

        public List<Tag> AreaTags { get; private set; }
        /// <summary>
        /// An area is active when it is not suspended and every activation condition evaluates true
        /// in the status value system. An empty condition list makes it active whenever it is not
        /// suspended. Conditions are evaluated again on each read, so the value can change between
        /// calls.
        /// </summary>
        public bool IsActive
        {
            get { return !IsSuspended && (AreaOfInterestDefinition.ActivationConditions.Length == 0 ||
                        AreaOfInterestDefinition.ActivationConditions.All(sv => mStatusValueSystem.Evaluate(sv))); }
        }
        public List<RuntimeGuardPoint> RuntimeGuardPoints { get; private set; }
        public List<RuntimePatrolRoute> RuntimePatrolRoutes { get; private set; }
        public List<RuntimeAreaOfInterestTrigger> ConnectedRuntimeAreasOfInterest { get; private set; }
        public IAreaOfInterestDefinition AreaOfInterestDefinition { get; private set; }

        public RuntimeAreaOfInterestTrigger(IAreaOfInterestDefinition areaOfInterestDefinition, IStatusValueSystem statusValueSystem)
        {
            AreaOfInterestDefinition = areaOfInterestDefinition;
            RuntimeGuardPoints = new List<RuntimeGuardPoint>();
            RuntimePatrolRoutes = new List<RuntimePatrolRoute>();
            ConnectedRuntimeAreasOfInterest = new List<RuntimeAreaOfInterestTrigger>();

            // The lists must exist before these calls because the setup methods add to them. Both
            // setup methods also change the shared definition objects by giving them
            // back-references.
            areaOfInterestDefinition.GuardPointDefinitions.Apply(SetupGuardPoint);
            areaOfInterestDefinition.PatrolRouteDefinitions.Apply(SetupPatrolRoute);

            mStatusValueSystem = statusValueSystem;

            // Each tag string is resolved against the AreaOfInterest tag type, and strings that
            // resolve to null are dropped instead of stored.
            AreaTags = (from tagString in areaOfInterestDefinition.TagStrings select Tags.GetTagFromString(tagString, typeof(Tags.AreaOfInterest)))
                .NotNull().ToList();
        }

        #region ISuspendableTrigger implementation
        public string Id
        {
            get
            {
                return AreaOfInterestDefinition.Id;
            }
        }

        /// <summary>
        /// The snapshot records only Id and the current suspension flag.
        /// </summary>
        public TriggerSnapshot GetSnapshot()
        {
            return new TriggerSnapshot
            {
                Id = Id,
                IsSuspended = IsSuspended
            };
        }

        public bool IsSuspendedOnStart
        {
            get { return AreaOfInterestDefinition.SuspendedOnStart; }
        }

        /// <summary>
        /// The flag starts false whatever SuspendedOnStart says. IsSuspendedOnStart only exposes
        /// the definition's value, and this class never applies it to the flag.
        /// </summary>
        public bool IsSuspended { get; private set; }

        public void SuspendOperation()
        {
            IsSuspended = true;
        }

        public void ResumeOperation()
        {
            IsSuspended = false;
        }
        #endregion

        /// <summary>
        /// Links each patrol point to its route and to its next point, looked up by
        /// NextPatrolPointID within the same route only. An ID with no match leaves the next point
        /// null. A duplicate ID links to the first matching point.
        /// </summary>
        private void SetupPatrolRoute(PatrolRouteDefinition patrolRouteDefinition)
        {
            patrolRouteDefinition.AreaOfInterestDefinition = AreaOfInterestDefinition;
            foreach (var patrolPointDefinition in patrolRouteDefinition.PatrolPointDefinitions)
            {
                patrolPointDefinition.PatrolRouteDefinition = patrolRouteDefinition;

                var nextPatrolPointToSet =
                    patrolRouteDefinition.PatrolPointDefinitions.FirstOrDefault(a => a.ID == patrolPointDefinition.NextPatrolPointID);
                patrolPointDefinition.NextPatrolPointDefintion = nextPatrolPointToSet;
            }

            RuntimePatrolRoutes.Add(new RuntimePatrolRoute(patrolRouteDefinition) { RuntimeAreaOfInterest = this });
        }

        private void SetupGuardPoint(GuardPointDefinition guardPointDefinition)
        {
            guardPointDefinition.AreaOfInterestDefinition = AreaOfInterestDefinition;
            RuntimeGuardPoints.Add(new RuntimeGuardPoint(guardPointDefinition) { RuntimeAreaOfInterest = this });
        }

        /// <summary>
        /// Team membership comes from the definition's Team collection, so an area with no teams
        /// applies to none.
        /// </summary>
        public bool AppliesToTeam(int teamid)
        {
            return AreaOfInterestDefinition.Team.ContainsAotCompatible(teamid);
        }
    }
}
