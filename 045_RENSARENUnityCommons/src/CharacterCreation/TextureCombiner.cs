using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    /// <summary>
    /// Blends the texture elements of one item tree into a single element, lowest layer first, with
    /// one blend operation per texture type the specification asks for.
    /// </summary>
    public class TextureCombiner : ITextureCombiner
    {
        private readonly IBlendOperationFactory mBlendOperationFactory;

        public TextureCombiner(IBlendOperationFactory blendOperationFactory)
        {
            mBlendOperationFactory = blendOperationFactory;
        }

        /// <summary>
        /// Each element is mixed over the result so far, so a higher layer covers a lower one; the
        /// first element passes through unblended. No elements give an element with no textures.
        /// </summary>
        public TextureCombinationElement CombineTextures(TextureCombiningSpecification target, IEnumerable<TextureCombinationElement> item)
        {
            // The factory knows the operations by the blend flag's name ("Diffuse", "Normal").
            var operations = Enum.GetValues(typeof(BlendType)).Cast<BlendType>()
                .Where(t => (target.BlendType & t) > 0)
                .Select(t => mBlendOperationFactory.Create(t.ToString()))
                .ToList();

            var result = new TextureCombinationElement();
            foreach (var element in item.OrderBy(e => e.Layer))
            {
                var mixed = new TextureCombinationElement();
                foreach (var operation in operations)
                {
                    operation.Mix(result, element, target, mixed);
                }
                result = mixed;
            }

            return result;
        }
    }
}
