/*
 * A tutorial action holding one sound resource path. It exposes that path for JSON serialization
 * through a member map.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    public class PlaySoundTutorialAction : ITutorialAction, IJsonSerializableObject
    {
        private string mResourcePath;

        public string ResourcePath
        {
            get => mResourcePath;
            set => mResourcePath = value;
        }

        /// <summary>
        /// A fresh map is built on every call, registering only ResourcePath by its exact property
        /// name string.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<PlaySoundTutorialAction>(this)
                .Property("ResourcePath")
                .Build();
        }
    }
}
