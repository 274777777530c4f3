/*
 * Wraps an instance of the UI/Combat/WeaponElement prefab: two buttons on the root, plus a nested
 * WeaponInstanceView for the WeaponInstance child, whose images and texts are reached the same
 * way. Each component getter asks the matching CodeAccess for a named component on every read
 * instead of caching it. Only the nested view object is built once, in the constructor.
 */
using System;
using Codify;
using Dalvevio.Unity.ThirdPartyIntegration;
using UnityEngine;
using UnityEngine.UI;


namespace RENSAREN.Client.UserInterface
{
    public class WeaponElementView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        /// <summary>
        /// Created once in the constructor and returned by WeaponInstance, so callers share one
        /// wrapper for the child object.
        /// </summary>
        private WeaponInstanceView mWeaponInstance;
        public Button WeaponPrevious
        {
            get
            {
                // The string key selects the component from the root CodeAccess and is resolved
                // again on every read.
                return mCodeAccess.GetComponent<Button>("WeaponPrevious");
            }
        }

        public Button WeaponNext
        {
            get
            {
                return mCodeAccess.GetComponent<Button>("WeaponNext");
            }
        }

        public WeaponInstanceView WeaponInstance
        {
            get
            {
                return mWeaponInstance;
            }
        }

        public WeaponElementView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // The root CodeAccess has to be read first because the WeaponInstance sub-access comes
            // from it; the nested view then takes its own CodeAccess from that child object.
            mWeaponInstance = new WeaponInstanceView(mCodeAccess.GetSubAccess("WeaponInstance").gameObject);
        }
        /// <summary>
        /// Instantiates a new copy of the prefab loaded from Resources and passes it to the
        /// wrapping constructor.
        /// </summary>
        public WeaponElementView() : this(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("UI/Combat/WeaponElement")))
        {
        }
        public GameObject gameObject
        {
            get
            {
                return mCodeAccess.gameObject;
            }
        }


        /// <summary>
        /// Its components come from the WeaponInstance child's own CodeAccess, not from the element
        /// root's.
        /// </summary>
        public class WeaponInstanceView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;
            public Image WeaponImage
            {
                get
                {
                    return mCodeAccess.GetComponent<Image>("WeaponImage");
                }
            }

            public Image WeaponStatus
            {
                get
                {
                    return mCodeAccess.GetComponent<Image>("WeaponStatus");
                }
            }

            public ITextMeshProUGUIAccess WeaponStatusText
            {
                get
                {
                    return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("WeaponStatusText");
                }
            }

            public Image IconAmmunition
            {
                get
                {
                    return mCodeAccess.GetComponent<Image>("IconAmmunition");
                }
            }

            public ITextMeshProUGUIAccess Ammunition
            {
                get
                {
                    return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Ammunition");
                }
            }

            public WeaponInstanceView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }
            public GameObject gameObject
            {
                get
                {
                    return mCodeAccess.gameObject;
                }
            }
        }
    }
}
