/*
 * Represents a multiplayer user whose identity is a Steam account ID. Instances are made only
 * through CreateFromSteamId, which looks up the account's persona name once. Id turns the Steam
 * ID's string form into a MultiplayerUserId. Equals and GetHashCode both use the Steam ID alone,
 * so two instances for the same account are equal and hash alike regardless of name or ready
 * state, which keeps them consistent as dictionary keys or set members.
 */
namespace Dalvevio.Multiplayer.Steam
{
    using Steamworks;

    /// <summary>
    /// Class <c>SteamMultiplayerUser</c> implements another <c>MultiplayerUser</c> class object with <c>SteamId</c> as it's <c>CSteamID</c> type, hash is based
    /// on the same field and it is the main identifier for <c>SteamMultiplayerUser</c>'s
    /// </summary>
    internal class SteamMultiplayerUser : MultiplayerUser
    {
        #region Properties

        /// <summary>
        /// Public read only property<c>SteamId</c> which is the main identifier for a multiplayer user, only retrievable
        /// using steamworks api
        /// </summary>
        public CSteamID SteamId { get; }
        #endregion
        #region Constructors

        /// <summary>
        /// Private constructor which is used by the static creation function for <c>SteamMultiplayerUser</c>
        /// </summary>
        /// <param name="name">Steam friends name, the persona name can be retrieved with <c>SteamFriends.GetFriendPersonaName()</c></param>
        /// <param name="steamId">The class <c>CSteamID</c> CSteamID is a data structure wrapped around uint64, instances are stored in a common format and can
        /// easily identify that it's a steam account type.</param>
        /// <param name="isReady">A member variable for identifying if the multiplayer user is ready to interact or not, should be only true if user
        /// has completed some kind of loading logic</param>
        private SteamMultiplayerUser(string name, CSteamID steamId, bool isReady = false)
            : base(name)
        {
            // SteamId is get-only and assigned only here, so a user's identity and hash code
            // cannot change after construction.
            this.SteamId = steamId;
            // Set after the base constructor has taken the name; defaults to false unless a caller
            // passes true.
            this.IsReady = isReady;
        }

        /// <summary>
        /// Static initializer with parameteters provided (<c>CreateFromSteamId</c>)
        /// </summary>
        /// <param name="steamId">The class <c>CSteamID</c> CSteamID is a data structure wrapped around uint64, instances are stored in a common format and can
        /// easily identify that it's a steam account type.</param>
        /// <param name="isReady">A member variable for identifying if the multiplayer user is ready to interact or not, should be only true if user
        /// has completed some kind of loading logic</param>
        /// <returns>Returns a new instance of type <c>SteamMultiplayerUser</c> create with <c>SteamFriends.GetFriendPersonName</c>, provided steamId and
        /// isReady parameters</returns>
        public static SteamMultiplayerUser CreateFromSteamId(CSteamID steamId, bool isReady = false)
        {
            // The persona name is captured once at creation, so a later name change on Steam is
            // not reflected in this instance.
            return new SteamMultiplayerUser(SteamFriends.GetFriendPersonaName(steamId), steamId, isReady);
        }

        /// <summary>
        /// Public static function for every instance of type <c>SteamMultiplayerUser</c> returns <c>MultiplayerUserId</c> with it's string value SteamId
        /// </summary>
        /// <param name="steamId">The class <c>CSteamID</c> CSteamID is a data structure wrapped around uint64, instances are stored in a common format and can
        /// easily identify that it's a steam account type.</param>
        /// <returns>Returns a <c>MultiplayerUserId</c> object</returns>
        public static MultiplayerUserId GetId(CSteamID steamId)
        {
            // A new MultiplayerUserId is built on every call from the ID's string form, so two
            // calls for the same account yield equal string values.
            return new MultiplayerUserId(steamId.ToString());
        }

        /// <summary>
        /// Overrides public property Id and returns a new <c>MultiplayerUserId</c> with the steam id provided
        /// </summary>
        public override MultiplayerUserId Id => GetId(this.SteamId);
        #endregion

        #region Functions

        /// <summary>
        /// Overrides the system function <c>Equals</c> of object and checks if the current instance and parameter are equal
        /// </summary>
        /// <param name="obj">A object to be compared and equally be sure that it's not null and that types are equal if so it will be casted and passed
        /// into <c>Compare</c> function</param>
        /// <returns>Returns true if objects are the same or it returns the function <c>Compare</c> which compares multiplayer users</returns>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance.
            if (null == obj)
            {
                return false;
            }

            // Requires exactly the same runtime type, so a plain MultiplayerUser or a subclass
            // with the same Steam ID is never equal; this keeps Equals symmetric.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            // The cast cannot fail here because the runtime types were just checked to match.
            return SteamMultiplayerUser.Compare(this, (SteamMultiplayerUser)obj);
        }

        /// <summary>
        /// Override overal <c>GetHashCode()</c> function from <c>System</c>, the return var of this function will always be the implementation of the
        /// receiving class <c>GetHashCode()</c> into the <c>SteamId</c>
        /// </summary>
        public override int GetHashCode()
        {
            // Derived from SteamId only, the same field Compare uses, so objects that are equal
            // always have equal hash codes.
            return this.SteamId.GetHashCode();
        }

        /// <summary>
        /// Static <c>Compare</c> function which compares 2 <c>SteamMultiplayerUser</c> objects based on <c>SteamID</c> which is a <c>CSteamID</c> object
        /// simple intances of the passed left and right objects will lead to default implementation of <c>Equals</c> If a new <c>SteamID</c> will be
        /// mutable or some new fields are required this function can implement this new fields
        /// </summary>
        /// <param name="left">Left <c>SteamMultiplayerUser</c> object to be compared</param>
        /// <param name="right">Right <c>SteamMultiplayerUser</c> object separated by <c>==</c> which can be seen in <c>Equals</c></param>
        /// <returns>Returns true if left and right objects are equals by it's steam instances</returns>
        private static bool Compare(SteamMultiplayerUser left, SteamMultiplayerUser right)
        {
            // Name and IsReady are ignored, so two users for the same account compare equal even
            // if one is ready and the other is not.
            return left.SteamId.Equals(right.SteamId);
        }
        #endregion
    }
}
