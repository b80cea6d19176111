/*
 * Model classes for structured-text statements: assignment, standalone call, IF/ELSIF/ELSE, WHILE,
 * REPEAT, FOR, RETURN, EXIT, function block call and CASE with its labels. Each statement
 * constructor passes its StatementKind to Statement. Each child node goes through Adopt, so its
 * Parent points back at the statement that holds it. Child lists are CompilerProjectNodeCollection
 * instances owned by the node that creates them, so items added or set in them are adopted the
 * same way. A tree is built by creating a statement and then filling its collections.
 */
using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model.Statements
{
    /// <summary>
    /// "variable := expression;".
    /// </summary>
    [Serializable]
    public class AssignStatement : Statement
    {
        /// <summary>
        /// Backing field so that the Expression setter can call Adopt on every assignment.
        /// </summary>
        private Expression expression;

        public AssignStatement(VariableReference variable, Expression expression)
            : base(StatementKind.Assign)
        {
            // Adopt sets the variable's Parent to this statement and returns it; a null variable
            // passes through and is stored as null.
            this.Variable = this.Adopt(variable);
            // Assigned through the property rather than the field, so the expression is adopted as
            // well.
            this.Expression = expression;
        }

        public VariableReference Variable { get; private set; }

        public Expression Expression
        {
            get { return this.expression; }
            // Adopt runs on every set, including after construction; a null value is stored
            // without error because Adopt skips null.
            set { this.expression = this.Adopt(value); }
        }
    }

    /// <summary>
    /// A call standing alone; replaced by the call it turns out to be.
    /// </summary>
    [Serializable]
    public class ExpressionStatement : Statement
    {
        private Expression expression;

        public ExpressionStatement(Expression expression)
            : base(StatementKind.Expression)
        {
            this.Expression = expression;
        }

        public Expression Expression
        {
            get { return this.expression; }
            set { this.expression = this.Adopt(value); }
        }
    }

    /// <summary>
    /// A statement whose condition guards a statement list: IF, WHILE, REPEAT.
    /// </summary>
    [Serializable]
    public class ConditionalStatement : Statement
    {
        private Expression expression;

        /// <summary>
        /// Subclasses choose the kind (If, While, Repeat); the constructor stores whatever kind it
        /// is given without checking it.
        /// </summary>
        public ConditionalStatement(StatementKind kind, Expression expression)
            : base(kind)
        {
            this.Expression = expression;
            // The collection has this node as its owner, so each statement added, inserted or set
            // in it gets this node as its Parent.
            this.Statements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public Expression Expression
        {
            get { return this.expression; }
            set { this.expression = this.Adopt(value); }
        }

        public CompilerProjectNodeCollection<Statement> Statements { get; private set; }
    }

    [Serializable]
    public class IfStatement : ConditionalStatement
    {
        public IfStatement(Expression expression)
            : base(StatementKind.If, expression)
        {
            // The inherited Statements hold the guarded branch; ELSIF branches keep the order they
            // were added in, and ElseStatements stays empty when there is no ELSE.
            this.ElsifStatements = new CompilerProjectNodeCollection<ElsifStatement>(this);
            this.ElseStatements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public CompilerProjectNodeCollection<ElsifStatement> ElsifStatements { get; private set; }

        public CompilerProjectNodeCollection<Statement> ElseStatements { get; private set; }
    }

    [Serializable]
    public class ElsifStatement : CompilerProjectNode
    {
        private Expression expression;

        public ElsifStatement(Expression expression)
        {
            this.Expression = expression;
            this.Statements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public Expression Expression
        {
            get { return this.expression; }
            set { this.expression = this.Adopt(value); }
        }

        public CompilerProjectNodeCollection<Statement> Statements { get; private set; }
    }

    [Serializable]
    public class WhileStatement : ConditionalStatement
    {
        public WhileStatement(Expression expression)
            : base(StatementKind.While, expression)
        {
        }
    }

    /// <summary>
    /// "REPEAT statements UNTIL expression END_REPEAT".
    /// </summary>
    [Serializable]
    public class RepeatStatement : ConditionalStatement
    {
        /// <summary>
        /// Same shape as WhileStatement; only the kind differs, with Expression holding the UNTIL
        /// condition.
        /// </summary>
        public RepeatStatement(Expression expression)
            : base(StatementKind.Repeat, expression)
        {
        }
    }

    /// <summary>
    /// "FOR control := start TO end BY step DO"; StepExpression is null without BY.
    /// </summary>
    [Serializable]
    public class ForStatement : Statement
    {
        private Expression start;
        private Expression end;
        private Expression step;

        public ForStatement(VariableReference controlVariable, Expression start, Expression end, Expression step)
            : base(StatementKind.For)
        {
            // The control variable is adopted here only, since its setter is private.
            this.ControlVariable = this.Adopt(controlVariable);
            this.StartExpression = start;
            this.EndExpression = end;
            // A null step (no BY) stays null because Adopt returns null unchanged.
            this.StepExpression = step;
            this.Statements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public VariableReference ControlVariable { get; private set; }

        public Expression StartExpression
        {
            get { return this.start; }
            set { this.start = this.Adopt(value); }
        }

        public Expression EndExpression
        {
            get { return this.end; }
            set { this.end = this.Adopt(value); }
        }

        public Expression StepExpression
        {
            get { return this.step; }
            set { this.step = this.Adopt(value); }
        }

        public CompilerProjectNodeCollection<Statement> Statements { get; private set; }
    }

    [Serializable]
    public class ReturnStatement : Statement
    {
        public ReturnStatement()
            : base(StatementKind.Return)
        {
        }
    }

    [Serializable]
    public class ExitStatement : Statement
    {
        public ExitStatement()
            : base(StatementKind.Exit)
        {
        }
    }

    /// <summary>
    /// A call of a function block instance: Name is the instance, TypeName its type.
    /// </summary>
    [Serializable]
    public class FunctionBlockCallStatement : Statement
    {
        /// <summary>
        /// The parameters are enumerated once; a null sequence throws NullReferenceException in the
        /// foreach.
        /// </summary>
        public FunctionBlockCallStatement(string name, IEnumerable<Parameter> parameters)
            : base(StatementKind.FunctionBlockCall)
        {
            this.Name = name;
            this.Parameters = new CompilerProjectNodeCollection<Parameter>(this);
            foreach (var parameter in parameters)
            {
                // Add goes through InsertItem, so each parameter keeps its order and gets this
                // statement as its Parent.
                this.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Not set by the constructor; it stays null until a later step assigns it.
        /// </summary>
        public string TypeName { get; set; }

        public CompilerProjectNodeCollection<Parameter> Parameters { get; private set; }
    }

    /// <summary>
    /// "CASE expression OF elements ELSE default END_CASE".
    /// </summary>
    [Serializable]
    public class CaseStatement : Statement
    {
        private Expression expression;

        public CaseStatement(Expression expression)
            : base(StatementKind.Case)
        {
            this.Expression = expression;
            this.CaseElements = new CompilerProjectNodeCollection<CaseElement>(this);
            // DefaultStatements stays empty when the CASE has no ELSE part.
            this.DefaultStatements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public Expression Expression
        {
            get { return this.expression; }
            set { this.expression = this.Adopt(value); }
        }

        public CompilerProjectNodeCollection<CaseElement> CaseElements { get; private set; }

        public CompilerProjectNodeCollection<Statement> DefaultStatements { get; private set; }
    }

    /// <summary>
    /// "labels: statements" of a CASE.
    /// </summary>
    [Serializable]
    public class CaseElement : CompilerProjectNode
    {
        /// <summary>
        /// One element pairs several labels with one statement list, e.g. "1, 3..5: x := 0;" gives
        /// two CaseList entries and one statement.
        /// </summary>
        public CaseElement()
        {
            this.CaseList = new CompilerProjectNodeCollection<CaseListElement>(this);
            this.Statements = new CompilerProjectNodeCollection<Statement>(this);
        }

        public CompilerProjectNodeCollection<CaseListElement> CaseList { get; private set; }

        public CompilerProjectNodeCollection<Statement> Statements { get; private set; }
    }

    /// <summary>
    /// Tells which CaseListElement subclass an instance is without a type test.
    /// </summary>
    public enum CaseListElementKind
    {
        ConstantValue,
        Range
    }

    [Serializable]
    public class CaseListElement : CompilerProjectNode
    {
        /// <summary>
        /// Public, so a plain CaseListElement can be created with either kind and no value.
        /// </summary>
        public CaseListElement(CaseListElementKind kind)
        {
            this.Kind = kind;
        }

        public CaseListElementKind Kind { get; private set; }
    }

    [Serializable]
    public class ConstantValueCaseListElement : CaseListElement
    {
        public ConstantValueCaseListElement(ConstantValue constantValue)
            : base(CaseListElementKind.ConstantValue)
        {
            this.ConstantValue = this.Adopt(constantValue);
        }

        public ConstantValue ConstantValue { get; private set; }
    }

    /// <summary>
    /// "lower..upper".
    /// </summary>
    [Serializable]
    public class RangeCaseListElement : CaseListElement
    {
        public RangeCaseListElement(ConstantValue lowerBound, ConstantValue upperBound)
            : base(CaseListElementKind.Range)
        {
            // The bounds are adopted as given; nothing compares them, so "5..1" is stored with
            // LowerBound 5 and UpperBound 1.
            this.LowerBound = this.Adopt(lowerBound);
            this.UpperBound = this.Adopt(upperBound);
        }

        public ConstantValue LowerBound { get; private set; }

        public ConstantValue UpperBound { get; private set; }
    }
}
