/*
 * Turns the current scene into a Level through an ILevelFactory and saves that Level to one or
 * more file paths through a file serializer. Create wires the default factory, with one default
 * exporter or finder per level section, to a serializer backed by the file system. The level is
 * built once per Export call and reused for every path.
 */
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using FileSystem = RENSAREN.Core.Compatibility.Utilities.FileSystem;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class LevelExporter : ISceneObjectExporter
    {
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.ISceneObjectDataFileSerializer<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level>
            mLevelDataFileSerializer;

        private readonly ILevelFactory mLevelFactory;

        public LevelExporter(ILevelFactory levelFactory,
            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.ISceneObjectDataFileSerializer<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level>
                levelDataFileSerializer)
        {
            mLevelFactory = levelFactory;
            mLevelDataFileSerializer = levelDataFileSerializer;
        }

        /// <summary>
        /// Builds the level first. If the factory returns null, for example when the map
        /// configuration is missing or duplicated, no file is written.
        /// </summary>
        public void Export(GridViewModel gridViewModel, params string[] exportPaths)
        {
            var level = mLevelFactory.CreateLevel(gridViewModel);
            if (level == null)
            {
                return;
            }

            // Paths are saved in the order given. With no paths the level is still built but
            // nothing is saved.
            foreach (var exportPath in exportPaths)
            {
                mLevelDataFileSerializer.SaveTo(exportPath, level);
            }
        }

        /// <summary>
        /// Creates an exporter with the default collaborators. Their constructor order must match
        /// DefaultLevelFactory's parameter list.
        /// </summary>
        public static LevelExporter Create()
        {
            var levelFactory = new DefaultLevelFactory(new MapConfigurationExporterFinder(),
                new DefaultSpawnManagerFinder(),
                new MovementTriggerExporter(),
                new AreaOfInterestExporter(),
                new TickTriggerComponentExporter(),
                new TriggerScriptComponentExporter(),
                new InteractiveObjectExporter(),
                new NamedAreaExporter(),
                new BattleObjectivesExporter(),
                new WorldObjectsExporter()
			);
            var levelDataFileSerializer =
                new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.SceneObjectDataFileSerializer<
                    Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level>(
                    new FileSystem());
            return new LevelExporter(levelFactory, levelDataFileSerializer);
        }
    }
}
