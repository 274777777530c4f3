using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    // CautionDataMember: This data object is used in server-client communication and an API that clients can access!
    // Do not fiddle with it or Achievement Progress won't work anymore.
    public class AchievementData : IJsonSerializableObject, IIdentifiable, IAchievementData
    {
        /// <summary>
        /// Notifications are on unless the serialized data turns them off.
        /// </summary>
        public AchievementData()
        {
            ShowNotification = true;
        }
        public ulong Id
        {
            get;
            set;
        }

        public ProgressionRewardData Reward
        {
            get;
            set;
        }
        public long ServiceId
        {
            get;
            set;
        }

        public bool AutoClaim
        {
            get;
            set;
        }

        public FactionPresentationData Faction
        {
            get;
            set;
        }

        /// <summary>
        /// ShowNotification in client or not
        /// </summary>
        public bool ShowNotification
        {
            get;
            set;
        }

        #region IJsonSerializableObject Members

        /// <summary>
        /// Every property must be listed here to be serialized; a property left out is silently
        /// dropped from the server-client data. Key strings must equal the property names.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<AchievementData>(this)
                .Property("Reward")
                .Property("Id")
                .Property("ServiceId")
                .Property("AutoClaim")
                .Property("Faction")
                .Property("ShowNotification")
                .Build();
        }

        #endregion IJsonSerializableObject Members
    }
}
