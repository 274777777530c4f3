/*
 * Immutable snapshot of one touch: its phase, its position, its movement since the last update,
 * the elapsed time and the finger id, with positions stored as Vector2D rather than Unity's
 * Vector2. It can be built from raw values or copied from a UnityEngine.Touch, and the private
 * setters keep it read-only after construction.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Input.Utility
{
    public struct TouchData
    {
        private TouchPhase mPhase;

        private Vector2D mPosition;

        private Vector2D mDeltaPosition;

        private float mDeltaTime;

        private int mFingerId;

        public TouchData(TouchPhase phase, Vector2D position, Vector2D deltaPosition, float deltaTime, int id)
            : this()
        {
            Phase = phase;
            Position = position;
            DeltaPosition = deltaPosition;
            DeltaTime = deltaTime;
            Id = id;
        }

        public TouchData(Touch touch)
            : this()
        {
            Phase = touch.phase;
            // Copies x and y into a Vector2D so the snapshot carries no UnityEngine vector type.
            Position = new Vector2D(touch.position.x, touch.position.y);
            DeltaPosition = new Vector2D(touch.deltaPosition.x, touch.deltaPosition.y);
            DeltaTime = touch.deltaTime;
            Id = touch.fingerId;
        }

        public TouchPhase Phase
        {
            get { return mPhase; }
            private set { mPhase = value; }
        }

        public Vector2D Position
        {
            get { return mPosition; }
            private set { mPosition = value; }
        }

        public Vector2D DeltaPosition
        {
            get { return mDeltaPosition; }
            private set { mDeltaPosition = value; }
        }

        public float DeltaTime
        {
            get { return mDeltaTime; }
            private set { mDeltaTime = value; }
        }

        public int Id
        {
            get { return mFingerId; }
            private set { mFingerId = value; }
        }
    }
}
