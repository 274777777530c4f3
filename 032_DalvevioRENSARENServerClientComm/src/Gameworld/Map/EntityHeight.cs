/*
 * Wraps a single float height for an entity. The factory methods delegate to Physique, either at a
 * given grid position or at the entity's root, and the + operator folds the height into a plain
 * float.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
  public struct EntityHeight
  {
    public static EntityHeight Zero = new EntityHeight(0.0f);
    
    private float mHeight;
    public float Height { get { return mHeight; } }

    public EntityHeight(float height)
    {
      mHeight = height;
    }

    public static EntityHeight FromEntity(Entity entity, IntVector2D atPosition)
    {
      return Physique.GetEntityHeight(entity, atPosition);
    }

    public static EntityHeight FromEntityRoot(Entity entity)
    {
      return Physique.GetEntityHeightAtRoot(entity);
    }

    /// <summary>
    /// Only float on the left is defined, so 1.5f + new EntityHeight(2f) gives 3.5f, while height +
    /// float has no operator here.
    /// </summary>
    public static float operator +(float otherHeight, EntityHeight height)
    {
      return height.mHeight + otherHeight;
    }
  }
}
