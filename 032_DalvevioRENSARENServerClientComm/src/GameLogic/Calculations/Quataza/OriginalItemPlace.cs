/*
 * Records where an item sat before a loot container took ownership of it: the previous owner, the
 * slot that held it, and its index in that slot.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  [Serializable]
  public class OriginalItemPlace  {
    public Entity Owner;
    public Slot Slot;
    public int SlotIndex;
  }
}
