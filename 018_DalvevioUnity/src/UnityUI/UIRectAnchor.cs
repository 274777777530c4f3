/*
 * Places this RectTransform at one of nine points on another RectTransform, every LateUpdate or
 * from the context menu. The anchor rect's world position is moved back to its lower-left corner
 * by the pivot. A fraction of its width and height then picks the chosen point, and Offset is
 * added. Rect sizes and the x and y offsets are multiplied by the scale factor of the nearest
 * parent CanvasScaler. It can switch itself off after one run in play mode or after a set time.
 */
namespace Dalvevio.Unity.UnityUI
{
    [UnityEngine.RequireComponent(typeof(UnityEngine.RectTransform))]
    [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class UIRectAnchor : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Chooses which of the nine points on AnchorRect is used, through RectFactorModifier.
        /// </summary>
        public Anchors AnchorPosition;
        public UnityEngine.RectTransform AnchorRect;

        public bool DisableInTime;
        public float DisableTimer;
        public bool ExecuteOnce;
        private UnityEngine.RectTransform mRectTransform;

        /// <summary>
        /// Keeps the last scale computed; it stays at 1 until a CanvasScaler is found and is not
        /// reset when the scaler is missing.
        /// </summary>
        private float mScaleFactor = 1.0f;

        /// <summary>
        /// Seconds counted by Execute since the last OnEnable; DisableTimer is compared against it.
        /// </summary>
        private float mTimeAccum;

        /// <summary>
        /// The x and y parts are multiplied by the canvas scale; z is added unscaled.
        /// </summary>
        public UnityEngine.Vector3 Offset;

        private UnityEngine.RectTransform mRect
        {
            get { return mRectTransform != null ? mRectTransform : mRect = GetComponent<UnityEngine.RectTransform>(); }
            set { mRectTransform = value; }
        }

        /// <summary>
        /// Projects a world position to screen pixels with Camera.main and divides by the parent
        /// CanvasScaler's blend of width and height ratios. With reference 1920x1080, screen
        /// 3840x2160 and match 0.5, the scaler is 2, so screen point (1000, 500) becomes (500,
        /// 250). It expects a CanvasScaler among this object's parents.
        /// </summary>
        public UnityEngine.Vector2 WordToScenePoint(UnityEngine.Vector3 wordPosition)
        {
            var canvasScaler = mRect.gameObject.GetComponentInParent<UnityEngine.UI.CanvasScaler>();
            var referenceWidth = canvasScaler.referenceResolution.x;
            var referenceHeight = canvasScaler.referenceResolution.y;
            var fraction = canvasScaler.matchWidthOrHeight;
            var scaler = UnityEngine.Screen.width / referenceWidth * (1 - fraction) + UnityEngine.Screen.height / referenceHeight * fraction;

            var point = UnityEngine.RectTransformUtility.WorldToScreenPoint(UnityEngine.Camera.main, wordPosition);
            return new UnityEngine.Vector2(point.x / scaler, point.y / scaler);
        }

        private void OnEnable()
        {
            mTimeAccum = 0.0f;
        }

        /// <summary>
        /// LateUpdate places the rect after Update code has moved the anchor.
        /// </summary>
        private void LateUpdate()
        {
            Execute();
        }

        [UnityEngine.ContextMenu("Execute")]
        public void Execute()
        {
            if (AnchorRect == null)
            {
                return;
            }

            // Time is counted only while AnchorRect is set, because the return above skips it.
            mTimeAccum += UnityEngine.Time.deltaTime;

            var rectFactor = RectFactorModifier();
            var localPos = AnchorRect.position;


            // The scale is read from the anchor rect's canvas, blending width and height ratios by
            // matchWidthOrHeight: 0 uses width only and 1 uses height only.
            var canvasScaler = AnchorRect.gameObject.GetComponentInParent<UnityEngine.UI.CanvasScaler>();
            if (canvasScaler != null)
            {
                var referenceWidth = canvasScaler.referenceResolution.x;
                var referenceHeight = canvasScaler.referenceResolution.y;
                var fraction = canvasScaler.matchWidthOrHeight;
                mScaleFactor = UnityEngine.Screen.width / referenceWidth * (1 - fraction) + UnityEngine.Screen.height / referenceHeight * fraction;
            }

            // Moves from the anchor's world position to its lower-left corner. For width 200,
            // pivot x 0.5 and scale 2, x moves back by 200.
            var newPos = new UnityEngine.Vector3(localPos.x - (AnchorRect.rect.width * AnchorRect.pivot.x) * mScaleFactor, localPos.y - (AnchorRect.rect.height * AnchorRect.pivot.y) * mScaleFactor, 0);
            // rectFactor picks a fraction of the size: 0.5 of width 200 is 100, measured from the
            // lower-left corner.
            var offsetW = AnchorRect.rect.width * rectFactor.x;
            var offsetH = AnchorRect.rect.height * rectFactor.y;

            mRect.position = new UnityEngine.Vector3(newPos.x + offsetW * mScaleFactor + Offset.x * mScaleFactor, newPos.y + offsetH * mScaleFactor + Offset.y * mScaleFactor, localPos.z + Offset.z);

            // The isPlaying check lets the context menu run this in the editor without switching
            // the component off.
            if (ExecuteOnce && UnityEngine.Application.isPlaying)
            {
                enabled = false;
            }

            // Disabling stops LateUpdate; OnEnable sets the counter back to zero.
            if (DisableInTime && mTimeAccum >= DisableTimer)
            {
                enabled = false;
            }
        }

        /// <summary>
        /// Turns the anchor choice into width and height fractions measured from the lower-left
        /// corner. Any value outside the switch gives (0, 0), the lower-left.
        /// </summary>
        private UnityEngine.Vector2 RectFactorModifier()
        {
            var toReturn = UnityEngine.Vector2.zero;
            switch (AnchorPosition)
            {
                case Anchors.UpperLeft:
                    toReturn = new UnityEngine.Vector2(0, 1);
                    break;
                case Anchors.UpperCenter:
                    toReturn = new UnityEngine.Vector2(0.5f, 1);
                    break;
                case Anchors.UpperRight:
                    toReturn = new UnityEngine.Vector2(1, 1);
                    break;
                case Anchors.MiddleLeft:
                    toReturn = new UnityEngine.Vector2(0, 0.5f);
                    break;
                case Anchors.MiddleCenter:
                    toReturn = new UnityEngine.Vector2(0.5f, 0.5f);
                    break;
                case Anchors.MiddleRight:
                    toReturn = new UnityEngine.Vector2(1, 0.5f);
                    break;
                case Anchors.LowerLeft:
                    toReturn = new UnityEngine.Vector2(0, 0);
                    break;
                case Anchors.LowerCenter:
                    toReturn = new UnityEngine.Vector2(0.5f, 0);
                    break;
                case Anchors.LowerRight:
                    toReturn = new UnityEngine.Vector2(1, 0);
                    break;
            }
            return toReturn;
        }

        public enum Anchors
        {
            UpperLeft,
            UpperCenter,
            UpperRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            LowerLeft,
            LowerCenter,
            LowerRight
        }
    }
}
