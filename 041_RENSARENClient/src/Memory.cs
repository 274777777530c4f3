/*
 * Frees memory on request. ReleaseUnused unloads unused Unity assets and releases inactive UI draw
 * calls, and ReleaseUnusedAndGc does the same, then forces a garbage collection.
 */
using System;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace RENSAREN.Client
{
    public static class Memory
    {
        public static void ReleaseUnused()
        {
            Resources.UnloadUnusedAssets();
            UIDrawCall.ReleaseInactive();
        }

        public static void ReleaseUnusedAndGc()
        {
            ReleaseUnused();
            GC.Collect();
        }
    }
}
