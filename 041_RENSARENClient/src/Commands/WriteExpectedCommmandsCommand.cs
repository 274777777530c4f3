/*
 * Campaign command that writes everything the active CommandRecorder has captured to a file as C#
 * source text, one ExpectedCommand object initializer per recorded command. Each initializer
 * checks source entity, skill id, trigger context parameters, executing entity, target position,
 * target entity and target area. The private helpers turn ids and entities into code snippets that
 * are spliced into that template. Recording must already be started. With 'stop' the recorder is
 * removed after writing; otherwise it keeps recording.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class WriteExpectedCommmandsCommand : ACampaignCommand
    {
        private string mFilePath;
        /// <summary>
        /// Set only when the second argument is exactly 'stop'. Matching is case-sensitive, and any
        /// other second word is accepted but ignored.
        /// </summary>
        private bool mStopRecording;

        public override string GetUsage()
        {
            return "WriteCommandRecording filename [stop]";
        }

        public override bool Parse(string[] arguments)
        {
            // Accepts one or two arguments: the file path, then optionally 'stop'.
            if (arguments.Length > 2 || arguments.Length < 1)
            {
                return false;
            }

            mFilePath = arguments[0];

            if (arguments.Length > 1 && arguments[1] == "stop")
            {
                mStopRecording = true;
            }

            return true;
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;

            if (missionCommands.CommandRecorder == null)
            {
                Logger.Default.Error($"{nameof(WriteExpectedCommmandsCommand)}.{nameof(Execute)}(): No command recorder active");
                return;
            }

            // Writing happens before the recorder is cleared, so the file holds every command
            // recorded so far even when stopping.
            WriteCommandsToFile(missionCommands.CommandRecorder.GetAllCommands());

            if (mStopRecording)
            {
                missionCommands.CommandRecorder = null;
            }
        }

        private void WriteCommandsToFile(IEnumerable<RecordedCommand> recordedCommands)
        {
            // Path.GetDirectoryName returns an empty string for a bare file name; the file is then
            // written relative to the working directory and no folder is created.
            var direcory = Path.GetDirectoryName(mFilePath);
            if (!string.IsNullOrEmpty(direcory) && !Directory.Exists(direcory))
            {
                Directory.CreateDirectory(direcory);
            }

            // A StreamWriter opened on a path overwrites any existing file rather than appending.
            using (var writer = new StreamWriter(mFilePath))
            {
                foreach (var recordedCommand in recordedCommands)
                {
                    // Each entry ends with '},' and a blank line, so the entries read as
                    // consecutive items of a collection initializer. A comma follows the string
                    // parameters only when there are some, so the float parameters continue the
                    // same TriggerContextVerification initializer.
                    writer.WriteLine
                    (
    $@"new {nameof(ExpectedCommand)}
{{
    {nameof(ExpectedCommand.SourceEntityVerification)} = {EntityVerificationCode(recordedCommand.SourceEntity)},
    {nameof(ExpectedCommand.SkillIdVerification)} = {EqualsVerificationCode<int>(GameLogicIdCode(recordedCommand.ActivityId))},
    {nameof(ExpectedCommand.TriggerActivityContextVerification)} = new {nameof(TriggerContextVerification)}
    {{
        {string.Join(",\n", recordedCommand.TriggerActivityContext.GetAllStringParameters().Select(p => $"{{\"{p.Key}\",\"{p.Value}\"}}").ToArray())}{(recordedCommand.TriggerActivityContext.GetAllStringParameters().Any() ? "," : "")}
        {string.Join(",\n", recordedCommand.TriggerActivityContext.GetAllFloatParameters().Select(p => $"{{\"{p.Key}\", {p.Value}}}").ToArray())}
    }},
    
    {nameof(ExpectedCommand.ExecutingEntityVerification)} = {EntityVerificationCode(recordedCommand.ExecutingEntity)},

    {nameof(ExpectedCommand.TargetPositionVerification)} = {EqualsVerificationCode<IntVector2D>($"new {nameof(IntVector2D)}({recordedCommand.TargetPosition.X}, {recordedCommand.TargetPosition.Y})")},
    {nameof(ExpectedCommand.TargetEntityVerification)} = {EntityVerificationCode(recordedCommand.TargetEntity)},
    {nameof(ExpectedCommand.TargetAreaVerification)} = {EqualsVerificationCode<int>(GameLogicIdCode(recordedCommand.TargetAreaId))},
}},
"
                    );
                }
            }
        }

        private string GameLogicIdCode(int activityId)
        {
            // Builds a member reference from the id's property name; an id whose property is named
            // Foo yields 'GameLogicIDs.Foo'.
            return $"{nameof(GameLogicIDs)}.{GameLogicIDs.GetPropertyName(activityId)}";
        }

        private string EqualsVerificationCode<T>(string valueString)
        {
            // nameof on the generic type gives only the bare name, so the type argument is
            // appended by hand. EqualsVerificationCode<int>("5") yields 'new
            // EqualsVerification<Int32>(5)', since typeof(int).Name is Int32.
            return $"new {nameof(EqualsVerification<int>)}<{typeof(T).Name}>({valueString})";
        }

        private string EntityVerificationCode(Entity entity)
        {
            // A missing entity becomes an equality check against null.
            if (entity == null)
            {
                return EqualsVerificationCode<Entity>("null");
            }

            // Order of preference: a non-empty CharacterId gives a SpawnpointIdVerification, then
            // a template reference gives an AND of template id and entity id. Otherwise only the
            // entity id is checked, so an entity with id 12 and neither component gives 'new
            // EntityIdVerification(12)'.
            GameplayPropertiesComponent gameplayPropComponent;
            if (entity.TryGetComponent(out gameplayPropComponent) &&
                !string.IsNullOrEmpty(gameplayPropComponent.CharacterId))
            {
                return $"new {nameof(SpawnpointIdVerification)}(\"{gameplayPropComponent.CharacterId}\")";
            }

            TemplateReferenceComponent templateRef;
            if (entity.TryGetComponent(out templateRef))
            {
                return $@"new {nameof(AndVerification<Entity>)}<{nameof(Entity)}>
{{
    new {nameof(EntityTemplateIdVerification)}({templateRef.Reference}),
    new {nameof(EntityIdVerification)}({entity.Id}),
}}
";
            }

            return $"new {nameof(EntityIdVerification)}({entity.Id})";
        }
    }
}
