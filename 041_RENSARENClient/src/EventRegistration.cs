/*
 * Finds, by reflection over all loaded assemblies, the component types that event listeners
 * subscribe to through component added, deactivated or reactivated events. It then registers a
 * custom event for each of them with an EntitySystem. ScanForCustomEvents fills a static list that
 * RegisterEvents reads, so the scan must run first; otherwise only StatusEffectComponent gets
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Profiling;

namespace RENSAREN.Client
{
    public static class EventRegistration
    {
        /// <summary>
        /// Component types found by ScanForCustomEvents, each held at most once; the list lives for
        /// the whole process.
        /// </summary>
        private static readonly List<Type> sCustomEventTypes = new List<Type>();

        public static void ScanForCustomEvents()
        {
            using (var profilingScope = new ProfilingScope("ScanForCustomEvents"))
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                var interfaceType = typeof (IEventListener);
                // Open generic definitions, so that any closed form such as ComponentAddedEvent<X>
                // matches whatever X is.
                HashSet<Type> customEventTypes = new HashSet<Type>
                {
                    typeof(ComponentAddedEvent<>),
                    typeof(ComponentDeactivatedEvent<>),
                    typeof(ComponentReactivatedEvent<>)
                };

                foreach (var assembly in assemblies)
                {
                    foreach (var assemblyType in assembly.GetTypes().Where(p => interfaceType.IsAssignableFrom(p)).ToList())
                    {
                        var interfaceTypes = assemblyType.GetInterfaces();
                        foreach (var implementedInterface in interfaceTypes)
                        {
                            // Only the first generic argument of each implemented interface is
                            // checked. Example: an interface over ComponentAddedEvent<X> yields
                            // that argument, its definition is in the set, and X is then read from
                            // its own first argument.
                            var typeArgument = implementedInterface.GetGenericArguments().FirstOrDefault();
                            if (typeArgument != null && typeArgument.IsGenericType)
                            {
                                var typeArgumentDefinition = typeArgument.GetGenericTypeDefinition();
                                if (customEventTypes.Contains(typeArgumentDefinition))
                                {
                                    var eventArg = typeArgument.GetGenericArguments().FirstOrDefault();
                                    if (eventArg != null)
                                    {
                                        // Guards against duplicates, so several listeners for the
                                        // same component, or repeated scans, add it only once.
                                        if (!sCustomEventTypes.Contains(eventArg))
                                        {
                                            sCustomEventTypes.Add(eventArg);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void RegisterEvents(EntitySystem entitySystem)
        {
            // Registered directly, whatever the scan found.
            entitySystem.RegisterCustomEvent<StatusEffectComponent>();

            foreach (var customEventType in sCustomEventTypes)
            {
                // The types are known only at runtime, so the generic method is closed over each
                // type by reflection and invoked with no arguments.
                typeof (EntitySystem).GetMethod("RegisterCustomEvent")
                    .MakeGenericMethod(customEventType)
                    .Invoke(entitySystem, new object[] {});
            }
        }
    }
}
