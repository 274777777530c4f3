/*
 * Tile step that asks the TileManager to execute, handing it FinishTile as the completion callback
 * along with the sound flag.
 */
using RENSAREN.Content.TechArt;

namespace RENSAREN.Content.Effects
{
    public class ExecuteTileEffect : TileBaseEffect
    {
        public bool PlaySoundEffectOfTileEffect = true;

        public override void TileFunction(TileManager tileManager)
        {
            tileManager.Execute( FinishTile, PlaySoundEffectOfTileEffect);
        }
    }
}
