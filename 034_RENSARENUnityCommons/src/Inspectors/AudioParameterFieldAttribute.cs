/*
 * Marks a field through Unity's PropertyAttribute and carries a category type for the drawer to
 * read.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Inspectors
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AudioParameterFieldAttribute : PropertyAttribute
    {
        public readonly Type Category;

        public AudioParameterFieldAttribute(Type category)
        {
            Category = category;
        }
    }
}
