using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    /// <summary>
    /// The path of a resource (an asset, a file) named by a static data record; LoaderFunctions
    /// reads it from a text subnode. Two references are equal when their paths are.
    /// </summary>
    [Serializable]
    public sealed class ResourceReference
    {
        public ResourceReference(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ResourceReference;
            return other != null && other.Path == Path;
        }

        public override int GetHashCode()
        {
            return Path == null ? 0 : Path.GetHashCode();
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
