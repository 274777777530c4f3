/*
 * Activates only the folders whose configured quality level matches a given level, applying
 * Unity's current quality level once in Start; ToggleFolders can be called again with another
 * level.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    internal class QualitySettingsGameObjectToggle : MonoBehaviour
    {
        public QualitySettingGameObject[] QualitySettingGameObjects;

        // Use this for initialization
        void Start()
        {
            ToggleFolders(QualitySettings.GetQualityLevel());
        }

        #region [PUBLIC] class methods

        public void ToggleFolders(int currentQualityLevel)
        {
            foreach (var setting in QualitySettingGameObjects)
            {
                // Several entries may share a level and all of them activate; when no entry
                // matches, every folder ends up inactive.
                setting.QualityFolder.gameObject.SetActive(setting.QualityLevel == currentQualityLevel);
            }
        }
        #endregion

        #region Nested type: QualitySettingGameObject

        [Serializable]
        public class QualitySettingGameObject
        {
            public Transform QualityFolder;
            
            public int QualityLevel;
        }
        #endregion
    }
}
