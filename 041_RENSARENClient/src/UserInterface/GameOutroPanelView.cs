/*
 * Wraps an outro panel prefab and exposes two keyed components from its root CodeAccess: a
 * RawImage and a Unity VideoPlayer. Nothing is cached, so each property performs its lookup when
 * read.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace RENSAREN.Client.UserInterface
{
    public class GameOutroPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public GameOutroPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// Loads the prefab from the UI folder root and wraps a freshly instantiated copy.
        /// </summary>
        public GameOutroPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/GameOutroPanel")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public RawImage TargetImage
        {
            get
            {
                return this.mCodeAccess.GetComponent<RawImage>("TargetImage");
            }
        }

        public VideoPlayer VideoPlayer
        {
            get
            {
                return this.mCodeAccess.GetComponent<VideoPlayer>("VideoPlayer");
            }
        }
    }
}
