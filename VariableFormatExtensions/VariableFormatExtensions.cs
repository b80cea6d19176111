/*
 * Declares seven sealed attribute classes that each take one constructor argument (a flag, a
 * number or a string) and expose it through a property only the constructor sets. They carry data
 * only, with no logic of their own. Defining CODE_ANALYSIS keeps the SuppressMessage attributes
 * below in the compiled metadata, because SuppressMessageAttribute is conditional on that symbol;
 * without it they would be dropped.
 */
#define CODE_ANALYSIS

using Eclr.Pcos;
using System;
using System.Diagnostics.CodeAnalysis;

namespace VariableFormatExtensions
{
    /// <summary>
    /// AttributeUsage limits these attributes to classes. Inherited = true lets a derived class
    /// report its base class's attribute when attributes are queried with inheritance.
    /// AllowMultiple is left at its default of false, so a class can carry at most one of each.
    /// </summary>
    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class FeedbackAttribute : Attribute
    {
        public FeedbackAttribute(bool feedback)
        {
            Feedback = feedback;
        }

        /// <summary>
        /// Because the setter is private, this value can only be given positionally in an attribute
        /// usage, not as a named argument.
        /// </summary>
        public bool Feedback { get; private set; }
    }

    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class GroupAttribute : Attribute
    {
        public GroupAttribute(int groupId)
        {
            GroupId = groupId;
        }

        public int GroupId { get; private set; }
    }

    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class GroupNameAttribute : Attribute
    {
        /// <summary>
        /// The name is stored exactly as passed; null or empty strings are not rejected.
        /// </summary>
        public GroupNameAttribute(string groupName)
        {
            GroupName = groupName;
        }

        public string GroupName { get; private set; }
    }

    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class FbDiagAdrAttribute : Attribute
    {
        public FbDiagAdrAttribute(bool isFbDiag)
        {
            IsFbDiag = isFbDiag;
        }

        public bool IsFbDiag { get; private set; }
    }

    /// <summary>
    /// The SuppressMessage entries exempt the abbreviations Adr and Diag in this class's name from
    /// the spelling rule.
    /// </summary>
    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Adr")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Diag")]
    public sealed class DiagAdrAttribute : Attribute
    {
        public DiagAdrAttribute(bool isDiag)
        {
            IsDiag = isDiag;
        }

        public bool IsDiag { get; private set; }
    }

    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Adr")]
    public sealed class SafeAdrAttribute : Attribute
    {
        public SafeAdrAttribute(bool isSafety)
        {
            IsSafety = isSafety;
        }
        public bool IsSafety { get; private set; }
    }

    [PragmaUsage(PragmaTargets.StructDeclaration)]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class CustomAttribute : Attribute
    {
        public CustomAttribute(string customName)
        {
            CustomName = customName;
        }
        /// <summary>
        /// Like GroupName, this string is stored without any check.
        /// </summary>
        public string CustomName { get; private set; }
    }
}
