/*
 * Caches, per component type, whether that type may be deactivated. A type counts as
 * non-deactivatable when it carries CannotDeactivateAttribute, or when a base class carries it,
 * since attributes are read with inherit set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CannotDeactivateAttribute : Attribute
    {
    }

    public static class ComponentTypeInformation
    {
        private static readonly Dictionary<Type, Information> sInformations = new Dictionary<Type, Information>();

        public static bool CanBeDeactivated(Type type)
        {
            return GetInformation(type).CanBeDeactivated;
        }

        private static Information GetInformation(Type type)
        {
            Information information;
            // Reflection runs once per type, and later calls reuse the stored result.
            if (!sInformations.TryGetValue(type, out information))
            {
                information = new Information(type);
                sInformations[type] = information;
            }

            return information;
        }

        private class Information
        {
            public readonly bool CanBeDeactivated;

            public Information(Type type)
            {
                object[] attributes = type.GetCustomAttributes(true);
                // No attribute means deactivatable, so unmarked types default to true.
                CanBeDeactivated = !attributes.OfType<CannotDeactivateAttribute>().Any();
            }
        }
    }
}
