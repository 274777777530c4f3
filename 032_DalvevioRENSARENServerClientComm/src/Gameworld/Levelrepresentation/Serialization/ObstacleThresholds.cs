/*
 * Serializable height limits for jumping over obstacles and for climbing up or down, with starting
 * values set by initializers and a copy method.
 */
#region

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class ObstacleThresholds : IObstacleThresholds {
        [ProtoMember(1)]
        public float JumpObstacleMin { get; set; } = .8f;

        [ProtoMember(2)]
        public float JumpObstacleMax { get; set; } = 1.1f;

        [ProtoMember(3)]
        public float ClimbUpMin { get; set; } = 1.9f;

        [ProtoMember(4)]
        public float ClimbUpMax { get; set; } = 3.1f;

        [ProtoMember(5)]
        public float ClimbDownMin { get; set; } = 1.9f;

        [ProtoMember(6)]
        public float ClimbDownMax { get; set; } = 4.1f;

        /// <summary>
        /// Member-wise copy returned as object; every member is a float, so the copy shares nothing
        /// with this instance.
        /// </summary>
        public object Instantiate() { return new ObstacleThresholds
        {
            JumpObstacleMin = JumpObstacleMin,
            JumpObstacleMax = JumpObstacleMax,
            ClimbUpMin = ClimbUpMin,
            ClimbUpMax = ClimbUpMax,
            ClimbDownMin = ClimbDownMin,
            ClimbDownMax = ClimbDownMax,
        }; }
    }
}
