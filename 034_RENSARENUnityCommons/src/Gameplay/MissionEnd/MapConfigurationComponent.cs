/*
 * Unity component holding a map's mission setup: world-map and visibility flags, the team list
 * with its initiative order and serialized friend/foe relation, status value entries, an autosave
 * flag and battle start and end audio events. Through IMapConfigurationExporter it exports
 * per-team victory conditions, team definitions and audio event names cut to their last path
 * segment. Editor code adds and removes teams through AddTeamConfiguration and
 * DeleteTeamConfiguration, which keep TeamConfigurations and InitiativeOrder in step. After
 * deserialization, each single audio event string is copied into its list when that list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Gameplay.Spawning;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
    [IgnoreForCoverage]
    public class MapConfigurationComponent : MonoBehaviour, IMapConfigurationExporter, ISerializationCallbackReceiver
    {
        [SerializeField] private bool mIsWorldMap;

        /// <summary>
        /// FormerlySerializedAs makes data stored under the name mIsAIOnly load into this field.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("mIsAIOnly")]
        private bool mWholeMapVisible;

        /// <summary>
        /// Team ids in initiative order; AddTeamConfiguration appends here and
        /// DeleteTeamConfiguration removes the first matching id.
        /// </summary>
        [SerializeField] public List<int> InitiativeOrder = new List<int>();

        [SerializeField] public List<StatusValueMapConfiguration> StatusValueConfigurations = new List<StatusValueMapConfiguration>();

        [SerializeField] public List<TeamConfiguration> TeamConfigurations = new List<TeamConfiguration>();

        /// <summary>
        /// When this is null or empty, ExportTeamDefinitions logs a warning and exports a default
        /// relation instead.
        /// </summary>
        [SerializeField] public string SerializedFriendFoeRelation;

        /// <summary>
        /// Hidden single-event fields; OnAfterDeserialize copies each one into its list when the
        /// list is empty.
        /// </summary>
        [SerializeField] [HideInInspector] public string BattleStartAudioEvent;
        [SerializeField] [HideInInspector] public string BattleEndAudioEvent;

        [SerializeField] public bool DisallowAutosave = false;

        [SerializeField] public List<string> BattleStartAudioEvents = new List<string>();
        [SerializeField] public List<string> BattleEndAudioEvents = new List<string>();

        public bool IsWorldMap
        {
            get { return mIsWorldMap; }

            set { mIsWorldMap = value; }
        }

        public bool WholeMapVisible
        {
            get { return mWholeMapVisible; }
            set { mWholeMapVisible = value; }
        }

        bool IMapConfigurationExporter.DisallowAutosave => DisallowAutosave;

        /// <summary>
        /// Each name is cut after its last slash, so "Music/Battle/Start" exports as "Start" and a
        /// null entry exports as an empty string.
        /// </summary>
        string[] IMapConfigurationExporter.BattleStartAudioEvents => BattleStartAudioEvents.Select(CleanAudioevent).ToArray();
        string[] IMapConfigurationExporter.BattleEndAudioEvents => BattleEndAudioEvents.Select(CleanAudioevent).ToArray();

        public TeamVictoryConditions[] ExportTeamVictoryCondition()
        {
            return TeamConfigurations.Select(teamConfiguration => teamConfiguration.GetVictoryConditions()).ToArray();
        }

        public TeamDefinition[] ExportTeamDefinitions()
        {
            // All four arrays follow TeamConfigurations order, so index i in each one describes
            // the same team.
            bool[] aiControlled = TeamConfigurations.Select(t => t.AiControlled)
                                                    .ToArray();
            string[] description = TeamConfigurations.Select(t => t.Description)
                                                     .ToArray();

            string[] commanders = TeamConfigurations.Select(t => t.NullAITeamCommanderName).ToArray();
            bool[] mapAuth = TeamConfigurations.Select(t => t.IsMapAuthority).ToArray();

            // The fallback takes team ids in TeamConfigurations order and builds a default
            // relation sized to the team count, for example three for three teams.
            if (InitiativeOrder == null || string.IsNullOrEmpty(SerializedFriendFoeRelation))
            {
                Debug.LogWarning("Unable to export team setting, exporting default");
                return FriendFoeRelation.ExportFromMapConfiguration(TeamConfigurations.Select(t => t.Team)
                                                                                      .ToList(),
                                                                    FriendFoeRelation.CreateDefault(TeamConfigurations.Count), aiControlled,
                                                                    description,
                                                                    commanders,
                                                                    mapAuth);
            }
            return FriendFoeRelation.ExportFromMapConfiguration(InitiativeOrder, SerializedFriendFoeRelation, aiControlled, description, commanders, mapAuth);
        }

        private string CleanAudioevent(string audioEvent)
        {
            // Null and empty names both map to an empty string.
            if (string.IsNullOrEmpty(audioEvent))
            {
                return string.Empty;
            }
            int idx = audioEvent.LastIndexOf("/");
            if (idx >= 0)
            {
                return audioEvent.Substring(idx + 1);
            }
            return audioEvent;
        }


        /// <summary>
        /// The new team id is the lowest id no existing team uses. For example, with teams 0, 1
        /// and 2 the new team gets id 3, and is appended at the end of the initiative order.
        /// </summary>
        public void AddTeamConfiguration()
        {
            var config = ScriptableObject.CreateInstance<TeamConfiguration>();
            int newTeam = 0;
            // The search fills gaps first: with teams 0 and 2 the loop stops at 1.
            while (TeamConfigurations.Any(t => t.Team == newTeam))
            {
                newTeam++;
            }
            config.Team = newTeam;
            InitiativeOrder.Add(config.Team);
            TeamConfigurations.Add(config);
        }

        public void DeleteTeamConfiguration(TeamConfiguration teamConfiguration)
        {
            // Both removals delete only the first match and do nothing if nothing matches.
            TeamConfigurations.Remove(teamConfiguration);
            InitiativeOrder.Remove(teamConfiguration.Team);
        }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            // Copying only into an empty list means repeated deserialization does not add the same
            // event twice.
            if (this.BattleStartAudioEvents.Count == 0 && !string.IsNullOrEmpty(this.BattleStartAudioEvent))
            {
                this.BattleStartAudioEvents.Add(BattleStartAudioEvent);
            }
            if (this.BattleEndAudioEvents.Count == 0 && !string.IsNullOrEmpty(this.BattleEndAudioEvent))
            {
                this.BattleEndAudioEvents.Add(BattleEndAudioEvent);
            }

        }
    }
}
