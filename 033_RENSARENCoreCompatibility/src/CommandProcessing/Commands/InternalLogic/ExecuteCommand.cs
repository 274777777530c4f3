/*
 * Runs a text file as a script. Parse takes exactly one argument as the path. Execute reads every
 * line through TextfileReader, hands each to the context's processor in file order, and then
 * reports success. The listed exception types are rewrapped as CommandException with a readable
 * message.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.Commands.InternalLogic
{
    using System;
    using System.IO;
    using System.Security;
    using RENSAREN.Core.Compatibility.CommandProcessing.InternalLogic;
    using CommandException = RENSAREN.Core.Compability.CommandProcessing.CommandException;

    public class ExecuteCommand : ACommand
    {
        public string InputFile { get; set; }

        private ITextfileReader mTextFileReader;

        public ITextfileReader TextfileReader
        {
            get { return mTextFileReader; }
            // Null is rejected so Execute always has a reader; the constructor installs the
            // file-backed one.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                mTextFileReader = value;
            }
        }

        public ExecuteCommand()
        {
            TextfileReader = new TextfileReader();
        }

        public override void Execute(ICommandContext context)
        {
            try
            {
                // A failing line stops the remaining ones; lines already run keep their effects.
                foreach (string data in TextfileReader.Read(InputFile))
                {
                    context.CommandProcessor.Execute(data);
                }
            }
            catch (InvalidOperationException e)
            {
                throw new CommandException("Could not execute target history file", e);
            }
            catch (ArgumentException e)
            {
                throw new CommandException("Invalid path", e);
            }
            catch (NotSupportedException e)
            {
                throw new CommandException("Device path not supported", e);
            }
            catch (SecurityException e)
            {
                throw new CommandException("Permissions not sufficient for target path", e);
            }
            catch (FileNotFoundException e)
            {
                throw new CommandException("No such file exists", e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new CommandException("Specified directory does not exist", e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CommandException("Unauthorized access to target path", e);
            }
            catch (PathTooLongException)
            {
                throw new CommandException("Specified path is too long");
            }
            catch (IOException e)
            {
                throw new CommandException("An IO Exception occured during opening the file", e);
            }

            // Reached only when every line ran without exception.
            context.PresentationLayer.PresentStringFeedback("Successfully executed target history");
        }

        public override string GetUsage()
        {
            return "usage: Execute <inputfile>";
        }

        public override bool Parse(string[] arguments)
        {
            // Zero or several arguments fail, and the processor then throws
            // CommandInvalidArgumentsException.
            if (arguments.Length != 1)
            {
                return false;
            }

            InputFile = arguments[0];
            return true;
        }
    }
}
