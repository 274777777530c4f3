
/*
 * Returns the result of Instantiate, cast back to T, for components implementing IInstantiable,
 * and the component itself otherwise. The cast throws if Instantiate yields something that is not
 * a T.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons {
    public static class ComponentExtensions {

        public static T InstantiateIfNecessary<T>( this T c ) where T : global::RENSAREN.Core.Compatibility.Components.IComponent {
            var instantiableItem = c as IInstantiable;
            return instantiableItem != null ? (T)instantiableItem.Instantiate() : c;
        }
    }
}
