/*
 * A named tag with a category Type, compared and hashed by Name alone and ignoring case, so tags
 * of different Types with the same Name are equal.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags
{
    public class Tag
    {
        private const string NO_NAME = "<NOTAG>";
        private const string NO_TYPE = "<NOTYPE>";

        public string Name { get; }
        public string Type { get; }

        /// <summary>
        /// The parameterless constructor leaves Name and Type null.
        /// </summary>
        [UsedImplicitly]
        public Tag()
        {}

        public Tag(string name, string type = NO_TYPE)
        {
            Type = type;
            // A null name becomes <NOTAG>, but Type is kept as given, so an explicit null Type
            // stays null.
            Name = name ?? NO_NAME;
        }

        public override bool Equals(object obj)
        {
            var tag = obj as Tag;
            if (tag == null)
            {
                return false;
            }
            // Type is not compared, so PatrolRoute.Guard equals GuardPoint.Guard, and a tag named
            // "move" equals one named "Move".
            return string.Equals(Name, tag.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hashes only Name, ignoring case, to agree with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public override string ToString()
        {
            // Prints Type then Name, e.g. AgentActionTag [Move].
            return string.Format("{0}Tag [{1}]", Type, Name);
        }
    }
}
