/*
 * String and integer constants shared across the matchmaking code: request field names,
 * configuration key names, a default wait value, the JSON media type, the two team parameter names
 * and a prefix for unknown-error messages. Nothing here is computed, so changing a value changes
 * every place that refers to it.
 */
using System;

namespace Dalvevio.Matchmaking.Common
{
    public static class Constants
    {
        public const String FieldGame = "gameName";
        public const String FieldPlayerId = "playerId";
        public const String FieldRequestTime = "requestTime";
        public const String FieldParameters = "parameters";
        //common
        public const string Success = "success";
        public const string Common = "common";
        public const string ConfigurationSourceFolder = "ConfigurationSourceFolder";
        public const string MaxTimeWaitingForApprove = "MaxTimeWaitingForApprove";
        /// <summary>
        /// Integer fallback paired with the MaxTimeWaitingForApprove key name above.
        /// </summary>
        public const int MaxTimeWaitingForApproveDefaultValue = 10;

        public const string MatchingSleepTimeOut = "MatchingSleepTimeOut";
        public const string FieldTeamCount = "teamCount";
        public const string FieldTeamSize = "teamSize";
        public const String FieldIsApproved = "IsApproved";

        public const String JsonMediaType = "application/json";

        /// <summary>
        /// These differ only in case from FieldTeamSize and FieldTeamCount ("teamSize",
        /// "teamCount"), so the two pairs are distinct strings.
        /// </summary>
        public const string TeamSizeParameter = "TeamSize";
        public const string TeamCountParameter = "TeamCount";

        /// <summary>
        /// Ends in "Error ID is " with a trailing space, so an identifier appended directly reads
        /// as a sentence.
        /// </summary>
        public const string UnknownErrorMessage = "Ask system administrator about this error. Error ID is ";
    }
}
