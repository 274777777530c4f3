/*
 * Defines a string-backed user id with value equality and a base user class. The user's default Id
 * is built from its Name, so two users with the same name compare as the same id. Lobby code
 * matches members against its Owner through this equality.
 */
namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// Strong typed id of a user. Avoid confusion between ids and other types.
    /// </summary>
    public struct MultiplayerUserId
    {
        #region field

        public readonly string Value;
        #endregion
        #region constructor

        public MultiplayerUserId(string value)
        {
            Value = value;
        }
        #endregion

        #region override 

        /// <summary>
        /// Routes through Equals, so two ids match when their Value strings have the same content,
        /// not the same reference.
        /// </summary>
        public static bool operator ==(MultiplayerUserId b1, MultiplayerUserId b2)
        {
            return b1.Equals(b2);
        }

        public static bool operator !=(MultiplayerUserId b1, MultiplayerUserId b2)
        {
            return !(b1 == b2);
        }

        /// <summary>
        /// A boxed value of any other type, or null, is never equal. Two default ids with a null
        /// Value are equal to each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            MultiplayerUserId other = (MultiplayerUserId)obj;
            return (Value == other.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Base class for storing information about a user.
    /// </summary>
    public class MultiplayerUser
    {
        #region properties

        public string Name { get; protected set; }

        /// <summary>
        /// Get-only and true by default; only a derived class overriding it can report false.
        /// </summary>
        public virtual bool IsMuted { get; } = true;
        #endregion

        #region constructor

        public MultiplayerUser(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region properties

        public bool IsReady { get; set; }

        public virtual bool IsFriend { get; set; }

        public virtual bool IsOnline { get; set; }

        /// <summary>
        /// Every user should have his own unique id.
        /// </summary>
        public virtual MultiplayerUserId Id => new MultiplayerUserId(Name);
        #endregion
    }
}
