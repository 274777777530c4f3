using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Points the target's view toward the cover the cover evaluator finds, but only for
	/// player-controlled entities with no living enemy on an adjacent tile.
	/// </summary>
	public class MoveIntoCoverCalculationResult : ACalculationResult
	{
		private ICoverType mCover;
		private bool mCharactersOnAdjacentTiles;

		public MoveIntoCoverCalculationResult( Entity target ) : base( target )
		{
		}

		public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			// exit if it is not an player controled entity
			if ( !Target.TryGetComponent( out ControlComponent controlComponent ) || controlComponent.IsAIControlled ) return LogicStateResult.Continue;
			// exit if it is no position component
			if ( !Target.TryGetComponent( out IPositionComponent positionComponent ) ) return LogicStateResult.Continue;
			
			var result = new LogicStateResult
			{
				Result = ControlFlowResult.Continue
			};

			// search for enemies on the adjacent tiles
			var adjacentPositions = positionComponent.GridPosition.CreateAdjacentPositions();
			// Reset on every apply, so a reused result never keeps the answer from an earlier run.
			mCharactersOnAdjacentTiles = false;

			// get runtime grid
			var runtimeGrid = gameworldInstance.RuntimeGrid;

			// check if any characters are on the adjacent tiles
			foreach ( var adjacentPosition in adjacentPositions )
			{
				if ( runtimeGrid != null && runtimeGrid.IsPositionOnGrid( adjacentPosition ) )
				{
					// get the entities on this tile
					var entitiesOnTile = runtimeGrid.GetEntitiesFromPosition( adjacentPosition ).ToList();
					// The moving entity may itself be listed on an adjacent tile, so it is removed
					// first and cannot count as its own enemy.
					entitiesOnTile.Remove( Target );

					// test if there is still an entity (except the moving one)
					if ( entitiesOnTile.Count > 0 )
					{
						// check every entity for enemies
						foreach ( Entity entity in entitiesOnTile )
						{
							// check if the entity has a team, so it is an living character
							var teamComponent = entity.GetComponent<TeamComponent>();
							if ( teamComponent != null )
							{
								// check if the character is an enemy
								var teamInfoComponent = gameworldInstance.EnvironmentEntity?.GetComponent<TeamInfoComponent>();
								// Dead or unconscious enemies do not block the cover search; only
								// a living, hostile neighbour does.
								if ( PathFindingUtilities.IsEnemy( Target, entity, teamInfoComponent ) && !entity.IsAgentDeadOrUnconscious() )
								{
									mCharactersOnAdjacentTiles = true;
									// One enemy is enough, so the inner loop stops here and the
									// outer loop stops right after.
									break;
								}
							}
						}
					}
				}

				// we got the necess information - break and exit
				if ( mCharactersOnAdjacentTiles ) break;
			}

			// no enemy characters on adjacent tiles
			if ( !mCharactersOnAdjacentTiles )
			{
				// find new cover
				mCover = gameworldInstance.CoverEvaluator.EvaluateCover( Target );

				// is new look direction found?
				if ( mCover.ViewDirection != positionComponent.ViewDirection )
				{
					// set user view direction
					positionComponent.SetViewDirection( mCover.ViewDirection );

					// update the users detection system				
					result.AddQueued( new UpdateEntityDetectionCalculationResult( Target ) );
				}
			}
			// exit
			return result;
		}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			// Nothing is shown when an enemy was adjacent or the cover search never ran, because
			// mCover is then null or out of date.
			if ( mCover != null && !mCharactersOnAdjacentTiles )
			{
				return visualizationItemFactory.CreateCoverUpdateVisualizationItem( Target, mCover );
			}

			return null;
		}
	}
}
