/*
 * Wraps a parsed comic layout, named by a fixed resource path and loaded from the given
 * AssetBundle, in logic objects for its root panel, three textures and six tweeners. The
 * constructor passes path and bundle to the base class, then builds every element, each bound to a
 * path under /TestComic_02/. Every element except the panel is appended to LogicElementList and
 * added as a child of the panel, in the same order, so both collections hold the same nine items.
 * The panel itself is exposed through the base Panel property instead.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TestComic_02;

using UnityEngine;

namespace RENSAREN.Client.UserInterface.TestComic_02
{
    public class TestComic_02Logic : AParsedUserInterfaceBase, ITestComic_02
    {
        public TestComic_02Logic(AssetBundle source)
            : base(@"UserInterface/Comics/TestComic_02", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // A fresh list is created here, after the base constructor has run, and the order of
            // the adds below fixes the order of its elements.
            LogicElementList = new List<ILogicElement>();

            // Panel
            this.TestComic_02 = new LogicPanel(null, @"/TestComic_02/TestComic_02");
            // The root panel has no parent and is not added to LogicElementList; it is reached
            // through Panel and the TestComic_02 property.
            this.Panel = TestComic_02;

            // SimpleTexture
            this.Image_01 = new LogicSimpleTexture(this.TestComic_02, @"/TestComic_02/Image_01");
            this.LogicElementList.Add(this.Image_01);
            this.TestComic_02.Children.Add(this.Image_01);

            // Tweener
            this.TweenAlphaIntro01 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenAlphaIntro01");
            this.LogicElementList.Add(this.TweenAlphaIntro01);
            this.TestComic_02.Children.Add(this.TweenAlphaIntro01);

            // Tweener
            this.TweenScaleIntro01 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenScaleIntro01");
            this.LogicElementList.Add(this.TweenScaleIntro01);
            this.TestComic_02.Children.Add(this.TweenScaleIntro01);

            // SimpleTexture
            this.Image_02 = new LogicSimpleTexture(this.TestComic_02, @"/TestComic_02/Image_02");
            this.LogicElementList.Add(this.Image_02);
            this.TestComic_02.Children.Add(this.Image_02);

            // Tweener
            this.TweenAlphaIntro02 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenAlphaIntro02");
            this.LogicElementList.Add(this.TweenAlphaIntro02);
            this.TestComic_02.Children.Add(this.TweenAlphaIntro02);

            // Tweener
            this.TweenScaleIntro02 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenScaleIntro02");
            this.LogicElementList.Add(this.TweenScaleIntro02);
            this.TestComic_02.Children.Add(this.TweenScaleIntro02);

            // SimpleTexture
            this.Image_03 = new LogicSimpleTexture(this.TestComic_02, @"/TestComic_02/Image_03");
            this.LogicElementList.Add(this.Image_03);
            this.TestComic_02.Children.Add(this.Image_03);

            // Tweener
            this.TweenAlphaIntro03 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenAlphaIntro03");
            this.LogicElementList.Add(this.TweenAlphaIntro03);
            this.TestComic_02.Children.Add(this.TweenAlphaIntro03);

            // Tweener
            this.TweenScaleIntro03 = new LogicTweener(this.TestComic_02, @"/TestComic_02/TweenScaleIntro03");
            this.LogicElementList.Add(this.TweenScaleIntro03);
            this.TestComic_02.Children.Add(this.TweenScaleIntro03);
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Private setters mean these references are assigned only inside this class, all of them
        /// in CreateLogicInstances.
        /// </summary>
        public ILogicPanel TestComic_02 { get; private set; }
        public ILogicSimpleTexture Image_01 { get; private set; }
        public ILogicTweener TweenAlphaIntro01 { get; private set; }
        public ILogicTweener TweenScaleIntro01 { get; private set; }
        public ILogicSimpleTexture Image_02 { get; private set; }
        public ILogicTweener TweenAlphaIntro02 { get; private set; }
        public ILogicTweener TweenScaleIntro02 { get; private set; }
        public ILogicSimpleTexture Image_03 { get; private set; }
        public ILogicTweener TweenAlphaIntro03 { get; private set; }
        public ILogicTweener TweenScaleIntro03 { get; private set; }
    }
}
