/*
 * Lowers a worksheet of Structured Text statements into a flat list of networks, each a small
 * graph of vertices joined by edges that hold links, with control flow recast as label vertices
 * and conditional jump links. TransformToNetworkGraph resets the label counter and creates the
 * destination worksheet. GenerateStatements then hands each statement to a generator that appends
 * its networks, and compound statements recurse into GenerateStatements for their bodies, so the
 * output follows source order. GenerateExpression turns operators and function calls into function
 * vertices and joins a nested vertex's output edge to its consumer's input edge with a pair of
 * DirectConnectionLinks, while constants and variables become leaf links. The generators share
 * destinationWorksheet and currentLabelIndex, so they only work inside a TransformToNetworkGraph
 * call, and the loop generators also write into the source statements' user data for EXIT to read.
 */
using System.Collections.Generic;
using Syritia.Compiler.Model.Statements;

namespace Syritia.AFIntegration
{
    using System;

    using Syritia.Compiler.Model;
    using Syritia.Compiler.Model.NetworkGraph;
    using Syritia.Components;
    using Syritia.Core;
    using Syritia.Project;
    using Syritia.Project.CompilerServices;

    /// <summary>
    /// This class represents the core functionality of the AFIntegration.
    /// </summary>
    [Serializable]
    internal class CodeTransformer : MarshalByRefObject
    {
        /// <summary>
        /// User-data key under which the compiler stores an expression's datatype name. Binary
        /// operands are checked for it to choose the safe operator variants, and jump links copy it
        /// from their condition expression.
        /// </summary>
        private const string DataTypeKey = "Syritia.Compiler.Datatype";

        /// <summary>
        /// User-data key that tags variable and jump links with a usage string. Only UsageLoop is
        /// written in this class, and only when a usage is actually passed in.
        /// </summary>
        private const string UsageKey = "Usage";

        /// <summary>
        /// User-data key set on FOR, WHILE and REPEAT source statements to the name of the label
        /// that follows the loop, so that an EXIT nested anywhere inside can look it up through its
        /// Parent chain.
        /// </summary>
        private const string EndOfLoopStatementLabelKey = "EndOfLoopStatementLabel";

        /// <summary>
        /// Usage value that marks loop-control links: loop-back and exit jumps, variables read by
        /// compound WHILE or REPEAT conditions and, through the control variable's user data, every
        /// FOR control variable link.
        /// </summary>
        private const string UsageLoop = "Loop";

        /// <summary>
        /// Worksheet that receives every generated network and cloned statement. It is replaced on
        /// each TransformToNetworkGraph call and all Generate methods append to it, so they only
        /// work after that call has set it.
        /// </summary>
        private CodeWorksheet destinationWorksheet;

        /// <summary>
        /// Counter behind GetLabelName. It is reset to zero for each transformation, so generated
        /// label numbers start again for every worksheet.
        /// </summary>
        private int currentLabelIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeTransformer"/> class.
        /// </summary>
        public CodeTransformer()
        {
        }

        /// <summary>
        /// Transforms intermediate code compiled from a Structured Text code worksheet to a network graph.
        /// Returns a worksheet.
        /// </summary>
        /// <param name="sourceWorksheet">The source worksheet.</param>
        public CodeWorksheet TransformToNetworkGraph(CodeWorksheet sourceWorksheet)
        {
            // Resetting the counter first makes label names depend only on this worksheet, so the
            // first label is always __<name>__0.
            this.currentLabelIndex = 0;

            // The destination takes the source's name, which GetLabelName embeds in every
            // generated label. It also takes the source's label, so positions still map back to
            // the original text.
            this.destinationWorksheet = new CodeWorksheet(sourceWorksheet.Name);
            this.destinationWorksheet.SourceLabel = sourceWorksheet.SourceLabel;

            // Statements are emitted in source order. Nested bodies are flattened into the same
            // list, with label and jump networks placed between them.
            this.GenerateStatements(sourceWorksheet.Statements);

            return this.destinationWorksheet;
        }

        /// <summary>
        /// Builds a label name from the worksheet name and the running counter, then
        /// post-increments the counter, so for worksheet Main the calls yield __Main__0, __Main__1
        /// and so on. Callers take the names they need before generating the bodies they enclose,
        /// so nested statements get higher numbers.
        /// </summary>
        private string GetLabelName()
        {
            return "__" + this.destinationWorksheet.Name + "__" + this.currentLabelIndex++;
        }

        /// <summary>
        /// Hands each statement to the generator for its kind, and each generator appends one or
        /// more networks to the destination worksheet. Compound statements call back into this
        /// method for their bodies.
        /// </summary>
        private void GenerateStatements(CompilerProjectNodeCollection<Statement> statements)
        {
            foreach (Statement statement in statements)
            {
                switch (statement.Kind)
                {
                    case StatementKind.Assign:
                        AssignStatement assignStatement = (AssignStatement)statement;
                        this.GenerateAssignment(assignStatement);
                        break;
                    case StatementKind.If:
                        IfStatement ifStatement = (IfStatement)statement;
                        this.GenerateIfStatement(ifStatement);
                        break;
                    case StatementKind.For:
                        ForStatement forStatement = (ForStatement)statement;
                        this.GenerateForStatement(forStatement);
                        break;
                    case StatementKind.While:
                        WhileStatement whileStatement = (WhileStatement)statement;
                        this.GenerateWhileStatement(whileStatement);
                        break;
                    case StatementKind.Repeat:
                        RepeatStatement repeatStatement = (RepeatStatement)statement;
                        this.GenerateRepeatStatement(repeatStatement);
                        break;
                    case StatementKind.Return:
                        ReturnStatement returnStatement = (ReturnStatement)statement;
                        this.GenerateReturnStatement(returnStatement);
                        break;
                    case StatementKind.Exit:
                        ExitStatement exitStatement = (ExitStatement)statement;
                        this.GenerateExitStatement(exitStatement);
                        break;
                    case StatementKind.FunctionBlockCall:
                        FunctionBlockCallStatement functionBlockCallStatement = (FunctionBlockCallStatement)statement;
                        this.GenerateFbCall(functionBlockCallStatement);
                        break;
                    case StatementKind.Case:
                        CaseStatement caseStatement = (CaseStatement)statement;
                        this.GenerateCaseStatement(caseStatement);
                        break;
                    case StatementKind.Expression:
                        ExpressionStatement expressionStatement = (ExpressionStatement)statement;
                        this.GenerateExpressionStatement(expressionStatement);
                        break;
                    case StatementKind.Label:
                        // A source label becomes a network that holds only a label vertex carrying
                        // the statement's name and source position.
                        this.GenerateLabel(statement.Name, statement.SourceLabel);
                        break;
                    case StatementKind.Jump:
                        // A source jump becomes unconditional, with no usage tag and an empty
                        // source label, because the two-argument GenerateJump overload supplies
                        // SourceLabel.Empty.
                        this.GenerateJump(statement.Name, null);
                        break;
                    // Empty statements produce nothing in the output.
                    case StatementKind.Empty:
                        break;
                    default:
                        // Any other statement kind is passed through by cloning it into the
                        // destination without conversion.
                        this.destinationWorksheet.Statements.Add((Statement)statement.Clone());
                        break;
                }
            }
        }

