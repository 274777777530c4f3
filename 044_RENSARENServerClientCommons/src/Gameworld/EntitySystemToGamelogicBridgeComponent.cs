/*
 * Reads and writes the health, movement range and aether of one composite by looking up its single
 * attribute container and status value container on every access. Nothing is cached, so each read
 * reflects the containers' current state.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Gameworld {
  public class EntitySystemToGamelogicBridgeComponent : IEntitySystemToGamelogicBridgeComponent {
    public EntitySystemToGamelogicBridgeComponent(IComposite composite) {
      mComposite = composite;
    }

    public bool IsAgentDisabled {
      // An agent counts as disabled exactly when health, after the int cast, reads 0.
      get { return CurrentHealth == 0; }
    }

    public int CurrentHealth {
      get { return (int)GetStatusValue(StatusValueDefinitions.Health).Current;}
      set { GetStatusValue(StatusValueDefinitions.Health).Set(value); }
    }

    public int MovementRange {
      // The attribute value is cast to int before it is returned.
      get { return (int)GetAttributeValue(Attributes.Movement.ID).Value ; }
    }

    public AetherValue CurrentAether {
      get {
        var statusValue = GetStatusValue(StatusValueDefinitions.Aether);
        // Only the aether getter handles a missing status value, and it returns a default
        // AetherValue in that case.
        if (statusValue == null)
          return new AetherValue();
        var currentAether = (int) statusValue.Current;
        // The maximum is read from the status value's cap function, which must be a
        // CappedIdentityFunction or the cast throws InvalidCastException.
        var maximumAether = (int)((CappedIdentityFunction) statusValue.CapValueFunction).Maximum;
        return new AetherValue(maximumAether,currentAether);
      }
      // Only CurrentAether is written, so any maximum carried by the assigned value is not
      // applied.
      set { GetStatusValue(StatusValueDefinitions.Aether).Set(value.CurrentAether);  }
    }

    /// <summary>
    /// Returns null when the container has no attribute with this id; the status value lookup below
    /// works the same way.
    /// </summary>
    private IAttribute GetAttributeValue(UInt64 id) {
      var container = mComposite.SingleComponent<IAttributeContainer>();
      return container.DoesContain(id) ? container[id] : null;
    }

    private IStatusValue GetStatusValue(UInt64 id) {
      var container = mComposite.SingleComponent<IStatusValueContainer>();
      return container.DoesContain(id) ? container[id] : null;
    }
    private readonly IComposite mComposite;
  }
}
