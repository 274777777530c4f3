/*
 * Reads a value from a serializable object by following a member path with MemberMapNavigator. The
 * typed overload also checks the result against the requested type.
 */
namespace Dalvevio.Core.Compatibility
{
    using Dalvevio.Core.Compatibility.Reflection;
    using JsonFx.Json;

    public static class IJsonSerializableObjectExtensions
    {
        public static object Navigate(this IJsonSerializableObject self, string path)
        {
            return new MemberMapNavigator(self, path).Navigate();
        }

        public static T Navigate<T>(this IJsonSerializableObject self, string path)
        {
            object valueAsObject = self.Navigate(path);

            // The is check fails for null, so a member that navigates to null throws
            // ArgumentException even when T is a reference type.
            if (valueAsObject is T)
            {
                return (T)valueAsObject;
            }
            
            throw new System.ArgumentException(string.Format("Navigated to member {0}. Value ({1}) was not of type {2}!", path, valueAsObject, typeof(T).Name));
        }
    }
}
