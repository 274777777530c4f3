/*
 * Throttles the base pointer tracker so its grid update runs only after the pointer has stayed in
 * one cell long enough. Frame time accumulates in mTime, and moving into a different cell restarts
 * it. Once mTime exceeds UPDATE_DELTA, the base Update runs and the timer restarts.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class CachedPointerTracker : PointerTracker, IUpdatableSystem
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;

        private DelayTask mTask;

        public CachedPointerTracker(IMousePositionConverter mousePositionConverter, IOverGuiCheck overGuiCheck,
            IUpdateDispatcher updateDispatcher, bool isUiBlocking = true)
            : base(mousePositionConverter, overGuiCheck, isUiBlocking)
        {   
            mUpdateDispatcher = updateDispatcher;

            if (Application.isConsolePlatform)
            {
                // Console platforms wait eight times longer: 0.055 × 8 = 0.44 seconds.
                UPDATE_DELTA *= 8f;
            }

            mUpdateDispatcher.Register(this);
        }

        public void Update(Core.Compatibility.Time.IDeltaTime delta)
        {
        }
        
        public override void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
            base.Dispose();
        }

        private IntVector2D mLastCellPosition = IntVector2D.InvalidVector;
        private float mLastCellChangedTime = -1.0f;

        private float mTime = 0f;

        private float UPDATE_DELTA = 0.055f;

        public override void Update(Vector2D currentMousePosition)
        {
            PointerPosition gridPos = Convert(currentMousePosition);
            
            mTime += UnityEngine.Time.deltaTime;

            if (gridPos != null
                && gridPos.CellCoordinate != mLastCellPosition)
            {
                mTime = 0f;
            }

            // At about 60 frames per second, the fourth frame in an unchanged cell reaches about
            // 0.067 s, which passes 0.055 and triggers the update.
            if (mTime > UPDATE_DELTA)
            {
                mTime = 0f;

                Update(currentMousePosition, gridPos);
            }

            // A null position keeps the last known cell, so leaving the grid does not by itself
            // restart the timer.
            if (gridPos != null)
            {
                mLastCellPosition = gridPos.CellCoordinate;
            }
        }
    }
}
