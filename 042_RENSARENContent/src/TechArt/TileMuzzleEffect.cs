/*
 * Switches the Muzzle object on and off every Intervall seconds; with 0 it switches every frame.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    public class TileMuzzleEffect : MonoBehaviour
    {
        public GameObject Muzzle;
        public float Intervall = 0;


        private float timer = 0;


        void Update ()
        {
            if (Time.time >= timer + Intervall) {
                Muzzle.SetActive(!Muzzle.activeSelf);
                timer = Time.time;
            }

        }
    }
}
