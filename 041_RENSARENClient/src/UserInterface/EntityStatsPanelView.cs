/*
 * Wraps an entity stats panel prefab. A Name text and a HealthGroup RectTransform are fetched by
 * key from the root CodeAccess when read, and the HealthPoint sub-object is wrapped once during
 * construction. HealthPointView carries no component properties, so it only hands out that
 * sub-object's GameObject.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;

namespace RENSAREN.Client.UserInterface
{
    public class EntityStatsPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        private EntityStatsPanelView.HealthPointView mHealthPoint;

        public EntityStatsPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            // The HealthPoint sub-access must be present when the panel is built, because its
            // gameObject is read right here.
            this.mHealthPoint = new EntityStatsPanelView.HealthPointView(this.mCodeAccess.GetSubAccess("HealthPoint").gameObject);
        }

        /// <summary>
        /// Each call instantiates a separate copy of the UI/Combat prefab before wrapping it.
        /// </summary>
        public EntityStatsPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/EntityStatsPanel")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public ITextMeshProUGUIAccess Name
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
            }
        }

        public RectTransform HealthGroup
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("HealthGroup");
            }
        }

        public EntityStatsPanelView.HealthPointView HealthPoint
        {
            get
            {
                return this.mHealthPoint;
            }
        }

        public class HealthPointView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public HealthPointView(UnityEngine.GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public UnityEngine.GameObject gameObject
            {
                get
                {
                    return this.mCodeAccess.gameObject;
                }
            }
        }
    }
}
