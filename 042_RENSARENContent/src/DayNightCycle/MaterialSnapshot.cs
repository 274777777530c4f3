/*
 * Pairs an hour of the day, limited to 0–24 in the inspector, with a color; the explicit interface
 * property lets Lookup read the hour.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    [Serializable]
    public class MaterialSnapshot : IDayNightCycleSnapshot{
        [Range(0, 24)]
        public float Daytime;
    
        [UsedImplicitly]
        public Color Color;
    
        float IDayNightCycleSnapshot.Daytime { get { return Daytime; } }
    }
}
