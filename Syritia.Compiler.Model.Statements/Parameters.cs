/*
 * Models call arguments and variable references as CompilerProjectNode subclasses. There is one
 * Parameter subclass per ParameterKind: a positional argument with an empty name, a named input
 * carrying an expression, and a named output bound to a variable reference. Variable references
 * nest: a structured reference wraps the reference of its instance, and an array reference holds a
 * collection of index expressions. Child nodes are stored as whatever Adopt returns, so the
 * setters and constructors treat them alike.
 */
using System;

namespace Syritia.Compiler.Model.Statements
{
    public enum ParameterKind
    {
        /// <summary>
        /// Expression is 0, Input 1, Output 2, so a default ParameterKind is Expression.
        /// </summary>
        Expression,
        Input,
        Output
    }

    /// <summary>
    /// An argument of a call; Name is the formal parameter, empty for a positional argument.
    /// </summary>
    [Serializable]
    public class Parameter : CompilerProjectNode
    {
        public Parameter(ParameterKind kind, string name)
        {
            this.Kind = kind;
            this.Name = name;
        }

        public ParameterKind Kind { get; private set; }
    }

    /// <summary>
    /// A positional argument.
    /// </summary>
    [Serializable]
    public class ExpressionParameter : Parameter
    {
        private Expression expression;

        /// <summary>
        /// A positional argument gets string.Empty rather than null as its name, so the name can be
        /// checked for length without a null test.
        /// </summary>
        public ExpressionParameter(Expression expression)
            : base(ParameterKind.Expression, string.Empty)
        {
            this.Expression = expression;
        }

        public Expression Expression
        {
            get { return this.expression; }
            // Each assignment, including the one in the constructor, goes through Adopt; unlike
            // OutputParameter.Variable, this expression can be replaced after construction.
            set { this.expression = this.Adopt(value); }
        }
    }

    /// <summary>
    /// "name := expression".
    /// </summary>
    [Serializable]
    public class InputParameter : Parameter
    {
        private Expression expression;

        public InputParameter(string name, Expression expression)
            : base(ParameterKind.Input, name)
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
    /// "name => variable".
    /// </summary>
    [Serializable]
    public class OutputParameter : Parameter
    {
        public OutputParameter(string name, VariableReference variable)
            : base(ParameterKind.Output, name)
        {
            this.Variable = this.Adopt(variable);
        }

        public VariableReference Variable { get; private set; }
    }

    /// <summary>
    /// The kinds of variable references; a value with two names is the same kind.
    /// </summary>
    public enum VariableReferenceKind
    {
        /// <summary>
        /// Name and Simple are both 0, Structured is 1 and Array is 2.
        /// </summary>
        Name,
        Simple = Name,
        Structured,
        Array
    }

    [Serializable]
    public class VariableReference : CompilerProjectNode
    {
        public VariableReference(VariableReferenceKind kind)
        {
            this.Kind = kind;
        }

        public VariableReferenceKind Kind { get; private set; }
    }

    [Serializable]
    public class SimpleVariableReference : VariableReference
    {
        public SimpleVariableReference(string name)
            : base(VariableReferenceKind.Name)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// "instance.field".
    /// </summary>
    [Serializable]
    public class StructuredVariableReference : VariableReference
    {
        /// <summary>
        /// The instance may itself be structured, so "a.b.c" is a reference with FieldName "c"
        /// whose Instance has FieldName "b" over a simple reference to "a".
        /// </summary>
        public StructuredVariableReference(VariableReference instance, string fieldName)
            : base(VariableReferenceKind.Structured)
        {
            this.Instance = this.Adopt(instance);
            this.FieldName = fieldName;
        }

        public VariableReference Instance { get; private set; }

        public string FieldName { get; private set; }
    }

    /// <summary>
    /// "array[index, ...]".
    /// </summary>
    [Serializable]
    public class ArrayVariableReference : VariableReference
    {
        /// <summary>
        /// Indices start empty, in a collection created with this reference; callers add the index
        /// expressions after construction.
        /// </summary>
        public ArrayVariableReference()
            : base(VariableReferenceKind.Array)
        {
            this.Indices = new CompilerProjectNodeCollection<Expression>(this);
        }

        public CompilerProjectNodeCollection<Expression> Indices { get; private set; }
    }
}
