/*
 * Component with no data or behaviour of its own; it carries the savegame runtime-added attribute
 * and a parameterless constructor marked as used implicitly.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
  [SavegameRuntimeAddedComponent]
  public class AiPlayerTrackingRuntimeComponent : IComponent
  {
    [UsedImplicitly]
    public AiPlayerTrackingRuntimeComponent()
    {
    }
  }
}
