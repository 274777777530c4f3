/*
 * Reformats brace-delimited source text by putting each brace on its own line and indenting the
 * lines between braces with tabs. Blank lines are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalvevio.Unity.Implementations.Utilities
{
    public class SourcePrettyPrinter
    {
        public static string PrettyPrint(string input)
        {
            StringBuilder sb = new StringBuilder();
            // Example: "a{b}" becomes rows "a", "{", "b", "}" and prints as "a\n{\n\tb\n}\n".
            string preprocessedInput = input.Replace("{", "\n{\n").Replace("}", "\n}\n");

            List<string> splittet = preprocessedInput.Split('\n').ToList();
            
            int indent = 0;
            foreach (string row in splittet)
            {
                string prettyfiedRow = row.Trim();

                if (String.IsNullOrEmpty(prettyfiedRow))
                {
                    continue;
                }


                // Decrementing before the indent is written puts a closing brace level with its
                // opening brace; a negative indent simply writes no tabs.
                if (prettyfiedRow == "}")
                {
                    indent--;
                }
                
                for (int i = 0; i < indent; i++)
                {
                    sb.Append("\t");
                }
                sb.Append(prettyfiedRow + "\n");

                // Incrementing after writing leaves the opening brace at the outer level and
                // indents only the rows that follow.
                if (prettyfiedRow == "{")
                {
                    indent++;
                }
            }

            return sb.ToString();
        }
    }
}
