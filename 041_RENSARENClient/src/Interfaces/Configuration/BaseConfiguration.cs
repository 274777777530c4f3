/*
 * Plain property bags that hold the client's settings and are filled by XmlSerializer.
 * BaseConfiguration carries flat values plus nested sections, such as SeasonConfiguration entries
 * and a CachingConfiguration. Xml attributes on some members control how arrays and attributes map
 * to elements. The only logic here is the constructor's default for InstrumentationLoggingEnabled
 * and the IsValid check on the caching section.
 */
using System;
using System.Xml.Serialization;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public class BaseConfiguration
    {
        /// <summary>
        /// XmlSerializer runs this parameterless constructor before it applies the XML.
        /// InstrumentationLoggingEnabled therefore stays true unless the document sets it to false.
        /// Every other property keeps its type default (0, false or null) when its element is
        /// absent.
        /// </summary>
        public BaseConfiguration()
        {
            this.InstrumentationLoggingEnabled = true;
        }

        #region Properties

        public int BuildNumber { get; set; }

        public string Version { get; set; }

        public string BuildName { get; set; }

        public string ServerAddress { get; set; }

        public string BasePath { get; set; }

        public bool UseNoPlayNoFun { get; set; }

        public PartyTrackConfiguration PartyTrack { get; set; }

        public float KeyboardSensitivity { get; set; }

        public float BorderScrollingSensitivity { get; set; }

        public float BorderScrollingDelay { get; set; }

        public float BorderScrollingBorderSize { get; set; }

        public float MovementSpeedDeceleration { get; set; }

        public float RotationSpeedDeceleration { get; set; }

        public float ZoomSpeedDeceleration { get; set; }

        public float CameraMaxZoomPositionX { get; set; }

        public float CameraMaxZoomPositionY { get; set; }

        public float CameraMaxZoomPositionZ { get; set; }

        public float CameraMinZoomPositionX { get; set; }

        public float CameraMinZoomPositionY { get; set; }

        public float CameraMinZoomPositionZ { get; set; }

        /// <summary>
        /// The ports are read from a wrapper element named FallbackPorts, with each value in its
        /// own Port child element, for example two Port children yielding a two-element array. If
        /// the wrapper is missing, the array stays null.
        /// </summary>
        [XmlArrayItem("Port")]
        [XmlArray]
        public Int32[] FallbackPorts { get; set; }

        /// <summary>
        /// No item name is given here, so each entry's element name falls back to the serializer's
        /// default for CameraSnapAngle. The same holds for RotateWithPlayerAngles.
        /// </summary>
        [XmlArray]
        public CameraSnapAngle[] CameraSnapAngles { get; set; }

        [XmlArray]
        public RotateWithPlayerAngle[] RotateWithPlayerAngles { get; set; }

        public string RotateWithPlayerRootObjectName { get; set; }

        public float ZoomSensitivity { get; set; }

        public float ZoomAngularLimit { get; set; }

        public float RotationAngularLimit { get; set; }

        public float SnapSpeedThreshhold { get; set; }

        public float SnapThreshholdTimeout { get; set; }

        public float SnapAngularForce { get; set; }

        public float TapThreshhold { get; set; }

        public float TapMaxInchPerSecond { get; set; }

        public float InputCameraTimeout { get; set; }

        public bool DebugMode { get; set; }

        public bool OfflineMode { get; set; }

        public bool MassTestingEnabled { get; set; }

        public bool ManualAdressInput { get; set; }

        public bool DisableScreenLock { get; set; }

        public string AccountServiceAddress { get; set; }

        public string AccountServiceAppKey { get; set; }

        public string MatchmakingServiceAddress { get; set; }

        public float TurnTimeInSeconds { get; set; }

        /// <summary>
        /// Minimum animation time for object with scale as speed in seconds. Basically prevents very short animations.
        /// </summary>
        public int MinimumAnimationTime { get; set; }

        /// <summary>
        /// Maximum animation time for object with scale as speed in seconds. Basically prevents very long animations.
        /// </summary>
        public int MaximumAnimationTime { get; set; }

        public UiConfiguration UI { get; set; }

        public ChatConfiguration Chat { get; set; }

        public String GamingPlatform { get; set; }

        /// <summary>
        /// The fully qualified name selects the VisualGameworld Color type for this property.
        /// </summary>
        public RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color AgentAoEBlendColor { get; set; }

        public string AgentAoEBlendShader { get; set; }

        public float AgentAoEBlendDuration { get; set; }

        public DataMiningConfiguration DataMining { get; set; }

        /// <summary>
        /// Seasons are listed as Season child elements under a Seasons wrapper. As with the other
        /// arrays, a missing wrapper leaves this null rather than empty.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Season")]
        public SeasonConfiguration[] Seasons { get; set; }

        public string NewsWindowTextFilePath { get; set; }

        public string CatalogueServiceUrl { get; set; }

        public string CatalogueGameName { get; set; }

        public bool FakeCatalogue { get; set; }

        public int AchievementUpdateIntervalInMs { get; set; }

        public bool FakeAchievementService { get; set; }

        public string GooglePurchaseKey { get; set; }

        public string DebugInfoStorageAddress { get; set; }

        public bool SkipTutorial { get; set; }

        public bool AndroidLogDetailedIAP { get; set; }

        public string RemoteClientBaseConfigPath { get; set; }

        public bool MatchMakingServiceLoggingEnabled { get; set; }

        public int ReconnectTimeout { get; set; }

        public Single ChallengeTimeout { get; set; }

        public string AppleStoreLink { get; set; }

        public string GoogleStoreLink { get; set; }

        public bool IsRateDialogueEnabled { get; set; }

        public string DefaultLanguage { get; set; }

        public float InitialConnectTimeout { get; set; }

        public bool EnableTutorialSystemDebugLog { get; set; }

        public float HardCurrencyUpdateInterval { get; set; }

        public int MaximumAllowedFriends { get; set; }

        public string MaintenanceText { get; set; }

        public string EulaFiles { get; set; }

        public string TStoreAppId { get; set; }

        public string CouponServiceAppKey { get; set; }

        /// <summary>
        /// This is the one property that the constructor gives a non-default starting value.
        /// </summary>
        public bool InstrumentationLoggingEnabled { get; set; }

        public string ResourcesAssetBundlePath { get; set; }

        public string ExternalLevelAssetBundlePath { get; set; }

        public CachingConfiguration Caching { get; set; }

        public string GameplayVersion { get; set; }

        public string Proxy { get; set; }

        #endregion
    }

    public sealed class SeasonConfiguration
    {
        /// <summary>
        /// Id is read from an attribute on the Season element, not from a child element. Because it
        /// is UInt64, a negative value in the XML fails deserialization.
        /// </summary>
        [XmlAttribute]
        public UInt64 Id { get; set; }

        /// <summary>
        /// DataMiningScoreId, unlike Id, is read from a child element of the season entry.
        /// </summary>
        public long DataMiningScoreId { get; set; }
    }

    public class CachingConfiguration
    {
        public string Name { get; set; }

        public string Domain { get; set; }

        public long Size { get; set; }

        public int Expiration { get; set; }

        public string Signature { get; set; }

        /// <summary>
        /// IsValid is true only when Signature has at least one character, so null or an empty
        /// string gives false. Name, Domain, Size and Expiration are not checked. Having no setter,
        /// this read-only property is skipped by XmlSerializer and never appears in the XML.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !(string.IsNullOrEmpty(Signature));
            }
        }
    }
}
