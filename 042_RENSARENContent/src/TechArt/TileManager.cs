/*
 * Keeps exactly one child tile active. Start collects every TileInfo below this object and shows
 * StartTile. Each transition hides the current tile, stores it as LastTile and shows the new one.
 * When no tile has the requested name, the tile named Default is shown instead. Execute calls go
 * to the current tile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    public class TileManager : MonoBehaviour
    {
        private List<TileInfo> mTileInfos = new List<TileInfo>();
        public TileInfo CurrentTile, LastTile;
        public string StartTile = "-"; 

        [Conditional("VERBOSE")]
        private static void Log(string errorMessage)
        {
            UnityEngine.Debug.Log(string.Format("TileManager.cs: {0}", errorMessage));
        }

        private void Start()
        {
            // Passing true includes inactive children, which is needed because every tile except
            // the current one is disabled.
            mTileInfos = transform.GetComponentsInChildren<TileInfo>(true).ToList();

            TransitionTo(StartTile);
        }

        private void TransitionTo(string currentType)
        {
            if (CurrentTile != null)
                CurrentTile.gameObject.SetActive(false);

            LastTile = CurrentTile;
            CurrentTile = GetTileInfoForName(currentType);

            CurrentTile.gameObject.SetActive(true);

            if (CurrentTile.TileName != "Default")
            {
            }
        }

		public void TransitionTo(string currentType, bool acceptLockedTiles)
		{
			// This needs a current tile, so Start must have run first; a locked tile blocks the
			// switch unless acceptLockedTiles is true.
			if (CurrentTile.Locked == true && acceptLockedTiles == false) return;
            TransitionTo(currentType);
        }

        public void Execute()
        {
			CurrentTile.Execute();
        }

		public void Execute(System.Action callback, bool playSoundEffectOfTileEffect)
		{
			CurrentTile.Execute(callback, playSoundEffectOfTileEffect);
		}

        private TileInfo GetTileInfoForName(string tileName)
        {
            TileInfo tileInfo = mTileInfos.FirstOrDefaultAotCompatible(i => i.TileName == tileName);
            if (tileInfo == null)
            {
                // Single throws if there is no Default tile or more than one.
                tileInfo = mTileInfos.Single(i => i.TileName == "Default");
            }

            return tileInfo;
        }
    }
}
