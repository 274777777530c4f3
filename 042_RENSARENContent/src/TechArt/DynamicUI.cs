/*
 * Positions a UI element relative to the screen, in edit mode as well as play mode. Start and
 * Update call UpdateTransformations whenever the screen size changes or Refresh is set. That
 * method reads the UIRoot's manual height to get a scale factor. Each local axis is then set
 * either from a screen percentage times that factor plus a pixel offset, or from the current pixel
 * position.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    [ExecuteInEditMode]
    public class DynamicUI : MonoBehaviour
    {

        public float percPositionX = 0;
        public int pixelOffsetX = 0;
        public float percPositionY = 0;
        public int pixelOffsetY = 0;
        public bool Refresh = false;
        public bool PixelPositionX = false;
        public bool PixelPositionY = false;
    
        private Vector2 lastScreenRes;
        UIRoot mUiRoot;
        int mManualHeight = 0;
        int mScreenHeight = 0;
        float mHeightModifier = 0;

        void Start() {
            lastScreenRes = GetScreenRes();
            UpdateTransformations();
        }

        /// <summary>
        /// Scale from screen pixels to UIRoot units: a manual height of 720 on a 1080-pixel screen
        /// gives about 0.667. A UIRoot must exist in the scene.
        /// </summary>
        void GetHeight() {
            mUiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            
            mManualHeight = mUiRoot.manualHeight;
            mScreenHeight = Screen.height;
            mHeightModifier = mManualHeight / (float) mScreenHeight;
        }
        
        Vector2 GetScreenRes() {
            return new Vector2(Screen.width, Screen.height);
        }
    
        void Update() {
            Vector2 screenRes = GetScreenRes();
            // Any GUI change during this frame also forces a refresh.
            if(GUI.changed) Refresh = true;

            if(screenRes != lastScreenRes || Refresh) {
                UpdateTransformations();
                lastScreenRes = screenRes;
            }
        }
        
        void UpdateTransformations() {
            GetHeight();

            // Example for percentage mode: width 1920, percPositionX 0.5 and modifier 0.667 give
            // 640, and the pixel offset is added after that.
            float xPos = 0;
            // In pixel mode the current local position is kept as it is.
            if(PixelPositionX)
                xPos = transform.localPosition.x - pixelOffsetX;
            else
                xPos = Screen.width * percPositionX * mHeightModifier;

            float yPos = 0;
            if(PixelPositionY)
                yPos = transform.localPosition.y - pixelOffsetY;
            else
                yPos = Screen.height * percPositionY * mHeightModifier;

            transform.localPosition = new Vector3(xPos + pixelOffsetX,
                yPos + pixelOffsetY,
                transform.localPosition.z);
            
            // Cleared so that the next Update refreshes only on a new change.
            Refresh = false;
        }
    
        public enum DynamicUI_AnchorVertical {
            Top = 0,
            Bottom = 1,
        }
        
        public enum DynamicUI_AnchorHorizontal {
            Left = 0,
            Right = 1,
        }
    }
}
