// Stand-in: the engineering program's ST compiler front end. It turns the text of an ST code
// worksheet into the compiler's object model (CodeWorksheet with its statements and expressions,
// each with its source range) and a variable worksheet into declared variables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Syritia.Compiler.Model;
using Syritia.Compiler.Model.Statements;

namespace EngineeringHost
{
    /// <summary>
    /// Parses ST: assignments, IF/ELSIF/ELSE, CASE with lists and ranges, FOR ... BY, WHILE,
    /// REPEAT, RETURN, EXIT and calls; expressions with the IEC operator precedence, where
    /// AND_S, OR_S, XOR_S and NOT_S are the safe forms. Calls stay unresolved method calls.
    /// </summary>
    internal class StParser
    {
        /// <summary>
        /// Unlike IEC 61131-3 ST, no token here is a string literal: a quote falls to the e group
        /// as a token of its own. A number with an exponent or with underscores between digits also
        /// splits into several tokens; for example, 1_000 reads as 1 and _000, and 1.0E5 reads as
        /// 1.0 and E5.
        /// </summary>
        private static readonly Regex TokenPattern = new Regex(@"\(\*[\s\S]*?\*\)|\s+|(?<t>[A-Za-z0-9_]+#[-+]?[A-Za-z0-9_.]+|[A-Za-z_][A-Za-z0-9_]*|\d+(\.\d+)?|:=|=>|<=|>=|<>|\.\.|[-+*/&=<>(),;:.])|(?<e>.)");

        /// <summary>
        /// IEC 61131-3 puts ** (exponent) on a level above * / MOD, but no level here holds it. So
        /// a ** b tokenizes as two * tokens, and the second one reaches TakeName, which throws a
        /// FormatException.
        /// </summary>
        private static readonly string[][] Precedence =
        {
            new[] { "OR", "OR_S" }, new[] { "XOR", "XOR_S" }, new[] { "AND", "AND_S", "&" }, new[] { "=", "<>" },
            new[] { "<", ">", "<=", ">=" }, new[] { "+", "-" }, new[] { "*", "/", "MOD" }
        };

        private static readonly Dictionary<string, OperatorType> Operators = new Dictionary<string, OperatorType>
        {
            { "OR", OperatorType.Or }, { "XOR", OperatorType.Xor }, { "AND", OperatorType.And }, { "&", OperatorType.And },
            { "=", OperatorType.Equal }, { "<>", OperatorType.NotEqual }, { "<", OperatorType.Less }, { ">", OperatorType.Greater },
            { "<=", OperatorType.LessEqual }, { ">=", OperatorType.GreaterEqual }, { "+", OperatorType.Add },
            { "-", OperatorType.Subtraction }, { "*", OperatorType.Multiplication }, { "/", OperatorType.Division }, { "MOD", OperatorType.Modulo }
        };

        private readonly string worksheetName;

        private readonly List<Token> tokens = new List<Token>();

        private int position;

        private StParser(string worksheetName, string text)
        {
            this.worksheetName = worksheetName;
            int line = 1, lineStart = 0;
            foreach (Match match in TokenPattern.Matches(text))
            {
                if (match.Groups["t"].Success || match.Groups["e"].Success)
                {
                    this.tokens.Add(new Token(match.Value, line, match.Index - lineStart + 1));
                }

                foreach (Match lineBreak in Regex.Matches(match.Value, "\n"))
                {
                    line++;
                    lineStart = match.Index + lineBreak.Index + 1;
                }
            }

            this.tokens.Add(new Token(string.Empty, line, text.Length - lineStart + 1));
        }

        /// <summary>
        /// The compiled worksheet of an ST text; the name is the worksheet's URI.
        /// </summary>
        /// <exception cref="FormatException">The text is no valid ST; the message says where.</exception>
        public static CodeWorksheet ParseCodeWorksheet(string worksheetName, string text)
        {
            var parser = new StParser(worksheetName, text);
            var worksheet = new CodeWorksheet(worksheetName);
            parser.ParseStatements(worksheet.Statements, string.Empty);
            worksheet.SourceLabel = new SourceLabel(worksheetName, 1, 1, parser.Current.Line, parser.Current.Column);
            return worksheet;
        }

