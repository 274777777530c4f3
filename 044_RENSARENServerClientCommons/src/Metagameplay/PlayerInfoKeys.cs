/*
 * String keys for player info entries; for PLAYER_LEVEL the constant name and the stored key
 * differ, since it maps to "Level".
 */
namespace RENSAREN.ServerClientCommons.Metagameplay {
    public static class PlayerInfoKeys {
        public const string MASTER_IMAGE = "MasterImage";
        public const string DISPLAY_NAME = "DisplayName";
        public const string PLAYER_LEVEL = "Level";
        public const string LEAGUE_POINTS = "LeaguePoints";
        public const string LEAGUE_POINTS_DATE = "LeaguePointsDate";
        public const string ELO_SCORE = "EloScore";
    }
}
