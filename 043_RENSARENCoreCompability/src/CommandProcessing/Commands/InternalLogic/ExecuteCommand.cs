using System;
using System.IO;
using System.Security;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing.InternalLogic;

namespace RENSAREN.Core.Compability.CommandProcessing.Commands.InternalLogic
{
    /// <summary>
    ///     Executes a file seperately for each line
    /// </summary>
    public class ExecuteCommand : ACommand
    {
        #region Fields

        private ITextfileReader mTextFileReader;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public ExecuteCommand()
        {
            // A real file reader is installed by default; the property setter lets tests replace
            // it with anything that is not null.
            TextfileReader = new TextfileReader();
        }

        #endregion

        #region Public Properties
        public string InputFile { get; set; }

        public ITextfileReader TextfileReader
        {
            get { return mTextFileReader; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                mTextFileReader = value;
            }
        }

        #endregion

        #region Public Methods And Operators

        /// <summary>
        ///     Executes the command in targeted context
        /// </summary>
        /// <param name="context">The Context used to execute in</param>
        public override void Execute(ICommandContext context)
        {
            try
            {
                // The whole file is read before any line runs, so a read error means no line of
                // the script is executed.
                String[] linesToExecute = TextfileReader.Read(InputFile);

                // Each line runs through the shared processor, so a script can run other scripts,
                // including itself, with no depth limit.
                foreach (String cmd in linesToExecute)
                    context.CommandProcessor.Execute(cmd);
            }
            catch (InvalidOperationException i)
            {
                throw new CommandException("Could not execute target history file", i);
            }
            catch (ArgumentException a)
            {
                throw new CommandException("Invalid path", a);
            }
            catch (NotSupportedException n)
            {
                throw new CommandException("Device path not supported", n);
            }
            catch (SecurityException s)
            {
                throw new CommandException("Permissions not sufficient for target path", s);
            }
            catch (FileNotFoundException f)
            {
                throw new CommandException("No such file exists", f);
            }
            catch (DirectoryNotFoundException d)
            {
                throw new CommandException("Specified directory does not exist", d);
            }
            catch (UnauthorizedAccessException u)
            {
                throw new CommandException("Unauthorized access to target path", u);
            }
            catch (PathTooLongException)
            {
                throw new CommandException("Specified path is too long");
            }
            catch (IOException ioe)
            {
                throw new CommandException("An IO Exception occured during opening the file", ioe);
            }

            // Reached only when every line has executed without throwing.
            context.PresentationLayer.PresentStringFeedback("Successfully executed target history");
        }

        /// <summary>
        ///     Returns the usage of the command as string
        /// </summary>
        /// <returns>Usage as string representation</returns>
        public override string GetUsage()
        {
            return "usage: Execute <inputfile>";
        }

        /// <summary>
        ///     Parses arguments into its public members
        /// </summary>
        /// <param name="arguments">Arguments associated with the command</param>
        /// <returns>
        ///     Returns true if all arguments could be read, else false; based on count of arguments read successfully.
        /// </returns>
        public override bool Parse(string[] arguments)
        {
            // Exactly one argument is required, so a path containing spaces must arrive as a
            // single token.
            if (arguments.Length != 1)
                return false;

            InputFile = arguments[0];
            return true;
        }

        #endregion
    }
}
