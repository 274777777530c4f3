/*
 * Bundles a grid position, an entity height and an optional side-stepping component as the input
 * to a line-of-sight decision. FromEntity reads all three from a live entity. The other factories
 * build position-only values with zero height and no component. Equality and hashing use only
 * position and height.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
  /// <summary>
  /// A struct that encapsulates all data that may be needed to make a LoS decision from the perspective of an entity:
  /// A position and an entity height.
  /// </summary>
  public struct LosEntity : IEquatable<LosEntity>
  {
    public IntVector2D Position;

    public EntityHeight Height;

    public static LosEntity FromEntity(Entity entity)
    {
      IntVector2D position = entity.GetAgentGridPosition();
      // Height is taken at the agent's current grid position rather than at its root.
      EntityHeight height = Physique.GetEntityHeight(entity, position);

      // May be null if the entity lacks the component; the value is passed through unchanged.
      Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.SideSteppingComponent component = entity.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.SideSteppingComponent>();

      return new LosEntity(position, height, component);
    }

    public override int GetHashCode()
    {
      return Position.GetHashCode()*397 ^ Height.GetHashCode();
    }

    public bool Equals(LosEntity other)
    {
      // Heights within 0.001 count as equal, so 1.0 and 1.0005 match; the side-stepping component
      // plays no part.
      return Position == other.Position && Math.Abs(Height.Height - other.Height.Height) < 0.001f;
    }

    public override bool Equals(object otherObject)
    {
      // Any other type, and a null object, compare unequal.
      if (otherObject is LosEntity)
      {
        var losEntity = ((LosEntity) otherObject);
        return Equals(losEntity);
      }
      return false;
    }

    public static LosEntity FromPositionWithDefaultHeight(IntVector2D position)
    {
      return new LosEntity(position, EntityHeight.Zero);
    }

    /// <summary>
    /// A sentinel built from IntVector2D.InvalidVector with zero height and no side-stepping
    /// component.
    /// </summary>
    public static LosEntity InvalidEntity = new LosEntity(IntVector2D.InvalidVector, EntityHeight.Zero);

    public LosEntity(IntVector2D position, EntityHeight height)
    {
      Position = position;
      Height = height;
      // The two-argument form explicitly carries no side-stepping data.
      SideSteppingComponent = null;
    }

    public LosEntity(IntVector2D position, EntityHeight height, Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.SideSteppingComponent component)
    {
      Position = position;
      Height = height;
      SideSteppingComponent = component;
    }

    public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.SideSteppingComponent SideSteppingComponent;
  }
}
