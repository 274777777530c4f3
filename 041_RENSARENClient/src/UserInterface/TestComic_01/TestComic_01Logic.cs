#region Usings

using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

using RENSAREN.Client.Interfaces.UserInterface.TestComic_01;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.TestComic_01 {
    public class TestComic_01Logic : AParsedUserInterfaceBase, ITestComic_01 {
        public ILogicPanel TestComic_01 { get; private set; }

        public ILogicSimpleTexture Image_01 { get; private set; }

        public ILogicTweener TweenAlphaIntro01 { get; private set; }

        public ILogicTweener TweenScaleIntro01 { get; private set; }

        public ILogicSimpleTexture Image_02 { get; private set; }

        public ILogicTweener TweenAlphaIntro02 { get; private set; }

        public ILogicTweener TweenScaleIntro02 { get; private set; }

        public ILogicSimpleTexture Image_03 { get; private set; }

        public ILogicTweener TweenAlphaIntro03 { get; private set; }

        public ILogicTweener TweenScaleIntro03 { get; private set; }

        public TestComic_01Logic(AssetBundle source)
            : base("UserInterface/Comics/TestComic_01", source) {
            // Called after the base constructor has run, so every property here is null until this
            // call returns.
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            LogicElementList = new List<ILogicElement>();
            // The root takes a null parent and becomes Panel; it is never added to
            // LogicElementList.
            TestComic_01 = new LogicPanel(null, "/TestComic_01/TestComic_01");
            Panel = TestComic_01;
            Image_01 = new LogicSimpleTexture(TestComic_01, "/TestComic_01/Image_01");
            LogicElementList.Add(Image_01);
            TestComic_01.Children.Add(Image_01);
            // Each tweener gets its own path beside the image rather than beneath it, and its
            // parent object is the root. Nothing in this code ties TweenAlphaIntro01 to Image_01
            // beyond naming and order.
            TweenAlphaIntro01 = new LogicTweener(TestComic_01, "/TestComic_01/TweenAlphaIntro01");
            LogicElementList.Add(TweenAlphaIntro01);
            TestComic_01.Children.Add(TweenAlphaIntro01);
            TweenScaleIntro01 = new LogicTweener(TestComic_01, "/TestComic_01/TweenScaleIntro01");
            LogicElementList.Add(TweenScaleIntro01);
            TestComic_01.Children.Add(TweenScaleIntro01);
            Image_02 = new LogicSimpleTexture(TestComic_01, "/TestComic_01/Image_02");
            LogicElementList.Add(Image_02);
            TestComic_01.Children.Add(Image_02);
            TweenAlphaIntro02 = new LogicTweener(TestComic_01, "/TestComic_01/TweenAlphaIntro02");
            LogicElementList.Add(TweenAlphaIntro02);
            TestComic_01.Children.Add(TweenAlphaIntro02);
            TweenScaleIntro02 = new LogicTweener(TestComic_01, "/TestComic_01/TweenScaleIntro02");
            LogicElementList.Add(TweenScaleIntro02);
            TestComic_01.Children.Add(TweenScaleIntro02);
            // The third group repeats the same order of texture, alpha tweener, then scale
            // tweener. A new image needs the same steps, adding to the list and then to Children,
            // to keep both collections aligned.
            Image_03 = new LogicSimpleTexture(TestComic_01, "/TestComic_01/Image_03");
            LogicElementList.Add(Image_03);
            TestComic_01.Children.Add(Image_03);
            TweenAlphaIntro03 = new LogicTweener(TestComic_01, "/TestComic_01/TweenAlphaIntro03");
            LogicElementList.Add(TweenAlphaIntro03);
            TestComic_01.Children.Add(TweenAlphaIntro03);
            TweenScaleIntro03 = new LogicTweener(TestComic_01, "/TestComic_01/TweenScaleIntro03");
            LogicElementList.Add(TweenScaleIntro03);
            TestComic_01.Children.Add(TweenScaleIntro03);
        }

        /// <summary>
        /// Empty override, so nothing beyond construction prepares these elements.
        /// </summary>
        protected override void InitializeLogicClass() {
        }
    }
}
