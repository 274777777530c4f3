/*
 * Prepares character-creation data when the object wakes. It installs a Unity logger, makes sure a
 * WWWLoader is present, builds four chained repositories and fills each from an XML file, then
 * requests a texture asset bundle. The two repository properties are set by the end of Awake.
 * Combiner stays unset until the bundle callback builds the VisualItemCombiner from loaders over
 * that bundle plus texture, atlas, mesh and material helpers.
 */
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Wrapper;
using System;
using UnityEngine;

namespace RENSAREN.Content.CharacterCreation
{
    public class MainBehaviour : MonoBehaviour
    {
        protected IVisualItemRepository ItemRepository { get; private set; }
        protected IUVTemplateRepository RegionRepository { get; private set; }
        protected IVisualItemCombiner Combiner { get; set; }

        void Awake()
        {
            Logger.LoggerInstance = new RENSAREN.UnityCommons.Logging.UnityLogger(true);

            // The loader is added only when missing, so the bundle request below finds exactly
            // this component.
            if (!gameObject.GetComponent<WWWLoader>())
                gameObject.AddComponent<WWWLoader>();

            var itemConfigRepository = new Core.Compability.TextureCombinationConfig.TextureItemTypeRepository<Core.Compability.TextureCombinationConfig.TextureItemType>();
            var combineTemplateRepository = new Core.Compability.TextureCombinationConfig.CombineTemplateRepository<Core.Compability.TextureCombinationConfig.CombineTemplate<Core.Compability.TextureCombinationConfig.CombineLayer>>();
            // Construction order follows the dependencies. The UV template repository takes the
            // combine template repository, and the visual item repository takes the item type and
            // UV template repositories.
            var uvTemplateRepository = new Core.Compability.TextureCombinationConfig.UVTemplateRepository<Core.Compability.TextureCombinationConfig.UVTemplate<Core.Compability.TextureCombinationConfig.UVRegion>>(combineTemplateRepository);
            var visualItemRepository = new Core.Compability.DataDriven.VisualItemRepository<Core.Compability.DataDriven.VisualItem, Core.Compability.DataDriven.VisualItemReference>(itemConfigRepository, uvTemplateRepository);

            // These relative paths resolve against the process working directory.
            itemConfigRepository.LoadFromXml(new System.IO.StreamReader(@".\CharacterCreation\TextureItemTypes.xml"));
            combineTemplateRepository.LoadFromXml(new System.IO.StreamReader(@".\CharacterCreation\CombineTemplates.xml"));
            uvTemplateRepository.LoadFromXml(new System.IO.StreamReader(@".\CharacterCreation\UVTemplates.xml"));
            visualItemRepository.LoadFromXml(new System.IO.StreamReader(@".\CharacterCreation\VisualItems.xml"));

            ItemRepository = visualItemRepository;
            RegionRepository = uvTemplateRepository;

            var loader = gameObject.GetComponent<WWWLoader>();
            // OnTextureLoadDone receives the bundle name and the loaded bundle.
            loader.LoadAssetBundle(loader.GetRelativePathForFile(@"CharacterCreation\Textures.unity3d"), new Action<string, UnityEngine.AssetBundle>(OnTextureLoadDone));
        }

        void OnTextureLoadDone(string bundleName, AssetBundle bundle)
        {
            // The texture loader and the mesh loader each get their own wrapper around the same
            // bundle.
            var assetLoader = new TextureItemLoader(new AssetBundleWrapper(bundle));
            var textureCombiner = new TextureCombiner(new BlendOperationFactory());
            var meshLoader = new MeshLoader(new AssetBundleWrapper(bundle));
            var atlasCombiner = new AtlasCombiner();
            var meshCombiner = new MeshCombiner();
            var materialSetter = new MaterialSetter();

            Combiner = new VisualItemCombiner(textureCombiner, meshLoader, assetLoader, atlasCombiner, materialSetter, meshCombiner);
        }
    }
}
