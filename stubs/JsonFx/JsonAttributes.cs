// Stand-in for the attributes of the JsonFx.Json fork that the parts use: JsonName (the name a
// member has in JSON), JsonIgnore (a member left out) and the fork's JsonIgnoreIEnumerable (a type
// that is IEnumerable but is written as an object of its members, not as an array).
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = false)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName)
        {
            Name = jsonName;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class JsonIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public class JsonIgnoreIEnumerableAttribute : Attribute
    {
    }
}
