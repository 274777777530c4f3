/*
 * Debug command that takes a file name, an integer and a boolean and echoes all three back through
 * the presentation layer.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing.Commands
{
    /// <summary>
    ///     Command for testing and debugging.
    /// </summary>
    public class InterpreteCommand : ACommand
    {
        #region Public Properties

        public string InputFile { get; set; }

        public int MaximumLenght { get; set; }

        public bool Verbose { get; set; }

        #endregion

        #region Public Methods And Operators

        public override void Execute(ICommandContext context)
        {
            context.PresentationLayer.PresentStringFeedback("Input file is : {0}", InputFile);
            context.PresentationLayer.PresentStringFeedback("Maximum number of bytes is : {0}", MaximumLenght);
            context.PresentationLayer.PresentStringFeedback("Verbose is : {0}", Verbose);
        }

        public override string GetUsage()
        {
            return "usage: Interprete <inputFile> <MaxiumumLength> <Verbose>";
        }

        public override bool Parse(string[] arguments)
        {
            // Any count other than three fails at once, leaving all properties unchanged.
            if (arguments.Length != 3)
                return false;

            InputFile = arguments[0];
            int value;
            // A non-integer second argument is skipped silently, so MaximumLenght keeps its prior
            // value, which is 0 on a fresh instance.
            bool parsed = Int32.TryParse(arguments[1], out value);
            if (parsed)
                MaximumLenght = value;
            bool verbose;
            // Boolean.TryParse accepts only "true" or "false", ignoring case.
            parsed = Boolean.TryParse(arguments[2], out verbose);
            if (parsed)
                Verbose = verbose;

            // Only the boolean parse decides the result: {"in.txt","abc","True"} returns true with
            // MaximumLenght still 0, while {"in.txt","5","yes"} returns false.
            return parsed;
        }

        #endregion
    }
}
