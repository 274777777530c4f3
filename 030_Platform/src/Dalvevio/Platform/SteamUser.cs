/*
 * Wraps a Steam account id as a platform user whose display name is read once at construction and
 * whose equality and hash code depend only on that id.
 */
using Steamworks;

namespace Dalvevio.Platform{
	public class SteamUser : AUser {
		public readonly CSteamID SteamId;

		public override string Name { get; }

		public override bool IsSignedIn => true;

		public SteamUser(CSteamID steamId) {
			this.SteamId = steamId;

			this.Name = SteamFriends.GetFriendPersonaName(steamId);
		}

		public override bool Equals(object obj){
			if (obj == null){
				return false;
			}
        
			// The exact type check means an instance of a subclass never equals a SteamUser with
			// the same id.
			if (this.GetType() != obj.GetType()){
				return false;
			}

			return SteamUser.Compare(this, (SteamUser) obj);
		}

		public override int GetHashCode(){
			return this.SteamId.GetHashCode();
		}

		private static bool Compare(SteamUser lhs, SteamUser rhs) {
			return lhs.SteamId.Equals(rhs.SteamId);
		}

		public override string ToString() {
			return $"{this.Name} ({this.SteamId})";
		}
	}
}
