/*
 * Switches which quarter of a 2×2 sprite sheet a material shows, at random intervals. Start picks
 * the first wait. Once the accumulated time passes it, Update chooses the next index, either at
 * random or by stepping forward and wrapping after 3. It then applies the matching texture offset
 * and draws a new wait.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    public class AudienceSpriteSheetAnimator : MonoBehaviour
    {
        public int MaterialIndex = 0;

        /// <summary>
        /// Highest quarter index; indices 0 to 3 cover the four quarters.
        /// </summary>
        private int mMaxIndex = 3;

        public bool RandomSpriteSheet = false;
        public float SpriteSheetIntervalMin = 0;
        public float SpriteSheetIntervalMax = 0;

        private float mTimeAccum = 0;
        private int mCurrentSpriteSheetIndex = 0;
        private float mNextSpriteSheetChange = 0;

        void Start ()
        {
            mNextSpriteSheetChange = Random.Range(SpriteSheetIntervalMin, SpriteSheetIntervalMax);
        }

        void Update ()
        {
            mTimeAccum += Time.deltaTime;

            if (mTimeAccum < mNextSpriteSheetChange)
                return;

            // Integer Random.Range excludes its upper bound, so mMaxIndex + 1 lets all four
            // quarters be chosen. In sequence mode, 3 wraps back to 0.
            int newSpriteSheetIndex = RandomSpriteSheet ? Random.Range(0, mMaxIndex + 1) : mCurrentSpriteSheetIndex + 1;
            if (newSpriteSheetIndex > mMaxIndex)
                newSpriteSheetIndex = 0;

            if (newSpriteSheetIndex != mCurrentSpriteSheetIndex)
            {
                SetNewMaterialOffset(newSpriteSheetIndex);
            }

            mTimeAccum = 0;
            mNextSpriteSheetChange = Random.Range(SpriteSheetIntervalMin, SpriteSheetIntervalMax);
        }

        void SetNewMaterialOffset(int newSpriteSheetIndex)
        {
            // Index 1 shifts x by half, 2 shifts y, and 3 shifts both, giving offset (0.5, 0.5).
            float x = newSpriteSheetIndex == 1 || newSpriteSheetIndex == 3 ? 0.5f : 0;
            float y = newSpriteSheetIndex == 2 || newSpriteSheetIndex == 3 ? 0.5f : 0;
            
            renderer.materials[MaterialIndex].SetTextureOffset("_MainTex", new Vector2(x, y));

            mCurrentSpriteSheetIndex = newSpriteSheetIndex;
        }
    }
}
