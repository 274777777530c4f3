/*
 * Holds a list of components added at runtime, written to savegames but skipped by FullSerializer
 * through fsIgnore.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class DayNightCycleRuntimeComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new DayNightCycleRuntimeComponent();
        }

        /// <summary>
        /// Instantiate does not copy this list, so every new instance starts with an empty one.
        /// </summary>
        [fsIgnore]
        [IncludeInSavegame]
        public List<IComponent> RuntimeAddedComponents = new List<IComponent>();
    }
}
