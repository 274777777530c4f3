/*
 * A field marker derived from PropertyAttribute that carries no data of its own.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Inspectors
{
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationIdFieldAttribute : PropertyAttribute
    {
        public LocalizationIdFieldAttribute()
        {
        }
    }
}
