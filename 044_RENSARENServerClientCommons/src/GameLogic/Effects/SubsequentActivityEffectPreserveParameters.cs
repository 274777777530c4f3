/*
 * Effect that queues a follow-up activity. Each application adds a
 * SubsequentActivityPreserveParameters to the activity chain workspace, carrying ActivityId, the
 * current activity parameters and the two flags. This effect only creates the queued entry;
 * running it is left to whatever consumes SubsequentActivities.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class SubsequentActivityEffectPreserveParameters : RENSAREN.ServerClientCommons.Interfaces.Gameworld.AnEffect
    {
        public SubsequentActivityEffectPreserveParameters()
            : base(917504)
        {
        }

        /// <summary>
        /// Id of the activity to queue. It is 0 until set from data.
        /// </summary>
        private ulong _activityId;

        public ulong ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Passed unchanged to the queued entry; this effect does not interpret it.
        /// </summary>
        private bool _preserveTarget;

        public bool PreserveTarget
        {
            get { return _preserveTarget; }
            set { _preserveTarget = value; }
        }

        /// <summary>
        /// Passed unchanged to the queued entry; this effect does not interpret it.
        /// </summary>
        private bool _targetAsSource;

        public bool TargetAsSource
        {
            get { return _targetAsSource; }
            set { _targetAsSource = value; }
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // Each application appends a new entry, so applying this effect twice queues the
            // activity twice.
            activityParameters.ActivityChainWorkspace.SubsequentActivities.Add(
                new SubsequentActivityPreserveParameters(ActivityId, activityParameters, PreserveTarget, TargetAsSource));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Members are registered by name string, so renaming a property also requires
                // changing the matching string here.
                return new MemberMapBuilder<SubsequentActivityEffectPreserveParameters>(this)
                    .Property("ActivityId")
                    .Property("PreserveTarget")
                    .Property("TargetAsSource")
                    .Build();
            }
        }
    }
}
