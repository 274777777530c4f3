/*
 * Starts the outro camera. Execute finds the first scene transform whose name starts with
 * OutroCamContainer, takes the rotator and camera from its hierarchy, and enables both. Nothing in
 * this class reports the effect finished. Instead, any missing piece logs an error and ends the
 * whole timeline through Finished, after disabling the camera if one was found.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class OutroCameraPlayer : MonoBehaviour, IVisualEffect 
    {
        private OutroCameraRotator mRotator;
        private ITimeline mOwningTimeline;
        private Camera mOutroCamera;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            // Stored before FindMembers because its failure path calls FinishTimeline, which uses
            // this reference.
            mOwningTimeline = owningTimeline;

            FindMembers();

            EnableCam("Execute");
        }

        private void EnableCam(string source)
        {
            if (mRotator != null)
            {
                if (mOutroCamera != null)
                {
                    mOutroCamera.enabled = true;
                    mRotator.enabled = true;
                }
                else
                {
                    Logger.Error("OutroCameraPlayer.EnableCam(): Camera Component is null. Killing timeline.");
                    FinishTimeline();
                }
            }
            else
            {
                Logger.Error("OutroCameraPlayer.EnableCam(): OutroCameraRotator Component is null. Killing timeline.");
                FinishTimeline();
            }
        }


        private void FindMembers()
        {
            // Scans every Transform in the scene on each Execute and matches by name prefix.
            var container = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefaultAotCompatible(c => c.name.StartsWith("OutroCamContainer"));
            if (container != null)
            {
                // GetComponentInChildren checks the container itself first and then its children,
                // returning the first match.
                mRotator = container.GetComponentInChildren<OutroCameraRotator>();
                if (mRotator == null) Logger.Error("OutroCameraPlayer.FindMembers():: Could not find OutroCameraRotator Component in OutroCamContainer.");
                mOutroCamera = container.GetComponentInChildren<Camera>(); 
                if (mOutroCamera == null) Logger.Error("OutroCameraPlayer.FindMembers(): Could not find Camera Component in OutroCamContainer.");
            }
            else
            {
                Logger.Info("OutroCameraPlayer.FindMembers(): Could not find OutroCamContainer. Make sure it is in the scene and under an object called 'OutroCamContainer'. Killing timeline.");
                FinishTimeline();
            }
        }
        

        /// <summary>
        /// Disables the camera if FindMembers found one; otherwise does nothing.
        /// </summary>
        public void ResetAndDeactivate()
        {
            if (mOutroCamera != null) mOutroCamera.enabled = false;
        }


        /// <summary>
        /// The camera is turned off before the timeline ends so the outro view is not left showing.
        /// </summary>
        private void FinishTimeline()
        {
            if (mOutroCamera != null) mOutroCamera.enabled = false;
            mOwningTimeline.Finished();
        }
    }
}
