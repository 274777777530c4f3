/*
 * Condition that holds when the target position lies inside the area Shape covers around the
 * source's grid position on the game grid. Shape is serialized as an extra member.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class TargetInSourceAreaPatternCondition : ACondition
  {
    public IAreaShape Shape { get; set; }

    public TargetInSourceAreaPatternCondition() : base(917504ul) { }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      PositionComponent positionComp = context.Source.SingleComponent<PositionComponent>();
      // The source grid position is passed for both position arguments. Shape must be set, or this
      // line throws.
      IDictionary<int, ICollection<IntVector2D>> affectedPositions = Shape.GetAffectedPositionsAround(positionComp.GridPosition, positionComp.GridPosition, context.GameworldInstance.MapRepresentation.GameGrid);
      // True if any bucket of the result contains the target, whatever the bucket's key. An empty
      // result gives false.
      return affectedPositions.Any(entry => entry.Value.Contains(context.TargetPosition));
    }

    protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
    {
      get
      {
        return new MemberMapBuilder<TargetInSourceAreaPatternCondition>(this)
            .Property("Shape")
            .Build();
      }
    }
  }
}
