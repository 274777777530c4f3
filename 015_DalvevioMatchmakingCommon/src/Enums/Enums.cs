/*
 * Numeric codes shared across the matchmaking code: parameter kinds, dependency cases, error codes
 * with readable descriptions, configuration entity kinds, the ActualizingStatusResult outcomes and
 * request statuses. Each ErrorCodes member carries a [Description] attribute that
 * Helper.GetEnumDescription reads, so MatchmakingExceptionData can produce a default message from
 * the code alone. Statuses is a class of int constants rather than an enum, so its values work
 * directly with plain integers.
 */
using System;
using System.ComponentModel;

namespace Dalvevio.Matchmaking.Common.Enums
{
    #region Enums

    /// <summary>
    /// Two kinds of parameter value, numbered from 1, so the default enum value 0 matches neither
    /// Discrete nor Continous.
    /// </summary>
    public enum Types : int
    {
        Discrete = 1,
        Continous = 2
    }
    /// <summary>
    /// Required and Forbidden also start at 1, so an unset Cases value (0) is neither.
    /// </summary>
    public enum Cases : int
    {
        Required = 1,
        Forbidden = 2
    }

    /// <summary>
    /// Codes 5001 to 5014 cover request problems such as missing, duplicated or out-of-range
    /// parameters and a wrong content type; 6001 to 6037 cover problems found in a configuration,
    /// such as missing attributes, values that do not parse as integers, duplicates and references
    /// to parameters or values that do not exist. Every value is explicit, so reordering members
    /// does not renumber them.
    /// </summary>
    public enum ErrorCodes : int
    {
        /// <summary>
        /// The Description text is what Helper.GetEnumDescription returns, so it becomes the
        /// ErrorMessage when MatchmakingExceptionData is given no message.
        /// </summary>
        [Description("Parameter value was not found")]
        NotFound = 5001,
        [Description("Mandatory Parameter")]
        MandatoryParameter = 5002,
        [Description("Dependency Required Parameter")]
        DependencyRequiredParameter = 5003,
        [Description("Dependency Forbidden Parameter")]
        DependencyForbiddenParameter = 5004,
        [Description("Value Out Of Scope")]
        ValueOutOfScope = 5005,
        [Description("Parameter is not configured")]
        ParameterIsNotConfigured = 5006,
        [Description("Invalid Data Format")]
        InvalidDataFormat = 5007,
        [Description("Request Already Exist")]
        RequestAlreadyExist = 5008,
        [Description("Json Deserialisation Exception")]
        JsonDeserialisationException = 5009,
        [Description("More Than One Value")]
        MoreThanOneValue = 5010,
        [Description("Request Is Not Found")]
        RequestIsNotFound = 5011,
        [Description("Approve Is Not Required")]
        ApproveIsNotRequired = 5012,
        [Description("Request is not allowed to cancel")]
        RequestNotAllowedToCancel = 5013,
        [Description("Invalid Request Content-Type")]
        InvalidContentType = 5014,
        /// <summary>
        /// The 6000 range starts here and covers configuration problems rather than problems with a
        /// single request.
        /// </summary>
        [Description("Source folder doesn't contain any configurations")]
        ConfigurationNotFound = 6001,
        [Description("Configuration file can not be deserialized")]
        NotDeserialized = 6002,
        /// <summary>
        /// Same description text as NotDeserialized, so a message built from the description alone
        /// reads the same for both; only the numeric code tells them apart.
        /// </summary>
        [Description("Configuration file can not be deserialized")]
        InvalidXml = 6003,
        [Description("Could not find TeamSize parameter in the list of parameters")]
        TeamSizeNotFound = 6004,
        [Description("The DefaultTeamSize attribute is not specified")]
        DefaultTeamSizeNotSpecified = 6005,
        [Description("The DefaultTeamSize attribute can not be parsed in integer value")]
        DefaultTeamSizeNotInteger = 6006,
        [Description("The value in DefaultTeamSize attribute was not found in the list of values for TeamSize parameter")]
        DefaultTeamSizeNotFound = 6007,
        [Description("Could not find TeamCount parameter in the list of parameters")]
        TeamCountNotFound = 6008,
        /// <summary>
        /// The DefultTeamCount spelling appears in both member names and description text, so
        /// messages produced from these members show it as written.
        /// </summary>
        [Description("The DefultTeamCount attribute is not specified")]
        DefultTeamCountNotSpecified = 6009,
        [Description("The DefultTeamCount attribute can not be parsed in integer value")]
        DefultTeamCountNotInteger = 6010,
        [Description("The value in DefultTeamCount attribute was not found in the list of values for TeamCount parameter")]
        DefultTeamCountNotFound = 6011,
        [Description("The ExtraTime attribute is not specified")]
        ExtraTimeNotSpecified = 6012,
        [Description("The ExtraTime attribute can not be parsed in integer value")]
        ExtraTimeNotInteger = 6013,
        [Description("The Game attribute is not specified")]
        GameNotSpecified = 6014,
        [Description("The Name attribute for parameter(s) is not specified")]
        ParameterNameNotSpecified = 6015,
        [Description("The Type attribute for this parameter is not specified")]
        ParameterTypeNotSpecified = 6016,
        [Description("The parameter has duplicates")]
        ParameterHasDuplicates = 6017,
        [Description("The value(s) for this parameter is not specified")]
        ParameterValueNotSpecified = 6018,
        [Description("The values of range are not specified")]
        RangeNotSpecified = 6019,
        [Description("The FallbackOrder attribute is not specified")]
        FallbackOrderNotSpecified = 6020,
        [Description("The FallbackTimeout attribute is not specified")]
        FallbackTimeoutNotSpecified = 6021,
        [Description("The FallbackTimeout attribute can not be parsed in integer value")]
        FallbackTimeoutNotInteger = 6022,
        [Description("The value has duplicates")]
        ValueHasDuplicates = 6023,
        [Description("The ParameterRef attribute for dependency(ies) is not specified")]
        DependencyParameterNotSpecified = 6024,
        [Description("The Value attribute for dependency(ies) is not specified")]
        DependencyValueNotSpecified = 6025,
        [Description("Cannot add dependency. The parameter is not exist.")]
        DependencyParameterNotExist = 6026,
        [Description("Cannot add dependency. The value of parameter is not exist.")]
        DependencyValueNotExist = 6027,
        [Description("The dependency has duplicates")]
        DependencyHasDuplicates = 6028,
        [Description("The ParameterRef attribute for required parameter(s) is not specified")]
        RequiredParameterNotSpecified = 6029,
        [Description("Cannot add required parameter. The parameter is not exist.")]
        RequiredParameterNotExist = 6030,
        [Description("The required parameter has duplicates in dependency")]
        RequiredParameterHasDuplicates = 6031,
        [Description("The ParameterRef attribute for forbidden parameter(s) is not specified")]
        ForbiddenParameterNotSpecified = 6032,
        [Description("Cannot add forbidden parameter. The parameter is not exist.")]
        ForbiddenParameterNotExist = 6033,
        [Description("The forbidden parameter has duplicates in dependency")]
        ForbiddenParameterHasDuplicates = 6034,
        [Description("The Value(s) for forbidden parameter is not specified")]
        ForbiddenParameterValueNotSpecified = 6035,
        [Description("Cannot add the value for forbidden parameter. The value for this parameter is not exist.")]
        ForbiddenParameterValueNotExist = 6036,
        [Description("The forbidden parameter value has duplicates")]
        ForbiddenParameterValueHasDuplicates = 6037,
    }
    /// <summary>
    /// No explicit values, so numbering is implicit from 0: Configuration is 0 and Unknown is 3.
    /// </summary>
    public enum ConfigurationEntity
    {
        Configuration,
        Parameter,
        Dependency,
        Unknown,
    }
    /// <summary>
    /// Implicit numbering as well: Added is 0 and Unknown is 4.
    /// </summary>
    public enum ActualizingStatusResult
    {
        Added,
        Modified,
        Skipped,
        UpToDate,
        Unknown,
    }
    /// <summary>
    /// Plain int constants instead of an enum, so they compare with and assign to Int32 fields such
    /// as GetResultModel.StatusCode without a cast. The values run from 1 to 10 with no gaps.
    /// </summary>
    public static class Statuses
    {
        public const int InProsessing = 1;
        public const int WaitingForApprove = 2;
        public const int Matched = 3;
        public const int Archived = 4;
        public const int TestRequestData = 5;

        public const int NotFound = 6;
        public const int PostProsessing = 7;
        public const int ApproveIsRequired = 8;
        public const int Approved = 9;
        public const int Rejected = 10;
    }
    #endregion
}
