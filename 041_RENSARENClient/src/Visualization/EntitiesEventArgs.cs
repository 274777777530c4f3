using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization
{
    /// <summary>
    /// Event payload listing entities and the entity that spotted them.
    /// </summary>
    public class EntitiesEventArgs : EventArgs
    {
        public List<Entity> Entities { get; set; }
        public Entity SpottedByEntity { get; set; }
    }
}
