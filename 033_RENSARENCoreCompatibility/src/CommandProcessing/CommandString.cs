/*
 * Splits one command line into a command name and its arguments, and keeps the raw line for
 * ToString. Parse is the only way to build an instance, and null or blank input yields the shared
 * Empty value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Core.Compatibility.CommandProcessing
{
  public class CommandString
  {
    public static readonly CommandString Empty = new CommandString(string.Empty, string.Empty, new string[0]);
    private readonly string[] mArguments;
    private readonly string mCommandName;
    private readonly string mLine;

    public string CommandName
    {
      get
      {
        return this.mCommandName;
      }
    }

    public string[] Arguments
    {
      get
      {
        return this.mArguments;
      }
    }

    private CommandString(string line, string commandName, string[] arguments)
    {
      this.mLine = line;
      this.mCommandName = commandName;
      this.mArguments = arguments;
    }

    public static CommandString Parse(string line)
    {
      // Whitespace-only input also maps to Empty, so tokens[0] below is reached only when the
      // trimmed line starts with a non-space, non-tab character and yields at least one token.
      if (line == null || line.Trim() == string.Empty)
        return CommandString.Empty;
      string trimmedLine = line.Trim();
      // The check runs after trimming, so a trailing newline is stripped and accepted; only a
      // newline inside the text throws.
      if (trimmedLine.Contains("\n"))
        throw new ArgumentException("Invalid NewLine in Commandstring detected!", "line");
      // Runs of spaces or tabs leave empty pieces, which are dropped. Example: "  move\t 3  4 "
      // gives the name "move" and the arguments ["3","4"].
      List<string> tokens = trimmedLine.Split(' ', '\t').Where<string>(s => s != string.Empty).ToList<string>();
      // The untrimmed line is stored, so ToString returns the input with its original surrounding
      // whitespace.
      return new CommandString(line, tokens[0], tokens.Skip<string>(1).ToArray<string>());
    }

    public override string ToString()
    {
      return this.mLine;
    }
  }
}