        /// <summary>
        /// Converts a variable reference into a network variable link. Each structured level keeps
        /// its FieldName and wraps the link generated recursively for its Instance, so the link
        /// chain mirrors the reference chain. Only simple and structured kinds are handled; any
        /// other kind throws NotSupportedException.
        /// </summary>
        private VariableLink GenerateVariable(VariableReference variableReference)
        {
            VariableLink variableLink = null;

            if (variableReference.Kind == VariableReferenceKind.Simple)
            {
                SimpleVariableReference simpleVariable = (SimpleVariableReference)variableReference;
                SimpleVariableLink networkVariableLink = new SimpleVariableLink(simpleVariable.Name);
                variableLink = networkVariableLink;
            }
            else if (variableReference.Kind == VariableReferenceKind.Structured)
            {
                StructuredVariableReference structuredVariable = (StructuredVariableReference)variableReference;
                variableLink = new StructuredVariableLink
                {
                    FieldName = structuredVariable.FieldName,
                    Instance = this.GenerateVariable(structuredVariable.Instance)
                };
            }
            else
            {
                throw new NotSupportedException();
            }

            // The source label and every user-data entry are copied onto the link, including a
            // Usage tag placed on the reference. This is how FOR control variables carry UsageLoop
            // into each link made from them.
            variableLink.SourceLabel = variableReference.SourceLabel;

            foreach (KeyValuePair<string, object> kvp in variableReference.UserData)
            {
                variableLink.UserData[kvp.Key] = kvp.Value;
            }

            return variableLink;
        }

        /// <summary>
        /// Shorthand that builds a link without a target network, successor or usage. In this class
        /// it is only called for constants and variables, which create no vertex and so need no
        /// network.
        /// </summary>
        private Link GenerateExpression(Expression expression)
        {
            return this.GenerateExpression(expression, null, null, null);
        }

        /// <summary>
        /// Recursively turns an expression into a link. Operator and call expressions become
        /// function vertices added to network, with one predecessor edge per operand. With a
        /// successor, the vertex's output edge feeds that link and null is returned; without one, a
        /// DirectConnectionLink to the output edge is returned for the caller to plug into its own
        /// input edge. Constants and variables return leaf links and add no vertex.
        /// </summary>
        private Link GenerateExpression(Expression expression, Network network, Link successor, string usage)
        {
            Link generatedLink = null;

            if (expression.Kind == ExpressionKind.ExternalCall || expression.Kind == ExpressionKind.Unary || expression.Kind == ExpressionKind.Binary)
            {
                Link[] operandLinks = null;
                string operatorName = null;

                if (expression.Kind == ExpressionKind.Binary)
                {
                    BinaryExpression binaryExpression = (BinaryExpression)expression;
                    // Operand datatype names come from compiler user data and may be absent.
                    // GetOperatorFunctionName only adds the _S suffix when both of them contain
                    // SAFE.
                    var leftExprDatatype = binaryExpression.LeftExpression.GetUserDataValue(DataTypeKey) as string;
                    var rightExprDatatype = binaryExpression.RightExpression.GetUserDataValue(DataTypeKey) as string;
                    operatorName = GetOperatorFunctionName(binaryExpression.OperatorType, leftExprDatatype, rightExprDatatype);
                    operandLinks = new Link[2];
                    // Operands are generated before this vertex is added, so inner vertices come
                    // before outer ones in the network: for (a + b) * c the ADD vertex is added
                    // before MUL.
                    operandLinks[0] = this.GenerateExpression(binaryExpression.LeftExpression, network, null, usage);
                    operandLinks[1] = this.GenerateExpression(binaryExpression.RightExpression, network, null, usage);
                }
                else if (expression.Kind == ExpressionKind.ExternalCall)
                {
                    FunctionCallExpression functionCallExpression = (FunctionCallExpression)expression;
                    // The called function's name becomes the vertex name unchanged.
                    operatorName = functionCallExpression.Name;

                    // Operand slots follow parameter order, so the first parameter feeds the
                    // vertex's first input edge.
                    int parameterCount = functionCallExpression.Parameters.Count;
                    operandLinks = new Link[parameterCount];

                    for (int index = 0; index < parameterCount; index++)
                    {
                        Parameter parameter = functionCallExpression.Parameters[index];

                        // Only expression parameters are converted. Other parameter kinds, such
                        // as an output assignment, have no operand in the network graph.
                        if (parameter.Kind == ParameterKind.Expression)
                        {
                            ExpressionParameter expressionParameter = (ExpressionParameter)parameter;
                            operandLinks[index] = this.GenerateExpression(expressionParameter.Expression, network, null, usage);
                        }
                        else
                        {
                            throw new NotSupportedException("Formal parameters of function calls are not supported in network graphs");
                        }
                    }
                }
                else if (expression.Kind == ExpressionKind.Unary)
                {
                    UnaryExpression unaryExpression = (UnaryExpression)expression;

                    // Of the unary operators only NOT is converted; minus and any other operator
                    // throw NotSupportedException.
                    switch (unaryExpression.OperatorType)
                    {
                        case OperatorType.Minus:
                             throw new NotSupportedException("Unary operator '-' is not supported in network graphs");
                        case OperatorType.Not:
                            // The safe variant is chosen from the expression's own IsSafeOperation
                            // flag, not from operand datatypes as it is for binary operators.
                            if (unaryExpression.IsSafeOperation)
                            {
                                operatorName = "NOT_S";
                            }
                            else
                            {
                                operatorName = "NOT";
                            }

                            break;
                        default:
                            throw new NotSupportedException("Unknown operator");
                    }

                    operandLinks = new Link[1];
                    operandLinks[0] = this.GenerateExpression(unaryExpression.Expression, network, null, usage);
                }

                Vertex vertex = new Vertex(operatorName, VertexType.Function);

                // When no network is supplied a fresh one is used. It is not added to the
                // destination worksheet here.
                if (network == null)
                {
                    network = new Network();
                }

                network.Vertices.Add(vertex);
                vertex.SourceLabel = expression.SourceLabel;

                // Each operand gets its own predecessor edge, in operand order.
                foreach (Link operandLink in operandLinks)
                {
                    Edge operandEdge = new Edge();
                    vertex.Predecessors.Add(operandEdge);
                    operandEdge.Links.Add(operandLink);
                    operandEdge.SourceLabel = operandLink.SourceLabel;

                    // An operand produced by a nested vertex arrives as a DirectConnectionLink
                    // pointing at that vertex's output edge, and that edge's first link is the
                    // placeholder created further below. Pointing the placeholder back at this
                    // input edge pairs the two edges in both directions.
                    if (operandLink.Kind == LinkKind.DirectConnection)
                    {
                        DirectConnectionLink directConnectionLink = (DirectConnectionLink)operandLink;

                        if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                        {
                            DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                            directConnectionLink2.Edge = operandEdge;
                        }
                    }
                }

                // With a successor, such as an assignment target or a jump link, the vertex writes
                // straight into it, and its source label is widened to start at the successor. For
                // x := a + b the ADD vertex then spans from x to the end of a + b.
                if (successor != null)
                {
                    Edge successorEdge = new Edge();
                    vertex.Successors.Add(successorEdge);
                    vertex.SourceLabel = new SourceLabel(successor.SourceLabel.WorksheetName, successor.SourceLabel.StartLine, successor.SourceLabel.StartColumn,
                        vertex.SourceLabel.EndLine, vertex.SourceLabel.EndColumn);
                    successorEdge.Links.Add(successor);
                    successorEdge.SourceLabel = successor.SourceLabel;
                }
                else
                {
                    // Without a successor, the output edge gets a placeholder DirectConnectionLink
                    // that has no edge yet. The consumers in this class then point it at their
                    // input edge, as done above for nested operands.
                    Edge successorEdge = new Edge();
                    vertex.Successors.Add(successorEdge);
                    successorEdge.Links.Add(new DirectConnectionLink());

                    // The returned link references the output edge, which gives the consumer a way
                    // back to the placeholder.
                    generatedLink = new DirectConnectionLink(successorEdge);
                }
            }
            else if (expression.Kind == ExpressionKind.Constant)
            {
                ConstantValueExpression constantExpression = (ConstantValueExpression)expression;
                // A constant becomes a leaf link that carries the constant's value and the
                // expression's source label.
                ConstantLink networkConstantLink = new ConstantLink(constantExpression.ConstantValue.Value);
                networkConstantLink.SourceLabel = constantExpression.SourceLabel;
                generatedLink = networkConstantLink;
            }
            else if (expression.Kind == ExpressionKind.Variable)
            {
                VariableExpression variableExpression = (VariableExpression)expression;
                // The variable link's source label is replaced with the expression's label. The
                // usage tag is set only for a non-empty usage, so only variables read by compound
                // loop conditions are tagged UsageLoop.
                VariableLink networkVariableLink = this.GenerateVariable(variableExpression.Variable);
                networkVariableLink.SourceLabel = variableExpression.SourceLabel;

                if (!string.IsNullOrEmpty(usage))
                {
                    networkVariableLink.UserData[UsageKey] = usage;
                }

                generatedLink = networkVariableLink;
            }
            else if (expression.Kind == ExpressionKind.Method)
            {
                throw new NotSupportedException("Method calls are not supported in network graphs");
            }
            else
            {
                // Expression kinds not handled above fail with the build exception rather than
                // NotSupportedException.
                throw new SyritiaBuildExecutionException("Unknown expression type");
            }

            return generatedLink;
        }

