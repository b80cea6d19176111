/*
 * Reads a POU's declaration file and fills pouKind and inputParameter from its text, once comments
 * have been stripped so that commented-out keywords are not matched.
 */
using Syritia.AFIntegration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

/////////////////////////////////////////////////////////////////////////////

internal partial class StDropData
{
    private void ReadPtFile()
    {
        // The POU's declaration file (.pt) names its kind, "FUNCTION" or "FUNCTION_BLOCK", and
        // declares its inputs in VAR_INPUT sections ("IN1, IN2 : INT;"). Without the file the
        // kind stays Undefined.
        if (File.Exists(fileName))
        {
            string text = StSafetyContext.RemoveCommentsFromStCode(File.ReadAllText(fileName));
            // With no Multiline option, ^ anchors to the start of the whole text. The trailing \b
            // keeps FUNCTION from matching the start of FUNCTION_BLOCK.
            Match kind = Regex.Match(text, @"^\s*(FUNCTION_BLOCK|FUNCTION)\b", RegexOptions.IgnoreCase);

            if (kind.Success)
            {
                pouKind = String.Equals(kind.Groups[1].Value, "FUNCTION_BLOCK", StringComparison.OrdinalIgnoreCase) ? PouType.FunctionBlock : PouType.Function;
            }

            // Singleline lets a section span lines, and the lazy match ends at the first END_VAR.
            foreach (Match section in Regex.Matches(text, @"\bVAR_INPUT\b(.*?)\bEND_VAR\b", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                // Only the first word of the type is kept, so "STRING[20]" gives STRING.
                foreach (Match declaration in Regex.Matches(section.Groups[1].Value, @"([\w\s,]+):\s*(\w+)[^;]*;"))
                {
                    foreach (string name in declaration.Groups[1].Value.Split(','))
                    {
                        // Entries are appended, so "IN1, IN2 : INT;" adds (IN1, INT) and then
                        // (IN2, INT).
                        inputParameter.Add(new KeyValuePair<string, string>(name.Trim(), declaration.Groups[2].Value));
                    }
                }
            }
        }
    }
}
