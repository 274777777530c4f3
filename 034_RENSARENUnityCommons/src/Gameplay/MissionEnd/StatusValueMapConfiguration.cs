/*
 * Serializable pair of a display name and a status value id.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
    [System.Serializable]
    public class StatusValueMapConfiguration
    {
        [SerializeField] public string Name;

        [SerializeField] public int StatusValueId;
    }
}
