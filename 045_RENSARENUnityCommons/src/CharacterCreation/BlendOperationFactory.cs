/*
 * Hands out texture blend operations by type name, supporting only "Diffuse" and "Normal". It
 * creates each operation on first request and caches it, so later requests for the same name share
 * one instance.
 */
using System;
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.TextureBlendOperations;
using RENSAREN.UnityCommons.CharacterCreation.TextureBlendOperations;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class BlendOperationFactory: IBlendOperationFactory
    {
        private readonly Dictionary<string, ITextureBlendOperation> mBlendDictionary = new Dictionary<string, ITextureBlendOperation> ();

        public ITextureBlendOperation Create(string type)
        {
            switch (type)
            {
            case "Diffuse":
                return TextureBlendOperation<DiffuseBlendOperation> (type);
            case "Normal":
                return TextureBlendOperation<NormalBlendOperation> (type);
            default:
                // Any other name, including null, throws NotImplementedException, and nothing is
                // cached for it.
                throw new NotImplementedException ();
            }
        }

        private ITextureBlendOperation TextureBlendOperation<T>(string type) where T : ITextureBlendOperation, new()
        {
            // Lazily filled cache, so repeated Create calls return the same object rather than a
            // new one.
            if (!mBlendDictionary.ContainsKey (type))
            {
                mBlendDictionary [type] = new T ();
            }

            return mBlendDictionary [type];
        }
    }
}