        /// <summary>
        /// The variables of "VAR_INPUT ... END_VAR" blocks: "name, name : TYPE := value;".
        /// </summary>
        public static VariableWorksheet ParseVariableWorksheet(string name, string text)
        {
            var worksheet = new VariableWorksheet(name);
            text = Regex.Replace(text, @"\(\*[\s\S]*?\*\)", string.Empty);
            foreach (Match block in Regex.Matches(text, @"\b(VAR\w*)(\s+CONSTANT)?\b([\s\S]*?)\bEND_VAR\b"))
            {
                foreach (Match declaration in Regex.Matches(block.Groups[3].Value, @"([\w\s,]+):\s*(\w+)[^;]*;"))
                {
                    foreach (var variableName in declaration.Groups[1].Value.Split(',').Select(n => n.Trim()))
                    {
                        worksheet.Variables.Add(new Variable(variableName, declaration.Groups[2].Value)
                        {
                            Kind = (VariableKind)Array.IndexOf(new[] { "VAR", "VAR_INPUT", "VAR_OUTPUT", "VAR_IN_OUT", "VAR_EXTERNAL", "VAR_GLOBAL" }, block.Groups[1].Value),
                            IsConstant = block.Groups[2].Success
                        });
                    }
                }
            }

            return worksheet;
        }

        private Token Current
        {
            get { return this.tokens[this.position]; }
        }

        private Token Previous
        {
            get { return this.tokens[this.position - 1]; }
        }

        private bool Is(params string[] texts)
        {
            // Texts compare with case, and the same holds for Take and Accept. So only upper-case
            // keywords count as keywords, while IEC ST reads them in any case. For example, "if x
            // THEN" is taken as an assignment to the variable "if" and then fails at the missing
            // ":=".
            return texts.Contains(this.Current.Text);
        }

        private Token Take(string text)
        {
            if (this.Current.Text != text)
            {
                throw new FormatException(string.Format("Line {0}, column {1}: '{2}' expected instead of '{3}'.", this.Current.Line, this.Current.Column, text, this.Current.Text));
            }

            return this.tokens[this.position++];
        }

        /// <summary>
        /// Takes the token if it has the text.
        /// </summary>
        private bool Accept(string text)
        {
            var accepted = this.Is(text);
            this.position += accepted ? 1 : 0;
            return accepted;
        }

