/*
 * Extension methods that turn a callback taking a BindingRepository, and optionally an
 * AnimationRepository, into a plain Action of its data arguments. Each returned action creates its
 * repositories once and keeps them. On every call it disposes them, lets the callback register new
 * bindings and animations for the new values, and then initializes them. Nested bindings made for
 * an earlier value are therefore released before those for the next value are set up.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Bindings and animations that are in the same hierarchy.
    /// </summary>
    public static class Hierarchical
    {
        public static Action<T> Bind<T>(this Action<T, BindingRepository> hierarchical)
        {
            var bindings = new BindingRepository();
            return v =>
            {
                // The same repository instance is disposed and then refilled on every call; on the
                // first call it is still empty.
                bindings.Dispose();
                hierarchical(v, bindings);
                bindings.Initialize();
            };
        }

        public static Action<T1, T2> Bind<T1, T2>(this Action<T1, T2, BindingRepository> hierarchical)
        {
            // Same as the one-argument form, with two values passed to the callback.
            var bindings = new BindingRepository();
            return (v1, v2) =>
            {
                bindings.Dispose();
                hierarchical(v1, v2, bindings);
                bindings.Initialize();
            };
        }

        public static Action<T1, T2> Bind<T1, T2>(this Action<T1, T2, BindingRepository, AnimationRepository> hierarchical, IUpdateDispatcher updateDispatcher)
        {
            var bindings = new BindingRepository();
            var animations = new AnimationRepository(updateDispatcher);
            return (v1, v2) =>
            {
                // Animations are disposed before bindings and initialized after them, so a binding
                // never fires into animations that are already torn down or not yet ready.
                animations.Dispose();
                bindings.Dispose();
                hierarchical(v1, v2, bindings, animations);
                bindings.Initialize();
                animations.Initialize();
            };
        }

        /// <summary>
        /// Same as the two-value animated form, but the callback has the HierarchicalTrippleAction
        /// delegate type with three values.
        /// </summary>
        public static Action<T1, T2, T3> Bind<T1, T2, T3>(this HierarchicalTrippleAction<T1, T2, T3> hierarchical, IUpdateDispatcher updateDispatcher)
        {
            var bindings = new BindingRepository();
            var animations = new AnimationRepository(updateDispatcher);
            return (v1, v2, v3) =>
            {
                animations.Dispose();
                bindings.Dispose();
                hierarchical(v1, v2, v3, bindings, animations);
                bindings.Initialize();
                animations.Initialize();
            };
        }

        /// <summary>
        /// The callback shape for the three-value form: the three data values, then the binding and
        /// animation repositories to fill.
        /// </summary>
        public delegate void HierarchicalTrippleAction<in T1, in T2, in T3>(
            T1 v1, T2 v2, T3 v3, BindingRepository bindingRepository, AnimationRepository animationRepository
        );

    }
}
