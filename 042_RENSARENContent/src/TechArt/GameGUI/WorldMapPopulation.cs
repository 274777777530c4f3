/*
 * Moves one spawned map object in a straight line between two local positions, fading its color
 * and optionally spinning it, then destroys it on arrival. Update does nothing until Spawn has set
 * the path, speed and starting rotation. A burst spawn starts partway along the path instead of at
 * the start point.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt.GameGUI
{
    public class WorldMapPopulation : MonoBehaviour
    {
        public float HeightMin = 1f;
        public float HeightMax = 2f;
        public float TravelTimePerUnitMin;
        public float TravelTimePerUnitMax;
        public float DestroyDistance = 0.01f;
        public float BurstMin = 1f;
        public float BurstMax = 10f;


        public bool LookAtTarget;
        public bool RandomRotationY;
        public float RotationMultiplierMin;
        public float RotationMultiplierMax;

        public bool RotateOverTime;

        public Vector3 RotationSpeed;
        public AnimationCurve AlphaCurve;

        public Color StartColor;
        public Color EndColor;

        private bool mIsInitialized;
        private float mTimeAccum;
        private Vector3 mStartPosition;
        private Vector3 mTargetPosition;
        private float mSpeed;

        private float mBaseHeightOffset;
        private float mDesiredHeightOffset;

        private Transform mTrans;
        private float mTravelTimePerUnit;

        private Vector3 mInitialRotation;

        private MeshRenderer mRenderer;

        public void Spawn(Vector3 startPosition, Vector3 targetPosition, bool burstSpawn)
        {

            mTrans = transform;

            mRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
            mRenderer.material.color = StartColor;

            mBaseHeightOffset = startPosition.y;
            // Start and target are raised by the same random height, so the path stays level
            // relative to the given points.
            mDesiredHeightOffset = Random.Range(HeightMin, HeightMax);
            mStartPosition = new Vector3(startPosition.x, startPosition.y + mDesiredHeightOffset, startPosition.z);
            mTargetPosition = new Vector3(targetPosition.x, targetPosition.y + mDesiredHeightOffset, targetPosition.z);

            mTravelTimePerUnit = UnityEngine.Random.Range(TravelTimePerUnitMin, TravelTimePerUnitMax);

            // mSpeed is the interpolation fraction gained per second. With TravelTimePerUnit 2 and
            // a distance of 4, mSpeed is 0.5, so the trip takes 2 seconds.
            mSpeed = (mTravelTimePerUnit) / (Vector3.Distance(mStartPosition, mTargetPosition));
            
            mTimeAccum = 0;

            // A burst spawn starts its clock at a random time, placing the object partway along.
            // If that time is past 1 / mSpeed, the interpolation clamps to the target and the
            // object is destroyed on its first Update.
            if (burstSpawn)
                mTimeAccum = UnityEngine.Random.Range(BurstMin, BurstMax);

            if (LookAtTarget)
                SetForwardVector();

            if (RandomRotationY)
                RandomRotateAroundY();

            // Captured after any look-at or random turn, so RotateOverTime spins relative to that
            // pose.
            mInitialRotation = mTrans.localEulerAngles;

            mIsInitialized = true;
        }

        private void RandomRotateAroundY()
        {
            float rot = Random.Range(RotationMultiplierMin, RotationMultiplierMax);
            mTrans.RotateAround(mTrans.position, Vector3.up, rot);
        }

        private void SetForwardVector()
        {
            Vector3 forward = (mTargetPosition - mStartPosition);
            forward.Normalize();
            // Start and target are local positions, so the look rotation is applied as a local
            // rotation.
            mTrans.localRotation = Quaternion.LookRotation(forward);

        }

        void Update()
        {
            if (!mIsInitialized)
                return;


            float deltaTime = Time.deltaTime;

            mTimeAccum += deltaTime;

            // Position and color share one parameter, mSpeed times elapsed time. Vector3.Lerp
            // clamps it to 0..1, so the object stops at the target.
            mTrans.localPosition = Vector3.Lerp(mStartPosition, mTargetPosition, mSpeed * mTimeAccum);
            mRenderer.material.color = Color.Lerp(StartColor, EndColor, AlphaCurve.Evaluate(mSpeed * mTimeAccum));

            // The angles grow linearly from the starting pose. After 2 seconds with RotationSpeed
            // (0, 90, 0), the y angle is 180 degrees past its start.
            if (RotateOverTime)
                mTrans.localEulerAngles = mInitialRotation + RotationSpeed * mTimeAccum;

            float distance = Vector3.Distance(mTrans.localPosition, mTargetPosition);
            // The object is destroyed once it comes within DestroyDistance of the target in local
            // space.
            if (distance <= DestroyDistance)
                Destroy(gameObject);
        }
    }
}
