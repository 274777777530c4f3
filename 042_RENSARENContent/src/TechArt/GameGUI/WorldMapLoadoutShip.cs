/*
 * Moves this object toward the point clicked on a map surface found by object name. Update watches
 * for a click, FindClickPosition raycasts from RaycastCam, and SetMoveToPostion records the start
 * and end positions, headings and speed. While a move runs, Update blends position and facing by
 * curves sampled at elapsed time times that speed.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt.GameGUI
{
    public class WorldMapLoadoutShip : MonoBehaviour
    {
        public bool DebugMode = false;

        public Camera RaycastCam;

        //Maps movement progress to position along the path
        public AnimationCurve SpeedCurve;

        public AnimationCurve TurnCuve;

        //For left mouse click
        public int MouseButtonId = 0;

        public float RaycastLength = 100f;

        public string RaycastTargetName = "WorldMap3D";

        //Clicks closer than this are ignored
        public float MinMoveDistance = 1f;

        public float MoveSpeed = 1f;

        private Vector3 mMoveToPosition;

        private Vector3 mMoveFromPosition;

        private Transform mTrans;

        private bool mMoving;

        private float mTimeAccum;

        /// <summary>
        /// MoveSpeed divided by distance, so elapsed seconds times it runs from 0 to 1; speed 2
        /// over 10 units gives 0.2 and reaches 1 after 5 seconds.
        /// </summary>
        private float mConstSpeed;

        private Vector3 mStartForward;

        private Vector3 mEndForward;

        private void Start()
        {
            mTrans = transform;
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(MouseButtonId))
            {
                Vector3? clickPosition = FindClickPosition();

                if (clickPosition.HasValue)
                    SetMoveToPostion(clickPosition.Value);
            }

            if (!mMoving)
                return;

            mTimeAccum += Time.deltaTime;

            mTrans.forward = Vector3.Lerp(mStartForward, mEndForward, TurnCuve.Evaluate(mTimeAccum * mConstSpeed));
            mTrans.position = Vector3.Lerp(mMoveFromPosition, mMoveToPosition, SpeedCurve.Evaluate(mTimeAccum * mConstSpeed));

            // Movement stops only once within MinMoveDistance of the target.
            if (Vector3.Distance(mTrans.position, mMoveToPosition) <= MinMoveDistance)
                mMoving = false;
        }

        private void SetMoveToPostion(Vector3 clickPosition)
        {
            var localPosition = mTrans.position;

            // Near clicks leave any current move unchanged and keep the distance divided by below
            // from being zero.
            if (Vector3.Distance(localPosition, clickPosition) < MinMoveDistance)
                return;

            mMoveToPosition = clickPosition;
            mMoveFromPosition = localPosition;
            mConstSpeed = MoveSpeed / Vector3.Distance(mMoveToPosition, mMoveFromPosition);

            // TurnCuve weights the blend from the current facing to the direction of travel.
            mStartForward = mTrans.forward.normalized;
            mEndForward = (mMoveToPosition - mMoveFromPosition).normalized;

            mTimeAccum = 0;
            mMoving = true;
        }

        private Vector3? FindClickPosition()
        {
            var ray = RaycastCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, RaycastLength);

            // RaycastAll returns hits in no guaranteed order, so the first matching name wins, not
            // necessarily the nearest.
            foreach (RaycastHit hit in hits)
            {
                GameObject hitGo = hit.collider.gameObject;

                if (hitGo.name == RaycastTargetName)
                {
                    if (DebugMode)
                        Debug.DrawRay(ray.origin, ray.direction * RaycastLength, Color.red, 3);

                    return hit.point;
                }
            }

            return null;
        }
    }

}
