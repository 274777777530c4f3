/*
 * Wraps one instance of the inventory split item screen and gives typed access to its title,
 * slider, size input, max size text, and two buttons with their labels. Either constructor ends by
 * reading the root CodeAccess, and each property then asks it for a component by string key on
 * every read. The parameterless constructor clones the prefab from a Resources path under
 * UI/Meta/Inventory.
 */
using UnityEngine;
using System;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    public class SplitItemScreenView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SplitItemScreenView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// Clones the prefab with no parent; if no asset is at that path, Instantiate throws, and
        /// the caller must destroy the clone, since this class never does.
        /// </summary>
        public SplitItemScreenView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/SplitItemScreen")))
        {

        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Title
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Title");	 }
        }
        /// <summary>
        /// The slider and the SplitSize input field are separate components under separate keys,
        /// and this class does not link them, so code keeping their values in step must set both.
        /// </summary>
        public UnityEngine.UI.Slider SplitSlider
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.Slider>("SplitSlider");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess MaxSize
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("MaxSize");	 }
        }
        public UnityEngine.UI.Button CancelButton
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.Button>("CancelButton");	 }
        }
        public UnityEngine.UI.Button AcceptButton
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.Button>("AcceptButton");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITMPInputFieldAccess SplitSize
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITMPInputFieldAccess>("SplitSize");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess CancelButtonText
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("CancelButtonText");	 }
        }
        /// <summary>
        /// Button labels come under their own keys rather than through the buttons, so a label and
        /// its click target are reached independently.
        /// </summary>
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess AcceptButtonText
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("AcceptButtonText");	 }
        }
    }
}
