/*
 * Copies the object's world-space position into a public field every frame, so it can be read in
 * the Inspector.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    public class WhatIsMyGlobalPosition : MonoBehaviour
    {
        public Vector3 MyGlobalPosition;

        void Update()
        {
            MyGlobalPosition = this.gameObject.transform.position;
        }
    }
}
