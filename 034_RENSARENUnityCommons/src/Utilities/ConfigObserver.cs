/*
 * Holds one config object for each type T, loaded from the XML file at T's ConfigPath when the
 * type is first used, and lets callers read or replace it and notify OnUpdate subscribers.
 * Replacing Data raises no event, so callers must call InvokeUpdate to notify. Every Data access
 * goes through a guard that throws unless the application is in the editor or playing.
 */
using System;
using System.IO;
using RENSAREN.Core.Compatibility.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public static class ConfigObserver<T> where T : class, IObserveableConfigData, new()
    {
        #region class variables and properties
        
        /// <summary>
        /// This runs in the static initializer of each closed type T, so a failing load surfaces as
        /// a TypeInitializationException on first use.
        /// </summary>
        private static T sData = InitData();

        public static T Data
        {
            get
            {
                AssertEditorMode();
                return sData;
            }

            set
            {
                AssertEditorMode();
                sData = value;
            }
        }
        #endregion

        #region event definitions

        private static EventHandler sOnUpdateDelegate;

        public static event EventHandler OnUpdate
        {
            add { sOnUpdateDelegate += value; }
            remove { sOnUpdateDelegate -= value; }
        }
        #endregion

        #region class methods

        private static T InitData()
        {
            var instance = new T();
            var fileInfo = new FileInfo(instance.ConfigPath);
            if (fileInfo.Exists)
            {
                instance = XmlUtilities.Load<T>(instance.ConfigPath);
            }
            else
            {
                // With no file present the directory is created but no file is written, and the
                // defaults from new T() are kept.
                fileInfo.Directory.Create();
            }

            return instance;
        }
        public static void InvokeUpdate()
        {
            if (sOnUpdateDelegate != null)
            {
                // Subscribers receive the current data as the sender.
                sOnUpdateDelegate(sData, new EventArgs());
            }
        }
        #endregion

        #region editor-mode guard

        private static void AssertEditorMode()
        {
            if (!Application.isEditor && !Application.isPlaying)
            {
                throw new InvalidOperationException("This operation is only supported in editor mode");
            }
        }
        #endregion
    }
}
