// Stand-in for FullSerializer's attributes as the parts use them: fsIgnore (member left out),
// fsProperty (member written whatever its visibility, optionally under another name), fsObject
// (the converter that writes a type), and the fork's fsIgnoreIEnumberable (spelt as in the parts:
// an IEnumerable type written as an object of its members, not as a list).
using System;

namespace FullSerializer
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class fsIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class fsPropertyAttribute : Attribute
    {
        public fsPropertyAttribute() : this(string.Empty)
        {
        }

        public fsPropertyAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The name in the data; empty means the member's own name.
        /// </summary>
        public string Name;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true)]
    public sealed class fsObjectAttribute : Attribute
    {
        /// <summary>
        /// An fsConverter subclass that writes and reads this type instead of the member walk.
        /// </summary>
        public Type Converter;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true)]
    public sealed class fsIgnoreIEnumberableAttribute : Attribute
    {
    }
}
