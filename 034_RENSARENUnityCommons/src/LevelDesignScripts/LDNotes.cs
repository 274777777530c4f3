/*
 * Holds free-text notes on a scene object, plus links that each pair a message with another scene
 * object. It has no runtime behaviour.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class LDNotes : MonoBehaviour
    {
        public NoteLink[] NoteLinks;

        [Multiline]
        public string NoteMessage;
    }

    [Serializable]
    public class NoteLink
    {
        [Multiline]
        public string LinkMessage;

        public GameObject LinkObject;
    }
}
