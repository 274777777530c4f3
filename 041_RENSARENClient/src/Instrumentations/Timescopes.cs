/*
 * String constants naming instrumentation scopes for main menu preloads, service initialization,
 * login steps and loading of scenes, localization, static data, configuration and asset bundles.
 * Most values follow an Area.Step pattern, and callers receive the value, not the constant name,
 * which can differ: MainMenuDailyQuestsPreload yields MainMenu.DailyQuestPreload, and
 * GameClientConnecting yields GameClient.Connect.
 */
namespace RENSAREN.Client.Instrumentations
{
    public static class Timescopes
    {
        public const string MainMenuChampionRotationPreload = "MainMenu.ChampionRotationPreload";
        public const string MainMenuDailyQuestsPreload = "MainMenu.DailyQuestPreload";
        public const string MainMenuNewsPreload = "MainMenu.NewsPreload";
        public const string MainMenuPreload = "MainMenu.Preload";
        public const string AchievementServiceInitialize = "AchievementService.Initialize";
        public const string ChatServiceConnect = "ChatService.Connect";
        public const string GameServerLogin = "GameServer.Login";
        public const string PushNotificationsRegisterDevice = "PushNotifications.RegisterDevice";
        public const string PushNotificationsInitialize = "PushNotifications.Initialize";
        public const string FacebookLogin = "Facebook.Login";
        public const string SteamGetAuthenticationToken = "Steam.GetAuthenticationToken";
        public const string AccountServiceLogin = "AccountService.Login";
        public const string SingleSignOnLoginDataReceive = "SingleSignOn.LoginDataReceive";
        /// <summary>
        /// The value is DefaultScene.Load, so a search for the constant name will not find the
        /// string itself.
        /// </summary>
        public const string DefaultSceneLoading = "DefaultScene.Load";
        public const string GameClientConnecting = "GameClient.Connect";
        public const string LocalizationParse = "Localization.Parse";
        public const string StaticdataParse = "StaticData.Parse";
        public const string LocalizationLoad = "Localization.Load";
        public const string BaseconfigurationLoad = "BaseConfiguration.Load";
        public const string ResourcesAssetBundleLoad = "ResourcesAssetBundle.Load";
        /// <summary>
        /// This value and MetaGameplayPostInitialization have no dotted area prefix, unlike the
        /// other values.
        /// </summary>
        public const string InitializeBuyFlowController = "InitializeBuyFlowController";
        public const string MetaGameplayPostInitialization = "MetaGameplayPostInitialization";
    }
}
