/*
 * Loads a template file into memory and replaces $-delimited placeholders with values, one per
 * call. Every call edits the same in-memory text and returns the whole updated text, and WriteFile
 * saves it. If the template file does not exist, the text stays empty. Substitutions then find
 * nothing in the two-argument overload, and the three-argument overload throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Telritix.Generic
{
    public class TemplateScripting
    {
        private string fileContents = "";

        public TemplateScripting(string templateFile)
        {
            if (File.Exists(templateFile))
                fileContents = File.ReadAllText(templateFile);
        }

        public string SubstituteSymbol(string symbol, string value)
        {
            string search = symbol;

            // Wraps the symbol in dollar signs unless they are already there, so "FOO" becomes
            // "$FOO$" and "$FOO$" is unchanged. An empty symbol makes Substring throw.
            if (search.Substring(0, 1) != "$")
                search = "$" + search;
            if (search.Substring(search.Length - 1, 1) != "$")
                search += "$";

            // Only the first occurrence is replaced in each call, so a duplicate placeholder needs
            // another call. If the placeholder is not found, the text is returned unchanged.
            int index = fileContents.IndexOf(search);

            if (index > -1)
            {
                if (value.Contains("\n"))
                {
                    // maintain padding using spaces for any line breaks

                    value = value.Replace("\t", "    ");

                    // Example: in "ab\n    $X$" the newline is at 2 and the placeholder at 7, so
                    // strCol is 5. The pattern becomes a newline plus four spaces, which indents
                    // each continuation line to the placeholder's column. On the first line,
                    // LastIndexOf returns -1 and the same alignment results.
                    int lastLineStart = fileContents.LastIndexOf("\n", index);
                    int strCol = index - lastLineStart;
                    string pattern = "\n".PadRight(strCol, ' ');
                    value = value.Replace("\n", pattern);
                }

                // Removing and then inserting at the same index replaces exactly the placeholder,
                // whatever the length of the value.
                fileContents = fileContents.Remove(index, search.Length);
                fileContents = fileContents.Insert(index, value);
            }

            return fileContents;
        }

        public void WriteFile(string trgFile)
        {
            File.WriteAllText(trgFile, fileContents);
        }

        /// <summary>
        /// Searches only from the first occurrence of structName up to the first "};" after it.
        /// Unlike the other overload, it adds no padding after line breaks and throws when
        /// something is not found. If structName is absent, the IndexOf with a start of -1 throws
        /// before the check below is reached.
        /// </summary>
        public string SubstituteSymbol(string structName, string symbol, string value)
        {
            int structPos = fileContents.IndexOf(structName);
            int structEnd = fileContents.IndexOf("};", structPos);
            if (structEnd < structPos)
                throw new Exception("End of structure " + structName + " not found");

            string search = symbol;

            if (search.Substring(0, 1) != "$")
                search = "$" + search;
            if (search.Substring(search.Length - 1, 1) != "$")
                search += "$";

            int pos = fileContents.IndexOf(search, structPos);
            // A match found after the structure's end counts as missing, so a placeholder in a
            // later structure is never replaced by mistake.
            if (pos < 0 || pos > structEnd)
                throw new Exception("Symbol " + symbol + "not found in structure " + structName);

            fileContents = fileContents.Remove(pos, search.Length);
            fileContents = fileContents.Insert(pos, value);

            return fileContents;
        }
    }
}
