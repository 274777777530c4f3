/*
 * Sets up a gameworld instance for the world map layer, where only line of sight and detection do
 * real work. It builds one dynamic grid from the level data and a height-based line-of-sight
 * evaluator over it, and feeds that evaluator into a detection system. Pathfinding, cover,
 * locomotion, field of view, noise, area of effect, overwatch and the other slots get null
 * implementations. A mercenary resting action system is added to the instance, and the random
 * number generator passed to Setup is not used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay
{
    public class MetaGameworldInstanceFactory : AGameworldInstanceFactory
    {
        public MetaGameworldInstanceFactory(IStaticData staticData)
            : base(staticData)
        {
        }

        protected override void Setup(GameworldInstance gameworldInstance, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator)
        {
			// One grid object is shared by the side-step evaluator, Bresenham, the line-of-sight
			// evaluator and RuntimeGrid, so all of them work on the same runtime state.
			var dynamicGrid = new DynamicGrid(levelData.Grid);

			var sideStepEvaluator = new SideStepEvaluator(dynamicGrid);
			var bresenham = new Bresenham(dynamicGrid, float.MaxValue);
			ILineOfSightEvaluator lineOfSightEvaluator = new LineOfSightEvaluatorHeight(bresenham, sideStepEvaluator, dynamicGrid, new ConeEvaluator());

			var nullPathFinder = new NullPathFinder();
			var nullCoverEvaluator = new NullCoverEvaluator();
			var nullAreaCalculator = new NullAreaCalculator();
			var nullConcealmentSystem = new NullConcealmentSystem();
			var nullCoverSystem = new NullCoverSystem();
			// The detection system gets the same null concealment instance that is later assigned
			// to ConcealmentSystem. It also reads the environment entity's TeamInfoComponent here,
			// at construction time.
			var detectionSystem = new DetectionSystem(gameworldInstance.MetaSystemsContext.EntitySystem, lineOfSightEvaluator, gameworldInstance, nullConcealmentSystem, gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>());
			var nullLocomotionSystem = new NullLocomotionSystem();
			var nullCachedReachableRangesCalculator = new NullCachedReachabilityCalculator();
			var nullFieldOfViewSystem = new NullFieldOfViewSystem();
			var nullTileOccupationSystem = new NullTileOccupationSystem();
			var nullNoiseSystem = new NullNoiseSystem();
			var nullTileTriggerController = new NullTileTriggerController();
			var nullAreaOfEffectSystem = new NullAreaOfEffectSystem();
			// Despite the variable name, this is the null overwatch system, assigned to
			// OverwatchSystem below.
			var nullPerceptionSystem = new NullOverwatchSystem();
			// Despite the variable name, this is the resting action system, which is added to the
			// instance rather than assigned to a slot.
			var metaGameworldInstance = new MercenariesRestingActionSystem(gameworldInstance.MetaSystemsContext.EntitySystem, gameworldInstance.MetaSystemsContext.StatusValueSystem);
			gameworldInstance.Add(metaGameworldInstance);
			// Every object assigned from here on is the same instance created above, so the
			// detection system and the gameworld share the null concealment system and the
			// line-of-sight evaluator.
			gameworldInstance.PathFinder = nullPathFinder;
			gameworldInstance.RuntimeGrid = dynamicGrid;
			gameworldInstance.LineOfSightEvaluator = lineOfSightEvaluator;
			gameworldInstance.CoverEvaluator = nullCoverEvaluator;
			gameworldInstance.AreaCalculator = nullAreaCalculator;
			gameworldInstance.ConcealmentSystem = nullConcealmentSystem;
			gameworldInstance.CoverSystem = nullCoverSystem;
			gameworldInstance.DetectionSystem = detectionSystem;
			gameworldInstance.LocomotionSystem = nullLocomotionSystem;
			gameworldInstance.ReachableRangesCalculator = nullCachedReachableRangesCalculator;
			gameworldInstance.FieldOfView = nullFieldOfViewSystem;
			gameworldInstance.TileOccupationSystem = nullTileOccupationSystem;
			gameworldInstance.NoiseSystem = nullNoiseSystem;
			gameworldInstance.TileTriggerController = nullTileTriggerController;
			gameworldInstance.AreaOfEffectSystem = nullAreaOfEffectSystem;
			gameworldInstance.OverwatchSystem = nullPerceptionSystem;
        }
    }
}
