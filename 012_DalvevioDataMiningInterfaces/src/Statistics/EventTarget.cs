namespace Dalvevio.DataMining.Interfaces.Statistics
{
    /// <summary>
    /// Names the entity an event is about: an account, a character, or nothing in particular for
    /// Global events.
    /// </summary>
    public sealed class EventTarget : IEventTarget
    {
        /// <summary>
        /// The private constructor leaves the static factories below as the only way to create a
        /// target.
        /// </summary>
        private EventTarget(DataMiningEntityType entityType, string entityId)
        {
            EntityType = entityType;
            EntityId = entityId;
        }

        public DataMiningEntityType EntityType { get; private set; }

        public string EntityId { get; private set; }

        public static IEventTarget Account(string id)
        {
            return new EventTarget(DataMiningEntityType.Account, id);
        }

        public static IEventTarget Character(string id)
        {
            return new EventTarget(DataMiningEntityType.Character, id);
        }

        public static IEventTarget Global()
        {
            // Global carries an empty id, and GameEvent sets neither its account id nor its
            // character id from it.
            return new EventTarget(DataMiningEntityType.Global, string.Empty);
        }
    }
}
