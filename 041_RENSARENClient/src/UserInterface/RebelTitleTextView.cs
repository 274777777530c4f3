/*
 * Wraps one instance of the UI/Meta/Worldmap/RebelTitleText prefab and exposes its text component,
 * which is looked up by name through the CodeAccess on the instance root each time it is read.
 */
using System;
using Codify;
using Dalvevio.Unity.ThirdPartyIntegration;
using UnityEngine;
using UnityEngine.UI;


namespace RENSAREN.Client.UserInterface
{
    public class RebelTitleTextView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        public RebelTitleTextView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }
        /// <summary>
        /// Loads the prefab from Resources, instantiates a fresh copy and hands it to the wrapping
        /// constructor.
        /// </summary>
        public RebelTitleTextView() : this(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("UI/Meta/Worldmap/RebelTitleText")))
        {
        }
        public GameObject gameObject
        {
            get
            {
                return mCodeAccess.gameObject;
            }
        }

        public ITextMeshProUGUIAccess TextMeshProUGUIAccess
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("TextMeshProUGUIAccess");
            }
        }

    }
}
