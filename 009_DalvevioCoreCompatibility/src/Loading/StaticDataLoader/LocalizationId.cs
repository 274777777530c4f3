using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    /// <summary>
    /// The id of a localized text in a static data record; LoaderFunctions reads it from a numeric
    /// subnode. Two ids are equal when their numbers are.
    /// </summary>
    [Serializable]
    public sealed class LocalizationId
    {
        public LocalizationId(ulong id)
        {
            Id = id;
        }

        public ulong Id { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as LocalizationId;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }
}
