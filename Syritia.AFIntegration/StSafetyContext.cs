using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Syritia.Text;
using Syritia.UIFramework;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;
using Syritia.Compiler.Model;
using Syritia.Compiler;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Interfaces;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.AFIntegration {

    /// <summary>
    /// For general ST-Safety related methods (NOT for AF)
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "St")]
    public static class StSafetyContext {

        #region Local enums

        /// <summary>
        /// Enum for the states in the comment remove method
        /// </summary>
        private enum StCommentRemoveState {
            Default = 0, 
            MultiLine = 1, 
        }
        #endregion

        #region Constants 

        private const string ST_MULTILINE_COMMENT_START = "(*";
        private const string ST_MULTILINE_COMMENT_END = "*)";
        private const string ST_VARIABLE_FORMAT = "Variable";
        private const string ST_SAFETY_VARIABLE_FORMAT = "SafetyVariable";
        #endregion 

        #region Static methods

        /// <summary>
        /// Calculates the line-column position (point) out of an absolute position (offset)
        /// </summary>
        /// <param name="text">The text</param>
        /// <param name="offset">The offset</param>
        /// <returns>The line/column position as point</returns>
        private static Point ConvertPosition(string text, int offset) {
            // Checks
            if (text == null) {
                throw new ArgumentNullException("text");
            }

            if (offset < 0) {
                throw new ArgumentOutOfRangeException("offset");
            }

            // Init variables and loop
            int line = 1;
            // Result is one-based, with X as the column and Y as the line. With no newline before
            // offset, the column is offset + 1.
            int column = offset + 1;
            int lastIndex = 0;
            while ((lastIndex = text.IndexOf('\n', lastIndex)) != -1) {
                // A newline at or after the offset belongs to a later line, so counting stops
                // there. A newline exactly at the offset leaves the position on the line it ends.
                if (lastIndex >= offset) {
                    break;
                }

                line++;
                lastIndex++;
                // lastIndex now points at the first character of the new line. For text "ab\ncd"
                // and offset 4, the result is line 2, column 4 - 3 + 1 = 2.
                column = offset - lastIndex + 1;
            } // end of while(...)
           
            // Create and return position
            return new Point(column, line);
        } // end of ConvertPosition(...)

        /// <summary>
        /// Marks one single Parameter / IN or OUT
        /// </summary>
        /// <param name="editorControl">The TextEditorControl in which to mark</param>
        /// <param name="fbName">The FB-Name, e.g. Outp01</param>
        /// <param name="paramName">The Param-Name, e.g. STOP_QUIT</param>
        /// <param name="format">The format</param>
        private static void MarkParameter(TextEditorControl editorControl, string fbName, string paramName, string format) {
            // Checks
            if (editorControl == null) {
                throw new ArgumentNullException("editorControl");
            }

            if (string.IsNullOrEmpty(fbName)) {
                throw new ArgumentNullException("fbName");
            }

            if (string.IsNullOrEmpty(paramName)) {
                throw new ArgumentNullException("paramName");
            }

            if (string.IsNullOrEmpty(format)) {
                throw new ArgumentNullException("format");
            }

            // Get pattern for IN/ OUT parameter ...
            string pattern = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", fbName, paramName);

            // Analyse each line ...
            for (int line = 1; line <= editorControl.LineCount; line++) {
                string content = editorControl.GetLineText(line);

                // Set initial index
                int index = content.IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
                while (index >= 0) {

                    // Build needed positions
                    ILexemLine lexemLine = editorControl.GetLine(line);
                    if (lexemLine != null) {
                        // The column is one-based: index is zero-based, plus the instance name,
                        // plus one for the dot and one to make it one-based. For
                        // "Outp01.STOP_QUIT" at index 0 this gives column 8, the S of the
                        // parameter.
                        ILexem lexem = lexemLine.FindLexemByColumn(index + fbName.Length + 2);
                        if (lexem != null) {
                            // Only correct lexem format
                            if (lexem.Config.Format.Name.Equals(ST_VARIABLE_FORMAT) || lexem.Config.Format.Name.Equals(ST_SAFETY_VARIABLE_FORMAT)) {
                                // Mark the parameter area
                                editorControl.MarkBackground(
                                    format, 
                                    line, 
                                    index + fbName.Length + 2, 
                                    line, 
                                    (index + fbName.Length) + paramName.Length + 1);
                            }
                        }
                    }
                    
                    // The search resumes after the whole match, so overlapping occurrences on one
                    // line are not found twice.
                    index = content.IndexOf(pattern, index + pattern.Length, StringComparison.OrdinalIgnoreCase);
                } // end of while(...)
            } // end of for(...)
        } // end of MarkParameter(...)
       
        /// <summary>
        /// Overload method - Marks a single Parameter / IN or OUT
        /// </summary>
        /// <param name="editorControl">The TextEditorControl</param>
        /// <param name="substring">The substring</param>
        /// <param name="textOffset">The text offset</param>
        /// <param name="pattern">The RegEx pattern</param>
        /// <param name="format">The format</param>
        private static void MarkParameter(TextEditorControl editorControl, string substring, int textOffset, string pattern, string format) { 
            // Checks
            if (editorControl == null) {
                throw new ArgumentNullException("editorControl");
            }

            if (substring == null) {
                throw new ArgumentNullException("substring");
            }

            if (textOffset < 0) {
                throw new ArgumentOutOfRangeException("textOffset");
            }

            if (string.IsNullOrEmpty(pattern)) {
                throw new ArgumentNullException("pattern");
            }

            if (string.IsNullOrEmpty(format)) {
                throw new ArgumentNullException("format");
            }

            // Match
            MatchCollection matches = Regex.Matches(substring, pattern, RegexOptions.IgnoreCase);
            foreach (Match m in matches) {
                if (m.Success) {
                    // Calculate offset in file
                    int offset = textOffset + m.Index;
                    // The position is recomputed from the full text on every match, scanning all
                    // newlines up to the offset each time.
                    Point p = ConvertPosition(editorControl.Text, offset);

                    // Mark name of parameter (out/in)
                    ILexemLine lexemLine = editorControl.GetLine(p.Y);
                    if (lexemLine != null) {
                        ILexem paramLexem = lexemLine.FindLexemByColumn(p.X);
                        if (paramLexem != null) {
                            // Only correct paramLexem format
                            if (paramLexem.Config.Format.Name.Equals(ST_VARIABLE_FORMAT) || paramLexem.Config.Format.Name.Equals(ST_SAFETY_VARIABLE_FORMAT)) {
                                // The whole lexem at the match start is marked, so the highlight
                                // covers the full parameter name even though the regex match also
                                // includes whitespace and ":=".
                                editorControl.MarkBackground(format, p.Y, p.X, p.Y, p.X + paramLexem.Length - 1);
                            }
                        }
                    }
                } // if (m.Success
            }// end of foreach(...)
        } // end of MarkParameter(..)

        /// <summary>
        /// Highlites the usage of all IN and OUT parameters
        /// </summary>
        /// <param name="textEditor">The EditControl to update</param>
        /// <param name="fbInstances">The FuntionblockInstanceNames and its inout parameter</param>
        public static void UpdateParameterFormat(ITextEditor textEditor, IDictionary<string, StringDictionary> fbInstances) {
            // Checks
            if (textEditor == null) {
                throw new ArgumentNullException("textEditor", "textEditor is null!");
            }

            if (fbInstances == null) {
                throw new ArgumentNullException("fbInstances", "fbInstances is null!");
            }

            TextEditorControl teControl = textEditor as TextEditorControl;
            if (teControl != null) {
                // If the control in an other thread, invoke to the owning one..
                if (teControl.InvokeRequired) {
                    // The editor may only be touched from its owning UI thread; the call re-enters
                    // itself there and this invocation returns without doing anything else.
                    teControl.Invoke(new Action(() => { UpdateParameterFormat(textEditor, fbInstances); }));
                    return;
                }

                // Get text
                string text = teControl.Text;
                string invocationParamsWithBrakets = string.Empty;
                
                teControl.SuspendLayout();
                // Marks from a previous run are removed first, so parameters that no longer match
                // lose their highlight.
                teControl.ClearBackgroundMarks();

                // First, look for IN and OUT parameter background in each FB assignment
                foreach (var fbInstance in fbInstances.Keys) {
                    // Build first pattern (the instance name and the open braket)
                    string pattern = string.Format(CultureInfo.InvariantCulture, "{0}(\\r|\\n|\\s)*\\(", fbInstance);
                    MatchCollection mcAssignment = Regex.Matches(text, pattern, RegexOptions.IgnoreCase);
                    foreach (Match m in mcAssignment.Cast<Match>().Where(m => m.Success)) {
                        // Get substring from semicolon to equal braket
                        invocationParamsWithBrakets = m.Value;

                        // Remove all text in sub brakets, because OUT parameter in sub brakets (e.g. sqrt(a => ENO when sqrt is
                        // not safe or not visible) would not detectetd
                        StringBuilder sbFirstBrakets = new StringBuilder();
                        int nestedBraketCount = 1;
                        // The scan starts right after the opening bracket with depth 1 and stops
                        // at the matching close bracket, or at end of text if it is never closed.
                        for (int i = m.Index + m.Value.Length; i < text.Length && nestedBraketCount > 0; i++) {
                            char c = text[i];
                            switch (c) {
                                case ')':
                                    nestedBraketCount--; 
                                    if (nestedBraketCount == 0) {
                                        // This break only leaves the switch; the loop condition
                                        // then ends the scan because the depth reached zero, and
                                        // the final bracket itself is not appended.
                                        break;
                                    }
                                    // Nested brackets and their contents become spaces instead of
                                    // being dropped, so each character in the substring keeps its
                                    // index and m.Index plus the match offset still maps to the
                                    // right position in the full text.
                                    sbFirstBrakets.Append(' ');
                                    break;
                                case '(':
                                    nestedBraketCount++;
                                    sbFirstBrakets.Append(' ');
                                    break;
                                default:
                                    // Text inside nested calls is blanked so that a parameter
                                    // assignment in an inner call, for example a => ENO inside
                                    // sqrt(...), is not taken for a parameter of this instance.
                                    if (nestedBraketCount > 1) {
                                        sbFirstBrakets.Append(' ');
                                    } else {
                                        sbFirstBrakets.Append(c);
                                    }
                                    break;
                            } // end of switch
                        } // end of for(...)
                        
                        // The result keeps only top-level call parameters, index-aligned with the
                        // text that follows the match.
                        invocationParamsWithBrakets = sbFirstBrakets.ToString();

                        // We have FB Parameter 
                        foreach (string param in fbInstances[fbInstance].Keys) {
                            // Build second pattern (detect only Parameter in call)
                            pattern = string.Format(CultureInfo.InvariantCulture, "{0}(\\r|\\n|\\s)*:=", param);
                            // The offset passed in is the first character after the opening
                            // bracket, which is where the blanked substring starts in the text.
                            MarkParameter(teControl, invocationParamsWithBrakets, m.Index + m.Value.Length, pattern, fbInstances[fbInstance][param]);
                        } // end IN and OUT

                    } // end of foreach(match m in mcAssignment...)

                    // Second, look for IN and OUT parameter - direct name usage (name of instance has to be removed before)
                    foreach (string param in fbInstances[fbInstance].Keys) {
                        // Mark it ...
                        MarkParameter(teControl, fbInstance, param, fbInstances[fbInstance][param]);                        
                    } // end IN and OUT
                } // end of foreach (var fbInstance...

                teControl.ResumeLayout();
                teControl.Refresh();
            } // if (etControl...
        } // end of UpdateParameterFormat(...)

        /// <summary>
        /// Removes all comments from ST-Code without using regular expressions 
        /// </summary>
        /// <param name="text">The st-code text</param>
        /// <returns>The st-code text without comments</returns>
        /// <remarks>This method is used to remove comments from ST-Safety-Source code. Comments can contain closing brackets
        /// that have no opening bracket which denies regular expressions.</remarks>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "St")]
        public static string RemoveCommentsFromStCode(string text) {
            // Checks
            if (text == null) {
                throw new ArgumentNullException("text", "text is null!");
            }

            // State and helper variables
            StCommentRemoveState removeState = StCommentRemoveState.Default;
            string searchString = string.Empty;
            StringBuilder newText = new StringBuilder(600);
            int startPos = -1;

            // The string is scanned as a two-state machine. Nested "(*" inside a comment is not
            // counted, so the first "*)" ends the comment.
            for (int i = 0; i < text.Length; i++) {
                // Search for multi line comment
                if (i < text.Length - 1) {
                    // Two chars
                    searchString = text.Substring(i, 2);
                } else {
                    // Last char
                    searchString = text.Substring(i, 1);
                }

                switch (removeState) {
                    case StCommentRemoveState.MultiLine:
                        switch (searchString) {
                            case ST_MULTILINE_COMMENT_END:
                                // End of multiline comment
                                startPos = -1;
                                removeState = StCommentRemoveState.Default;
                                // Skips the ')' of "*)" so it is not read again as the start of a
                                // new pair.
                                i++; // Skip last char
                                break;
                        }
                        break;
                    default:
                        // Standard - search comment start
                        switch (searchString) {
                            case ST_MULTILINE_COMMENT_START:
                                removeState = StCommentRemoveState.MultiLine;
                                startPos = i;
                                // Skips the '*' of "(*", so "(*)" does not count as a start and an
                                // end sharing one star.
                                i++; // skip last char
                                break;
                            default:
                                newText.Append(text[i]);
                                break;
                        }
                        break;
                } // end of switch (removeState)
            } // end of for(..)

            // Add unclosed comments
            if (startPos >= 0) {
                // An unterminated comment is kept verbatim from its "(*" to the end of the text,
                // so a missing "*)" does not silently delete the following code.
                newText.Append(text.Substring(startPos));
            }

            return newText.ToString();
        } // end of RemoveCommentsFromStCode(string text)

        /// <summary>
        /// Gets the CRC from the part of the text that has not been changed since
        /// the last PLC Build, i.e. excluding last marked lines
        /// </summary>
        /// <param name="textEditor">The edit control</param>
        /// <param name="firstChangedLine">The most top changed line</param>
        /// <param name="lastChangedLine">The most bottom changed line</param>
        /// <param name="upperHashCode">The CRC of the upper part</param>
        /// <param name="bottomHashCode">The CRC of the bottom part</param>
        /// <remarks>Called from AF</remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        public static void GetCrcFromUnchangedText(ITextEditor textEditor, int firstChangedLine, int lastChangedLine, out int upperHashCode, out int bottomHashCode) {
            upperHashCode = 0;
            bottomHashCode = 0;

            // Non-positive line numbers or a null editor leave both hashes at 0.
            if (textEditor != null && firstChangedLine > 0 && lastChangedLine > 0) {
                string content = textEditor.Text;

                // Collect Text Blocks
                string upperText = string.Empty;
                string bottomText = string.Empty;

                int lineStart = 0;          // Line position
                // The scan starts at index 1 so that content[pos - 1] is always valid when a '\n'
                // is checked for a preceding '\r'.
                int pos = 1;                // Actual position
                int contentLength = content.Length;
                int ccLine = 1;             // Cross the Top (cc) line
                bool formatDone = false;    // Bottom part found

                while (pos < contentLength && !formatDone) {
                    switch (content[pos]) {
                        case '\n':
                            // Only CRLF counts as a line break; a lone '\n' does not advance the
                            // line counter.
                            if (content[pos - 1] == '\r') {
                                // Line break
                                if (ccLine == firstChangedLine) {
                                    // lineStart holds the start index of the current line, so the
                                    // upper text is everything before the first changed line.
                                    upperText = content.Substring(0, lineStart);
                                }

                                if (ccLine == lastChangedLine) {
                                    int bottomIndex = 0;

                                    // Last line change is last line
                                    if (pos == contentLength - 1) {
                                        // /r/n and last char => in new line (new line with no text)
                                        bottomIndex = contentLength;
                                    } else {
                                        // /r/n followed by text => line with text
                                        bottomIndex = pos + 1;
                                    }

                                    // The bottom text runs to the end of the text.
                                    bottomText = content.Substring(bottomIndex, contentLength - bottomIndex);
                                    formatDone = true;
                                    continue; // skip to next position 
                                }

                                lineStart = pos + 1;

                                // Cross the Top
                                ccLine++;
                            } // end of if (content[pos - 1]...
                            // After a CRLF the step of two also passes the next character. The
                            // default step of two skips every other character, so a '\n' at an odd
                            // distance may be missed.
                            pos += 2;
                            break;
                        case '\r':
                            pos++;
                            break;
                        default:
                            pos += 2;
                            break;
                    } // end of switch(...
                } // end of while(...

                if (!formatDone) {
                    if (ccLine == firstChangedLine) {
                        // When the first changed line is the last line scanned, the upper text
                        // runs up to that line's start.
                        if (lineStart <= contentLength) {
                            upperText = content.Substring(0, lineStart);
                        }
                    }
                }

                // string.GetHashCode is not stable across processes or runtime versions, so these
                // values are only comparable within one running process.
                upperHashCode = upperText.GetHashCode();
                bottomHashCode = bottomText.GetHashCode();
            } // end of if(...
        } // end of GetCrcFromUnchangedText(..)

        /// <summary>
        /// Updates editor frame syntax coloring for function block instances and their outputs/inouts
        /// while the editor is not online
        /// </summary>
        /// <param name="editorFrame">IEditorFrame</param>
        /// <param name="fbParameter">FbName-InOutName(Only Safty Types)-DataType dictionary</param>
        /// <param name="baseLanguageLexems">Base Lexems(In this context the ST-Editor Lexems)</param>
        public static void UpdateSyntaxColoringConfiguration(IEditorFrame2 editorFrame, IDictionary<string,StringDictionary> fbParameter, ArrayList baseLanguageLexems) {
            // Checks
            if (editorFrame == null) {
                throw new ArgumentNullException("editorFrame");
            }

            if (fbParameter == null) {
                throw new ArgumentNullException("fbParameter");
            }

            if (baseLanguageLexems == null) {
                throw new ArgumentNullException("baseLanguageLexems");
            }

            // A direct cast throws if the frame control is not a TextEditor, so the null check
            // only covers a null control.
            TextEditor te = (TextEditor)editorFrame.Control;
            if (te != null) {
                // If the control in an other thread, invoke to the owning one ...
                if (te.InvokeRequired) {
                    te.Invoke(new Action(() => { UpdateSyntaxColoringConfiguration(editorFrame, fbParameter, baseLanguageLexems); }));
                    return;
                }

                // Clear Xml-Lexems
                te.Language.Lexems.Clear();
                
                // Add the base language(ST) Lexems first
                te.Language.Lexems.AddRange(baseLanguageLexems);

                // Add Fb-Instances of safety types and EnableInOut and Out and their types for current PLC context
                if (!te.IsOnline) {
                    ICompilerContext compCtx = (ICompilerContext)editorFrame.GetService(typeof(ICompilerContext));
                    if (compCtx != null && compCtx.ProgramOrganizationUnit != null) {
                        // Function block data types from opened file
                        Dictionary<string, IecType> fbDataTypes = new Dictionary<string, IecType>();
                        foreach (IecType cd in compCtx.GetDataTypes(IecTypeKind.Structure, IecTypeKind.FunctionBlock)) {
                            // Add throws on a duplicate type name from GetDataTypes.
                            fbDataTypes.Add(cd.Name, cd);
                        }

                        // Analyse variable worksheet to get all instances (except VAR_EXTERNAL and VAR_INPUT/VAR_OUTPUT)
                        if (compCtx.ProgramOrganizationUnit.VariableWorksheets.Count > 0) {
                            StringDictionary fbInstanceNames = new StringDictionary();
                            // Only the first variable worksheet of the unit is examined.
                            VariableWorksheet varSheet = compCtx.ProgramOrganizationUnit.VariableWorksheets[0];
                            Dictionary<string, ProgramOrganizationUnit> fbInstanceTypes = new Dictionary<string, ProgramOrganizationUnit>();
                            foreach (Variable vt in varSheet.Variables) {
                                
                                // Only function block types
                                if (fbDataTypes.ContainsKey(vt.DataType)) {
                                    IecType fbt = fbDataTypes[vt.DataType];

                                    // ST-Context? Check if it is safety related(Headline only)
                                    string formatName = fbt.IsSafeType ? ST_SAFETY_VARIABLE_FORMAT : ST_VARIABLE_FORMAT;
                                    
                                    // Check if add is needed
                                    if (!fbInstanceNames.ContainsKey(vt.Name)) {
                                        // Create a matching lexeme and add it
                                        ConfigLexem lexem = new ConfigLexem(vt.Name, string.Empty, Syncfusion.Windows.Forms.Edit.Enums.FormatType.LiteralBased, false);

                                        lexem.FormatName = formatName;
                                        te.Language.Lexems.Add(lexem);

                                        // Failsafe
                                        fbInstanceNames.Add(vt.Name, formatName);
                                    }
                                    
                                    // Function block instances
                                    if (fbt.IecTypeKind == IecTypeKind.FunctionBlock) {
                                        // Get the AbstractDocumentAccessibleProgramOrganizationUnits(Local and AF)
                                        IEnumerable<ProgramOrganizationUnit> fbdraChilds = compCtx.GetAccessibleProgramOrganizationUnits();
                                        foreach (ProgramOrganizationUnit pou in fbdraChilds) {
                                            if (pou.Name == vt.DataType) {
                                                // Exit loop if instance has already been added
                                                if (fbInstanceTypes.ContainsKey(vt.Name)) {
                                                    // Both branches leave the loop; only the first unit
                                                    // whose name equals the instance's type is recorded
                                                    // per instance.
                                                    break;
                                                } 
                                            
                                                fbInstanceTypes.Add(vt.Name, pou);
                                                break;
                                            }
                                        }
                                    }
                                } // end of if (fbDataTypes.ContainsKey(vt.DataType))
                            } // end of foreach(Variable vt in varSheet.Variables)
                            
                            // Second step - get all InOut and Out Parameter
                            fbParameter.Clear();
                            foreach (KeyValuePair<string, ProgramOrganizationUnit> fb in fbInstanceTypes) {
                                if (fb.Value.VariableWorksheets.Count > 0) {
                                    foreach (Variable vf in fb.Value.VariableWorksheets[0].Variables) {
                                        if (vf.Kind == VariableKind.Output || vf.Kind == VariableKind.InputOutput) {
                                        
                                            if (fbDataTypes.ContainsKey(vf.DataType)) {
                                                IecType fd = fbDataTypes[vf.DataType];

                                                // ST-Context? Check if it is safety related(Headline only) 
                                                string formatName = fd.IsSafeType ? ST_SAFETY_VARIABLE_FORMAT : ST_VARIABLE_FORMAT;

                                                // A name that already has a lexem cannot get a
                                                // second colour from the lexer, so a differing
                                                // format is recorded for background marking instead.
                                                if (fbInstanceNames.ContainsKey(vf.Name)) {
                                                    // Only change when different type than instance
                                                    if (fbInstanceNames[vf.Name] != formatName) {
                                                        // Not jet present?
                                                        if (!fbParameter.Keys.Contains(fb.Key)) {
                                                            fbParameter.Add(fb.Key, new StringDictionary());
                                                        }

                                                        if (!fbParameter[fb.Key].ContainsKey(vf.Name)) {
                                                            fbParameter[fb.Key].Add(vf.Name, formatName);
                                                        }
                                                    }
                                                } else {
                                                    // Create a matching lexeme and add it
                                                    ConfigLexem lexem = new ConfigLexem(vf.Name, string.Empty, Syncfusion.Windows.Forms.Edit.Enums.FormatType.LiteralBased, false);
                                                    lexem.FormatName = formatName;
                                                    te.Language.Lexems.Add(lexem);

                                                    // Failsafe
                                                    fbInstanceNames.Add(vf.Name, formatName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        } // end of if (compCtx.ProgramOrganizationUnit.VariableWorksheets.Count > 0)
                    } // end of if (compCtx != null...
                } // end of if (!te.IsOnline)
                
                // Always reset lexems
                te.Language.ResetCaches();
                te.Refresh();
            } // end of if (te != null) 
        } // end of UpdateSyntaxColoringConfiguration(...)
        #endregion

    } // end of class
} // end of ns
