/*
 * Shows the translation of LocalizationId on the UILabel or UIInput on the same game object, in
 * edit mode too. Awake picks the wrapper and writes the text, so UpdateLocalizationId works only
 * after Awake.
 */
using System;
using System.Data;
using System.Linq;
using UnityEngine;

namespace Dalvevio.Unity.LocalizationManagment
{
    [ExecuteInEditMode]
    public class LocalizationComponent : MonoBehaviour
    {
        public string CurrentlyDisplayedText
        {
            get { return mTarget.Text; }
        }

        public string LocalizationId;
        private INGUILocalizationWrapper mTarget;

        /// <summary>
        /// Thirty empty strings are passed as format arguments, so placeholders {0} through {29} in
        /// a translation format as empty.
        /// </summary>
        private static readonly object[] sOptionalParameterPlaceholders = Enumerable.Range(0, 30).Select(s => (object)string.Empty).ToArray();

        public void Awake()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (GetComponent<UILabel>() != null)
            {
                mTarget = new UILabelLocalizationWrapper(GetComponent<UILabel>());
            }

            if (GetComponent<UIInput>() != null)
            {
                // Checked second, so an input wins when both components are present.
                mTarget = new UIInputLocalizationWrapper(GetComponent<UIInput>());
            }

            if (mTarget == null)
            {
                // Throwing from Awake stops initialization and leaves mTarget null.
                throw new DataException("Component has to be placed onto a game object with either a label or input component");
            }

            UpdateText(); 
        }

        public void UpdateLocalizationId(string localizationId)
        {
            LocalizationId = localizationId;
            UpdateText();
        }

        private void UpdateText()
        {
            // An empty id leaves the currently displayed text untouched.
            if (string.IsNullOrEmpty(LocalizationId))
            {
                return;
            }

            mTarget.Text = LocalizationManager.Instance.TranslateText(LocalizationId, sOptionalParameterPlaceholders);
        }
    }
}
