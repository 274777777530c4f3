/*
 * Wraps one instance of the skill group prefab: the constructor reads the CodeAccess off the root,
 * and RectTransform fetches that component by key on each read. The parameterless constructor
 * clones the prefab from Resources first.
 */
using UnityEngine;
using System;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    public class SkillGroupView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SkillGroupView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        public SkillGroupView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/SkillGroup")))
        {

        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
        public UnityEngine.RectTransform RectTransform
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("RectTransform");	 }
        }
    }
}
