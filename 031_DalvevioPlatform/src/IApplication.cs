/*
 * Host services the platform code uses: quitting, a loading flag, coroutines, next-frame actions,
 * a float clock and the streaming assets path.
 */
using System;
using System.Collections;

namespace Dalvevio.Platform
{
    public interface IApplication
    {
        void QuitGame();

        bool IsLoading { get; set; }

        void StartCoroutine(IEnumerator routine);

        void ExecuteNextFrame(Action action);
        float Time { get; }
        
        string StreamingAssetsPath { get; }
    }
}
