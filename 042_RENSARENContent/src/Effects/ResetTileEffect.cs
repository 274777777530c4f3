/*
 * Returns a tile manager to the tile it showed previously, passing the Force setting, and logs an
 * error naming the manager and its position when there is no previous tile.
 */
using RENSAREN.Content.TechArt;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class ResetTileEffect : TileBaseEffect
    {
        public override void TileFunction( TileManager tileManager )
        {
            if( tileManager.LastTile != null )
                tileManager.TransitionTo( tileManager.LastTile.TileName, Force );
            else
                Debug.LogError( string.Format( "ResetTileEffect: Last Tile was null name: {0}, position: {1}", tileManager.name, tileManager.transform.position ), tileManager );

            // The base tile function runs in both cases, after the transition attempt.
            base.TileFunction( tileManager );
        }
    }
}
