/*
 * Activates the folder transforms assigned to the current quality level and deactivates those
 * assigned to other levels, once at Start.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    internal class QualitySettingsGameObjectToggle : MonoBehaviour
    {
        [Serializable]
        public class QualitySettingGameObject
        {
            public int QualityLevel;
            public Transform QualityFolder;
        }

        public QualitySettingGameObject[] QualitySettingGameObjects;

        void Start()
        {
            ToggleFolders(QualitySettings.GetQualityLevel());
        }
        
        /// <summary>
        /// Public, so it can be called again after the quality level changes. Entries without a
        /// folder are skipped. A folder listed under several levels ends with the state set by its
        /// last entry.
        /// </summary>
        public void ToggleFolders(int currentQualityLevel)
        {
            foreach (var qualitySettingGameObject in QualitySettingGameObjects)
            {
                if (qualitySettingGameObject.QualityFolder != null)
                    qualitySettingGameObject.QualityFolder.gameObject.SetActive(qualitySettingGameObject.QualityLevel == currentQualityLevel);
            }
        }
    }
}