        /// <summary>
        /// Emits a network containing only a label vertex, which is the target that jump links
        /// refer to by name.
        /// </summary>
        private void GenerateLabel(string labelName, SourceLabel sourceLabel)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            Vertex vertex = new Vertex(labelName, VertexType.Label);
            vertex.SourceLabel = sourceLabel;
            network.Vertices.Add(vertex);

            // Clearing both edge lists leaves the label vertex with no connection to any data
            // flow.
            vertex.Predecessors.Clear();
            vertex.Successors.Clear();
        }

        /// <summary>
        /// Unconditional jump with an empty source label, used for jumps copied from the source.
        /// </summary>
        private void GenerateJump(string labelName, string usage)
        {
            this.GenerateJump(labelName, SourceLabel.Empty, usage);
        }

        /// <summary>
        /// Builds an unconditional jump by using the constant TRUE as a non-negated condition. It
        /// is labelled at the given position so that the synthetic jump maps to a source line.
        /// </summary>
        private void GenerateJump(string labelName, SourceLabel sourceLabel, string usage)
        {
            ConstantValue constantValue = new ConstantValue("TRUE");
            constantValue.SourceLabel = sourceLabel;
            ConstantValueExpression condition = new ConstantValueExpression(constantValue);
            condition.SourceLabel = sourceLabel;
            this.GenerateJump(condition, labelName, false, usage);
        }

        /// <summary>
        /// Emits one network that evaluates expression and feeds the result into a JumpLink to
        /// labelName, passing isNegated to the link unchanged. The statement generators pass true
        /// where the jump must skip ahead when a condition fails, such as skipping a THEN body, and
        /// false for the REPEAT UNTIL test.
        /// </summary>
        private void GenerateJump(Expression expression, string labelName, bool isNegated, string usage)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            JumpLink jumpLink = new JumpLink(labelName, isNegated);

            if (usage != null)
            {
                jumpLink.UserData[UsageKey] = usage;
            }

            // The condition's datatype travels with the jump link, so consumers of the link can
            // see it without the expression.
            if (expression.UserData.ContainsKey(DataTypeKey))
            {
                jumpLink.UserData[DataTypeKey] = expression.UserData[DataTypeKey];
            }

            jumpLink.SourceLabel = expression.SourceLabel;

