/*
 * Models expressions as a tree of CompilerProjectNode subclasses. Each concrete class passes its
 * fixed ExpressionKind to the base constructor. Child nodes such as operands, constants and
 * variable references are stored as whatever Adopt returns. Call parameters go into a collection
 * built with the call as its argument. The enums give some values two names for the same number,
 * so a switch can list only one name of each pair, because duplicate case values do not compile.
 */
using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model.Statements
{
    /// <summary>
    /// The kinds of expressions; a value with two names is the same kind.
    /// </summary>
    public enum ExpressionKind
    {
        /// <summary>
        /// Unknown is 0, so a default ExpressionKind is Unknown; an alias does not advance the
        /// count, so BinaryExpression and Binary are 1, the Unary pair 2, the Constant pair 3, the
        /// Variable pair 4, FunctionCall and ExternalCall 5, MethodCall and Method 6.
        /// </summary>
        Unknown,
        BinaryExpression,
        Binary = BinaryExpression,
        UnaryExpression,
        Unary = UnaryExpression,
        ConstantValueExpression,
        Constant = ConstantValueExpression,
        VariableExpression,
        Variable = VariableExpression,
        FunctionCall,
        ExternalCall = FunctionCall,
        MethodCall,
        Method = MethodCall
    }

    /// <summary>
    /// The operators of expressions; a value with two names is the same operator.
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// Numbering runs from Add = 0 and skips nothing for aliases, so Division and Divide are 3,
        /// Modulo 4, Not 9, Equal 10, Less and LessThan 12, GreaterEqual and GreaterThanOrEqual 15.
        /// </summary>
        Add,
        Plus = Add,
        Subtraction,
        Minus = Subtraction,
        Multiplication,
        Multiply = Multiplication,
        Division,
        Divide = Division,
        Modulo,
        Expt,
        And,
        Or,
        Xor,
        Not,
        Equal,
        NotEqual,
        Less,
        LessThan = Less,
        Greater,
        GreaterThan = Greater,
        LessEqual,
        LessThanOrEqual = LessEqual,
        GreaterEqual,
        GreaterThanOrEqual = GreaterEqual
    }

    [Serializable]
    public class Expression : CompilerProjectNode
    {
        /// <summary>
        /// Kind is set only here and has a private setter, so the subclass chosen at construction
        /// fixes it for good.
        /// </summary>
        public Expression(ExpressionKind kind)
        {
            this.Kind = kind;
        }

        public ExpressionKind Kind { get; private set; }
    }

    /// <summary>
    /// Left operator right; IsSafeOperation marks the safe form of a logical operator.
    /// </summary>
    [Serializable]
    public class BinaryExpression : Expression
    {
        private Expression left;
        private Expression right;

        /// <summary>
        /// The operands are assigned through the properties rather than the fields, so the
        /// constructor and any later replacement both go through Adopt.
        /// </summary>
        public BinaryExpression(OperatorType operatorType, Expression left, Expression right)
            : base(ExpressionKind.BinaryExpression)
        {
            this.OperatorType = operatorType;
            this.LeftExpression = left;
            this.RightExpression = right;
        }

        public OperatorType OperatorType { get; private set; }

        /// <summary>
        /// Not a constructor argument, so it is false until a caller sets it.
        /// </summary>
        public bool IsSafeOperation { get; set; }

        public Expression LeftExpression
        {
            get { return this.left; }
            // Stores Adopt's result, not value itself.
            set { this.left = this.Adopt(value); }
        }

        public Expression RightExpression
        {
            get { return this.right; }
            set { this.right = this.Adopt(value); }
        }
    }

    [Serializable]
    public class UnaryExpression : Expression
    {
        private Expression expression;

        public UnaryExpression(OperatorType operatorType, Expression expression)
            : base(ExpressionKind.UnaryExpression)
        {
            this.OperatorType = operatorType;
            this.Expression = expression;
        }

        public OperatorType OperatorType { get; private set; }

        public bool IsSafeOperation { get; set; }

        public Expression Expression
        {
            get { return this.expression; }
            set { this.expression = this.Adopt(value); }
        }
    }

    [Serializable]
    public class ConstantValueExpression : Expression
    {
        public ConstantValueExpression(ConstantValue constantValue)
            : base(ExpressionKind.ConstantValueExpression)
        {
            // The constant is adopted once here; the property's private setter means it cannot be
            // replaced afterwards.
            this.ConstantValue = this.Adopt(constantValue);
        }

        public ConstantValue ConstantValue { get; private set; }
    }

    [Serializable]
    public class VariableExpression : Expression
    {
        public VariableExpression(VariableReference variable)
            : base(ExpressionKind.VariableExpression)
        {
            this.Variable = this.Adopt(variable);
        }

        public VariableReference Variable { get; private set; }
    }

    /// <summary>
    /// A call of a name not yet resolved to a function or a function block instance.
    /// </summary>
    [Serializable]
    public class MethodCallExpression : Expression
    {
        /// <summary>
        /// Callers of this public constructor always get MethodCall; FunctionCallExpression reaches
        /// the protected one to get FunctionCall with the same name and parameter handling.
        /// </summary>
        public MethodCallExpression(string name, IEnumerable<Parameter> parameters)
            : this(ExpressionKind.MethodCall, name, parameters)
        {
        }

        protected MethodCallExpression(ExpressionKind kind, string name, IEnumerable<Parameter> parameters)
            : base(kind)
        {
            this.Name = name;
            // The collection is created with this call before any parameter is added. Parameters
            // are added one by one in the order given; passing null for parameters throws a
            // NullReferenceException in the foreach.
            this.Parameters = new CompilerProjectNodeCollection<Parameter>(this);
            foreach (var parameter in parameters)
            {
                this.Parameters.Add(parameter);
            }
        }

        public CompilerProjectNodeCollection<Parameter> Parameters { get; private set; }
    }

    [Serializable]
    public class FunctionCallExpression : MethodCallExpression
    {
        /// <summary>
        /// Differs from its base only in Kind: FunctionCall, which ExternalCall names too.
        /// </summary>
        public FunctionCallExpression(string name, IEnumerable<Parameter> parameters)
            : base(ExpressionKind.FunctionCall, name, parameters)
        {
        }
    }

    /// <summary>
    /// A literal as written, e.g. "TRUE", "5" or "T#5s".
    /// </summary>
    [Serializable]
    public class ConstantValue : CompilerProjectNode
    {
        /// <summary>
        /// The literal is kept as unparsed text, for example "T#5s" stays a string.
        /// </summary>
        public ConstantValue(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }
    }
}
