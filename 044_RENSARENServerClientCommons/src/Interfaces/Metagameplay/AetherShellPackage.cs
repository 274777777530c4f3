/*
 * Carries the data of one aether shell package: a ulong Id, an array of AetherShellPackageTokens,
 * icon and texture names, text fields, and two ulong values, ThankYouData and UnlockRequirement.
 * Every member is a plain get/set property over a private field with no validation, so null
 * strings and arrays pass through unchanged. GetMemberMap hands all twelve properties to the JSON
 * layer as SerializableMember entries keyed by name.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class AetherShellPackage : IJsonSerializableObject, IIdentifiable, IAetherShellPackage
    {
        private ulong id;

        private AetherShellPackageToken[] aetherShellPackageTokens;

        private string icon;

        private string packageContent;

        private string description;

        private string name;

        private string internalName;

        /// <summary>
        /// Backs ThankYouData. Its underscore prefix differs from the other fields, but the member
        /// map refers to it only through the property name.
        /// </summary>
        private ulong _thankYouData;

        private string roleDescription;

        private string cardFrameTexture;

        private string backgroundTexture;

        private ulong unlockRequirement;

        public ulong Id
        {
            get => id;
            set => id = value;
        }

        public AetherShellPackageToken[] AetherShellPackageTokens
        {
            get => aetherShellPackageTokens;
            set => aetherShellPackageTokens = value;
        }

        public string Icon
        {
            get => icon;
            set => icon = value;
        }

        public string PackageContent
        {
            get => packageContent;
            set => packageContent = value;
        }

        public string Description
        {
            get => description;
            set => description = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public string InternalName
        {
            get => internalName;
            set => internalName = value;
        }

        public ulong ThankYouData
        {
            get => _thankYouData;
            set => _thankYouData = value;
        }

        public string RoleDescription
        {
            get => roleDescription;
            set => roleDescription = value;
        }

        public string CardFrameTexture
        {
            get => cardFrameTexture;
            set => cardFrameTexture = value;
        }

        public string BackgroundTexture
        {
            get => backgroundTexture;
            set => backgroundTexture = value;
        }

        public ulong UnlockRequirement
        {
            get => unlockRequirement;
            set => unlockRequirement = value;
        }

        /// <summary>
        /// Creates a new dictionary on each call through a collection initializer. The initializer
        /// calls Add for each pair, so a repeated key would throw ArgumentException when the map is
        /// built. Entry order differs from declaration order, with CardFrameTexture last, but the
        /// keys still cover all twelve properties. Adding a property means adding a matching key
        /// and name string here.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>()
            {
                {"Id", new SerializableMember(this,"Id")},
                {"AetherShellPackageTokens", new SerializableMember(this, "AetherShellPackageTokens")},
                {"Icon", new SerializableMember(this, "Icon") },
                {"PackageContent", new SerializableMember(this, "PackageContent") },
                {"Description", new SerializableMember(this, "Description") },
                {"Name", new SerializableMember(this, "Name") },
                {"InternalName", new SerializableMember(this, "InternalName") },
                {"ThankYouData", new SerializableMember(this, "ThankYouData") },
                {"RoleDescription", new SerializableMember(this, "RoleDescription") },
                {"BackgroundTexture", new SerializableMember(this, "BackgroundTexture") },
                {"UnlockRequirement", new SerializableMember(this, "UnlockRequirement") },
                {"CardFrameTexture", new SerializableMember(this, "CardFrameTexture") }
            };
        }
    }
}
