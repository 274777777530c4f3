using RENSAREN.Core.Compability.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Configuration;

namespace RENSAREN.ServerClientCommons.Gameworld {
  /// <summary>
  /// The serializer argument is accepted but not stored, so construction has no effect.
  /// </summary>
  public class LevelDataFactory {
    public LevelDataFactory(ILevelDataSerializer levelDataSerializer) {
    }
  }
}