        private Token TakeName()
        {
            if (!Regex.IsMatch(this.Current.Text, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                this.Take("name");
            }

            return this.tokens[this.position++];
        }

        private SourceLabel Label(Token start)
        {
            return new SourceLabel(this.worksheetName, start.Line, start.Column, this.Previous.Line, this.Previous.EndColumn);
        }

        private static T Labeled<T>(T node, SourceLabel label) where T : CompilerProjectNode
        {
            node.SourceLabel = label;
            return node;
        }

        /// <summary>
        /// Statements up to one of the closing words (or the end of the text).
        /// </summary>
        private void ParseStatements(ICollection<Statement> statements, params string[] closing)
        {
            while (!this.Is(closing) && this.Current.Text.Length > 0)
            {
                if (this.Is(";"))
                {
                    this.position++;
                }
                else
                {
                    statements.Add(this.ParseStatement());
                }
            }
        }

        private Statement ParseStatement()
        {
            var start = this.Current;
            Statement statement;
            switch (start.Text)
            {
                case "IF":
                    statement = this.ParseIf();
                    break;
                case "CASE":
                    statement = this.ParseCase();
                    break;
                case "FOR":
                    this.position++;
                    var control = this.ParseVariable();
                    this.Take(":=");
                    var from = this.ParseExpression();
                    this.Take("TO");
                    var to = this.ParseExpression();
                    var step = this.Accept("BY") ? this.ParseExpression() : null;
                    var forStatement = new ForStatement(control, from, to, step);
                    this.Take("DO");
                    this.ParseStatements(forStatement.Statements, "END_FOR");
                    this.Take("END_FOR");
                    statement = forStatement;
                    break;
                case "WHILE":
                    this.position++;
                    var whileStatement = new WhileStatement(this.ParseExpression());
                    this.Take("DO");
                    this.ParseStatements(whileStatement.Statements, "END_WHILE");
                    this.Take("END_WHILE");
                    statement = whileStatement;
                    break;
                case "REPEAT":
                    this.position++;
                    var body = new List<Statement>();
                    this.ParseStatements(body, "UNTIL");
                    this.Take("UNTIL");
                    var repeatStatement = new RepeatStatement(this.ParseExpression());
                    body.ForEach(repeatStatement.Statements.Add);
                    this.Take("END_REPEAT");
                    statement = repeatStatement;
                    break;
                case "RETURN":
                    this.position++;
                    statement = new ReturnStatement();
                    break;
                case "EXIT":
                    this.position++;
                    statement = new ExitStatement();
                    break;
                default:
                    if (this.tokens[this.position + 1].Text == "(")
                    {
                        statement = new ExpressionStatement(this.ParsePrimary());
                    }
                    else
                    {
                        var variable = this.ParseVariable();
                        this.Take(":=");
                        statement = new AssignStatement(variable, this.ParseExpression());
                    }

                    break;
            }

            statement.SourceLabel = this.Label(start);
            this.Take(";");
            return statement;
        }

        private Statement ParseIf()
        {
            this.Take("IF");
            var ifStatement = new IfStatement(this.ParseExpression());
            this.Take("THEN");
            this.ParseStatements(ifStatement.Statements, "ELSIF", "ELSE", "END_IF");
            while (this.Is("ELSIF"))
            {
                var start = this.Take("ELSIF");
                var elsif = new ElsifStatement(this.ParseExpression());
                this.Take("THEN");
                this.ParseStatements(elsif.Statements, "ELSIF", "ELSE", "END_IF");
                ifStatement.ElsifStatements.Add(Labeled(elsif, this.Label(start)));
            }

            if (this.Accept("ELSE"))
            {
                this.ParseStatements(ifStatement.ElseStatements, "END_IF");
            }

            this.Take("END_IF");
            return ifStatement;
        }

        /// <summary>
        /// "CASE e OF 1, 3..5: statements ELSE statements END_CASE"; an element's statements end
        /// where the next element's labels begin.
        /// </summary>
        private Statement ParseCase()
        {
            this.Take("CASE");
            var caseStatement = new CaseStatement(this.ParseExpression());
            this.Take("OF");
            while (!this.Is("ELSE", "END_CASE"))
            {
                var start = this.Current;
                var element = new CaseElement();
                do
                {
                    var lower = this.ParseConstantValue();
                    element.CaseList.Add(this.Accept("..")
                        ? Labeled(new RangeCaseListElement(lower, this.ParseConstantValue()), this.Label(lower.SourceLabel))
                        : Labeled(new ConstantValueCaseListElement(lower), lower.SourceLabel));
                }
                while (this.Accept(","));

                this.Take(":");
                while (!this.Is("ELSE", "END_CASE") && !this.IsCaseLabel())
                {
                    element.Statements.Add(this.ParseStatement());
                }

                caseStatement.CaseElements.Add(Labeled(element, this.Label(start)));
            }

            if (this.Accept("ELSE"))
            {
                this.ParseStatements(caseStatement.DefaultStatements, "END_CASE");
            }

            this.Take("END_CASE");
            return caseStatement;
        }

        private bool IsCaseLabel()
        {
            var next = this.tokens[this.position + (this.Is("-") ? 2 : 1)].Text;
            return char.IsDigit(this.Current.Text.FirstOrDefault()) || this.Current.Text.Contains("#") || (this.Is("-") && next.Length > 0 && char.IsDigit(next[0])) || next == "," || next == ":" || next == "..";
        }

        private SourceLabel Label(SourceLabel start)
        {
            return new SourceLabel(this.worksheetName, start.StartLine, start.StartColumn, this.Previous.Line, this.Previous.EndColumn);
        }

        private ConstantValue ParseConstantValue()
        {
            var start = this.Current;
            var sign = this.Is("-") ? this.Take("-").Text : string.Empty;
            return Labeled(new ConstantValue(sign + this.tokens[this.position++].Text), this.Label(start));
        }

        /// <summary>
        /// "name" or "instance.field".
        /// </summary>
        private VariableReference ParseVariable()
        {
            var start = this.TakeName();
            VariableReference variable = Labeled(new SimpleVariableReference(start.Text), this.Label(start));
            while (this.Accept("."))
            {
                variable = Labeled(new StructuredVariableReference(variable, this.TakeName().Text), this.Label(start));
            }

            return variable;
        }

        private Expression ParseExpression()
        {
            return this.ParseBinary(0);
        }

        private Expression ParseBinary(int level)
        {
            if (level == Precedence.Length)
            {
                return this.ParseUnary();
            }

            var left = this.ParseBinary(level + 1);
            while (this.Is(Precedence[level]))
            {
                var operatorText = this.tokens[this.position++].Text;
                var right = this.ParseBinary(level + 1);
                left = new BinaryExpression(Operators[operatorText.Replace("_S", string.Empty)], left, right)
                {
                    IsSafeOperation = operatorText.EndsWith("_S", StringComparison.Ordinal),
                    SourceLabel = new SourceLabel(this.worksheetName, left.SourceLabel.StartLine, left.SourceLabel.StartColumn, right.SourceLabel.EndLine, right.SourceLabel.EndColumn)
                };
            }

            return left;
        }

        private Expression ParseUnary()
        {
            var start = this.Current;
            if (this.Is("-") && char.IsDigit(this.tokens[this.position + 1].Text.FirstOrDefault()))
            {
                var constant = this.ParseConstantValue();
                return Labeled(new ConstantValueExpression(constant), constant.SourceLabel);
            }

            if (this.Is("NOT", "NOT_S", "-"))
            {
                this.position++;
                var operand = this.ParseUnary();
                return Labeled(new UnaryExpression(start.Text == "-" ? OperatorType.Subtraction : OperatorType.Not, operand) { IsSafeOperation = start.Text == "NOT_S" }, this.Label(start));
            }

            return this.ParsePrimary();
        }

        private Expression ParsePrimary()
        {
            var start = this.Current;
            if (this.Is("("))
            {
                this.position++;
                var inner = this.ParseExpression();
                this.Take(")");
                return inner;
            }

            if (char.IsDigit(start.Text.FirstOrDefault()) || start.Text.Contains("#") || this.Is("TRUE", "FALSE", "SAFETRUE", "SAFEFALSE"))
            {
                var constant = this.ParseConstantValue();
                return Labeled(new ConstantValueExpression(constant), constant.SourceLabel);
            }

            if (this.tokens[this.position + 1].Text != "(")
            {
                var variable = this.ParseVariable();
                return Labeled(new VariableExpression(variable), variable.SourceLabel);
            }

            this.TakeName();
            this.Take("(");
            var parameters = new List<Parameter>();
            while (!this.Is(")"))
            {
                var parameterStart = this.Current;
                var next = this.tokens[this.position + 1].Text;
                Parameter parameter;
                if (next == ":=" || next == "=>")
                {
                    var name = this.TakeName().Text;
                    this.position++;
                    parameter = next == ":=" ? new InputParameter(name, this.ParseExpression()) : (Parameter)new OutputParameter(name, this.ParseVariable());
                }
                else
                {
                    parameter = new ExpressionParameter(this.ParseExpression());
                }

                parameters.Add(Labeled(parameter, this.Label(parameterStart)));
                if (!this.Is(")"))
                {
                    this.Take(",");
                }
            }

            this.Take(")");
            return Labeled(new MethodCallExpression(start.Text, parameters), this.Label(start));
        }

        private class Token
        {
            public Token(string text, int line, int column)
            {
                this.Text = text;
                this.Line = line;
                this.Column = column;
            }

            public string Text { get; private set; }

            public int Line { get; private set; }

            public int Column { get; private set; }

            public int EndColumn
            {
                get { return this.Column + this.Text.Length - 1; }
            }
        }
    }
}
