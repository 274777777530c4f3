/*
 * Names a mission by string together with how it is started. The parameterless constructor sets
 * the name to an empty string.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions {
    public class MissionReference {
        public string Mission { get; set; }

        public MissionStartMethod MissionStartMethod { get; set; }

        public MissionReference()
            : this(string.Empty) {
        }

        public MissionReference(string mission) {
            Mission = mission;
        }
    }
}
