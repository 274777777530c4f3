/*
 * Cycles a sprite through the names in BlinkStates. It moves one entry ahead each time more than
 * SwitchTime seconds have built up, and wraps back to the first entry.
 */
using UnityEngine;

namespace RENSAREN.Content.UserInterface
{
    public class Blinker : MonoBehaviour
    {
        public UISprite Sprite;

        public float SwitchTime;
        public string[] BlinkStates;

        private int mCurrentState;
        private float mTimeSum;

        // Use this for initialization
        private void Start()
        {
            Sprite.spriteName = BlinkStates[mCurrentState];
        }
        
        // Update is called once per frame
        private void Update()
        {
            mTimeSum += Time.deltaTime;

            // Resetting to zero drops the time past SwitchTime, so each step lasts slightly longer
            // than SwitchTime.
            if (mTimeSum <= SwitchTime) return;
            mTimeSum = 0.0f;
            SwitchToNextState();
        }

        private void SwitchToNextState()
        {
            // The modulo wraps the index, so with three states the index runs 0, 1, 2, 0.
            mCurrentState = (mCurrentState + 1) % BlinkStates.Length;
            Sprite.spriteName = BlinkStates[mCurrentState];
        }
    }
}
