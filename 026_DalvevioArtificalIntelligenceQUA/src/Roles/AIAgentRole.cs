/*
 * Named agent role with an initiative value, compared by its debug name.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Roles
{
    public class AIAgentRole : IEquatable<AIAgentRole>
    {
        #region DEPENDENCIES

        private const string NO_NAME = "<UNDEFINEDROLE>";

        #endregion DEPENDENCIES

        public string DebugName { get; set; }
        public int Initiative { get; internal set; }

        /// <summary>
        /// For reflection or serializers; it leaves DebugName null, which hashes to 0.
        /// </summary>
        [UsedImplicitly]
        public AIAgentRole()
        {
        }

        public AIAgentRole(string debugName = NO_NAME)
        {
            // An explicit null argument also falls back to the placeholder name.
            DebugName = debugName ?? NO_NAME;
        }

        public override string ToString()
        {
            return $"AIAgentRole [{DebugName}]";
        }

        public bool Equals(AIAgentRole other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Only DebugName counts, compared ordinally, so two roles with the same name but a
            // different Initiative are equal.
            return string.Equals(DebugName, other.DebugName);
        }

        public bool Equals(string other)
        {
            if (other == null)
                return false;

            return string.Equals(DebugName, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires an exact type match, so a subclass instance never equals a base-class
            // instance through this overload.
            if (obj.GetType() != GetType())
                return false;

            return Equals((AIAgentRole) obj);
        }

        public override int GetHashCode()
        {
            return DebugName?.GetHashCode() ?? 0;
        }
    }
}
