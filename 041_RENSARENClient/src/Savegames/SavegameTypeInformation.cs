/*
 * Collects, by reflection and per component type, how many instance fields and read-write
 * properties are marked for saving or ignoring, whether the type is marked as added at runtime,
 * and how to read its component id. Get builds this on the first request for a type and keeps it
 * in a static dictionary for the rest of the process.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Savegames
{
    public static class SavegameTypeInformation
    {
        public class Information
        {
            [UsedImplicitly]
            public readonly int DynamicFields;

            [UsedImplicitly]
            public readonly int StaticFields;

            [UsedImplicitly]
            public readonly bool IsRuntimeAdded;

            public readonly string AssemblyQualifiedName;

            public readonly Func<IComponent, object> ComponentIdGetter;
            public readonly Type ComponentIdType;

            /// <summary>
            /// Fields are scanned before properties, so a read-write property marked as component
            /// id replaces a field marked the same way; among several such marks the last one
            /// scanned wins. With none, ComponentIdGetter and ComponentIdType stay null.
            /// </summary>
            public Information(Type type)
            {
                IsRuntimeAdded = type.IsDefined(typeof(SavegameRuntimeAddedComponentAttribute), true);

                // With these flags GetFields returns the type's own private fields but not private
                // fields of base classes, so attributes on those are not counted.
                var fieldInfos = type.GetFields((System.Reflection.BindingFlags.Public |
                                                 System.Reflection.BindingFlags.NonPublic |
                                                 System.Reflection.BindingFlags.Instance));
                for (var i = 0; i < fieldInfos.Length; i++)
                {
                    var field = fieldInfos[i];
                    if (field.IsDefined(typeof(SavegameComponentIdAttribute), true))
                    {
                        // field is declared inside the loop, so each lambda captures its own
                        // FieldInfo. The getter reads the value by reflection on every call.
                        ComponentIdGetter = component => field.GetValue(component);
                        ComponentIdType = field.FieldType;
                    }

                    // The checks are independent, so a member carrying both IncludeInSavegame and
                    // IgnoreInSavegame is counted in both totals.
                    if (field.IsDefined(typeof(IncludeInSavegameAttribute), true))
                    {
                        DynamicFields++;
                    }

                    if (field.IsDefined(typeof(IgnoreInSavegameAttribute), true))
                    {
                        StaticFields++;
                    }
                }

                var propertyInfos = type.GetProperties(
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                for (var i = 0; i < propertyInfos.Length; i++)
                {
                    var property = propertyInfos[i];
                    // Properties lacking a getter or setter are skipped entirely, including for
                    // the component id.
                    if (property.CanRead && property.CanWrite == true)
                    {

                        if (property.IsDefined(typeof(SavegameComponentIdAttribute), true))
                        {
                            ComponentIdGetter = component => property.GetValue(component, null);
                            ComponentIdType = property.PropertyType;
                        }

                        if (property.IsDefined(typeof(IncludeInSavegameAttribute), true))
                        {
                            DynamicFields++;
                        }

                        if (property.IsDefined(typeof(IgnoreInSavegameAttribute), true))
                        {
                            StaticFields++;
                        }
                    }
                }

                AssemblyQualifiedName = type.AssemblyQualifiedName;
            }
        }

        private static readonly Dictionary<Type, Information> sComponentTypeInformations =
            new Dictionary<Type, Information>();

        /// <summary>
        /// After the first call for a Type, every call returns the same Information instance.
        /// </summary>
        public static Information Get(Type type)
        {
            Information information;
            if (!sComponentTypeInformations.TryGetValue(type, out information))
            {
                information = new Information(type);
                sComponentTypeInformations[type] = information;
            }

            return information;
        }
    }
}
