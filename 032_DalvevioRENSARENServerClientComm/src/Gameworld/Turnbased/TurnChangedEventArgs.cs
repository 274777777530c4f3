/*
 * Event data for a turn change, carrying the previous and current entity; both are set once in the
 * constructor, and the private setters keep them fixed after that.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class TurnChangedEventArgs : EventArgs
    {
        public Entity PreviousEntity { get; private set; }
        public Entity CurrentEntity { get; private set; }

        public TurnChangedEventArgs(Entity previousEntity, Entity currentEntity)
        {
            PreviousEntity = previousEntity;
            CurrentEntity = currentEntity;
        }
    }
}
