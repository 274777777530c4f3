/*
 * Assigns combined textures to the renderers of attached game objects. Apply gives each renderer
 * on the object and its children a new material whose shader depends on the blend type. It then
 * sets the diffuse texture and, when the Normal flag is present, the normal map. CopyFromTo shares
 * one source material across all target renderers.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class MaterialSetter : IMaterialSetter
    {
        public void Apply(IAttachable attachable, TextureCombinationElement texture, TextureCombiningSpecification specification)
        {
            attachable.GameObject.GetComponentsInChildren<Renderer>().Apply(r => SetMaterial(r, texture, specification));
            SetMaterial(attachable.GameObject.GetComponent<Renderer>(), texture, specification);
        }

        public void CopyFromTo(IAttachable from, IAttachable to)
        {
            var renderer = from.GameObject.GetComponent<Renderer>();
            // Falls back to the first renderer found among the children when the root object has
            // none.
            renderer = renderer ?? from.GameObject.GetComponentInChildren<Renderer>();

            to.GameObject.GetComponentsInChildren<Renderer>().Apply(r=> r.material=renderer.material);
            if (to.GameObject.GetComponent<Renderer>())
                to.GameObject.GetComponent<Renderer>().material = renderer.material;
        }

        private void SetMaterial(Renderer renderer, TextureCombinationElement texture, TextureCombiningSpecification specification)
        {
            // Unity treats a null or destroyed Renderer as false, so a root without a renderer is
            // skipped here.
            if (!renderer)
                return;
            var material = GetMaterial(renderer, specification);
            material.mainTexture = texture[TextureType.Diffuse].Texture;
            // BlendType works as flags: Diffuse|Normal gives a nonzero mask and sets the bump map,
            // while plain Diffuse gives zero and sets no bump map.
            if ((specification.BlendType & BlendType.Normal) > 0)
            {
                material.SetTexture("_BumpMap", texture[TextureType.Normal].Texture);
            }
        }

        private Material GetMaterial(Renderer renderer, TextureCombiningSpecification specification)
        {
            // Only the exact values Diffuse|Normal and Diffuse are handled; any other combination
            // throws before a texture is assigned.
            switch (specification.BlendType)
            {
                case BlendType.Diffuse | BlendType.Normal:
                    renderer.material = new Material(Shader.Find("Bumped Specular"));
                    break;

                case BlendType.Diffuse:
                    renderer.material = new Material(Shader.Find("Diffuse"));
                    break;

                default:
                    throw new System.NotImplementedException("No material generator for that kind of blend type");
            }
            return renderer.material;
        }
    }
}
