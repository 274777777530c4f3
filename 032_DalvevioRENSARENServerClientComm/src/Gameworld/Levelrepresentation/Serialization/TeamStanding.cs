/*
 * Name-based value type for how one team regards another, with four shared instances in the order
 * Hostile, Friend, Neutral, Ignored. Equality, hashing and both operators compare Name, so a
 * separately built instance with a matching name equals the shared one. GetNext steps through that
 * order and wraps around.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public class TeamStanding : IEquatable<TeamStanding>
    {
        public string Name { get; set; }

        private TeamStanding(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Leaves Name null; such an instance equals only others with a null Name and hashes to 0.
        /// </summary>
        public TeamStanding()
        {}

        public static readonly TeamStanding Hostile = new TeamStanding("Hostile");
        public static readonly TeamStanding Friend = new TeamStanding("Friend");
        public static readonly TeamStanding Neutral = new TeamStanding("Neutral");
        public static readonly TeamStanding Ignored = new TeamStanding("Ignored");

        /// <summary>
        /// This order sets the cycle GetNext follows.
        /// </summary>
        private static readonly List<TeamStanding> sStandings = new[] {Hostile, Friend, Neutral, Ignored}.ToList();

        public bool Equals(TeamStanding other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Name, other.Name);
        }

        /// <summary>
        /// IndexOf uses Equals, so a new instance named "Friend" is found at index 1 and yields
        /// Neutral. Ignored is last, so it wraps to Hostile. An unknown name or null gives index
        /// -1, which also falls to the return below and yields Hostile.
        /// </summary>
        public static TeamStanding GetNext(TeamStanding standing)
        {
            var index = sStandings.IndexOf(standing);
            if (index != sStandings.Count - 1)
                return sStandings[index + 1];

            return sStandings.FirstOrDefaultAotCompatible();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a derived type never equals a base instance
            // even when the names match.
            if (obj.GetType() != GetType())
                return false;
            return Equals((TeamStanding) obj);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public static bool operator ==(TeamStanding left, TeamStanding right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the override, so == never throws on null operands.
            return Equals(left, right);
        }

        public static bool operator !=(TeamStanding left, TeamStanding right)
        {
            return !Equals(left, right);
        }
    }
}
