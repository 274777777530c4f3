/*
 * Plain mutable holder for a text, an origin GameObject and a FloatingTextStyle; the empty
 * constructor assigns nothing, so mText and mOrigin stay null until they are set.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Utilities
{
    public class FloatingTextData
    {
        private string mText;

        private GameObject mOrigin;

        private FloatingTextStyle mStyle;

        public FloatingTextData()
        {
        }

        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public GameObject Origin
        {
            get { return mOrigin; }
            set { mOrigin = value; }
        }

        public FloatingTextStyle Style
        {
            get { return mStyle; }
            set { mStyle = value; }
        }
    }
}