            // Operator and call conditions drive the jump link directly from their result vertex,
            // and the usage is passed down to the variables they read.
            if (expression.Kind == ExpressionKind.ExternalCall || expression.Kind == ExpressionKind.Unary || expression.Kind == ExpressionKind.Binary)
            {
                this.GenerateExpression(expression, network, jumpLink, usage);
            }
            else
            {
                // A constant or variable condition has no vertex of its own, so a dummy vertex
                // passes the value from its input edge to the jump link.
                Vertex vertex = new Vertex(VertexType.Dummy);
                network.Vertices.Add(vertex);

                Edge inputEdge = new Edge();
                vertex.Predecessors.Add(inputEdge);

                Edge outputEdge = new Edge();
                vertex.Successors.Add(outputEdge);

                inputEdge.Links.Add(this.GenerateExpression(expression));
                outputEdge.Links.Add(jumpLink);

                vertex.SourceLabel = expression.SourceLabel;
                outputEdge.SourceLabel = expression.SourceLabel;
                inputEdge.SourceLabel = expression.SourceLabel;
            }
        }

        /// <summary>
        /// Evaluates an expression in its own network and discards the returned link. A call's
        /// output edge therefore keeps an unpaired placeholder, and a constant or variable
        /// statement leaves the network empty.
        /// </summary>
        private void GenerateExpressionStatement(ExpressionStatement expressionStatement)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            this.GenerateExpression(expressionStatement.Expression, network, null, null);
        }

        private void GenerateAssignment(AssignStatement assignStatement)
        {
            this.GenerateAssignment(assignStatement.Variable, assignStatement.Expression, assignStatement.SourceLabel);
        }

        /// <summary>
        /// Emits one network that writes expression into variable. Operator and call expressions
        /// write directly through their result vertex, while constants and variables pass through a
        /// dummy vertex whose output edge holds the target link. The FOR initialization reuses this
        /// overload with a synthetic source label.
        /// </summary>
        private void GenerateAssignment(VariableReference variable, Expression expression, SourceLabel sourceLabel)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            VariableLink targetVariableLink = this.GenerateVariable(variable);

            if (expression.Kind == ExpressionKind.ExternalCall || expression.Kind == ExpressionKind.Unary || expression.Kind == ExpressionKind.Binary)
            {
                this.GenerateExpression(expression, network, targetVariableLink, null);
            }
            else
            {
                Vertex vertex = new Vertex(VertexType.Dummy);
                network.Vertices.Add(vertex);

                Edge inputEdge = new Edge();
                vertex.Predecessors.Add(inputEdge);

                Edge outputEdge = new Edge();
                vertex.Successors.Add(outputEdge);

                inputEdge.Links.Add(this.GenerateExpression(expression));
                outputEdge.Links.Add(targetVariableLink);

                vertex.SourceLabel = sourceLabel;
                outputEdge.SourceLabel = variable.SourceLabel;
                inputEdge.SourceLabel = expression.SourceLabel;
            }
        }

        /// <summary>
        /// Lowers IF/ELSIF/ELSE into this sequence: a negated jump on the condition to
        /// successLabelName, the THEN body, an unconditional jump to the end label,
        /// successLabelName, each ELSIF block, the ELSE body and finally the end label. With
        /// worksheet Main and counter 0 these two labels are __Main__0 and __Main__1.
        /// </summary>
        private void GenerateIfStatement(IfStatement ifStatement)
        {
            string successLabelName = this.GetLabelName();
            string endLabelName = this.GetLabelName();

            this.GenerateJump(ifStatement.Expression, successLabelName, true, null);

            this.GenerateStatements(ifStatement.Statements);

            // The synthetic jump and label are placed at the end of the THEN body. If the body is
            // empty, they go at the first ELSIF, then the first ELSE statement, and otherwise at
            // the end of the IF, so that they map to a nearby source line.
            string worksheetName = ifStatement.SourceLabel.WorksheetName;
            int jumpLine = 0;

            if (ifStatement.Statements.Count > 0)
            {
                SourceLabel lastStatementLabel = ifStatement.Statements[ifStatement.Statements.Count - 1].SourceLabel;
                jumpLine = lastStatementLabel.EndLine;
            }
            else if (ifStatement.ElsifStatements.Count > 0)
            {
                SourceLabel firstELSIFLabel = ifStatement.ElsifStatements[0].SourceLabel;
                jumpLine = firstELSIFLabel.StartLine;
            }
            else if (ifStatement.ElseStatements.Count > 0)
            {
                SourceLabel firstELSELabel = ifStatement.ElseStatements[0].SourceLabel;
                jumpLine = firstELSELabel.StartLine;
            }
            else
            {
                jumpLine = ifStatement.SourceLabel.EndLine;
            }

            SourceLabel jumpLabel = new SourceLabel(worksheetName, jumpLine, 0, jumpLine, 0);
            this.GenerateJump(endLabelName, jumpLabel, null);

            jumpLabel = new SourceLabel(worksheetName, jumpLine, 0, jumpLine + 1, 0);
            this.GenerateLabel(successLabelName, jumpLabel);

            // Every ELSIF jumps to the same end label once its body has run, so execution leaves
            // after the first branch taken.
            foreach (ElsifStatement elsIf in ifStatement.ElsifStatements)
            {
                this.GenerateElsIfStatement(elsIf, endLabelName);
            }

            // The ELSE body needs no labels of its own. It runs when every negated jump before it
            // has skipped ahead, and then falls through to the end label.
            this.GenerateStatements(ifStatement.ElseStatements);

            jumpLabel = new SourceLabel(worksheetName, ifStatement.SourceLabel.EndLine, 0,
                ifStatement.SourceLabel.EndLine, 0);
            this.GenerateLabel(endLabelName, jumpLabel);
        }

        /// <summary>
        /// Lowers one ELSIF branch like the THEN part of an IF: a negated jump to its own label,
        /// the body, a jump to the shared end label, then its label, where the next ELSIF or the
        /// ELSE body starts.
        /// </summary>
        private void GenerateElsIfStatement(ElsifStatement elsIfStatement, string endIfLabelName)
        {
            string successLabelName = this.GetLabelName();

            this.GenerateJump(elsIfStatement.Expression, successLabelName, true, null);

            this.GenerateStatements(elsIfStatement.Statements);

            string worksheetName = elsIfStatement.SourceLabel.WorksheetName;
            int jumpLine = 0;

            // Positions follow the IF rule, but fall back to the ELSIF's own end line when its
            // body is empty.
            if (elsIfStatement.Statements.Count > 0)
            {
                SourceLabel statementLabel = elsIfStatement.Statements[elsIfStatement.Statements.Count - 1].SourceLabel;
                jumpLine = statementLabel.EndLine;
            }
            else
            {
                jumpLine = elsIfStatement.SourceLabel.EndLine;
            }

            SourceLabel jumpLabel = new SourceLabel(worksheetName, jumpLine, 0, jumpLine, 0);
            this.GenerateJump(endIfLabelName, jumpLabel, null);

            jumpLabel = new SourceLabel(worksheetName, jumpLine, 0, jumpLine + 1, 0);
            this.GenerateLabel(successLabelName, jumpLabel);
        }

        /// <summary>
        /// Lowers a FOR loop into this sequence: initialization, the loopLabelName label, a test
        /// jumping to continueLabelName, a jump to mainLabelName, the exitLabelName label, the
        /// add-step network, a jump back to loopLabelName, the mainLabelName label, the body, a
        /// jump to exitLabelName, and the continueLabelName label. The body thus ends by jumping to
        /// the increment, which jumps back to the test.
        /// </summary>
        private void GenerateForStatement(ForStatement forStatement)
        {
            string loopLabelName = this.GetLabelName();
            string exitLabelName = this.GetLabelName();
            string mainLabelName = this.GetLabelName();
            string continueLabelName = this.GetLabelName();
            // The label after the loop is recorded on the source statement before the body is
            // generated, because an EXIT inside the body reads it while it is being generated.
            forStatement.UserData[EndOfLoopStatementLabelKey] = continueLabelName;
            // Tagging the control variable first means GenerateVariable copies UsageLoop into the
            // initialization target and into every later link made from it.
            forStatement.ControlVariable.UserData[UsageKey] = UsageLoop;
            this.GenerateAssignment(forStatement.ControlVariable, forStatement.StartExpression,
                new SourceLabel(forStatement.ControlVariable.SourceLabel.WorksheetName, forStatement.ControlVariable.SourceLabel.StartLine, forStatement.ControlVariable.SourceLabel.StartColumn,
                forStatement.StartExpression.SourceLabel.EndLine, forStatement.StartExpression.SourceLabel.EndColumn));

            #region Init statement of the for statement
            // The loop label sits at a zero-width position at the start of the start expression.
            SourceLabel label = new SourceLabel(forStatement.StartExpression.SourceLabel.WorksheetName,
               forStatement.StartExpression.SourceLabel.StartLine, forStatement.StartExpression.SourceLabel.StartColumn,
                forStatement.StartExpression.SourceLabel.StartLine, forStatement.StartExpression.SourceLabel.StartColumn);

            this.GenerateLabel(loopLabelName, label);

            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            // The test's first input is the end value and its second is the control variable, and
            // its result drives a jump to the continue label. Read as end value less than control
            // variable, with the jump taken on TRUE, FOR i := 1 TO 3 leaves at i = 4, after three
            // passes through the body.
            Vertex compareVertex = new Vertex("LT", VertexType.Function);
            compareVertex.SourceLabel = new SourceLabel(forStatement.StartExpression.SourceLabel.WorksheetName,
               forStatement.StartExpression.SourceLabel.StartLine, forStatement.StartExpression.SourceLabel.StartColumn,
                forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn);
            Edge cvInputEdge = new Edge();
            compareVertex.Predecessors.Add(cvInputEdge);
            // The end expression is generated into this network before the compare vertex is
            // added. Its placeholder output link is then paired with the compare vertex's first
            // input edge.
            Link leftExpLink = this.GenerateExpression(forStatement.EndExpression, network, null, null);
            cvInputEdge.Links.Add(leftExpLink);
            network.Vertices.Add(compareVertex);

            if (leftExpLink.Kind == LinkKind.DirectConnection)
            {
                DirectConnectionLink directConnectionLink = (DirectConnectionLink)leftExpLink;

                if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                {
                    DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                    directConnectionLink2.Edge = cvInputEdge;
                }
            }

            Edge controlVariableEdge = new Edge();
            compareVertex.Predecessors.Add(controlVariableEdge);
            VariableLink controlVariableLink = this.GenerateVariable(forStatement.ControlVariable);
            controlVariableLink.SourceLabel = forStatement.ControlVariable.SourceLabel;
            controlVariableEdge.Links.Add(controlVariableLink);

            Edge compareVertexOutputEdge = new Edge();
            compareVertex.Successors.Add(compareVertexOutputEdge);
            JumpLink jumpLink = new JumpLink(continueLabelName);
            jumpLink.UserData[UsageKey] = UsageLoop;
            compareVertexOutputEdge.Links.Add(jumpLink);

            #endregion
            #region Contiune statement of the for statement
            // The jump to the body and the exitLabelName label sit one and two columns past the
            // end expression, so they get distinct positions on the same line. An end expression
            // ending at column 14 gives columns 15 and 16.
            SourceLabel jumpLabel = new SourceLabel(forStatement.EndExpression.SourceLabel.WorksheetName, forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn + 1,
                forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn + 1);
            this.GenerateJump(mainLabelName, jumpLabel, UsageLoop);

            jumpLabel = new SourceLabel(forStatement.EndExpression.SourceLabel.WorksheetName, forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn + 2,
                forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn + 2);
            this.GenerateLabel(exitLabelName, jumpLabel);

            network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            // The increment writes ADD(control variable, step) back into the control variable,
            // using a constant 1 when no step expression is given.
            Vertex addVertex = new Vertex("ADD", VertexType.Function);

            if (forStatement.StepExpression != null)
            {
                addVertex.SourceLabel = forStatement.StepExpression.SourceLabel;
            }
            else
            {
                addVertex.SourceLabel = new SourceLabel(forStatement.ControlVariable.SourceLabel.WorksheetName, forStatement.ControlVariable.SourceLabel.StartLine, forStatement.ControlVariable.SourceLabel.StartColumn,
                    forStatement.EndExpression.SourceLabel.EndLine, forStatement.EndExpression.SourceLabel.EndColumn);
            }

            Edge aiControlVariableEdge = new Edge();
            addVertex.Predecessors.Add(aiControlVariableEdge);
            VariableLink aiControlVariableEdgeLink = this.GenerateVariable(forStatement.ControlVariable);
            aiControlVariableEdgeLink.SourceLabel = forStatement.ControlVariable.SourceLabel;
            aiControlVariableEdge.Links.Add(aiControlVariableEdgeLink);

            Edge aiValueEdge = new Edge();
            addVertex.Predecessors.Add(aiValueEdge);

            Link aiStepLink;

            if (forStatement.StepExpression != null)
            {
                // A step expression is generated into the same network, and a DirectConnection
                // result is paired with the ADD vertex's second input below.
                aiStepLink = this.GenerateExpression(forStatement.StepExpression, network, null, null);
            }
            else
            {
                aiStepLink = new ConstantLink("1");
            }

            aiValueEdge.Links.Add(aiStepLink);

            network.Vertices.Add(addVertex);

            if (aiStepLink.Kind == LinkKind.DirectConnection)
            {
                DirectConnectionLink directConnectionLink = (DirectConnectionLink)aiStepLink;

                if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                {
                    DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                    directConnectionLink2.Edge = aiValueEdge;
                }
            }

            Edge aiOutputEdge = new Edge();
            addVertex.Successors.Add(aiOutputEdge);
            VariableLink aiOutputLink = this.GenerateVariable(forStatement.ControlVariable);
            aiOutputEdge.Links.Add(aiOutputLink);

            // The jump back to the test and the mainLabelName label share one position just past
            // the step expression, or past the end expression when there is no step.
            SourceLabel stepLabel = forStatement.StepExpression != null ? forStatement.StepExpression.SourceLabel : forStatement.EndExpression.SourceLabel;
            label = new SourceLabel(forStatement.SourceLabel.WorksheetName, stepLabel.EndLine, stepLabel.EndColumn + 1,
                stepLabel.EndLine, stepLabel.EndColumn + 1);
            this.GenerateJump(loopLabelName, label, UsageLoop);

            this.GenerateLabel(mainLabelName, label);
            this.GenerateStatements(forStatement.Statements);

            // The jump that closes the body is placed after the last body statement, or at the
            // FOR's end line when the body is empty.
            if (forStatement.Statements.Count > 0)
            {
                jumpLabel = new SourceLabel(forStatement.SourceLabel.WorksheetName,
                    forStatement.Statements[forStatement.Statements.Count - 1].SourceLabel.EndLine, forStatement.Statements[forStatement.Statements.Count - 1].SourceLabel.EndColumn + 1,
                    forStatement.Statements[forStatement.Statements.Count - 1].SourceLabel.EndLine, forStatement.Statements[forStatement.Statements.Count - 1].SourceLabel.EndColumn + 1);
            }
            else
            {
                jumpLabel = new SourceLabel(forStatement.SourceLabel.WorksheetName, forStatement.SourceLabel.EndLine, 0, forStatement.SourceLabel.EndLine, 0);
            }

            this.GenerateJump(exitLabelName, jumpLabel, UsageLoop);

            // The continue label is where both the loop test and any EXIT land; it sits on the
            // FOR's end line.
            jumpLabel = new SourceLabel(forStatement.SourceLabel.WorksheetName, forStatement.SourceLabel.EndLine, 0,
                forStatement.SourceLabel.EndLine, 0);
            this.GenerateLabel(continueLabelName, jumpLabel);
            #endregion
        }

        /// <summary>
        /// Lowers WHILE into this sequence: the mainLabelName label, a negated jump on the
        /// condition to continueLabelName, the body, a jump back to mainLabelName, and the
        /// continueLabelName label. The condition is tested before every pass, so a condition that
        /// is false at entry skips the body entirely.
        /// </summary>
        private void GenerateWhileStatement(WhileStatement whileStatement)
        {
            string mainLabelName = this.GetLabelName();
            string continueLabelName = this.GetLabelName();
            // Set before the body is generated so that nested EXIT statements find the label.
            whileStatement.UserData[EndOfLoopStatementLabelKey] = continueLabelName;
            SourceLabel label = new SourceLabel(whileStatement.SourceLabel.WorksheetName, whileStatement.SourceLabel.StartLine, 0,
               whileStatement.SourceLabel.StartLine, 0);

            this.GenerateLabel(mainLabelName, label);

            this.GenerateJump(whileStatement.Expression, continueLabelName, true, UsageLoop);

            this.GenerateStatements(whileStatement.Statements);

            label = new SourceLabel(whileStatement.SourceLabel.WorksheetName, whileStatement.SourceLabel.EndLine, 0, whileStatement.SourceLabel.EndLine, 0);
            // The back jump and the continue label share the WHILE's end-line position.
            this.GenerateJump(mainLabelName, label, UsageLoop);

            this.GenerateLabel(continueLabelName, label);
        }

        /// <summary>
        /// Lowers REPEAT into this sequence: the mainLabelName label, the body, a non-negated jump
        /// on the UNTIL condition to continueLabelName, a jump back to mainLabelName, and the
        /// continueLabelName label. The body therefore runs at least once before the condition is
        /// tested.
        /// </summary>
        private void GenerateRepeatStatement(
                RepeatStatement repeatStatement)
        {
            string mainLabelName = this.GetLabelName();
            string continueLabelName = this.GetLabelName();
            repeatStatement.UserData[EndOfLoopStatementLabelKey] = continueLabelName;
            SourceLabel label = new SourceLabel(repeatStatement.SourceLabel.WorksheetName, repeatStatement.SourceLabel.StartLine, 0,
               repeatStatement.SourceLabel.StartLine, 0);

            this.GenerateLabel(mainLabelName, label);

            this.GenerateStatements(repeatStatement.Statements);
            // Not negated, so the loop is left when the condition holds, matching UNTIL.
            this.GenerateJump(repeatStatement.Expression, continueLabelName, false, UsageLoop);

            label = new SourceLabel(repeatStatement.SourceLabel.WorksheetName, repeatStatement.SourceLabel.EndLine, 0, repeatStatement.SourceLabel.EndLine, 0);
            this.GenerateJump(mainLabelName, label, UsageLoop);

            this.GenerateLabel(continueLabelName, label);
        }

        /// <summary>
        /// Emits a dummy vertex fed by the constant TRUE whose output is a ReturnLink, giving
        /// RETURN the same input-to-output shape as an unconditional jump. Every part carries the
        /// RETURN statement's source label.
        /// </summary>
        private void GenerateReturnStatement(
            ReturnStatement returnStatement)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            Vertex vertex = new Vertex(VertexType.Dummy);
            network.Vertices.Add(vertex);
            vertex.SourceLabel = returnStatement.SourceLabel;

            vertex.Predecessors.Add(new Edge(new Link[]
            {
                new ConstantLink("TRUE")
                {
                    SourceLabel = returnStatement.SourceLabel
                }
            })
            {
                SourceLabel = returnStatement.SourceLabel
            });

            vertex.Successors.Add(new Edge(new Link[]
            {
                new ReturnLink()
                {
                    SourceLabel = returnStatement.SourceLabel
                }
            })
            {
                SourceLabel = returnStatement.SourceLabel
            });
        }

        /// <summary>
        /// Finds the innermost FOR, WHILE or REPEAT that encloses the EXIT by walking Parent links
        /// upward from the EXIT itself. It then emits an unconditional, loop-tagged jump to the
        /// label stored on that loop.
        /// </summary>
        private void GenerateExitStatement(ExitStatement exitStatement)
        {
            CompilerProjectNode statement = exitStatement;
            CompilerProjectNode suitableParent = null;

            do
            {
                ForStatement forStatement = statement as ForStatement;

                if (forStatement != null)
                {
                    statement = null;
                    suitableParent = forStatement;
                }
                else
                {
                    WhileStatement whileStatement = statement as WhileStatement;

                    if (whileStatement != null)
                    {
                        statement = null;
                        suitableParent = whileStatement;
                    }
                    else
                    {
                        RepeatStatement repeatStatement = statement as RepeatStatement;

                        if (repeatStatement != null)
                        {
                            statement = null;
                            suitableParent = repeatStatement;
                        }
                        else
                        {
                            // Anything that is not a loop is skipped by moving to its parent, and
                            // reaching a null parent ends the walk with no loop found.
                            statement = statement.Parent;
                        }
                    }
                }
            }
            while (statement != null);

            // An EXIT outside any loop, or inside a loop with no recorded label, produces no
            // output at all.
            if (suitableParent != null && suitableParent.UserData.ContainsKey(EndOfLoopStatementLabelKey))
            {
                string labelName = suitableParent.UserData[EndOfLoopStatementLabelKey].ToString();
                this.GenerateJump(labelName, exitStatement.SourceLabel, UsageLoop);
            }
        }

        /// <summary>
        /// Lowers a function block call into separate networks in a fixed order: one assignment per
        /// input parameter into instance.parameter, then the call vertex, then one copy per output
        /// parameter from instance.parameter into its target variable. For fb1(IN := x, Q =&gt; y)
        /// that gives fb1.IN := x, the call, and y := fb1.Q. Parameters of other kinds are ignored.
        /// </summary>
        private void GenerateFbCall(FunctionBlockCallStatement functionBlockCallStatement)
        {
            Network network = null;
            Vertex vertex = null;

            foreach (Parameter parameter in functionBlockCallStatement.Parameters)
            {
                if (parameter.Kind == ParameterKind.Input)
                {
                    InputParameter inputParameter = (InputParameter)parameter;
                    network = new Network();
                    this.destinationWorksheet.Statements.Add(network);

                    // The target is a structured link that names the parameter on a simple link to
                    // the instance, and both links get the parameter's source label.
                    SimpleVariableLink fbVariablelink = new SimpleVariableLink(functionBlockCallStatement.Name);
                    fbVariablelink.SourceLabel = parameter.SourceLabel;

                    StructuredVariableLink fbInstanceVariableLink = new StructuredVariableLink(inputParameter.Name, fbVariablelink);
                    fbInstanceVariableLink.SourceLabel = parameter.SourceLabel;

                    // Compound input expressions write directly into the parameter field, while
                    // constants and variables pass through a dummy vertex.
                    if (inputParameter.Expression.Kind == ExpressionKind.ExternalCall || inputParameter.Expression.Kind == ExpressionKind.Unary || inputParameter.Expression.Kind == ExpressionKind.Binary)
                    {
                        this.GenerateExpression(inputParameter.Expression, network, fbInstanceVariableLink, null);
                    }
                    else
                    {
                        vertex = new Vertex(VertexType.Dummy);
                        network.Vertices.Add(vertex);
                        vertex.SourceLabel = parameter.SourceLabel;

                        Edge inputEdge = new Edge();
                        vertex.Predecessors.Add(inputEdge);

                        Link inputLink = this.GenerateExpression(inputParameter.Expression);
                        inputEdge.Links.Add(inputLink);

                        Edge outputEdge = new Edge();
                        vertex.Successors.Add(outputEdge);
                        outputEdge.Links.Add(fbInstanceVariableLink);
                    }
                }
            }

            #region call
            network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            // The call gets its own network after all the inputs, so every input assignment comes
            // before it in the output.
            vertex = new Vertex(functionBlockCallStatement.Name, VertexType.Call);
            // The vertex is built with the instance name, kept as InstanceName, and then renamed
            // to the block's type name.
            vertex.InstanceName = functionBlockCallStatement.Name;
            vertex.Name = functionBlockCallStatement.TypeName;
            network.Vertices.Add(vertex);
            // The call vertex has no edges. Inputs and outputs flow only through the instance
            // fields written before it and read after it.
            vertex.Predecessors.Clear();
            vertex.Successors.Clear();
            vertex.SourceLabel = functionBlockCallStatement.SourceLabel;
            #endregion

            // Outputs are read only after the call network, in parameter order.
            foreach (Parameter parameter in functionBlockCallStatement.Parameters)
            {
                if (parameter.Kind == ParameterKind.Output)
                {
                    OutputParameter outputParameter = (OutputParameter)parameter;
                    network = new Network();
                    this.destinationWorksheet.Statements.Add(network);

                    vertex = new Vertex(VertexType.Dummy);
                    network.Vertices.Add(vertex);
                    vertex.SourceLabel = parameter.SourceLabel;

                    Edge inputEdge = new Edge();
                    vertex.Predecessors.Add(inputEdge);

                    SimpleVariableLink fbVariablelink = new SimpleVariableLink(functionBlockCallStatement.Name);
                    fbVariablelink.SourceLabel = parameter.SourceLabel;

                    StructuredVariableLink fbInstanceVariableLink = new StructuredVariableLink(outputParameter.Name, fbVariablelink);
                    fbInstanceVariableLink.SourceLabel = parameter.SourceLabel;
                    inputEdge.Links.Add(fbInstanceVariableLink);

                    Edge outputEdge = new Edge();
                    vertex.Successors.Add(outputEdge);

                    // The output target goes through GenerateVariable, so it keeps the source
                    // label and user data of its reference.
                    VariableLink outputLink = this.GenerateVariable(outputParameter.Variable);
                    outputEdge.Links.Add(outputLink);
                }
            }
        }

        /// <summary>
        /// Lowers CASE into a chain of tests. Each element gets a negated jump on its match
        /// condition to a fresh skip label, then its body, a jump to the shared end label, and the
        /// skip label. The default statements and the end label follow the last element, so the
        /// first matching element runs and then jumps past the rest.
        /// </summary>
        private void GenerateCaseStatement(CaseStatement caseStatement)
        {
            String endLabelName = this.GetLabelName();

            string ws = caseStatement.SourceLabel.WorksheetName;

            foreach (CaseElement element in caseStatement.CaseElements)
            {
                // Each element's skip label is taken before its body is generated, so nested
                // statements get higher label numbers.
                string skipLabelName = this.GetLabelName();
                this.GenerateCaseElementJump(caseStatement.Expression, element, skipLabelName);
                this.GenerateStatements(element.Statements);

                int jumpLine = 0;
                if (element.Statements.Count > 0)
                {
                    SourceLabel lastStatementLabel = element.Statements[element.Statements.Count - 1].SourceLabel;
                    jumpLine = lastStatementLabel.EndLine;
                }
                else
                {
                    SourceLabel lastStatementLabel = element.SourceLabel;
                    jumpLine = lastStatementLabel.EndLine;
                }

                SourceLabel jumpLabel = new SourceLabel(ws, jumpLine, 0, jumpLine + 1, 0);
                this.GenerateJump(endLabelName, jumpLabel, null);

                jumpLabel = new SourceLabel(ws, jumpLine, 0, jumpLine + 2, 0);
                this.GenerateLabel(skipLabelName, jumpLabel);
            }
            // Default statements run when every element's test has jumped to its skip label, and
            // then fall through to the end label.
            this.GenerateStatements(caseStatement.DefaultStatements);


            this.GenerateLabel(endLabelName, new SourceLabel(ws, caseStatement.SourceLabel.EndLine, 0, caseStatement.SourceLabel.EndLine, 0));
        }

        /// <summary>
        /// Builds one network that jumps to labelName unless the selector matches some entry in the
        /// element's case list. A constant entry becomes EQ(constant, selector), and a range
        /// becomes the AND of GE(selector, lower) and LE(selector, upper). A single entry drives
        /// the jump directly, while several are combined by OR.
        /// </summary>
        private void GenerateCaseElementJump(Expression expression, CaseElement caseElement, string labelName)
        {
            Network network = new Network();
            this.destinationWorksheet.Statements.Add(network);

            int count = caseElement.CaseList.Count;
            Vertex[] compVertex = new Vertex[count];

            for (int i = 0; i < count; i++)
            {
                CaseListElement caseListElement = caseElement.CaseList[i];

                if (caseListElement.Kind == CaseListElementKind.ConstantValue)
                {
                    ConstantValueCaseListElement constantValue = (ConstantValueCaseListElement)caseListElement;
                    Vertex vertex = new Vertex("EQ", VertexType.Function);
                    vertex.SourceLabel = constantValue.SourceLabel;

                    Edge inputEdge = new Edge();
                    vertex.Predecessors.Add(inputEdge);
                    ConstantLink constantLink = new ConstantLink(constantValue.ConstantValue.Value);
                    constantLink.SourceLabel = constantValue.ConstantValue.SourceLabel;
                    inputEdge.Links.Add(constantLink);
                    inputEdge.SourceLabel = constantLink.SourceLabel;

                    Edge inputEdge2 = new Edge();
                    vertex.Predecessors.Add(inputEdge2);
                    // The selector expression is regenerated for every comparison, so a compound
                    // selector such as a + b adds its ADD vertex once per constant entry and twice
                    // per range. The link's label is then overwritten with the whole selector's
                    // label.
                    Link leftExpLink = this.GenerateExpression(expression, network, null, null);
                    leftExpLink.SourceLabel = expression.SourceLabel;
                    inputEdge2.Links.Add(leftExpLink);
                    inputEdge2.SourceLabel = leftExpLink.SourceLabel;

                    network.Vertices.Add(vertex);

                    if (leftExpLink.Kind == LinkKind.DirectConnection)
                    {
                        DirectConnectionLink directConnectionLink = (DirectConnectionLink)leftExpLink;

                        if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                        {
                            DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                            directConnectionLink2.Edge = inputEdge2;
                        }
                    }

                    compVertex[i] = vertex;
                }
                else if (caseListElement.Kind == CaseListElementKind.Range)
                {
                    RangeCaseListElement range = (RangeCaseListElement)caseListElement;

                    // Both range comparisons and their AND share one label spanning from the lower
                    // bound to the upper bound.
                    SourceLabel compLabel = new SourceLabel(range.LowerBound.SourceLabel.WorksheetName, range.LowerBound.SourceLabel.StartLine, range.LowerBound.SourceLabel.StartColumn,
                        range.UpperBound.SourceLabel.EndLine, range.UpperBound.SourceLabel.EndColumn);

                    Vertex leftCompVertex = new Vertex("GE", VertexType.Function);
                    leftCompVertex.SourceLabel = compLabel;

                    // The selector goes on the first input edge and the bound on the second, even
                    // though the constant edge is filled first.
                    Edge leftCompEdge1 = new Edge();
                    leftCompVertex.Predecessors.Add(leftCompEdge1);

                    Edge leftCompEdge2 = new Edge();
                    leftCompVertex.Predecessors.Add(leftCompEdge2);
                    ConstantLink leftConstant = new ConstantLink(range.LowerBound.Value);
                    leftConstant.SourceLabel = range.LowerBound.SourceLabel;
                    leftCompEdge2.Links.Add(leftConstant);
                    leftCompEdge2.SourceLabel = leftConstant.SourceLabel;

                    Link leftExpLink = this.GenerateExpression(expression, network, null, null);
                    leftExpLink.SourceLabel = expression.SourceLabel;
                    leftCompEdge1.Links.Add(leftExpLink);
                    leftCompEdge1.SourceLabel = leftExpLink.SourceLabel;

                    network.Vertices.Add(leftCompVertex);

                    if (leftExpLink.Kind == LinkKind.DirectConnection)
                    {
                        DirectConnectionLink directConnectionLink = (DirectConnectionLink)leftExpLink;

                        if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                        {
                            DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                            directConnectionLink2.Edge = leftCompEdge1;
                        }
                    }

                    Vertex rightCompVertex = new Vertex("LE", VertexType.Function);
                    rightCompVertex.SourceLabel = compLabel;

                    Edge rightCompEdge1 = new Edge();
                    rightCompVertex.Predecessors.Add(rightCompEdge1);

                    Edge rightCompEdge2 = new Edge();
                    rightCompVertex.Predecessors.Add(rightCompEdge2);
                    ConstantLink rightConstant = new ConstantLink(range.UpperBound.Value);
                    rightConstant.SourceLabel = range.UpperBound.SourceLabel;
                    rightCompEdge2.Links.Add(rightConstant);
                    rightCompEdge2.SourceLabel = rightConstant.SourceLabel;

                    Link rightExpLink = this.GenerateExpression(expression, network, null, null);
                    rightExpLink.SourceLabel = expression.SourceLabel;
                    rightCompEdge1.Links.Add(rightExpLink);
                    rightCompEdge1.SourceLabel = rightExpLink.SourceLabel;

                    network.Vertices.Add(rightCompVertex);

                    if (rightExpLink.Kind == LinkKind.DirectConnection)
                    {
                        DirectConnectionLink directConnectionLink = (DirectConnectionLink)rightExpLink;

                        if (directConnectionLink.Edge.Links.Count > 0 && directConnectionLink.Edge.Links[0].Kind == LinkKind.DirectConnection)
                        {
                            DirectConnectionLink directConnectionLink2 = (DirectConnectionLink)directConnectionLink.Edge.Links[0];
                            directConnectionLink2.Edge = rightCompEdge1;
                        }
                    }

                    Vertex andVertex = new Vertex("AND", VertexType.Function);
                    network.Vertices.Add(andVertex);
                    andVertex.SourceLabel = compLabel;

                    Edge andEdge1 = new Edge();
                    andVertex.Predecessors.Add(andEdge1);

                    Edge andEdge1L = new Edge();
                    leftCompVertex.Successors.Add(andEdge1L);

                    Edge andEdge2 = new Edge();
                    andVertex.Predecessors.Add(andEdge2);

                    Edge andEdge2R = new Edge();
                    rightCompVertex.Successors.Add(andEdge2R);

                    // The AND inputs and the comparison outputs already exist, so each pair is
                    // linked both ways directly instead of through a placeholder.
                    andEdge1.Links.Add(new DirectConnectionLink(andEdge1L));
                    andEdge2.Links.Add(new DirectConnectionLink(andEdge2R));
                    andEdge1L.Links.Add(new DirectConnectionLink(andEdge1));
                    andEdge2R.Links.Add(new DirectConnectionLink(andEdge2));

                    compVertex[i] = andVertex;
                }
            }

            // With one entry, its comparison, or the AND for a range, feeds the negated jump
            // directly.
            if (count == 1)
            {
                Edge successorEdge = new Edge();
                compVertex[0].Successors.Add(successorEdge);
                JumpLink jumpLink = new JumpLink(labelName, true);
                successorEdge.Links.Add(jumpLink);
            }
            else
            {
                // With several entries, each comparison output is paired with its own OR input. An
                // element with an empty case list also takes this branch and yields an OR vertex
                // with no inputs.
                Vertex orVertex = new Vertex("OR", VertexType.Function);

                network.Vertices.Add(orVertex);
                orVertex.SourceLabel = caseElement.SourceLabel;

                foreach (Vertex cVertex in compVertex)
                {
                    Edge input = new Edge();
                    orVertex.Predecessors.Add(input);

                    Edge output = new Edge();
                    cVertex.Successors.Add(output);

                    input.Links.Add(new DirectConnectionLink(output));
                    input.SourceLabel = caseElement.SourceLabel;

                    output.Links.Add(new DirectConnectionLink(input));
                    output.SourceLabel = caseElement.SourceLabel;
                }

                Edge successorEdge = new Edge();
                orVertex.Successors.Add(successorEdge);
                JumpLink jumpLink = new JumpLink(labelName, true);
                successorEdge.Links.Add(jumpLink);
            }
        }

        /// <summary>
        /// Treats a datatype name as safe when it contains SAFE as a case-sensitive substring; null
        /// or absent datatypes are never safe.
        /// </summary>
        private static bool IsSafeDatatype(string datatype)
        {
            bool isSafe = false;
            if (datatype != null && datatype.Contains("SAFE"))
            {
                isSafe = true;
            }
            return isSafe;
        }

        /// <summary>
        /// Maps a binary operator to its function vertex name and appends _S when both operand
        /// datatypes are safe. Plus with two SAFE-containing datatypes gives ADD_S, while a safe
        /// and an unsafe datatype give ADD. An operator not listed leaves the name empty, and no
        /// suffix is added to it.
        /// </summary>
        private static string GetOperatorFunctionName(OperatorType operatorType, string leftDatatype, string rightDatatype)
        {
            string functionName = "";

            switch (operatorType)
            {
                case OperatorType.Plus:
                    functionName = "ADD";
                    break;
                case OperatorType.Minus:
                    functionName = "SUB";
                    break;
                case OperatorType.Multiply:
                    functionName = "MUL";
                    break;
                case OperatorType.Divide:
                    functionName = "DIV";
                    break;
                case OperatorType.Modulo:
                    functionName = "MOD";
                    break;
                case OperatorType.Expt:
                    functionName = "EXPT";
                    break;
                case OperatorType.And:
                    functionName = "AND";
                    break;
                case OperatorType.Or:
                    functionName = "OR";
                    break;
                case OperatorType.Xor:
                    functionName = "XOR";
                    break;

                case OperatorType.Equal:
                    functionName = "EQ";
                    break;
                case OperatorType.NotEqual:
                    functionName = "NE";
                    break;
                case OperatorType.LessThan:
                    functionName = "LT";
                    break;
                case OperatorType.GreaterThan:
                    functionName = "GT";
                    break;
                case OperatorType.LessThanOrEqual:
                    functionName = "LE";
                    break;
                case OperatorType.GreaterThanOrEqual:
                    functionName = "GE";
                    break;
                
            }

            if (!string.IsNullOrEmpty(functionName) && CodeTransformer.IsSafeDatatype(leftDatatype) && CodeTransformer.IsSafeDatatype(rightDatatype))
            {
                functionName += "_S";
            }

            return functionName;
        }
	}
}
