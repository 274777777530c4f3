using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    /// <summary>
    /// Stores the relevant ANT information and thus acts as blueprint.
    /// </summary>
    public class AgentTemplate : IJsonSerializableObject, IIdentifiable, IAgentTemplate
    {
        private string internalName;
        private string displayName;
        private string captainName;
        private string captainAvatar;
        /// <summary>
        /// The setter keeps the caller's array reference, so later edits to that array show up
        /// here. Without a set, this is null.
        /// </summary>
        private SerializeableIntVector2D[] relativePositions;
        private ulong id;
        private ulong defaultSkill;
        private ulong superSkill;
        private ulong ultimateSkill;
        /// <summary>
        /// Null unless set; no default composite is created.
        /// </summary>
        private IComposite composite;
        private bool isAvailable;
        private ulong factionId;
        private ulong startTurnSkill;

        /// <summary>
        /// All three loadout slots start with the same skill id and StartTurnSkill with its own, so
        /// a constructed template never has a 0 skill until one is assigned.
        /// </summary>
        public AgentTemplate()
        {
            DefaultSkill = 30301;
            SuperSkill = 30301;
            UltiSkill = 30301;
            StartTurnSkill = GameLogicIDs.ShipActivities.NullActivity;
        }

        /// <summary>
        /// Gets or sets the internal name of the ANT.
        /// </summary>
        /// <value>The name.</value>
        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the captain.
        /// </summary>
        /// <value>The name of the captain.</value>
        public string AICaptainName
        {
            get { return captainName; }
            set { captainName = value; }
        }

        /// <summary>
        /// Gets or sets the captain's avatar image.
        /// </summary>
        /// <value>The captain's image.</value>
        public string AICaptainAvatar
        {
            get { return captainAvatar; }
            set { captainAvatar = value; }
        }

        /// <summary>
        /// Gets or sets the relative positions.
        /// </summary>
        /// <value>The relative positions.</value>
        public SerializeableIntVector2D[] RelativePositions
        {
            get { return relativePositions; }
            set { relativePositions = value; }
        }

        public ulong Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the default skill.
        /// </summary>
        /// <value>The default skill.</value>
        public ulong DefaultSkill
        {
            get { return defaultSkill; }
            set { defaultSkill = value; }
        }

        /// <summary>
        /// Gets or sets the super skill.
        /// </summary>
        /// <value>The super skill.</value>
        public ulong SuperSkill
        {
            get { return superSkill; }
            set { superSkill = value; }
        }

        /// <summary>
        /// Gets or sets the ultimate skill.
        /// </summary>
        /// <value>The ulti skill.</value>
        public ulong UltiSkill
        {
            get { return ultimateSkill; }
            set { ultimateSkill = value; }
        }

        public IComposite Composite
        {
            get { return composite; }
            set { composite = value; }
        }

        public bool IsAvailable
        {
            get { return isAvailable; }
            set { isAvailable = value; }
        }

        public ulong FactionId
        {
            get { return factionId; }
            set { factionId = value; }
        }

        public ulong StartTurnSkill
        {
            get { return startTurnSkill; }
            set { startTurnSkill = value; }
        }

        /// <summary>
        /// Re-evaluated on each enumeration and always yields exactly three ids in the order
        /// default, super, ultimate, reflecting current values. Duplicates are kept; with the
        /// constructor values all three are equal. StartTurnSkill is not part of the loadout, and
        /// this property is not serialized.
        /// </summary>
        public IEnumerable<ulong> SkillLoadout
        {
            get
            {
                yield return DefaultSkill;
                yield return SuperSkill;
                yield return UltiSkill;
            }
        }

        #region Implementation of IJsonSerializableObject

        /// <summary>
        /// Names are matched to properties by string, so a renamed property must be renamed here
        /// too or it silently drops out of JSON. SkillLoadout is derived and deliberately absent.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return
                new MemberMapBuilder<AgentTemplate>(this)
                    .Property("InternalName")
                    .Property("DisplayName")
                    .Property("AICaptainName")
                    .Property("AICaptainAvatar")
                    .Property("Id")
                    .Property("Composite")
                    .Property("IsAvailable")
                    .Property("DefaultSkill")
                    .Property("SuperSkill")
                    .Property("UltiSkill")
                    .Property("RelativePositions")
                    .Property("FactionId")
                    .Property("StartTurnSkill")
                    .Build();
        }

        #endregion
    }
}
