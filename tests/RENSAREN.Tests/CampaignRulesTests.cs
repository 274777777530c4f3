/*
 * Tests of game rules computed on small grids and entities built by hand. Pathfinding and line of
 * sight run on grids imported from Cell and Link arrays and wrapped in a DynamicGrid. Calculation
 * results are queued and then applied to a gameworld that holds only a visualization publisher and
 * an environment entity. Further tests cover the ammo stack order, status effect ticking and
 * daytime ranges.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using Xunit;

namespace RENSAREN.Tests
{
    public class CampaignRulesTests
    {
        /// <summary>
        /// A 3x3 level whose cells are linked to their straight neighbours; every link into the
        /// middle cell is not walkable, so the middle is a wall.
        /// </summary>
        private static DynamicGrid CreateGridWithWallInTheMiddle()
        {
            // Only straight directions are used, so every path here moves one cell at a time at a
            // distance cost of one cell length.
            var directions = new[] { DirectionType.North, DirectionType.East, DirectionType.South, DirectionType.West };
            var cells = new List<Cell>();
            for (int y = 0; y < 3; y++)
            {
                for (int x = 0; x < 3; x++)
                {
                    var links = new List<Link>();
                    foreach (var direction in directions)
                    {
                        // The target is the cell one step in the given direction.
                        IntVector2D target = new IntVector2D(x, y) + direction.ToVector();
                        // Neighbours outside the 3x3 area get no link, so edge and corner cells
                        // have fewer than four links.
                        if (target.X < 0 || target.Y < 0 || target.X > 2 || target.Y > 2) continue;
                        bool intoWall = target.X == 1 && target.Y == 1;
                        // Cell ids are row-major, so (2,1) is 1 × 3 + 2 = 5 and the middle cell is
                        // 4. Links leading out of the middle stay walkable, but no walkable link
                        // leads into it.
                        links.Add(new Link { CellId = target.Y * 3 + target.X, Direction = direction, WalkableType = intoWall ? CellWalkableType.NotWalkable : CellWalkableType.Walkable });
                    }
                    cells.Add(new Cell { Id = y * 3 + x, Links = links.ToArray() });
                }
            }
            var gameGrid = new GameGrid();
            // The ids used in the links depend on Width, so Width must match the loop bounds
            // above.
            gameGrid.Import(new Grid { Width = 3, Height = 3, CellLength = 1f, Cells = cells.ToArray() });
            return new DynamicGrid(gameGrid);
        }

        [Theory]
        [InlineData(4f, true)]
        [InlineData(3f, false)]
        public void PathGoesAroundTheWallAndMustFitTheMovementRange(float movementRange, bool found)
        {
            // The same cost list is passed as both cost arguments of FindPath.
            var pathfinder = new Pathfinder(CreateGridWithWallInTheMiddle(), new PathfindingUtilities());
            var costs = new List<IPathCostCalculation> { new DistancePathCostCalculation() };

            // The straight way from (0,1) to (2,1) runs through the wall. The way round, (0,1) →
            // (0,0) → (1,0) → (2,0) → (2,1), takes 4 steps and so costs 4. That cost fits a range
            // of 4 but not a range of 3.
            IPathResult path = pathfinder.FindPath(new IntVector2D(0, 1), new IntVector2D(2, 1), movementRange,
                new CellAlwaysValidCondition(), costs, costs, new List<ILinkValidCondition> { new IsLinkWalkableCondition() });

            if (!found)
            {
                // A path that is not found is the shared PathResult.Invalid instance, so it is
                // checked by reference.
                Assert.Same(PathResult.Invalid, path);
                return;
            }
            Assert.Equal(4f, path.MovementCost);
            Assert.Equal(new IntVector2D(0, 1), path.Positions.First());
            Assert.Equal(new IntVector2D(2, 1), path.Positions.Last());
            Assert.DoesNotContain(new IntVector2D(1, 1), path.Positions);
            // Five positions: the start plus one position for each of the four steps.
            Assert.Equal(5, path.Positions.Count());
        }

        [Fact]
        public void PathTakesTheCheaperWayAroundWhenTheShortWayFirstReachesTheGoalOverABump()
        {
            // A 3x2 level with straight links; the link from (1,0) into the goal (2,0) climbs a
            // bump, so the short way costs 2 + up + down and the way round through row 1 costs 4.
            var directions = new[] { DirectionType.North, DirectionType.East, DirectionType.South, DirectionType.West };
            var cells = new List<Cell>();
            for (int y = 0; y < 2; y++)
            {
                for (int x = 0; x < 3; x++)
                {
                    var links = new List<Link>();
                    foreach (var direction in directions)
                    {
                        IntVector2D target = new IntVector2D(x, y) + direction.ToVector();
                        if (target.X < 0 || target.Y < 0 || target.X > 2 || target.Y > 1) continue;
                        // Only the link from (1,0) into (2,0) has a height. The link back from
                        // (2,0) to (1,0) stays at height 0.
                        bool overTheBump = x == 1 && y == 0 && target.X == 2 && target.Y == 0;
                        links.Add(new Link { CellId = target.Y * 3 + target.X, Direction = direction, WalkableType = CellWalkableType.Walkable, Height = overTheBump ? 1f : 0f });
                    }
                    cells.Add(new Cell { Id = y * 3 + x, Links = links.ToArray() });
                }
            }
            var gameGrid = new GameGrid();
            gameGrid.Import(new Grid { Width = 3, Height = 2, CellLength = 1f, Cells = cells.ToArray() });
            var pathfinder = new Pathfinder(new DynamicGrid(gameGrid), new PathfindingUtilities());

            // The two cost arguments differ here: the first list adds a terrain height cost to the
            // distance, and the second has distance only.
            IPathResult path = pathfinder.FindPath(new IntVector2D(0, 0), new IntVector2D(2, 0), 10f,
                new CellAlwaysValidCondition(),
                new List<IPathCostCalculation> { new DistancePathCostCalculation(), new TerrainHeightCostCalculation(5f, 5f, 0f) },
                new List<IPathCostCalculation> { new DistancePathCostCalculation() },
                new List<ILinkValidCondition> { new IsLinkWalkableCondition() });

            // The second-to-last position is (2,1), so the goal is entered from below along the
            // way round and not across the bump.
            Assert.Equal(new IntVector2D(2, 1), path.Positions.Reverse().Skip(1).First());
            Assert.Equal(4f, path.MovementCost);
        }

        [Fact]
        public void SightLineIsBlockedByABorderInTheTargetsCell()
        {
            // A row of three cells; the target's cell (2,0) has a blocking border at 0.7, which the
            // line from an eye at 1.8 down to a crouching target at 0.5 crosses in that cell.
            var cells = new List<Cell>();
            for (int x = 0; x < 3; x++)
            {
                var links = new List<Link>();
                if (x > 0) links.Add(new Link { CellId = x - 1, Direction = DirectionType.West, WalkableType = CellWalkableType.Walkable });
                if (x < 2) links.Add(new Link { CellId = x + 1, Direction = DirectionType.East, WalkableType = CellWalkableType.Walkable });
                var lineOfSightData = new HeightData<CellLoSBlockingType>();
                // Only the target's cell gets line of sight data that blocks, and the other two
                // cells have empty height data.
                if (x == 2) lineOfSightData.Add(CellLoSBlockingType.IsBlocking, 0.75f, 0.7f);
                cells.Add(new Cell { Id = x, Links = links.ToArray(), LineOfSightData = lineOfSightData });
            }
            var gameGrid = new GameGrid();
            gameGrid.Import(new Grid { Width = 3, Height = 1, CellLength = 1f, Cells = cells.ToArray() });
            var grid = new DynamicGrid(gameGrid);
            // The evaluator gets the cells along the line from a Bresenham walk over the grid,
            // with null for its other two arguments.
            var evaluator = new LineOfSightEvaluatorHeight(new Bresenham(grid), null, grid, null);

            // False means the crouching target is not visible from the eye.
            Assert.False(evaluator.Evaluate(new LosEntity(new IntVector2D(0, 0), new EntityHeight(1.8f)), new LosEntity(new IntVector2D(2, 0), new EntityHeight(0.5f))));
        }

        [Fact]
        public void QueuedBreakStopsTheResultsAfterIt()
        {
            // A gameworld holding just these two members is enough for ApplyLogicStateChanges in
            // these tests, which pass null as its first argument.
            var gameworldInstance = new GameworldInstance { VisualizationPublisher = new VisualizationPublisher(), EnvironmentEntity = new Entity(0) };
            var environment = gameworldInstance.EnvironmentEntity;

            var broken = new CalculationResultQueue();
            // The break is queued ahead of the spotted result. The queue reports Break, and the
            // spotted component is never added, so nothing after the break was applied.
            broken.Enqueue(environment, new BreakCalculationResult(environment));
            broken.Enqueue(environment, new SetSpottedFirstEnemyCalculationResult(environment));
            Assert.Equal(ControlFlowResult.Break, broken.ApplyLogicStateChanges(null, gameworldInstance).Result);
            Assert.False(environment.HasComponent<SpottedFirstEnemyComponent>());

            // The same spotted result with no break before it reports Continue and does add the
            // component.
            var unbroken = new CalculationResultQueue();
            unbroken.Enqueue(environment, new SetSpottedFirstEnemyCalculationResult(environment));
            Assert.Equal(ControlFlowResult.Continue, unbroken.ApplyLogicStateChanges(null, gameworldInstance).Result);
            Assert.True(environment.HasComponent<SpottedFirstEnemyComponent>());
        }

        [Fact]
        public void DestroyingAnItemTheSourceDoesNotCarryLeavesNothingToApply()
        {
            var gameworldInstance = new GameworldInstance { VisualizationPublisher = new VisualizationPublisher(), EnvironmentEntity = new Entity(0) };
            var merc = new Entity(1);
            var rifle = new Entity(2);
            // The merc's only item is the rifle, with template 100, in slot 1.
            rifle.AddComponent(new TemplateReferenceComponent { Reference = 100 });
            merc.AddComponent(new SlotsComponent { Slots = { { 1, new Slot { Id = 1, Items = { rifle } } } } });
            var results = new CalculationResultQueueBuilder(merc);
            var activityContext = new ActivityParametersBuilder().WithSource(merc).WithCalculationResultBuilder(results).Build();

            // Template 200 matches nothing the merc carries. Applying the built queue afterwards
            // still reports Continue and does not fail.
            new DestroyItemFromEntityCalculation { Item = 200, FullStack = true }.ApplyTo(activityContext);

            Assert.Equal(ControlFlowResult.Continue, results.Build().ApplyLogicStateChanges(null, gameworldInstance).Result);
        }

        [Fact]
        public void AmmoStacksOfACaliberComeSmallestFirstOverAllSlots()
        {
            // Every stack made here uses ammo template 300, and its amount is held as a status
            // value.
            Entity Stack(int id, float amount)
            {
                var stack = new Entity(id);
                stack.AddComponent(new TemplateReferenceComponent { Reference = 300 });
                stack.AddComponent(new StatusValueContainer { new StatusValue(262145, amount) });
                return stack;
            }
            var merc = new Entity(1);
            // Slot 1 holds stack 2 with an amount of 20, and slot 2 holds stack 3 with an amount
            // of 5.
            merc.AddComponent(new SlotsComponent { Slots = { { 1, new Slot { Id = 1, Items = { Stack(2, 20) } } }, { 2, new Slot { Id = 2, Items = { Stack(3, 5) } } } } });

            // The order 3, 2 follows the amounts 5 and 20 rather than the slot order 1, 2.
            Assert.Equal(new[] { 3, 2 }, merc.GetAmmoStacks(300).Select(stack => stack.Id));
        }

        [Fact]
        public void StatusEffectFiresEveryIntervalAndExpiresAfterItsDuration()
        {
            // Each Tick advances the effect by one step. With an interval of 2, it fires on ticks
            // 2 and 4.
            var effect = new StatusEffectComponent { Duration = 4, Intervall = 2 };

            var fired = Enumerable.Range(0, 4).Select(_ => new { Fired = effect.Tick(), Expired = effect.IsStatusEffectExpired() }).ToArray();

            Assert.Equal(new[] { false, true, false, true }, fired.Select(t => t.Fired));
            // The effect counts as expired only after the fourth tick, once all of its duration of
            // 4 is used.
            Assert.Equal(new[] { false, false, false, true }, fired.Select(t => t.Expired));
        }

        [Theory]
        [InlineData(8f, 20f, 12f, true)]
        [InlineData(8f, 20f, 20f, false)]
        [InlineData(22f, 6f, 23f, true)]
        [InlineData(22f, 6f, 2f, true)]
        [InlineData(22f, 6f, 12f, false)]
        public void DaytimeRangesWrapPastMidnight(float from, float to, float timeOfDay, bool inRange)
        {
            // For 8–20, the time 12 is in range and 20 is not, so the end is exclusive. For 22–6
            // the range wraps past midnight, so 23 and 2 are in range and 12 is not.
            Assert.Equal(inRange, DayNightCycleData.IsInRange(from, to, timeOfDay));
        }
    }
}
