/*
 * Defines JSON-serializable data for login reminder notifications, where each entry pairs a delay
 * with a localization tag and a container holds a list of entries. Both classes describe their
 * serialized members through GetMemberMap, naming each property by string for MemberMapBuilder.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class LoginReminderNotificationData : IJsonSerializableObject
    {
        public TimeSpan NotificationDelay
        {
            get;
            set;
        }

        public string LocalizationTag
        {
            get;
            set;
        }

        /// <summary>
        /// The listed names decide which properties are in the member map, so a property added to
        /// the class must also be named here or it is left out.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LoginReminderNotificationData>(this)
                .Property("NotificationDelay")
                .Property("LocalizationTag")
                .Build();
        }
    }

    public class LoginReminderNotificationDataContainer : IJsonSerializableObject
    {
        public LoginReminderNotificationDataContainer()
        {
            // Starting with an empty list keeps Notifications non-null for a new container, though
            // the public setter can still replace it with null.
            Notifications = new List<LoginReminderNotificationData>();
        }

        public List<LoginReminderNotificationData> Notifications
        {
            get;
            set;
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LoginReminderNotificationDataContainer>(this)
                .List("Notifications", c => c.Notifications)
                .Build();
        }
    }
}
