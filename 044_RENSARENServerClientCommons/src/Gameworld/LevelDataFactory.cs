
/*
 * Declares a factory for level data, built from an ILevelDataSerializer.
 */
namespace RENSAREN.ServerClientCommons.Gameworld {
  public class LevelDataFactory {
    public LevelDataFactory(ILevelDataSerializer levelDataSerializer) {
    }
  }
}
